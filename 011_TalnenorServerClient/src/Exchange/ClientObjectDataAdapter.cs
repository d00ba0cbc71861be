using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client.Exchange
{
    /// <summary>
    /// Reads a whole local content table into a DataTable and writes its changes back (insert,
    /// update and delete by [id]); maps column names between the local table and the server table.
    /// </summary>
    internal sealed class ClientObjectDataAdapter
    {
        /// <summary>
        /// Local bookkeeping columns the exchange sets itself; they are never copied.
        /// </summary>
        private static readonly string[] SynchColumns = { "id", "synchid", "synched", "synchdate", "deleted" };

        private static readonly Dictionary<Type, DbType> DbTypes = new Dictionary<Type, DbType>
        {
            { typeof(long), DbType.Int64 }, { typeof(int), DbType.Int32 }, { typeof(short), DbType.Int16 },
            { typeof(byte), DbType.Byte }, { typeof(bool), DbType.Boolean }, { typeof(DateTime), DbType.DateTime },
            { typeof(double), DbType.Double }, { typeof(float), DbType.Single }, { typeof(decimal), DbType.Decimal },
            { typeof(byte[]), DbType.Binary },
        };

        private readonly FieldMapping Mapping;
        private readonly Sql.SqlDataAdapter Adapter = new Sql.SqlDataAdapter();
        private List<string> Columns;

        private ClientObjectDataAdapter(FieldMapping Mapping)
        {
            this.Mapping = Mapping;
            Adapter.SelectCommand = SqlHelper.CreateCommand("SELECT * FROM [" + Mapping.Table + "]");
        }

        public static ClientObjectDataAdapter Create(string Table)
        {
            if (Array.Find<string>(ContentTables.ToArray, T => string.Compare(T, Table, true) == 0) == null) return null;
            return new ClientObjectDataAdapter(FieldMapping.Instance(Table));
        }

        public string LocalTable { get { return Mapping.Table; } }

        public bool CanInsert { get { return true; } }

        public bool CanModify(string Field)
        {
            if (string.IsNullOrEmpty(Field)) return false;
            if (Array.Exists(SynchColumns, C => string.Compare(C, Field, true) == 0)) return false;
            return Columns == null || Columns.Exists(C => string.Compare(C, Field, true) == 0);
        }

        public string ClientToServer(string Field) { return Mapping.ClientToServer(Field); }

        public string ServerToClient(string Field) { return Mapping.ServerToClient(Field); }

        /// <summary>
        /// Builds the insert, update and delete commands from the local table's columns; Force
        /// rebuilds them.
        /// </summary>
        public void Prepare(bool Force)
        {
            if (Columns != null && !Force) return;
            List<string> columns = new List<string>();
            Dictionary<string, DbType> types = new Dictionary<string, DbType>(StringComparer.OrdinalIgnoreCase);
            using (DbCommand schema = SqlHelper.CreateCommand("SELECT * FROM [" + LocalTable + "] LIMIT 1"))
            using (DataTable table = SqlHelper.CreateTable(schema, null, true))
                foreach (DataColumn column in table.Columns)
                {
                    columns.Add(column.ColumnName);
                    DbType type;
                    types[column.ColumnName] = DbTypes.TryGetValue(column.DataType, out type) ? type : DbType.String;
                }
            if (!columns.Exists(C => string.Compare(C, "id", true) == 0))
                throw new DataException("TABLE [" + LocalTable + "] HAS NO [id] COLUMN");

            DbCommand insert = SqlHelper.CreateCommand("");
            DbCommand update = SqlHelper.CreateCommand("");
            DbCommand delete = SqlHelper.CreateCommand("DELETE FROM [" + LocalTable + "] WHERE [id] = @id");
            List<string> names = new List<string>(), values = new List<string>(), sets = new List<string>();
            for (int i = 0; i < columns.Count; i++)
            {
                string p = "@p" + i;
                names.Add("[" + columns[i] + "]");
                values.Add(p);
                if (string.Compare(columns[i], "id", true) != 0) sets.Add("[" + columns[i] + "] = " + p);
                insert.AddParameter(p, types[columns[i]]).SourceColumn = columns[i];
                update.AddParameter(p, types[columns[i]]).SourceColumn = columns[i];
            }
            update.AddParameter("@id", DbType.Int64).SourceColumn = "id";
            delete.AddParameter("@id", DbType.Int64).SourceColumn = "id";
            insert.CommandText = "INSERT INTO [" + LocalTable + "] (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", values) + ")";
            update.CommandText = "UPDATE [" + LocalTable + "] SET " + string.Join(", ", sets) + " WHERE [id] = @id";
            Adapter.InsertCommand = insert;
            Adapter.UpdateCommand = update;
            Adapter.DeleteCommand = delete;
            Columns = columns;
        }

        public DataTable CreateDataTable()
        {
            Prepare(false);
            return SqlHelper.CreateTable(Adapter);
        }

        public void UpdateDataTable(DataTable Table)
        {
            Prepare(false);
            SqlHelper.UpdateTable(Adapter, Table);
        }
    }
}
