using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Talnenor.Server.API;
using Talnenor.Server.API.Exchange;
using Talnenor.Server.Client.Data;
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client.Exchange
{
    /// <summary>
    /// The local rows of one content table that are waiting to be sent (the fill command gives
    /// id, synchid and deleted), each offered to the server with its element identifier. With a
    /// workspace, only items linked to it are offered.
    /// </summary>
    internal abstract class ClientObjectCollection : IDisposable
    {
        private readonly string table;
        private readonly long workspace;
        private long? categoryID;
        private DbCommand IdentifierCommand = null;

        protected ClientObjectCollection(string Table, long Workspace)
        {
            if (string.IsNullOrEmpty(Table)) throw new ArgumentNullException("Table");
            this.table = Table;
            this.workspace = Workspace;
        }

        public static ClientObjectCollection Create(string Table, long Workspace)
        {
            switch (Array.Find<string>(ContentTables.ToArray, T => string.Compare(T, Table, true) == 0))
            {
                case "IMP_Tags": return new TagsClientContentCollection(Workspace);
                case "IMP_Users": return new UsersClientContentCollection(Workspace);
                case "IMP_TagsTypes": return new TagsTypesClientContentCollection(Workspace);
                case "IMP_ContentItems": return new ContentItemsClientContentCollection(Workspace);
                case "IMP_Documents": return new DocumentsClientContentCollection(Workspace);
            }
            return null;
        }

        public string Table { get { return table; } }

        public long Workspace { get { return workspace; } }

        /// <summary>
        /// The category of the workspace tag (0 without a workspace).
        /// </summary>
        public long CategoryID
        {
            get
            {
                if (!categoryID.HasValue)
                    categoryID = workspace > 0 ? SqlHelper.ExecuteScalar<long>("SELECT [objectid] FROM [tags] WHERE [id] = " + workspace + " LIMIT 1", false) : 0;
                return categoryID.Value;
            }
        }

        /// <summary>
        /// Set when an item was held back until another one is sent; the caller makes another pass.
        /// </summary>
        public bool IsRepeat { get; protected set; }

        protected abstract DbCommand CreateFillCommand();

        protected abstract DbCommand CreateIdentifierCommand();

        protected virtual bool ValidateItem(long ID)
        {
            if (ID <= 0) return false;
            if (workspace > 0 && !IsLinked(ID)) return false;
            return ClientExchange.Instance.OnValidateItem(table, ID, true);
        }

        /// <summary>
        /// Linked directly to the workspace by a live link, in either direction.
        /// </summary>
        protected virtual bool IsLinked(long ID)
        {
            if (ID <= 0 || workspace <= 0) return false;
            if (ID == workspace) return true;
            return SqlHelper.ExecuteScalar<long>("SELECT COUNT(*) FROM [links] WHERE ([deleted] IS NULL OR [deleted] = 0) AND (([from_item_id] = " + ID + " AND [to_item_id] = " + workspace + ") OR ([from_item_id] = " + workspace + " AND [to_item_id] = " + ID + "))", false) > 0;
        }

        protected void OnError(Exception ex)
        {
            Diagnostic.Errors.OnError(this, ex);
        }

        public ClientContent[] ToArray()
        {
            List<ClientContent> items = new List<ClientContent>();
            IsRepeat = false;
            using (DbCommand fill = CreateFillCommand())
            {
                if (fill == null) return items.ToArray();
                System.Data.DataTable rows = SqlHelper.CreateTable(fill, null, false);
                if (rows == null) return items.ToArray();
                using (rows)
                    foreach (System.Data.DataRow row in rows.Rows)
                    {
                        SolidifyDataRow R = (SolidifyDataRow)row;
                        long ID = R.GetValue<long>("id", 0);
                        if (!ValidateItem(ID)) continue;
                        ElementIdentifier element = GetIdentifier(ID);
                        items.Add(new ClientContent
                        {
                            Table = table,
                            ID = ID,
                            SynchID = R.GetValue<long>("synchid", 0),
                            IsDeleted = R.GetValue<bool>("deleted", false),
                            Element = element == null ? null : new SerializableElementIdentifier(element)
                        });
                    }
            }
            return items.ToArray();
        }

        private ElementIdentifier GetIdentifier(long ID)
        {
            if (IdentifierCommand == null) IdentifierCommand = CreateIdentifierCommand();
            if (IdentifierCommand == null) return null;
            IdentifierCommand.Parameters["@ID"].Value = ID;
            System.Data.DataTable rows = SqlHelper.CreateTable(IdentifierCommand, null, false);
            if (rows == null) return null;
            using (rows)
                return rows.Rows.Count == 1 ? ElementIdentifiers.Generate(table, (SolidifyDataRow)rows.Rows[0]) : null;
        }

        public virtual void Dispose()
        {
            if (IdentifierCommand != null) IdentifierCommand.Dispose();
            IdentifierCommand = null;
        }
    }
}
