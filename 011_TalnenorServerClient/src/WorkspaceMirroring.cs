/*
 * Finds and merges duplicate ("mirror") tag records in the client's local database. A
 * configuration singleton supplies the column names, table names and SQL command templates, and
 * routes each command through SqlHelper. The finder singleton hands that configuration to its base
 * class and adds a simple Find entry point, which uses the shared General connection and the local
 * user with AutoMergeMode.None. Merge moves one tag's links and its content item and document
 * shadows onto another tag of the same category, then soft-deletes the first tag, setting synched
 * to 0 on each row it changes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.Common;

using Diagnostic;
using Debug = System.Diagnostics.Debug;
using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client
{
    #region WorkspaceMirroring helper classes

    /// <summary>
    /// Maps the abstract names and queries of the base finder onto the local tags, contentitems,
    /// documents and links tables. In every query here a row counts as live when its deleted column
    /// is NULL or 0.
    /// </summary>
    public sealed class WorkspaceMirrorsFinderConfiguration : BaseWorkspaceMirrorsFinderConfiguration
    {
        #region singleton

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        static WorkspaceMirrorsFinderConfiguration instance;
        public static WorkspaceMirrorsFinderConfiguration Instance
        {
            get
            {
                if (instance == null)
                    instance = new WorkspaceMirrorsFinderConfiguration();

                return instance;
            }
        }

        private WorkspaceMirrorsFinderConfiguration() : base() { }

        #endregion

        public override string field_id => "id";

        public override string field_creator => "creator";

        public override string field_objectid => "objectid";

        public override string field_caption => "caption";

        public override string field_uid => "uid";

        public override string field_mirrors => "mirrors";

        /// <summary>
        /// Category and objectid resolve to the same column, so category filters compare against
        /// the tag's objectid; Merge below reads the category from that column too.
        /// </summary>
        public override string field_category => "objectid";

        /// <summary>
        /// Not an override, so only the command texts in this class refer to it.
        /// </summary>
        string field_deleted => "deleted";

        public override string field_cloneid => "cloneid";

        public override string field_threadid => "threadid";

        public override string field_name => "name";

        public override string field_extension => "extension";

        public override string TableName => "tags";

        public override string ContentItemsTable => "contentitems";

        public override string DocumentsTable => "documents";


        /// <summary>
        /// Builds the command from its text alone through SqlHelper; the Connection argument is not
        /// passed on.
        /// </summary>
        public override DbCommand CreateCommand(DbConnection Connection, string CommandText)
        {
            return SqlHelper.CreateCommand(CommandText);
        }

        public override DbParameter AddParameter(DbCommand Command, string Name, DbType Type, int? Size)
        {
            return SqlHelper.AddParameter(Command, Name, Type, Size);
        }

        public override DbDataReader ExecuteReader(DbCommand Command, Dictionary<string, object> Inputs)
        {
            return SqlHelper.ExecuteReader(Command, Inputs);
        }

        public override T ExecuteScalar<T>(DbCommand Command, Dictionary<string, object> Inputs, bool Nullable)
        {
            return SqlHelper.ExecuteScalar<T>(Command, Inputs, Nullable);
        }

        /// <summary>
        /// A NULL result comes back as an empty string, so callers get "" rather than null.
        /// </summary>
        public override string ExecuteStringScalar(DbCommand Command, Dictionary<string, object> Inputs)
        {
            return SqlHelper.ExecuteScalar<string>(Command, Inputs, true) ?? "";
        }

        public override void ExecuteNonQuery(DbCommand Command, Dictionary<string, object> Inputs)
        {
            SqlHelper.ExecuteNonQuery(Command, Inputs);
        }

        public override T[] ReadArray<T>(DbCommand Command, Dictionary<string, object> Inputs)
        {
            return SqlHelper.Read<T>(Command, Inputs);
        }

        public override string FindSameCommandText1 => ("SELECT [" + field_id + "], [" 
                    + field_caption + "], [" + field_objectid + "], [" + field_creator 
                    + "], [" + field_uid + "] FROM [" + TableName 
                    + "] WHERE NOT ([" + field_id + "] = @ID) AND ([" + field_caption 
                    + "] = @Name OR [" + field_uid + "] = @UID) AND ([" + field_deleted 
                    + "] IS NULL OR [" + field_deleted + "] = 0) ");

        /// <summary>
        /// {0} is filled with a comma-separated list of tag ids, and each matching row returns its
        /// id with its mirrors value.
        /// </summary>
        public override string FindSameCommandText2 => ("SELECT [" + field_id + "], [" 
                    + field_mirrors + "] FROM [" + TableName + "] WHERE [" 
                    + field_id + "] IN ({0})");

        /// <summary>
        /// Returns at most one live tag; unlike FindSameCommandText1, the id is formatted into the
        /// text through {0} rather than bound as a parameter.
        /// </summary>
        public override string ReadCommandText => ("SELECT [" + field_id + "], [" 
                    + field_caption + "], [" + field_objectid + "], [" + field_creator + "], [" 
                    + field_uid + "], [" + field_mirrors + "] FROM [" + TableName + "] WHERE ([" 
                    + field_deleted + "] IS NULL OR [" + field_deleted + "] = 0) AND ([" 
                    + field_id + "] = {0}) LIMIT 1");

        /// <summary>
        /// {0} sits inside single quotes, so the mirrors value is written as a string literal,
        /// while the id in {1} is written bare.
        /// </summary>
        public override string SetMirrorsCommandText => ("UPDATE [" + TableName + "] SET [" 
                    + field_mirrors + "] = '{0}' WHERE [" + field_id + "] = {1}");

        public override string GetMirrorsCommandText => ("SELECT [" + field_mirrors + "] FROM [" 
                    + TableName + "] WHERE [" + field_id + "] = {0} LIMIT 1");

        /// <summary>
        /// The table name is a placeholder too, so one template checks for a live row in any table
        /// that has id and deleted columns.
        /// </summary>
        public override string ExistsCommandText => ("SELECT [" + field_id + "] FROM [{0}] WHERE [" 
                    + field_id + "] = {1} AND ([" + field_deleted + "] IS NULL OR ["
                    + field_deleted + "] = 0) LIMIT 1");

        public override string SearchCommandText => ("SELECT [" + field_id + "] FROM [{0}] " 
                    + "WHERE ([" + field_deleted + "] IS NULL OR [" + field_deleted + "] = 0) AND " 
                    + " [" + field_id + "] IN ({1})");

        /// <summary>
        /// {0} is the creator id and {2},{1} together form the id list; a row comes back only for a
        /// live tag that is in that list and was created by that user.
        /// </summary>
        public override string FindCollaboratedItemsByCreatorCommandText => ("SELECT [" + field_id + "] FROM [" 
                    + TableName + "] WHERE ([" + field_deleted + "] IS NULL OR [" 
                    + field_deleted + "] = 0) AND ([" + field_creator + "] = {0}) AND [" 
                    + field_id + "] IN ({2},{1}) ");

        /// <summary>
        /// Returns the targets of live type-2 links that start at {0} and whose target is in the
        /// {2},{1} list.
        /// </summary>
        public override string FindCollaboratedItemsByLinkCommandText => ("SELECT [to_item_id] FROM [links] WHERE ([deleted] IS NULL OR [deleted] = 0) "
                    + "AND ([from_item_id] = {0}) AND ([to_item_id] IN ({2},{1})) "
                    + "AND ([linktype_id] = 2) ");

        /// <summary>
        /// Lists the live content items whose shadowof column points at tag {0}, each with its
        /// clone and thread ids.
        /// </summary>
        public override string GetShadowContentItemsCommandText => ("SELECT [" + field_id + "], [" 
                    + field_cloneid + "], [" + field_threadid + "] FROM [" + ContentItemsTable 
                    + "] WHERE ([" + field_deleted + "] IS NULL OR [" + field_deleted 
                    + "] = 0) AND ([shadowof] = {0}) ");

        /// <summary>
        /// Keeps a content item only when it is live, has no thread or is its own thread root
        /// (threadid NULL, 0 or equal to its id), shadows a live tag and is in the {0} list. {1} is
        /// appended right after the category column, so it must carry its own operator, e.g. "= 5"
        /// or "IN (5,7)".
        /// </summary>
        public override string FindInContentItemsCommandText => ("SELECT [" + ContentItemsTable + "].[" 
                    + field_id + "] FROM [" + ContentItemsTable + "] INNER JOIN [" 
                    + TableName + "] ON [" + ContentItemsTable + "].ShadowOf = [" 
                    + TableName + "].[" + field_id + "] WHERE ([" + ContentItemsTable + "].[" 
                    + field_deleted + "] IS NULL OR [" + ContentItemsTable + "].[" + field_deleted 
                    + "] = 0) AND ([" + ContentItemsTable + "].[" + field_threadid 
                    + "] IS NULL OR [" + ContentItemsTable + "].[" + field_threadid 
                    + "] = 0 OR [" + ContentItemsTable + "].[" + field_threadid 
                    + "] = [" + ContentItemsTable + "].[" + field_id + "]) AND (["
                    + TableName + "].[" + field_deleted + "] IS NULL OR [" 
                    + TableName + "].[" + field_deleted + "] = 0) AND (["
                    + TableName + "].[" + field_category + "] {1}) AND ["
                    + ContentItemsTable + "].[" + field_id + "] IN ({0})");

        /// <summary>
        /// Returns the live content items that are parents of documents shadowing tag {0}, joined
        /// through documents.parentid.
        /// </summary>
        public override string GetShadowParentsCommandText => ("SELECT [" + ContentItemsTable + "].[" 
                    + field_id + "], [" + ContentItemsTable + "].[" + field_threadid 
                    + "], [" + ContentItemsTable + "].[" + field_cloneid + "] FROM [" 
                    + DocumentsTable + "] INNER JOIN [" + ContentItemsTable + "] ON ["
                    + DocumentsTable + "].parentid = [" + ContentItemsTable + "].[" 
                    + field_id + "] WHERE ([" + DocumentsTable + "].ShadowOf = {0}) AND ([" 
                    + ContentItemsTable + "].[" + field_deleted + "] IS NULL OR [" + ContentItemsTable 
                    + "].[" + field_deleted + "] = 0)");

        /// <summary>
        /// Document names count when the document shadows {0} or its rootuid equals the @UID
        /// parameter.
        /// </summary>
        public override string GetNamesCommandText => ("SELECT [" + field_name + "], [" 
                    + field_extension + "] FROM [" + DocumentsTable + "] WHERE ([" 
                    + field_deleted + "] IS NULL OR [" + field_deleted + "] = 0) AND "
                    +  "(shadowof = {0} OR [rootuid] = @UID)");

        /// <summary>
        /// For the parent ids in {0}, lists each live document's name and extension together with
        /// the id of the live tag it shadows.
        /// </summary>
        public override string GetShadowAttachmentsCommandText => ("SELECT [" + TableName + "].[" + field_id + "], [" 
                    + DocumentsTable + "].[" + field_name + "], [" + DocumentsTable + "].[" 
                    + field_extension + "] FROM [" + DocumentsTable + "] INNER JOIN [" 
                    + TableName + "] ON [" + DocumentsTable + "].shadowof = [" 
                    + TableName + "].[" + field_id + "] WHERE [" + DocumentsTable  
                    + "].parentid IN ({0}) AND ([" + DocumentsTable + "].[" 
                    + field_deleted + "] IS NULL OR [" + DocumentsTable + "].[" 
                    + field_deleted + "] = 0) AND ([" + TableName + "].[" 
                    + field_deleted + "] IS NULL OR [" + TableName + "].["
                    + field_deleted + "] = 0)");

        /// <summary>
        /// Returns a row only when a live type-2 link runs from {0} to {1}, so an empty result
        /// means there is no such link.
        /// </summary>
        public override string GetWorkspaceCollaboratorCommandText => ("SELECT from_item_id FROM Links WHERE "
                    + "(deleted IS NULL OR deleted = 0) AND (linktype_id = 2) AND "
                    + "(from_item_id = {0}) AND (to_item_id = {1}) LIMIT 1");
    }

	/// <summary>
	/// Binds the configuration singleton to the base finder and implements Merge with direct SQL on
	/// the local tables; the two automatic-mode overrides throw.
	/// </summary>
	public sealed class WorkspaceMirrorsFinder : BaseWorkspaceMirrorsFinder
    {
        #region singleton

        /// <summary>
        /// Created on the first read of Instance and reused after that; the constructor passes the
        /// configuration singleton to the base class.
        /// </summary>
        static WorkspaceMirrorsFinder instance;
        public static WorkspaceMirrorsFinder Instance
        {
            get
            {
                if (instance == null)
                    instance = new WorkspaceMirrorsFinder();

                return instance;
            }
        }

        private WorkspaceMirrorsFinder() : base(WorkspaceMirrorsFinderConfiguration.Instance) { }

        #endregion

        /// <summary>Finds mirrors of a server-side item</summary>
        /// <param name="ID">Item id to find mirrors for</param>
        /// <returns>Item id found, or zero</returns>
        public long Find(long ID)
        {
            long result = 0;

            try
            {
                result = base.Find(General.Connection, General.LocalUserID, ID, AutoMergeMode.None);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }

            return result;
        }

        /// <summary>
        /// Returns false without writing anything when any id is not positive, NewID is unset, the
        /// source has no positive category or the target's category differs. Once the checks pass,
        /// a failed insert returns false with the links inserted before it left in place. After the
        /// inserts succeed, the four UPDATE statements run one after another and the method returns
        /// true.
        /// </summary>
        public override bool Merge(DbConnection Connection, long User, long Source, long Target)
        {
            Debug.WriteLine("Merge(User:=" + User + ",  Source:=" + Source + ",  Target:=" + Target + ")", GetType().Name);

            if (Source <= 0 || Target <= 0 || User <= 0)
                return false;

            if (General.NewID == null)
            {
                Debug.WriteLine("NewID function is undefined", GetType().Name + "!Merge");
                return false;
            }

            // source.category defined && target.category == source.category
            {
                // A category of 0 or less stops the merge, so a source tag without a positive
                // objectid is never merged.
                long category = SqlHelper.ExecuteScalar<long>("SELECT objectid FROM Tags WHERE ID = " + Source + " LIMIT 1", false);
                if (category <= 0)
                {
                    Debug.WriteLine("Source category is undefined", GetType().Name + "!Merge");
                    return false;
                }

                // Example: a source in category 5 and a target in category 7 return false here.
                // Merging is allowed only within one category.
                long targetCategory = SqlHelper.ExecuteScalar<long>("SELECT objectid FROM Tags WHERE ID = " + Target + " LIMIT 1", false);
                if (targetCategory != category)
                {
                    Debug.WriteLine("Wrong target category", GetType().Name + "!Merge");
                    return false;
                }
            }

            // Every new link row is collected before any is written, so a NewID failure during
            // either read leaves the Links table untouched.
            List<Dictionary<string, object>> items = new List<Dictionary<string, object>>();

            // source.parent.links.filter(from == source) -> from = target
            {
                // from_item_id is left out of the select because it is added below with the target
                // id; selecting it as well would make the later Add throw on a duplicate key.
                string sql = "SELECT linktype_id, source_object_id, target_object_id, to_item_id FROM Links WHERE (from_item_id = " + Source + ") AND (deleted IS NULL OR deleted = 0)";
                using (var command = SqlHelper.CreateCommand(sql))
                using (var r = SqlHelper.ExecuteReader(command))
                    if (r != null) while (r.Read())
                        {
                            // Each copy gets a fresh id, and a non-positive id aborts the merge.
                            long linkId = General.NewID();
                            if (linkId <= 0)
                                return false;

                            // Column names become keys matched without regard to case, and each
                            // value is read as a 64-bit integer, with NULL stored as 0. Example:
                            // with Source 10 and Target 20, a row (linktype_id 2, source_object_id
                            // 5, target_object_id 6, to_item_id 30) gives those four values plus
                            // from_item_id 20 and a new id.
                            var BindList = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                            for (int i = 0; i < r.FieldCount; i++)
                            {
                                string key = r.GetName(i);
                                long value = r.IsDBNull(i) ? 0 : r.GetInt64(i);
                                BindList.Add(key, value);
                            }

                            BindList.Add("from_item_id", Target);
                            BindList.Add("id", linkId);

                            items.Add(BindList);
                        }
            }

            // source.parent.links.filter(to == source) -> to = target
            {
                // Handles incoming links the same way: to_item_id is left out of the select and
                // added below as Target.
                string sql = "SELECT linktype_id, source_object_id, target_object_id, from_item_id FROM Links WHERE (to_item_id = " + Source + ") AND (deleted IS NULL OR deleted = 0)";
                using (var command = SqlHelper.CreateCommand(sql))
                using (var r = SqlHelper.ExecuteReader(command))
                    if (r != null) while (r.Read())
                        {
                            long linkId = General.NewID();
                            if (linkId <= 0)
                                return false;

                            var BindList = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                            for (int i = 0; i < r.FieldCount; i++)
                            {
                                string key = r.GetName(i);
                                long value = r.IsDBNull(i) ? 0 : r.GetInt64(i);
                                BindList.Add(key, value);
                            }

                            BindList.Add("to_item_id", Target);
                            BindList.Add("id", linkId);

                            items.Add(BindList);
                        }
            }

            // Stops at the first failed insert; rows inserted before it stay, as nothing here
            // removes them.
            foreach (Dictionary<string, object> BindList in items)
                if (!SqlHelper.InsertRow("Links", BindList))
                {
                    Debug.WriteLine("Failed to insert link", GetType().Name + "!Merge");
                    return false;
                }

            // source.parent.links.filter(from == source or to == source) -> deleted, !synched
            {
                // Runs only after the copies are inserted. Each copy has Target on the end that
                // was rewritten, so this update soft-deletes the originals that still name Source
                // and sets synched to 0 on them.
                string sql = "UPDATE Links SET [deleted] = 1, synched = 0 "
                         + " WHERE (to_item_id = " + Source + " OR from_item_id = " + Source + ") "
                         + "AND (deleted IS NULL OR deleted = 0)";

                using (var command = SqlHelper.CreateCommand(sql))
                    SqlHelper.ExecuteNonQuery(command);
            }

            // source.parent.contentitems.filter(shadowof == source) -> shadowof = target && !synched
            {
                // Repoints every content item that shadowed the source to the target. There is no
                // deleted filter here, so deleted rows are repointed too.
                string sql = "UPDATE contentitems SET [shadowof] = " + Target + ", synched = 0 "
                         + " WHERE (shadowof = " + Source + ")";

                using (var command = SqlHelper.CreateCommand(sql))
                    SqlHelper.ExecuteNonQuery(command);
            }

            // source.parent.documents.filter(shadowof == source) -> shadowof = target && !synched
            {
                // Repoints documents in the same way, also without a deleted filter.
                string sql = "UPDATE documents SET [shadowof] = " + Target + ", synched = 0 "
                         + " WHERE (shadowof = " + Source + ")";

                using (var command = SqlHelper.CreateCommand(sql))
                    SqlHelper.ExecuteNonQuery(command);
            }

            {
                // source.parent -> deleted = true && !synched
                string sql = "UPDATE tags SET [deleted] = 1, synched = 0 "
                         + " WHERE (id = " + Source + ")";

                // Soft-deletes the source tag last, after the rows that referred to it have been
                // moved to the target.
                using (var command = SqlHelper.CreateCommand(sql))
                    SqlHelper.ExecuteNonQuery(command);
            }

            return true;
        }

        /// <summary>
        /// Throws on every call, so the company automatic mode cannot be applied through this
        /// finder.
        /// </summary>
        protected override long[] ApplyCompanyAutoMode(DbConnection Connection, long ID, long[] items)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws on every call, so the shared automatic mode cannot be applied through this finder
        /// either.
        /// </summary>
        protected override long[] ApplySharedAutoMode(DbConnection Connection, long ID, long[] items)
        {
            throw new NotSupportedException();
        }
    }

    #endregion
}
