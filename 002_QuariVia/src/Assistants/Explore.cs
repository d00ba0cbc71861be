using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using QuariVia.Data;

namespace QuariVia.Assistants
{
    /// <summary>Read side of the local database: headers, conversations, versions, search.</summary>
    public sealed class Explore
    {
        public static readonly Explore Instance = new Explore();

        private const string Live = "(deleted IS NULL OR deleted = 0)";

        private Explore() { }

        private static Dictionary<string, object> P(string name, object value) { return new Dictionary<string, object> { { name, value } }; }

        /// <summary>The element shown in a header: content, document, tag or category.</summary>
        public IData GenerateHeader(long objectID, long itemID)
        {
            return ElementsFactory.Instance.GenerateAnyElement(objectID, itemID);
        }

        /// <summary>Id of the stored document for a file path (by location, else by file name); 0 if none.</summary>
        public long GetDocumentExploredID(string file)
        {
            if (string.IsNullOrEmpty(file)) return 0;
            long id = DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM documents WHERE LocalNetworkLocation = @f AND " + Live + " LIMIT 1", P("@f", file));
            if (id == 0)
                id = DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM documents WHERE name = @n AND " + Live + " ORDER BY id DESC LIMIT 1", P("@n", Path.GetFileName(file)));
            return id;
        }

        public long GetDocumentExploredIDByLocation(string file)
        {
            return string.IsNullOrEmpty(file) ? 0 : DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM documents WHERE LocalNetworkLocation = @f AND " + Live + " LIMIT 1", P("@f", file));
        }

        /// <summary>Open action items (tasks), by due date.</summary>
        public DataTable GenerateActionItemsDT()
        {
            return DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE objectid = " + (long)SystemObjects.Tasks + " AND " + Live + " AND (completed IS NULL OR completed = 0) ORDER BY duedate, recieved DESC");
        }

        /// <summary>Open action items of one workspace (its todo/request items and the tasks linked to it).</summary>
        public DataTable GenerateActionItemsDT(IData workspace)
        {
            if (workspace == null) return GenerateActionItemsDT();
            long ws = workspace.ID;
            return DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE objectid = " + (long)SystemObjects.Tasks + " AND " + Live + " AND (completed IS NULL OR completed = 0) AND (todoworkspace = " + ws + " OR requestworkspace = " + ws + " OR id IN (SELECT from_item_id FROM links WHERE to_item_id = " + ws + " AND " + Live + ")) ORDER BY duedate, recieved DESC");
        }

        /// <summary>The item and its thread (comments and replies), oldest first.</summary>
        public DataTable GetConversation(long objectID, long itemID)
        {
            long thread = DataEngine.Instance.ExecuteScalar<long>("SELECT threadid FROM contentitems WHERE id = " + itemID + " LIMIT 1");
            long root = thread > 0 ? thread : itemID;
            return DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE (id = " + root + " OR threadid = " + root + ") AND " + Live + " ORDER BY recieved");
        }

        /// <summary>The attachments of every item in the item's thread, whoever added them.</summary>
        public DataTable GetOutlookItemAttachements(long itemID)
        {
            return DataEngine.Instance.GenerateDataTable("SELECT * FROM AllAttachments WHERE " + Live + " AND parentid IN (SELECT id FROM contentitems WHERE id = @id OR threadid = @id OR (threadid > 0 AND threadid = (SELECT threadid FROM contentitems WHERE id = @id)))", P("@id", itemID));
        }

        public DataTable GetOutlookItemAttachementsNoThread(long itemID)
        {
            return DataEngine.Instance.GenerateDataTable("SELECT * FROM AllAttachments WHERE parentid = " + itemID);
        }

        /// <summary>All versions of the document (same rootuid); withRelated adds documents sharing its shadow workspace.</summary>
        public DataTable GetDocumentVersions(long documentID, bool withRelated)
        {
            string root = DataEngine.Instance.ExecuteScalar<string>("SELECT rootuid FROM documents WHERE id = " + documentID + " LIMIT 1") ?? "";
            string sql = "SELECT * FROM documents WHERE rootuid = @r AND " + Live;
            if (withRelated)
                sql += " OR (shadowof > 0 AND shadowof = (SELECT shadowof FROM documents WHERE id = " + documentID + "))";
            return DataEngine.Instance.GenerateDataTable(sql + " ORDER BY id DESC", P("@r", root));
        }

        /// <summary>Other documents linked to the same items as this one.</summary>
        public DataTable GetDocumentRelatedDocuments(long objectID, long documentID)
        {
            return DataEngine.Instance.GenerateDataTable("SELECT * FROM documents WHERE " + Live + " AND NOT id = " + documentID + " AND id IN (SELECT from_item_id FROM links WHERE " + Live + " AND to_item_id IN (SELECT to_item_id FROM links WHERE from_item_id = " + documentID + " AND " + Live + "))");
        }

