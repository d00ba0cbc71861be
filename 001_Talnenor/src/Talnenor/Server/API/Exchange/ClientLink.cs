/*
 * Maps a client identifier, two server identifiers, a numeric type and a deleted flag to XML
 * elements and an attribute, and Validate decides whether the link is usable.
 */
using System;
using System.Xml.Serialization;

namespace Talnenor.Server.API.Exchange
{
    /// <summary>
    /// A link of a client between two servers.
    /// </summary>
    [Serializable()]
    public sealed class ClientLink
    {
        [XmlElement(ElementName = "ID", Type = typeof(ClientID))]
        public ClientID ID { get; set; }

        [XmlElement(ElementName = "FromId", Type = typeof(ServerID))]
        public ServerID FromId { get; set; }

        [XmlElement(ElementName = "ToId", Type = typeof(ServerID))]
        public ServerID ToId { get; set; }

        [XmlElement(ElementName = "Type")]
        public int Type { get; set; }

        [XmlAttribute]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// ID, FromId and ToId must each convert to a long greater than zero, and Type must not be
        /// negative; IsDeleted is not checked.
        /// </summary>
        public bool Validate()
        {
            if (!((long)ID > 0))
                return false;

            if (!((long)FromId > 0))
                return false;

            if (!((long)ToId > 0))
                return false;

            if (this.Type < 0)
                return false;

            return true;
        }
    }
}
