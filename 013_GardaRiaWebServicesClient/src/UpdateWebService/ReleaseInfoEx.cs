/*
 * Holds the details of one release as plain properties: a version number and name, a download
 * location, a release note and five optional dates. Each property reads and writes its backing
 * field directly, with no validation or conversion, so values come back exactly as they were
 * stored.
 */
#pragma warning disable 1591

namespace GardaRia.Web.Services.Client.UpdateWebService {
    internal sealed class ReleaseInfoEx {
        
        /// <summary>
        /// Nullable so that an unset date stays null instead of taking DateTime.MinValue; the same
        /// holds for the other date fields.
        /// </summary>
        private System.Nullable<System.DateTime> confirmDateField;
        
        private System.Nullable<System.DateTime> createDateField;
        
        private System.Nullable<System.DateTime> disableDateField;
        
        /// <summary>
        /// Kept as a string; nothing here checks that it forms a valid URI.
        /// </summary>
        private string downloadUriField;
        
        private System.Nullable<System.DateTime> modifyDateField;
        
        private System.Nullable<System.DateTime> releaseDateField;
        
        private string releaseNoteField;
        
        /// <summary>
        /// Not nullable, so it reads 0 until a value is set.
        /// </summary>
        private int versionIDField;
        
        private string versionNameField;
        
        /// <summary>
        /// Setting any date property to null clears it, and no order between the dates, such as
        /// creation before release, is enforced.
        /// </summary>
        public System.Nullable<System.DateTime> ConfirmDate {
            get {
                return this.confirmDateField;
            }
            set {
                this.confirmDateField = value;
            }
        }
        
        public System.Nullable<System.DateTime> CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public System.Nullable<System.DateTime> DisableDate {
            get {
                return this.disableDateField;
            }
            set {
                this.disableDateField = value;
            }
        }
        
        public string DownloadUri {
            get {
                return this.downloadUriField;
            }
            set {
                this.downloadUriField = value;
            }
        }
        
        public System.Nullable<System.DateTime> ModifyDate {
            get {
                return this.modifyDateField;
            }
            set {
                this.modifyDateField = value;
            }
        }
        
        public System.Nullable<System.DateTime> ReleaseDate {
            get {
                return this.releaseDateField;
            }
            set {
                this.releaseDateField = value;
            }
        }
        
        public string ReleaseNote {
            get {
                return this.releaseNoteField;
            }
            set {
                this.releaseNoteField = value;
            }
        }
        
        public int VersionID {
            get {
                return this.versionIDField;
            }
            set {
                this.versionIDField = value;
            }
        }
        
        public string VersionName {
            get {
                return this.versionNameField;
            }
            set {
                this.versionNameField = value;
            }
        }
    }
}
#pragma warning restore 1591
