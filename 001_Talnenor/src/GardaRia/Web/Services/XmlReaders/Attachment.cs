/*
 * Reads the ID and UID attributes of one XML node into nullable properties.
 */
using System;
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    public sealed class Attachment
    {
        public long? ID { get; private set; }
        public string UID { get; private set; }


        public Attachment(XmlNode Node)
        {
            if (Node == null || Node.Attributes == null || Node.Attributes.Count <= 0)
                return;

            long ID;
            string IDvalue = Node.Attributes["ID"]?.Value;
            // ID stays null when the attribute is missing, empty or not a valid long, such as
            // "12a" or a value above long.MaxValue.
            this.ID = string.IsNullOrEmpty(IDvalue) || !long.TryParse(IDvalue, out ID) ? (long?)null : ID;

            string UIDvalue = Node.Attributes["UID"]?.Value;
            this.UID = string.IsNullOrEmpty(UIDvalue) ? null : UIDvalue;
        }
    }
}
