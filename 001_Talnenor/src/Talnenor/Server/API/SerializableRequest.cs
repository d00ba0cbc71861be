using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.IO;


namespace Talnenor.Server.API
{
    /// <summary>
    /// Данни за изпълнение на поисканата от потребителя дейност.
    /// </summary>
    [Serializable]
    public class SerializableRequest : ISerializable {
        private readonly Dictionary<string, object> Items;

        /// <summary>Initializes a new instance of the SerializableRequest class.</summary>
        public SerializableRequest()
        {
            // Keys are case-insensitive under the current culture, so "Id" and "ID" name the same
            // item.
            this.Items = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>Initializes a new instance of the SerializableRequest class.</summary>
        protected SerializableRequest(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Entries come from GetObjectData on the same case-insensitive dictionary, so names do
            // not collide here.
            foreach (SerializationEntry item in info)
            {
                this.Items.Add(item.Name, item.Value);
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var item in this.Items)
                info.AddValue(item.Key, item.Value, item.Value == null ? typeof(object) : item.Value.GetType());
        }

        /// <summary>
        /// Сериализира данните в масив
        /// </summary>
        public byte[] Serialize()
        {
            return SerializationHelper.Serialize(this);
        }

        /// <summary>
        /// Десериализира данните
        /// </summary>
        public static SerializableRequest Deserialize(byte[] data)
        {
            return SerializationHelper.Deserialize<SerializableRequest>(data);
        }

        /// <summary>
        /// Сериализира данните в масив
        /// </summary>
        [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
        public void ToFile(string path)
        {
            // An empty path also throws ArgumentNullException, not ArgumentException.
            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            byte[] data = this.Serialize();
            // Overwrites any existing file at the path.
            File.WriteAllBytes(path, data);
        }

        /// <summary>Свойство за достъп до данните в заявката
        /// </summary>
        /// <param name="index">Индекс на елемент в речника.</param>
        /// <returns>Стойността на елемента.</returns>
        public object this[string index]
        {
            get
            {
                // A missing key, a null or empty key, and a stored null all return null alike.
                if (this.Items != null && 
                    !String.IsNullOrEmpty(index) &&
                    this.Items.Count > 0 &&
                    this.Items.ContainsKey(index))
                    return this.Items[index];
                else 
                    return null;
            }
            set
            {
                // Null or empty keys are ignored without an error, so such a value is silently
                // dropped.
                if (this.Items == null || String.IsNullOrEmpty(index))
                    return;

                // Remove before Add keeps the key spelling of the latest write, and that spelling
                // is what GetObjectData emits.
                if (this.Items.ContainsKey(index))
                    this.Items.Remove(index);
                this.Items.Add(index, value);
            }
        }

        /// <summary>
        /// Десериализира данните от файл
        /// </summary>
        [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
        public static SerializableRequest FromFile(string path)
        {
            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            byte[] data = File.ReadAllBytes(path);
            return Deserialize(data);
        }
    }
}
