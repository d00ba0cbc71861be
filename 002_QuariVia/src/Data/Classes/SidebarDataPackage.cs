using System;
using System.Data;
using QuariVia.Assistants;

namespace QuariVia.Data
{
    /// <summary>
    /// Everything the side bar shows for one element, read once: the header element, its
    /// conversation tables and its document tables.
    /// </summary>
    public class SidebarDataPackage
    {
        private const string Live = "(deleted IS NULL OR deleted = 0)";

        public SidebarDataPackage(long objectId, long itemId)
        {
            ObjectID = objectId;
            ItemID = itemId;
            Header = Explore.Instance.GenerateHeader(objectId, itemId);
            bool isContainer = Header is ITag || Header is CategoryClass;
            // Items inside a tag/workspace, or the item's own thread.
            string thread = isContainer
                ? "SELECT from_item_id FROM links WHERE to_item_id = " + itemId + " AND " + Live
                : "SELECT id FROM contentitems WHERE id = " + itemId + " OR threadid = " + itemId + " OR (threadid > 0 AND threadid = (SELECT threadid FROM contentitems WHERE id = " + itemId + "))";
            // Items sharing a tag with the element.
            string related = "SELECT from_item_id FROM links WHERE " + Live + " AND to_item_id IN (SELECT to_item_id FROM links WHERE from_item_id = " + itemId + " AND " + Live + ") AND NOT from_item_id = " + itemId;
            long me = General.Instance.MyUserID;

            TabConversationsDT = isContainer
                ? DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE " + Live + " AND id IN (" + thread + ") ORDER BY recieved DESC")
                : Explore.Instance.GetConversation(objectId, itemId);
            TabConversationsRelatedDT = DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE " + Live + " AND id IN (" + related + ") ORDER BY recieved DESC");
            TabDocumentsMyDT = DataEngine.Instance.GenerateDataTable("SELECT * FROM AllAttachments WHERE " + Live + " AND creator = " + me + " AND (parentid IN (" + thread + ") OR id IN (" + thread + "))");
            TabDocumentsSharedDT = DataEngine.Instance.GenerateDataTable("SELECT * FROM AllAttachments WHERE " + Live + " AND (creator IS NULL OR NOT creator = " + me + ") AND (parentid IN (" + thread + ") OR id IN (" + thread + "))");
            TabDocumentsRelatedDT = Explore.Instance.GetDocumentRelatedDocuments(objectId, itemId);
        }

        public long ObjectID { get; private set; }
        public long ItemID { get; private set; }
        public IData Header { get; private set; }
        public DataTable TabConversationsDT { get; private set; }
        public DataTable TabConversationsRelatedDT { get; private set; }
        public DataTable TabDocumentsMyDT { get; private set; }
        public DataTable TabDocumentsRelatedDT { get; private set; }
        public DataTable TabDocumentsSharedDT { get; private set; }
    }
}
