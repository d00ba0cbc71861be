/*
 * Plain data carriers for document collaboration details: one record holding a string UID, a
 * string URL and a long system ID, and a wrapper around an array of such records. The types have
 * no logic: each property reads or writes its backing field directly, with no checks, so null,
 * empty or duplicate entries pass through unchanged.
 */
namespace GardaRia.Web.Services.Client.DocumentsWebService {
    
    internal sealed class DocumentCollaborationInfoArrayEx {
        
        private DocumentCollaborationInfoEx[] itemsField;
        
        public DocumentCollaborationInfoEx[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    internal sealed class DocumentCollaborationInfoEx {
        
        private string documentUIDField;
        
        private string documentUrlField;
        
        /// <summary>
        /// Reads as 0 until assigned, because long fields start at zero.
        /// </summary>
        private long systemIDField;
        
        public string DocumentUID {
            get {
                return this.documentUIDField;
            }
            set {
                this.documentUIDField = value;
            }
        }
        
        public string DocumentUrl {
            get {
                return this.documentUrlField;
            }
            set {
                this.documentUrlField = value;
            }
        }
        
        public long SystemID {
            get {
                return this.systemIDField;
            }
            set {
                this.systemIDField = value;
            }
        }
    }
}
