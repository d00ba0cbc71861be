/*
 * Immutable descriptor of a stored document whose constructor validates and trims the system ID,
 * document UID and URL, throwing on null or out-of-range values.
 */
using System;
using System.Xml.Serialization;


namespace Talnenor.Server.API
{
    public class DocumentInfo
    {
        public long SystemID { get; private set; }
        public string DocumentUID { get; private set; }
        public string DocumentUrl { get; private set; }

        public DocumentInfo(
            long SystemID, 
            string DocumentUID,
            string DocumentUrl)
        {
            if (SystemID <= 0)
                throw new ArgumentOutOfRangeException("SystemID");
            
            if (DocumentUID == null)
                throw new ArgumentNullException("DocumentUID");

            // Trimming happens before the length check, so surrounding spaces do not count toward
            // the 30-character minimum, and the trimmed value is the one stored.
            DocumentUID = DocumentUID.Trim();

            if (DocumentUID.Length < 30)
                throw new ArgumentOutOfRangeException("DocumentUID");

            if (DocumentUrl == null)
                throw new ArgumentNullException("DocumentUrl");

            DocumentUrl = DocumentUrl.Trim();

            if (DocumentUrl.Length < 4)
                throw new ArgumentOutOfRangeException("DocumentUrl");

            // The parameters share the property names, so this. is needed to reach the properties.
            this.SystemID = SystemID;
            this.DocumentUID = DocumentUID;
            this.DocumentUrl = DocumentUrl; 
        }
    }
}
