/*
 * Parses one XML string into a Tag built from its root element, with external resolution turned
 * off. A null string or malformed XML throws.
 */
using System;
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    public sealed class TagRowReader
    {
        private TagRowReader()
        {
        }

        public static Tag Read(string Row)
        {
            if (Row == null)
                throw new ArgumentNullException("Row");

            XmlDocument Xml = new XmlDocument();
            Xml.XmlResolver = null;
            Xml.LoadXml(Row);

            XmlNode Node = Xml.DocumentElement;
            // Returns null when the document has no element.
            return Node == null ? null : new Tag(Node);
        }
    }
}
