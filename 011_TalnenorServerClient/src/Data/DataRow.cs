using System;
using System.Collections.Generic;
using Talnenor.Server.API;

namespace Talnenor.Server.Client.Data
{
    /// <summary>
    /// One row of a remote table; its values are a DataValueCollection as sent to the server.
    /// </summary>
    public sealed class DataRow : DataItem
    {
        private DataValueCollection items;
        private System.Data.DataRowState rowState = System.Data.DataRowState.Unchanged;

        public DataRow(DataTable Table, long ID, IEnumerable<KeyValuePair<string, IConvertible>> Values) : base(Table)
        {
            items = new DataValueCollection(ID, Values ?? new KeyValuePair<string, IConvertible>[0]);
        }

        public long ID { get { return items.ID; } }

        public DataValueCollection Items { get { return items; } }

        public System.Data.DataRowState RowState { get { return rowState; } }

        internal void SetRowState(System.Data.DataRowState State)
        {
            rowState = State;
        }

        /// <summary>
        /// Replaces the values with those the server sent; a row with local changes keeps them.
        /// </summary>
        internal bool Load(DataValueCollection Values)
        {
            if (Values == null || Values.ID != ID) return false;
            if (rowState != System.Data.DataRowState.Unchanged) return false;
            items = Values;
            return true;
        }

        public bool Delete()
        {
            rowState = System.Data.DataRowState.Deleted;
            return true;
        }

        public IConvertible this[string Name]
        {
            get { return items[Name]; }
            set
            {
                items[Name] = value;
                if (rowState == System.Data.DataRowState.Unchanged) rowState = System.Data.DataRowState.Modified;
            }
        }

        public bool IsNull(string Name)
        {
            return !items.Contains(Name) || items.IsDBNull(Name);
        }

        public T GetValue<T>(string Name, T Default)
        {
            if (IsNull(Name)) return Default;
            object value = items[Name];
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
