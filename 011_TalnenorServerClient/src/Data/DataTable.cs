using System;
using System.Collections.Generic;
using System.Text;
using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Data
{
    /// <summary>
    /// Something that belongs to a remote table: a column or a row.
    /// </summary>
    public abstract class DataItem : IDisposable
    {
        private readonly DataTable table;

        protected DataItem(DataTable Table)
        {
            if (Table == null) throw new ArgumentNullException("Table");
            this.table = Table;
        }

        public DataTable Table { get { return table; } }

        public virtual void Dispose() { }
    }

    /// <summary>
    /// A column of a remote table; new rows start from its default value (null).
    /// </summary>
    public sealed class DataColumn : DataItem
    {
        public readonly Field Field;

        public DataColumn(DataTable Table, Field Field) : base(Table)
        {
            if (Field == null) throw new ArgumentNullException("Field");
            this.Field = Field;
        }

        public string ColumnName { get { return Field.Name; } }

        public IConvertible DefaultValue { get; set; }
    }

    /// <summary>
    /// A server table read through the collaboration service: Fill fetches the row IDs that match
    /// Filter and Sort, rows load on first access, Update sends the changed rows back.
    /// </summary>
    public class DataTable : IDisposable
    {
        private readonly IImperaService service;
        private readonly string tableName;
        private DataColumnCollection columns;
        private DataRowCollection rows;

        public DataTable(IImperaService Service, string TableName, params Field[] Fields)
        {
            if (Service == null) throw new ArgumentNullException("Service");
            if (string.IsNullOrEmpty(TableName)) throw new ArgumentNullException("TableName");
            this.service = Service;
            this.tableName = TableName;
            this.Filter = "";
            this.Sort = "";
            this.columns = new DataColumnCollection(this);
            this.columns.Add(Fields);
            this.rows = new DataRowCollection(this);
        }

        internal TalnenorService Service { get { return service as TalnenorService; } }

        public string TableName { get { return tableName; } }

        public string Filter { get; set; }

        public string Sort { get; set; }

        public DataColumnCollection Columns { get { return columns; } }

        public DataRowCollection Rows { get { return rows; } }

        public bool Fill() { return rows.Fill(); }

        public bool HasChanges() { return rows.HasChanges(); }

        public DataRow[] GetChanges() { return rows.GetChanges(); }

        public bool Update() { return rows.Update(); }

        /// <summary>
        /// The given rows as text (one row per line), for error reports.
        /// </summary>
        public string GetData(IEnumerable<DataRow> Rows)
        {
            StringBuilder text = new StringBuilder();
            if (Rows != null)
                foreach (DataRow row in Rows)
                    if (row != null && row.Items != null)
                        text.AppendLine(row.RowState + " #" + row.ID + ": " + row.Items.ToString());
            return text.ToString();
        }

        public virtual void Dispose()
        {
            try
            {
                if (rows != null) ((IDisposable)rows).Dispose();
                if (columns != null) ((IDisposable)columns).Dispose();
            }
            finally
            {
                rows = null;
                columns = null;
            }
        }
    }
}