        public List<long> GetSameVersions(long documentID)
        {
            var list = new List<long>();
            using (var dt = GetDocumentVersions(documentID, false))
                foreach (DataRow r in dt.Rows)
                    list.Add(DataEngine.ConvertValue<long>(r["id"]));
            return list;
        }

        /// <summary>Ids of the conversations (content items) the document is attached to.</summary>
        public List<long> GetDocumentConversationsIDs(long documentID)
        {
            var list = new List<long>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT parentid FROM documents WHERE rootuid = (SELECT rootuid FROM documents WHERE id = " + documentID + ") AND parentid > 0"))
                foreach (DataRow r in dt.Rows)
                    list.Add(DataEngine.ConvertValue<long>(r[0]));
            return list;
        }

        /// <summary>Name of the newest version; isLatest tells whether documentID is it.</summary>
        public string GetDocumentLatestVersion(long documentID, out string toolTipText, out bool isLatest)
        {
            long latest = GetSameVersions(documentID).DefaultIfEmpty(documentID).Max();
            isLatest = latest == documentID;
            toolTipText = isLatest ? "This is the latest version." : "A newer version exists.";
            return DataEngine.Instance.ExecuteScalar<string>("SELECT name FROM documents WHERE id = " + latest + " LIMIT 1") ?? "";
        }

        /// <summary>People who received this version (senders of the items it is attached to).</summary>
        public List<long> WhoIsUsingThisVersion(long documentID)
        {
            return GetDocumentConversationsIDs(documentID)
                .Select(id => DataEngine.Instance.ExecuteScalar<long>("SELECT sender FROM contentitems WHERE id = " + id + " LIMIT 1"))
                .Where(s => s > 0).Distinct().ToList();
        }

        public List<WorkspaceFeedItemClass> GetRecentAndFollowedWorkspaces()
        {
            var starred = Tagging.Instance.GetStarredTagsIDs();
            return Tagging.Instance.GetWorkspaces().Cast<TagClass>()
                .Where(t => t.LastUsed != DateTime.MinValue || starred.Contains(t.ID) || t.Followed)
                .OrderByDescending(t => t.LastUsed)
                .Select(t => new WorkspaceFeedItemClass { Time = t.LastUsed, ObjectID = t.ObjectID, ItemID = t.ID, WorkspaceID = t.ID, WorkspaceName = t.Caption, UID = t.UID, SenderID = t.Creator })
                .ToList();
        }

        #region Folders
        /// <summary>Sub-folders of a local folder → the workspace each is connected to (0 when none).</summary>
        public Dictionary<string, long> GetFolders(string path)
        {
            var d = new Dictionary<string, long>();
            if (Directory.Exists(path))
                foreach (var f in Directory.GetDirectories(path))
                    d[f] = Drivers.LocalDriversEngine.Instance.GetSpaceID(Drivers.LocalDriversEngine.Instance.GetCollaborationSpaceIDByURL(f));
            return d;
        }

        /// <summary>Ids of the workspaces under the workspace (optionally only of one category).</summary>
        public List<long> GetSubWorkspacesIDs(long workspaceID, long categoryID = 0)
        {
            return Tagging.Instance.GetSubWorkspaces(workspaceID).Where(t => categoryID <= 0 || t.ObjectID == categoryID).Select(t => t.ID).ToList();
        }

        /// <summary>Files of the folder that are not stored documents yet.</summary>
        public List<ThinDocumentClass> GetNotConnectedFolderDocuments(string path)
        {
            var list = new List<ThinDocumentClass>();
            if (!Directory.Exists(path)) return list;
            foreach (var f in Directory.GetFiles(path))
                if (GetDocumentExploredID(f) == 0)
                    list.Add(new ThinDocumentClass(0, (long)SystemObjects.Documents, Path.GetFileName(f), null, 0, null, File.GetLastWriteTime(f), f, 0, null, 0));
            return list;
        }

        /// <summary>Workspaces connected to Outlook folders (tags with an extid).</summary>
        public List<ITag> GetOutlookFoldersConnected()
        {
            return Tagging.Instance.GetWorkspaces().Where(t => !string.IsNullOrEmpty(((TagClass)t).ExtID)).ToList();
        }
        #endregion

        #region Search
        private static string Like(string text) { return "%" + (text ?? "").Trim().Replace("%", "").Replace("_", "") + "%"; }

