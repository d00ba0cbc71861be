using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Ресурс
    /// </summary>
    public class ResourceInfo
    {
        /// <summary>Gets or sets the id.</summary>
        public long ID { get; set; }
        /// <summary>Gets or sets the reference ID.</summary>
        public long Reference { get; set; }
        /// <summary>
        /// Gets or sets the picture bin.
        /// </summary>
        public byte[] PictureBin { get; set; }

        /// <summary>Gets the length.</summary>
        public int Length
        {
            get
            {
                return this.PictureBin != null ? this.PictureBin.Length : 0;
            }
        }

        /// <summary>
        /// Проверка за валидиране на обекта
        /// </summary>
        public bool Validate()
        {
            // Valid only with positive ID and Reference and a non-empty picture. A null or
            // zero-length array both fail.
            if (this.ID <= 0)
                return false;

            if (this.Reference <= 0)
                return false;

            if (this.Length <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Изтрива снимката преди разтваряне на обекта.
        /// </summary>
        ~ResourceInfo()
        {
            this.PictureBin = null;
        }

        public ResourceInfo()
        {
            this.PictureBin = null;
            this.ID = 0;
            this.Reference = 0;
        }

        /// <summary>
        /// Снимка
        /// </summary>
        public string Picture
        {
            get
            {
                // Null and empty pictures both read as "".
                return this.Length > 0 ? Convert.ToBase64String(this.PictureBin) : "";
            }
            set
            {
                // Both null and "" clear the picture. Any other value must be valid Base64, or
                // FromBase64String throws.
                this.PictureBin = String.IsNullOrEmpty(value) ? null : Convert.FromBase64String(value);
            }
        }
    }
}
