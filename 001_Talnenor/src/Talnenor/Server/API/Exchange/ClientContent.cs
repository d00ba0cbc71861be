using System;

namespace Talnenor.Server.API.Exchange
{
    /// <summary>
    /// Marks the remote tables whose rows are content (synchronised items with identifiers).
    /// </summary>
    public interface IContentTable
    {
    }

    /// <summary>
    /// A client row offered to the server when changes are compared: its client ID, the server ID
    /// it is synchronised with (0 if none), whether it is deleted, and its identifier.
    /// </summary>
    [Serializable]
    public sealed class ClientContent
    {
        public string Table { get; set; }
        public long ID { get; set; }
        public long SynchID { get; set; }
        public bool IsDeleted { get; set; }
        public SerializableElementIdentifier Element { get; set; }
    }
}