        public List<ITag> SearchTags(string text)
        {
            return Tagging.Instance.GetTags(TaggingScope.Default).Where(t => !t.IsWorkspace && (t.Caption ?? "").IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public List<ITag> SearchGroups(string text)
        {
            return Tagging.Instance.GetWorkspaces().Where(t => (t.Caption ?? "").IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public List<CategoryClass> SearchCategories(string text)
        {
            return Tagging.Instance.GetAllCategories().Where(c => (c.Caption ?? "").IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public List<ContactClass> SearchContacts(string text)
        {
            var list = new List<ContactClass>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM people WHERE " + Live + " AND (name LIKE @t OR email LIKE @t) ORDER BY name", P("@t", Like(text))))
                foreach (DataRow r in dt.Rows)
                    list.Add(new ContactClass(r));
            return list;
        }

        public List<BaseDocumentClass> SearchDocuments(string text)
        {
            var list = new List<BaseDocumentClass>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM AllAttachments WHERE name LIKE @t ORDER BY recieved DESC", P("@t", Like(text))))
                foreach (DataRow r in dt.Rows)
                {
                    var d = ElementsFactory.Instance.GenerateDocument(r);
                    if (d != null) list.Add(d);
                }
            return list;
        }

        public List<BaseContentClass> SearchContent(string text)
        {
            var list = new List<BaseContentClass>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE " + Live + " AND (caption LIKE @t OR details LIKE @t) ORDER BY recieved DESC LIMIT 200", P("@t", Like(text))))
                foreach (DataRow r in dt.Rows)
                {
                    var c = ElementsFactory.Instance.GenerateContentItem(r, false);
                    if (c != null) list.Add(c);
                }
            return list;
        }

        public List<IData> SearchAll(string text)
        {
            var all = new List<IData>();
            all.AddRange(SearchGroups(text).Cast<IData>());
            all.AddRange(SearchTags(text).Cast<IData>());
            all.AddRange(SearchContacts(text).Cast<IData>());
            all.AddRange(SearchDocuments(text).Cast<IData>());
            all.AddRange(SearchContent(text).Cast<IData>());
            return all;
        }
        #endregion

        #region Actions on items
        /// <summary>Hides an item of a conversation (marks it deleted locally).</summary>
        public void HideItem(IData conversation, long objectID, long itemID)
        {
            General.Instance.DeleteItem(objectID, itemID);
        }

        /// <summary>Takes the item out of the conversation's shadow workspace.</summary>
        public void MakeShadowConverationPrivate(IData conversation, long itemID)
        {
            var c = conversation as BaseContentClass;
            if (c == null || c.ShadowOf <= 0) return;
            DataEngine.Instance.ExecuteSQL("UPDATE links SET deleted = 1, synched = 0 WHERE from_item_id = " + itemID + " AND to_item_id = " + c.ShadowOf);
        }

        /// <summary>Puts the item into the conversation's shadow workspace.</summary>
        public void ShareShadowConveration(IData conversation, long itemID)
        {
            var c = conversation as BaseContentClass;
            if (c == null || c.ShadowOf <= 0) return;
            var ws = Tagging.Instance.GetTag(c.ShadowOf);
            long objectID = DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM contentitems WHERE id = " + itemID + " LIMIT 1");
            Tagging.Instance.Tag(objectID, itemID, ws);
        }

        /// <summary>Sends the server's invitation to each contact's e-mail address.</summary>
        public bool Invite(long[] contactIDs)
        {
            if (contactIDs == null || contactIDs.Length == 0) return false;
            var mails = contactIDs.Select(id => DataEngine.Instance.ExecuteScalar<string>("SELECT email FROM people WHERE id = " + id + " LIMIT 1")).Where(m => !string.IsNullOrEmpty(m)).ToArray();
            var signup = Talnenor.Server.Client.Services.Instance.Signup;
            string message;
            return mails.Length > 0 && signup != null && signup.Invite(out message, mails);
        }

        public void PublishDocument(long documentID)
        {
            string path = DataEngine.Instance.ExecuteScalar<string>("SELECT LocalNetworkLocation FROM documents WHERE id = " + documentID + " LIMIT 1");
            DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "UploadFileLocation", path ?? "" }, { "published", 1 }, { "synched", 0 } }, "[id]=" + documentID);
            ServiceCommunication.Instance.Upload(documentID, path, true);
            Outlook.OutlookRequestsGateway.Instance.FireMakeItFinal(true);
        }

        public void UnPublishDocument(long documentID)
        {
            DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "UploadFileLocation", "" }, { "published", 0 }, { "synched", 0 } }, "[id]=" + documentID);
            ServiceCommunication.Instance.Publish(documentID, false);
            Outlook.OutlookRequestsGateway.Instance.FireMakeItFinal(false);
        }

        public void ProtectDocument(long documentID, string path)
        {
            DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "confidential", 1 }, { "synched", 0 } }, "[id]=" + documentID);
            Outlook.OutlookRequestsGateway.Instance.FireProtectDocument(documentID, path);
        }

        public void UnProtectDocument(long documentID)
        {
            DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "confidential", 0 }, { "synched", 0 } }, "[id]=" + documentID);
            Outlook.OutlookRequestsGateway.Instance.FireUnProtectDocument(documentID);
        }
        #endregion
    }
}
