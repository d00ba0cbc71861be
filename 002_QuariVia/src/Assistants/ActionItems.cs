using System;
using System.Collections.Generic;
using QuariVia.Data;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Shadow workspaces: the workspace (category Documents workspaces) that carries the
    /// conversation about one document or item; the item's shadowof column points at it.
    /// </summary>
    public sealed class ActionItems
    {
        public static readonly ActionItems Instance = new ActionItems();

        private ActionItems() { }

        private static string TableOf(long objectID)
        {
            return General.Instance.IsBaseDocument(objectID) ? "documents" : "contentitems";
        }

        /// <summary>Creates the shadow workspace of an item and points the item at it; returns its id.</summary>
        public long CreateShadowWorkspace(long itemID, long objectID, string caption, long categoryID, List<long> members, string uid)
        {
            var ws = Tagging.Instance.CreateWorkspaceObject(string.IsNullOrEmpty(caption) ? uid : caption, categoryID, "", members, false);
            ws.ShadowOf = itemID;
            ws.CommitChanges();
            DataEngine.Instance.ModifyRow(TableOf(objectID), new Dictionary<string, object> { { "shadowof", ws.ID }, { "synched", 0 } }, "[id]=" + itemID);
            return ws.ID;
        }

        public long CreateShadowWorkspaceForDocument(long documentID)
        {
            string name = DataEngine.Instance.ExecuteScalar<string>("SELECT name FROM documents WHERE id = " + documentID + " LIMIT 1");
            string uid = DataEngine.Instance.ExecuteScalar<string>("SELECT uid FROM documents WHERE id = " + documentID + " LIMIT 1");
            return CreateShadowWorkspace(documentID, (long)SystemObjects.Documents, name, (long)SystemObjects.DocumentsWorkspaces, null, uid);
        }

        /// <summary>The document's shadow workspace id, created when missing or no longer a live tag.</summary>
        public long VerifyDocumentShadow(long documentID)
        {
            if (documentID <= 0) return 0;
            long shadow = DataEngine.Instance.ExecuteScalar<long>("SELECT shadowof FROM documents WHERE id = " + documentID + " LIMIT 1");
            if (shadow > 0 && DataEngine.Instance.TableCount("tags", "id = " + shadow + " AND (deleted IS NULL OR deleted = 0)") > 0)
                return shadow;
            return CreateShadowWorkspaceForDocument(documentID);
        }

        /// <summary>Makes an existing workspace the item's shadow workspace and tags the item with it.</summary>
        public void ConnectShadowWorkspace(long workspaceID, long objectID, long itemID)
        {
            DataEngine.Instance.ModifyRow(TableOf(objectID), new Dictionary<string, object> { { "shadowof", workspaceID }, { "synched", 0 } }, "[id]=" + itemID);
            Tagging.Instance.Tag(objectID, itemID, Tagging.Instance.GetTag(workspaceID));
        }
    }
}
