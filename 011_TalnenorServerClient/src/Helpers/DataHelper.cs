using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml;

namespace Talnenor.Server.Client.Helpers
{
    /// <summary>
    /// Local-database reads and writes shared by the upload services: synch state of rows, thread,
    /// comment and attachment lookups, and the XML elements (users, workspaces, tags) that go into
    /// the rows sent to the server.
    /// </summary>
    internal static class DataHelper
    {
        private const string NotDeleted = "([deleted] IS NULL OR [deleted] = 0)";

        private static string Quote(string Table)
        {
            if (string.IsNullOrEmpty(Table)) throw new ArgumentNullException("Table");
            return "[" + Table.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The item may be sent to the server (asks the exchange validation handlers).
        /// </summary>
        public static bool Validate(string Table, long ID, bool Prepare)
        {
            return ID > 0 && Exchange.ClientExchange.Instance.OnValidateItem(Table, ID, Prepare);
        }

        /// <summary>
        /// The server ID the row is synchronised with (0 if none); Deleted selects deleted rows
        /// instead of live ones, Filter adds a condition.
        /// </summary>
        public static long GetSynchInfo(string Table, long ID, string Filter = null, bool Deleted = false)
        {
            if (ID <= 0) return 0;
            string where = "[id] = " + ID + " AND " + (Deleted ? "NOT " : "") + NotDeleted;
            if (!string.IsNullOrEmpty(Filter)) where += " AND (" + Filter + ")";
            return SqlHelper.ExecuteScalar<long>("SELECT [synchid] FROM " + Quote(Table) + " WHERE " + where + " LIMIT 1", false);
        }

        /// <summary>
        /// Marks the row synched with the given server ID; 0 marks it for sending again, null keeps
        /// the stored server ID and only marks the row synched.
        /// </summary>
        public static void SetSynchInfo(string Table, long ID, long? SynchID, bool Deleted = false)
        {
            if (ID <= 0) throw new ArgumentOutOfRangeException("ID");
            using (DbCommand command = SqlHelper.CreateCommand("UPDATE " + Quote(Table) + " SET " + (SynchID.HasValue ? "[synchid] = @SynchID, " : "") + "[synched] = @Synched WHERE [id] = @ID AND " + (Deleted ? "NOT " : "") + NotDeleted))
            {
                if (SynchID.HasValue) command.AddParameter("@SynchID", DbType.Int64).Value = SynchID.Value;
                command.AddParameter("@Synched", DbType.Int32).Value = SynchID.HasValue && SynchID.Value <= 0 ? 0 : 1;
                command.AddParameter("@ID", DbType.Int64).Value = ID;
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        public static bool IsDeleted(string Table, long ID)
        {
            return ID > 0 && SqlHelper.ExecuteScalar<long>("SELECT [id] FROM " + Quote(Table) + " WHERE [id] = " + ID + " AND NOT " + NotDeleted + " LIMIT 1", false) == ID;
        }

        /// <summary>
        /// A live row created by the local user (or with no creator) may be sent again whole.
        /// </summary>
        public static bool CanForceUpdate(string Table, long ID)
        {
            if (ID <= 0) return false;
            long creator = SqlHelper.ExecuteScalar<long>("SELECT [creator] FROM " + Quote(Table) + " WHERE [id] = " + ID + " AND " + NotDeleted + " LIMIT 1", false);
            return creator <= 0 || creator == General.LocalUserID;
        }

        /// <summary>
        /// The thread a content item belongs to; an item without one is its own thread when Self.
        /// </summary>
        public static long GetThreadID(long ID, bool Self)
        {
            if (ID <= 0) return 0;
            Dictionary<string, object> row;
            using (DbCommand command = SqlHelper.CreateCommand("SELECT [id], [threadid] FROM [contentitems] WHERE [id] = " + ID + " AND " + NotDeleted + " LIMIT 1"))
                row = SqlHelper.ReadRow(command);
            if (row == null || GetValue<long>(row, "id") != ID) return 0;
            long thread = GetValue<long>(row, "threadid");
            return thread > 0 ? thread : (Self ? ID : 0);
        }

        public static bool GetContentItem(long ID, out string UID, out long SynchID, out long SenderID)
        {
            UID = null; SynchID = 0; SenderID = 0;
            if (ID <= 0) return false;
            Dictionary<string, object> row;
            using (DbCommand command = SqlHelper.CreateCommand("SELECT [id], [uid], [synchid], [sender] FROM [contentitems] WHERE [id] = " + ID + " AND " + NotDeleted + " LIMIT 1"))
                row = SqlHelper.ReadRow(command);
            if (row == null || GetValue<long>(row, "id") != ID) return false;
            UID = (GetValue<string>(row, "uid") ?? "").Trim();
            SynchID = GetValue<long>(row, "synchid");
            SenderID = GetValue<long>(row, "sender");
            return true;
        }

        /// <summary>
        /// The UID and the server ID of a live document.
        /// </summary>
        public static bool GetDocumentItem(long ID, out string UID, out long SynchID)
        {
            UID = null; SynchID = 0;
            if (ID <= 0) return false;
            Dictionary<string, object> row;
            using (DbCommand command = SqlHelper.CreateCommand("SELECT [id], [uid], [synchid] FROM [documents] WHERE [id] = " + ID + " AND " + NotDeleted + " LIMIT 1"))
                row = SqlHelper.ReadRow(command);
            if (row == null || GetValue<long>(row, "id") != ID) return false;
            UID = (GetValue<string>(row, "uid") ?? "").Trim();
            SynchID = GetValue<long>(row, "synchid");
            return !string.IsNullOrEmpty(UID);
        }

        public static long[] GetComments(long ID)
        {
            return ReadIDs("SELECT [id] FROM [contentitems] WHERE [threadid] = " + ID + " AND NOT [id] = " + ID + " AND " + NotDeleted);
        }

        public static long[] GetAttachments(long ID)
        {
            return ReadIDs("SELECT [id] FROM [documents] WHERE [parentid] = " + ID + " AND " + NotDeleted);
        }

        /// <summary>
        /// Tags this tag is linked to (its parents); Deleted gives the removed links instead.
        /// </summary>
        public static long[] GetTagParents(long ID, bool Deleted)
        {
            return ReadIDs("SELECT [links].[to_item_id] FROM [links] INNER JOIN [tags] ON [links].[to_item_id] = [tags].[id] WHERE [links].[from_item_id] = " + ID + " AND " + (Deleted ? "NOT " : "") + "([links].[deleted] IS NULL OR [links].[deleted] = 0)");
        }

        public static long[] GetTagChildren(long ID, bool Deleted)
        {
            return ReadIDs("SELECT [links].[from_item_id] FROM [links] INNER JOIN [tags] ON [links].[from_item_id] = [tags].[id] WHERE [links].[to_item_id] = " + ID + " AND " + (Deleted ? "NOT " : "") + "([links].[deleted] IS NULL OR [links].[deleted] = 0)");
        }

        private static long[] ReadIDs(string CommandText)
        {
            List<long> result = new List<long>();
            using (DbCommand command = SqlHelper.CreateCommand(CommandText))
            using (DbDataReader reader = SqlHelper.ExecuteReader(command))
                if (reader != null)
                    while (reader.Read())
                        if (!reader.IsDBNull(0)) result.Add(Convert.ToInt64(reader.GetValue(0)));
            return result.ToArray();
        }

        /// <summary>
        /// A column of a row read with ReadRow; default(T) when it is missing or null.
        /// </summary>
        public static T GetValue<T>(Dictionary<string, object> Row, string Name)
        {
            object value;
            if (Row == null || !Row.TryGetValue(Name, out value) || value == null || value is DBNull) return default(T);
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }

        private static XmlElement Append(XmlNode Parent, string Name)
        {
            XmlDocument doc = Parent as XmlDocument ?? Parent.OwnerDocument;
            return (XmlElement)Parent.AppendChild(doc.CreateElement("", Name, ""));
        }

        /// <summary>
        /// Appends the user as an element (ID = server ID, or the local ID before the first
        /// synchronisation); false when the user is not in the local people table.
        /// </summary>
        public static bool LoadUser(XmlNode Parent, string Name, long ID)
        {
            if (Parent == null) throw new ArgumentNullException("Parent");
            if (ID <= 0) return false;
            Dictionary<string, object> row;
            using (DbCommand command = SqlHelper.CreateCommand("SELECT [id], [synchid], [name], [email] FROM [people] WHERE [id] = " + ID + " OR [synchid] = " + ID + " LIMIT 1"))
                row = SqlHelper.ReadRow(command);
            if (row == null || GetValue<long>(row, "id") <= 0) return false;
            long synchID = GetValue<long>(row, "synchid");
            XmlElement user = Append(Parent, Name);
            user.SetAttribute("ID", (synchID > 0 ? synchID : GetValue<long>(row, "id")).ToString());
            user.SetAttribute("Name", (GetValue<string>(row, "name") ?? "").Trim());
            user.SetAttribute("Email", (GetValue<string>(row, "email") ?? "").Trim());
            return true;
        }

        private static Dictionary<string, object> ReadTag(long ID)
        {
            using (DbCommand command = SqlHelper.CreateCommand("SELECT [tags].[id], [tags].[synchid], [tags].[caption], [tags].[objectid], [tags].[selfparent], [tags].[uid], [tags].[uniqueid], [tags].[creator], [tags].[deleted], [tags].[stages], [tags].[ispublic], [tags].[following], [tags].[shadowrootid], [tagstypes].[name] AS [categoryname] FROM [tags] LEFT OUTER JOIN [tagstypes] ON [tags].[objectid] = [tagstypes].[id] WHERE [tags].[id] = " + ID + " LIMIT 1"))
                return SqlHelper.ReadRow(command);
        }

        /// <summary>
        /// Appends the workspace (tag) as an element; no tag (ID 0) writes nothing. False when the
        /// tag is not in the local store.
        /// </summary>
        public static bool LoadWorkspace(XmlNode Parent, string Name, long ID, string RootUID, string CommandKey, string UniqueID = null)
        {
            if (Parent == null) throw new ArgumentNullException("Parent");
            if (ID <= 0) return true;
            Dictionary<string, object> row = ReadTag(ID);
            if (row == null || GetValue<long>(row, "id") != ID) return false;
            long synchID = GetValue<long>(row, "synchid");
            string uid = (GetValue<string>(row, "uid") ?? "").Trim();
            XmlElement ws = Append(Parent, Name);
            ws.SetAttribute("ID", (synchID > 0 ? synchID : ID).ToString());
            ws.SetAttribute("Name", (GetValue<string>(row, "caption") ?? "").Trim());
            ws.SetAttribute("CategoryID", GetValue<long>(row, "objectid").ToString());
            ws.SetAttribute("ParentID", GetSynchInfo("tags", GetValue<long>(row, "selfparent")).ToString());
            ws.SetAttribute("Category", (GetValue<string>(row, "categoryname") ?? "").Trim());
            ws.SetAttribute("UID", string.IsNullOrEmpty(uid) ? (RootUID ?? "") : uid);
            ws.SetAttribute("Creator", GetSynchInfo("people", GetValue<long>(row, "creator")).ToString());
            ws.SetAttribute("UniqueID", UniqueID ?? (GetValue<string>(row, "uniqueid") ?? ""));
            ws.SetAttribute("CommandKey", CommandKey ?? "");
            ws.SetAttribute("Deleted", GetValue<bool>(row, "deleted") ? "true" : "false");
            return true;
        }

        /// <summary>
        /// The workspace settings sent with a tag update.
        /// </summary>
        public static bool LoadWorkspace(long ID, out string Stages, out int? IsPublic, out string Followers, out long? SynchID, out string ShadowRootUID)
        {
            Stages = null; IsPublic = null; Followers = null; SynchID = null; ShadowRootUID = null;
            if (ID <= 0) return false;
            Dictionary<string, object> row = ReadTag(ID);
            if (row == null || GetValue<long>(row, "id") != ID) return false;
            Stages = GetValue<string>(row, "stages");
            object isPublic;
            if (row.TryGetValue("ispublic", out isPublic) && isPublic != null && !(isPublic is DBNull)) IsPublic = Convert.ToInt32(isPublic);
            Followers = GetValue<string>(row, "following");
            SynchID = GetValue<long>(row, "synchid");
            long shadowRoot = GetValue<long>(row, "shadowrootid");
            if (shadowRoot > 0)
                ShadowRootUID = SqlHelper.ExecuteScalar<string>("SELECT [uid] FROM [tags] WHERE [id] = " + shadowRoot + " LIMIT 1", true);
            return true;
        }

        /// <summary>
        /// Appends an element holding the tags the item is linked to (live links), each as a Tag
        /// element; the workspace the item belongs to (ShadowOf) is left out.
        /// </summary>
        public static void LoadTags(XmlNode Parent, string Table, long ID, string CommandKey, string Name, string Filter, long ShadowOf)
        {
            if (Parent == null) throw new ArgumentNullException("Parent");
            XmlElement tags = Append(Parent, Name);
            string where = "[links].[from_item_id] = " + ID + " AND ([links].[deleted] IS NULL OR [links].[deleted] = 0) AND ([tags].[deleted] IS NULL OR [tags].[deleted] = 0) AND NOT [tags].[id] = " + ShadowOf;
            if (!string.IsNullOrEmpty(Filter)) where += " AND (" + Filter + ")";
            foreach (long tagID in ReadIDs("SELECT [tags].[id] FROM [links] INNER JOIN [tags] ON [links].[to_item_id] = [tags].[id] WHERE " + where))
            {
                Dictionary<string, object> row = ReadTag(tagID);
                if (row == null) continue;
                long synchID = GetValue<long>(row, "synchid");
                XmlElement tag = Append(tags, "Tag");
                tag.SetAttribute("ID", (synchID > 0 ? synchID : tagID).ToString());
                tag.SetAttribute("ShadowRootID", GetSynchInfo("tags", GetValue<long>(row, "shadowrootid")).ToString());
                tag.SetAttribute("CategoryID", GetValue<long>(row, "objectid").ToString());
                tag.SetAttribute("ParentID", GetSynchInfo("tags", GetValue<long>(row, "selfparent")).ToString());
                tag.SetAttribute("UID", (GetValue<string>(row, "uid") ?? "").Trim());
                tag.SetAttribute("CommandKey", CommandKey ?? "");
                tag.SetAttribute("Name", (GetValue<string>(row, "caption") ?? "").Trim());
                tag.SetAttribute("CategoryName", (GetValue<string>(row, "categoryname") ?? "").Trim());
            }
        }
    }
}
