/*
 * Supplies a minimal ADO.NET command and parameter collection whose execution is handed to
 * SqlHelper. SqlCommand lazily creates a SqlParameterCollection, which keeps parameters in a list
 * sorted by name, compared case-insensitively under the current culture, so a parameter's index is
 * its place in that name order and each name appears once. The command ignores connection,
 * transaction and command type settings, and its Execute methods pass the whole command to
 * SqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Talnenor.Server.Client.Helpers;


namespace Talnenor.Server.Client.Sql
{
    #region SqlParameterCollection
    sealed class SqlParameterCollection : DbParameterCollection
    {

        /// <summary>
        /// Keyed by ParameterName; because keys are sorted, indexes shift whenever a name that
        /// sorts earlier is added or removed.
        /// </summary>
        private SortedList<string, SqlParameter> items;
        public SqlParameterCollection()
            : base()
        {
            // Under CurrentCultureIgnoreCase "@Id" and "@ID" are the same key, so whichever is
            // added second is rejected.
            items = new SortedList<string, SqlParameter>(StringComparer.CurrentCultureIgnoreCase);
        }
        ~SqlParameterCollection()
        {
            items = null;
        }

        public override void CopyTo(Array array, int index)
        {
            if (array != null
                && index >= 0
                && index < array.Length)
                (items as System.Collections.ICollection).CopyTo(array, index);
        }
        public override int Count
        {
            get
            {
                return (items as System.Collections.ICollection).Count;
            }
        }
        public override System.Collections.IEnumerator GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
        public override bool IsFixedSize
        {
            get { return false; }
        }
        public override bool IsReadOnly
        {
            get { return items.Values.IsReadOnly; }
        }
        public override bool IsSynchronized
        {
            get { return (items as System.Collections.ICollection).IsSynchronized; }
        }
        public override object SyncRoot
        {
            get { return (items as System.Collections.ICollection).SyncRoot; }
        }

        public override int Add(object value)
        {
            SqlParameter sp = value as SqlParameter;
            if (sp == null) return -1;
            string key = sp.ParameterName;
            if (String.IsNullOrEmpty(key))
                return -1;
            if (this.Contains(key))
                return -1;

            items.Add(key, sp);
            return IndexOf(key);
        }
        public override void AddRange(Array values)
        {
            if (values == null ||
                 values.Length <= 0)
                return;
            // Each element goes through Add, so rejected elements are skipped without stopping the
            // loop.
            foreach (object value in values)
                this.Add(value);
        }
        public override void Clear()
        {
            items.Clear();
        }
        public override bool Contains(string value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            return this.IndexOf(value) >= 0;
        }
        public override bool Contains(object value)
        {
            if (Object.ReferenceEquals(value, null))
                return false;

            return this.IndexOf(value) >= 0;
        }
        protected override DbParameter GetParameter(string parameterName)
        {
            if (String.IsNullOrEmpty(parameterName) ||
                    this.Count <= 0)
                return null;
            SqlParameter sp;
            // Lookup uses the case-insensitive comparer, so "@id" finds a parameter stored as
            // "@ID"; an unknown name gives null rather than an exception.
            return items.TryGetValue(parameterName, out sp) ? sp : null;
        }
        protected override DbParameter GetParameter(int index)
        {
            // Out-of-range indexes give null instead of throwing.
            if (index < 0 || index >= Count)
                return null;
            return items.Values[index];
        }
        public override int IndexOf(string parameterName)
        {
            if (String.IsNullOrEmpty(parameterName) ||
                this.Count <= 0) return -1;
            return items.IndexOfKey(parameterName);
        }
        public override int IndexOf(object value)
        {
            SqlParameter sp = value as SqlParameter;
            if (sp == null ||
                this.Count <= 0) return -1;
            // Searches the stored values rather than the names.
            return items.IndexOfValue(sp);
        }
        public override void Insert(int index, object value)
        {
            // The index is not used: the parameter is added by name and lands at its sorted
            // position, or is rejected like any Add.
            Add(value);
        }
        public override void Remove(object value)
        {
            SqlParameter sp = value as SqlParameter;
            if (sp == null || this.Count <= 0)
                return;
            // The parameter is removed as a stored value first and then whatever is stored under
            // its name, so passing one that is not in the collection still removes a stored
            // parameter of the same name.
            if (items.ContainsValue(sp)) items.RemoveAt(items.IndexOfValue(sp));
            if (!String.IsNullOrEmpty(sp.ParameterName))
                if (items.ContainsKey(sp.ParameterName)) items.Remove(sp.ParameterName);
        }
        public override void RemoveAt(string parameterName)
        {
            if (String.IsNullOrEmpty(parameterName))
                return;
            if (Count <= 0)
                return;
            SqlParameter sp;
            // An unknown name returns quietly; a found parameter goes through Remove, which drops
            // it by value and by name.
            if (!items.TryGetValue(parameterName, out sp) ||
                 sp == null)
                return;
            Remove(sp);
        }
        public override void RemoveAt(int index)
        {
            if (index < 0 || index >= items.Count) return;
            items.RemoveAt(index);
        }

        /// <summary>
        /// The value is removed before it is renamed, because its key in the list is its old name.
        /// Any parameter already stored under the new name is removed first. If the new name is
        /// empty, Add rejects it and the parameter is left out of the collection.
        /// </summary>
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            RemoveAt(parameterName);
            Remove(value);
            value.ParameterName = parameterName;
            Add(value);
        }
        protected override void SetParameter(int index, DbParameter value)
        {
            if (index < 0 ||
                index >= Count ||
                value == null)
                return;
            // Replaces the entry at index with value, which is then stored under its own name and
            // may move. Example: with "@a" and "@c", setting index 0 to a parameter named "@d"
            // leaves "@c" at 0 and "@d" at 1.
            RemoveAt(index);
            SetParameter(value.ParameterName, value);
        }

    }
    #endregion


    #region SqlCommand
    sealed class SqlCommand : DbCommand
    {
        /// <summary>
        /// Created on first access through DbParameterCollection and kept for the life of the
        /// command.
        /// </summary>
        private DbParameterCollection parameters;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }

        /// <summary>
        /// UpdatedRowSource, DesignTimeVisible and CommandType are fixed values whose setters
        /// discard what is assigned.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource
        {
            get { return UpdateRowSource.None; }
            set { }
        }
        public override bool DesignTimeVisible
        {
            get { return false; }
            set { }
        }
        public override CommandType CommandType
        {
            get { return CommandType.Text; }
            set { }
        }

        protected override DbConnection DbConnection
        {
            // No connection or transaction is held; only text, timeout and parameters reach
            // SqlHelper with the command.
            get { return null; }
            set { }
        }
        protected override DbTransaction DbTransaction
        {
            get { return null; }
            set { }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }
        protected override DbParameterCollection DbParameterCollection
        {
            get
            {
                if (parameters == null)
                    parameters = new SqlParameterCollection();
                return parameters;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The requested CommandBehavior is not passed on; SqlHelper receives only the command.
            return SqlHelper.ExecuteReader(this);
        }
        public override int ExecuteNonQuery()
        {
            // SqlHelper reports success as a Boolean, so the result is 1 or 0 rather than a count
            // of affected rows.
            return SqlHelper.ExecuteNonQuery(this) ? 1 : 0;
        }
        public override object ExecuteScalar()
        {
            return SqlHelper.ExecuteScalar<object>(this, true);
        }

        public override void Cancel() { }
        public override void Prepare() { }

        ~SqlCommand()
        {
            parameters = null;
        }

    }
    #endregion


    #region SqlDataAdapter
    sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter() : base() { }
    }
    #endregion
}
