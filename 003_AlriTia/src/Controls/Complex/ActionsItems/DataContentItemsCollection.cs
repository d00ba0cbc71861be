// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   Defines the ContentItemsCollection type.
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace AlriTia.Controls.Complex.ActionsItems
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using Errors = Diagnostic.Errors;

    using global::QuariVia.Data;

    /// <summary>
    /// The content items collection.
    /// </summary>
    public class DataContentItemsCollection<T> : IDataContentItemsCollection<T> where T : IBaseData
    {
        #region Static Fields

        /// <summary>
        /// Column names of the backing table; within this class only ID is read, by the indexer.
        /// </summary>
        private static class Fields
        {
            public const string ID = "ID";

            public const string Caption = "caption";

            public const string ObjectID = "objectid";

            public const string CreateDate = "crdate";

            public const string Stage = "stage";

            public const string Owner = "owner";

            public const string Values = "Values";

            public const string Priority = "priority";

            public const string DueDate = "DueDate";

            public const string IsWorkspace = "IsWorkspace";
        }

        #endregion

        #region Fields

        private DataTable table;
        private DataRow[] dataCollection;

        /// <summary>
        /// Cache of generated items keyed by the ID column, so repeated lookups return the same
        /// object; it stays null until Table is first assigned.
        /// </summary>
        private Dictionary<long, IDataContentItem<T>> Items;
        private string m_Filter;
        private long _parentID;

        #endregion

        #region Public Properties

        public DataTable Table
        {
            get
            {
                return this.table;
            }

            set
            {
                this.table = value;

                // Empties the old row array and the item cache, because cached items belong to
                // rows of the previous table.
                if (this.dataCollection != null)
                    Array.Clear(this.dataCollection, 0, this.dataCollection.Length);

                if (this.Items != null)
                    this.Items.Clear();
                else
                {
                    this.Items = new Dictionary<long, IDataContentItem<T>>();
                }
                // Rows are selected with whatever filter is already stored, so a Filter assigned
                // before Table takes effect here.
                if (this.table != null)
                {
                    this.dataCollection = this.table.Select(this.m_Filter);
                }
                else
                {
                    this.dataCollection = null;
                }
            }
        }

        /// <summary>
        /// Counts only rows that passed the filter; zero when no table is set.
        /// </summary>
        public int Count
        {
            get
            {
                return (this.dataCollection == null) ? 0 : this.dataCollection.Length;
            }
        }

        private bool Loaded
        {
            get
            {
                return this.table != null && this.dataCollection != null;
            }
        }

        /// <summary>
        /// The attribute is designer metadata only; the field starts at 0 because that is the
        /// default for long.
        /// </summary>
        [DefaultValue(0L)]
        public long ParentID
        {
            get
            {
                return _parentID;
            }

            set
            {
                _parentID = value;
            }
        }
        #endregion

        #region IDataContentItemsCollection Members

        public IDataContentItem<T> this[int index]
        {
            get
            {
                IDataContentItem<T> item = null;

                // Also guards the Items cache, which is null until a table is set.
                if (!this.Loaded)
                    return null;

                // index counts only filtered rows: with 10 rows of which 3 match, index 2 is the
                // third match and index 3 throws.
                DataRow row = this.dataCollection[index];

                var ID = 0L;
                if (row != null)
                    ID = Convert.ToInt64(row[Fields.ID]);

                // A cached item is returned as is; a generated one is cached only when it is not
                // null.
                if (!this.Items.TryGetValue(ID, out item))
                {
                    item = this.GenerateItem(ID, row);
                    if (item != null)
                        this.Items[ID] = item;
                }

                return item;
            }
        }

        /// <summary>
        /// Subclasses override this to build an item from a row; the base version yields null, so a
        /// plain instance returns null for every lookup.
        /// </summary>
        protected virtual DataContentItem<T> GenerateItem(long ID, DataRow row)
        {
            return null;
        }

        #endregion

        #region IDataCollection Members

        /// <summary>
        /// Re-runs the filter against the current table contents and drops all cached items;
        /// returns false and does nothing when no table is loaded.
        /// </summary>
        public virtual bool Refresh()
        {
            if (!this.Loaded)
                return false;

            this.Items.Clear();
            this.dataCollection = this.Table.Select(this.m_Filter);

            return true;
        }

        /// <summary>
        /// Finds the row through the table's primary key and returns its position among all rows of
        /// Table, which can differ from the filtered index; a missing ID gives -1.
        /// </summary>
        public int IndexOf(long ID)
        {
            return this.Table.Rows.IndexOf(this.Table.Rows.Find(ID));
        }

        public virtual string Filter
        {
            get
            {
                return this.m_Filter;
            }

            set
            {
                // Null becomes empty and surrounding spaces are dropped, so " stage = 1 " after
                // "stage = 1" counts as unchanged and causes no reselect.
                if (value == null)
                    value = string.Empty;
                else
                    value = value.Trim();

                if (this.m_Filter != value)
                {
                    this.m_Filter = value;
                    // Reselects only when a table is set. The item cache is kept because it is
                    // keyed by ID, not by position.
                    if (this.table != null)
                        this.dataCollection = this.Table.Select(this.m_Filter);
                }
            }
        }

        /// <summary>
        /// The get query.
        /// </summary>
        /// <param name="Filter">
        /// The filter.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private static string GetQuery(string Filter)
        {
            string strWhere = "ID = 0";

            if (!string.IsNullOrEmpty(Filter))
                strWhere += "AND (" + Filter + ") ";

            return strWhere;
        }

        public IDataContentItem<T> GetItem(long ID)
        {
            IDataContentItem<T> ditem = null;
            try
            {
                // если элемент уже добавлен к коллекции
                if (!Items.TryGetValue(ID, out ditem))
                {
                    // Searches only rows that passed the filter and casts the ID column directly
                    // to long.
                    var row = Array.Find(this.dataCollection, r => (long)r["ID"] == ID);

                    // The result is cached even when null, so a later call with the same ID
                    // returns null from the cache without searching again.
                    Items[ID] = ditem = GenerateItem(ID, row);
                }

                if (ditem == null)
                    Debug.WriteLine("Item #" + ID + " is not found.", "WARNING");
            }
            catch (Exception mainException)
            {
                // Any exception, including the one from a null cache before Table is assigned, is
                // reported through Errors.OnError and null is returned.
                Errors.OnError(this, mainException);
            }

            return ditem;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (table != null)
            {
                table.Dispose();
            }
            if (Items != null)
            {
                Items.Clear();
            }
        }

        #endregion
    }
}
