using System;

namespace Talnenor.Server.Client.Data
{
    /// <summary>
    /// One view over either a local row (System.Data.DataRow, IsClient) or a remote row
    /// (Data.DataRow, IsServer), so field values can be read and written the same way.
    /// </summary>
    public sealed class SolidifyDataRow
    {
        private readonly System.Data.DataRow client;
        private readonly DataRow server;

        private SolidifyDataRow(System.Data.DataRow Row) { client = Row; }

        private SolidifyDataRow(DataRow Row) { server = Row; }

        public bool IsClient { get { return client != null; } }

        public bool IsServer { get { return server != null; } }

        public static explicit operator SolidifyDataRow(System.Data.DataRow Row)
        {
            return Row == null ? null : new SolidifyDataRow(Row);
        }

        /// <summary>
        /// A copy of the reader's current record, seen as a local row.
        /// </summary>
        public static explicit operator SolidifyDataRow(System.Data.Common.DbDataReader Reader)
        {
            if (Reader == null) return null;
            System.Data.DataTable table = new System.Data.DataTable();
            for (int i = 0; i < Reader.FieldCount; i++)
                table.Columns.Add(Reader.GetName(i), Reader.GetFieldType(i));
            object[] values = new object[Reader.FieldCount];
            Reader.GetValues(values);
            return new SolidifyDataRow(table.Rows.Add(values));
        }

        public static explicit operator SolidifyDataRow(DataRow Row)
        {
            return Row == null ? null : new SolidifyDataRow(Row);
        }

        /// <summary>
        /// Default when the field is missing or null.
        /// </summary>
        public T GetValue<T>(string Name, T Default)
        {
            if (string.IsNullOrEmpty(Name)) throw new ArgumentNullException("Name");
            if (server != null) return server.GetValue<T>(Name, Default);
            if (!client.Table.Columns.Contains(Name) || client.IsNull(Name)) return Default;
            object value = client[Name];
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public void SetValue(string Name, object Value)
        {
            if (string.IsNullOrEmpty(Name)) throw new ArgumentNullException("Name");
            if (server != null) server[Name] = Value == null ? DBNull.Value : (IConvertible)Value;
            else client[Name] = Value ?? DBNull.Value;
        }
    }
}
