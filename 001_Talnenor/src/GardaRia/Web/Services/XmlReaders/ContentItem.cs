/*
 * Reads the ID and UID attributes of one XML node into nullable properties, with the same parsing
 * rules as the attachment reader.
 */
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    public sealed class ContentItem
    {
        public long? ID { get; private set; }
        public string UID { get; private set; }


        public ContentItem(XmlNode Node)
        {
            // With no node or no attributes, ID and UID both stay null.
            if (Node == null || Node.Attributes == null || Node.Attributes.Count <= 0)
                return;

            long ID;
            string IDvalue = Node.Attributes["ID"]?.Value;
            this.ID = string.IsNullOrEmpty(IDvalue) || !long.TryParse(IDvalue, out ID) ? (long?)null : ID;

            string UIDvalue = Node.Attributes["UID"]?.Value;
            this.UID = string.IsNullOrEmpty(UIDvalue) ? null : UIDvalue;
        }
    }
}
