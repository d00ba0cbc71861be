// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   Defines the CustomDataSources type.
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace AlriTia.Controls.Complex.ActionsItems
{
    using System;
    using System.Collections.Generic;
    using Diagnostic;

    using global::AlriTia.Proxies;

    using global::QuariVia.Data;

    /// <summary>
    /// The custom data sources.
    /// </summary>
    public abstract class CustomDataSources : IDisposable
    {
        #region Protected Fields

        /// <summary>
        /// The filters.
        /// </summary>
        protected Dictionary<string, string> filters = new Dictionary<string, string>();

        /// <summary>
        /// The _ data provider.
        /// </summary>
        private IQuameLiaCoreDataProvider _dataProvider;

        /// <summary>
        /// The _ current element.
        /// </summary>
        private IData _currentElement;

        /// <summary>
        /// Количество элементов в источнике данных
        /// </summary>
        public abstract int Count { get; }

        #endregion

        #region Public Properties

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The load data.
        /// </summary>
        /// <param name="workspace">
        /// The element.
        /// </param>
        public virtual void LoadData(IData workspace)
        {
            // Passes reload as false, so a subclass may skip the query when the element has not
            // changed.
            LoadData(workspace, false);
        }

        /// <summary>
        /// The load data.
        /// </summary>
        /// <param name="workspace">
        /// The element.
        /// </param>
        /// <param name="reload">
        /// The reload.
        /// </param>
        public abstract void LoadData(IData workspace, bool reload);

        /// <summary>
        /// The load data provider.
        /// </summary>
        /// <param name="dataProvider">
        /// The data provider.
        /// </param>
        /// <param name="reload">
        /// The reload.
        /// </param>
        public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider, bool reload)
        {
            // The provider is stored before loading because the subclasses query it instead of
            // Explore whenever DataProvider is non-null. A null dataProvider is stored and then
            // throws on the next line.
            DataProvider = dataProvider;
            LoadData(DataProvider.CurrentElement, reload);
        }

        /// <summary>
        /// The reload from db.
        /// </summary>
        public void ReloadFromDB()
        {
            // Forces a reload for the element from the last LoadData call. The shown subclasses
            // throw ArgumentNullException if nothing has been loaded yet.
            LoadData(CurrentElement, true);
        }

        /// <summary>
        /// The set filter.
        /// </summary>
        /// <param name="filterKey">
        /// The filter key.
        /// </param>
        /// <param name="filter">
        /// The filter.
        /// </param>
        public abstract void SetFilter(string filterKey, string filter);

        #endregion

        /// <summary>
        /// The get list of items.
        /// </summary>
        /// <typeparam name="T">
        /// </typeparam>
        /// <returns>
        /// The <see cref="IDataContentItemsCollection"/>.
        /// </returns>
        public abstract IDataContentItemsCollection<T> GetItems<T>() where T : class, IBaseData;

        /// <summary>
        /// The data provider.
        /// </summary>
        public IQuameLiaCoreDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }

            set
            {
                _dataProvider = value;
            }
        }

        /// <summary>
        /// The current element.
        /// </summary>
        public IData CurrentElement
        {
            get
            {
                return _currentElement;
            }

            set
            {
                _currentElement = value;
            }
        }

        #region Protected Methods

        /// <summary>
        /// The build filter.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        protected virtual string BuildFilter()
        {
            // With no filters the result is an empty expression, so every row of the table is
            // selected.
            if (filters.Count == 0)
            {
                return string.Empty;
            }

            var filter = new System.Text.StringBuilder();
            foreach (string filterRow in filters.Values)
            {
                // A key set to null or empty is skipped, so clearing one filter leaves no stray "
                // AND ".
                if (string.IsNullOrEmpty(filterRow))
                {
                    continue;
                }

                // Example: values "a = 1", "" and "b = 2" give "a = 1 AND b = 2". Dictionary order
                // is not fixed, but AND gives the same rows in any order.
                filter.Append(filterRow);
                filter.Append(" AND ");
            }

            // remove last sting "AND"
            if (filter.Length >= 5)
            {
                // " AND " is 5 characters. When every value was empty nothing was appended, the
                // length stays 0, and the result is empty.
                filter.Remove(filter.Length - 5, 5);
            }

            return filter.ToString();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The dispose.
        /// </summary>
        public virtual void Dispose()
        {
            // After this, filters is null, so SetFilter and LoadData must not be called on a
            // disposed source.
            DataProvider = null;
            if (filters != null)
            {
                filters.Clear();
                filters = null;
            }

            CurrentElement = null;
        }

        #endregion
    }

    /// <summary>
    /// Пример использования — <see cref="FeedStrategies.DocumentFeedDataSources"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CustomDataSources<T> : CustomDataSources where T : IBaseData
    {
        #region Fields

        /// <summary>
        /// Each subclass constructor must assign this field, because Count, GetItems and SetFilter
        /// dereference it.
        /// </summary>
        protected DataContentItemsCollection<T> items;

        #endregion

        #region Properties

        public IDataContentItemsCollection<T> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Количество элементов в источнике данных
        /// </summary>
        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        #endregion

        #region Methods

        #region Dispose

        /// <summary>
        /// Освобождает Table и его Rows
        /// </summary>
        public override void Dispose()
        {
            // The collection disposes its table, so it is released before the base clears the
            // provider and filters.
            if (items != null)
                items.Dispose();

            base.Dispose();
        }

        #endregion

        #endregion

        /// <summary>
        /// Осуществляет преобразования из элемента типа <see cref="T"/> к любому вложенному
        /// типу, который реализует <see cref="IDataContentItemsCollection"/>
        /// </summary>
        /// <typeparam name="TK"></typeparam>
        /// <returns></returns>
        /// <remarks>Private class DataContentItemsCollectionProxy используется для обертывания этих преобразований.</remarks>
        public override IDataContentItemsCollection<TK> GetItems<TK>()
        {
            // An exact type match returns the collection itself. A base type of T gets a proxy
            // over the same collection. Any other TK returns null.
            if (typeof(TK).Equals(typeof(T)))
                return this.items as IDataContentItemsCollection<TK>;
            else if (typeof(TK).IsAssignableFrom(typeof(T)))
                return new DataContentItemsCollectionProxy<TK, T>(this.items);

            return null;
        }

        public override void SetFilter(string filterKey, string filter)
        {
            try
            {
                // The value is stored before the rebuild, so it stays even if the rebuild fails. A
                // later key replaces an earlier one, and the combined expression is rebuilt from
                // all keys.
                filters[filterKey] = filter;
                this.items.Filter = BuildFilter();
            }
            catch (Exception ex)
            {
                // Errors such as an invalid expression from DataTable.Select are passed to
                // Errors.OnError and not rethrown.
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Инкапсулирует объект DataContentItemsCollection&lt;TK2> для возможности использоавания 
        /// <see cref="DataContentItemsCollection&lt;TK2>"/> там где требуется IDataContentItemsCollection&lt;TK> для типов 
        /// TK, реализованных TK2. Short summary: Обертка для <seealso cref="DataContentItemsCollection&lt;TK2>"/>.
        /// </summary>
        /// <typeparam name="TK">Тип элементов, возвращаемых оберткой</typeparam>
        /// <typeparam name="TK2">Тип элементов обертываемой коллекции</typeparam>
        private class DataContentItemsCollectionProxy<TK, TK2> : IDataContentItemsCollection<TK>
            where TK : class, IBaseData
            where TK2 : IBaseData
        {
            /// <summary>
            /// The proxy shares this collection with the data source, so disposing the proxy also
            /// disposes the source's table.
            /// </summary>
            private readonly DataContentItemsCollection<TK2> _dataContentItemsCollection;

            public DataContentItemsCollectionProxy(DataContentItemsCollection<TK2> dataContentItemsCollection)
            {
                _dataContentItemsCollection = dataContentItemsCollection;
            }

            #region IDataCollection Members

            public void Dispose()
            {
                _dataContentItemsCollection.Dispose();
            }

            public bool Refresh()
            {
                return _dataContentItemsCollection.Refresh();
            }

            public string Filter
            {
                get
                {
                    return _dataContentItemsCollection.Filter;
                }
                set
                {
                    _dataContentItemsCollection.Filter = value;
                }
            }

            #endregion

            #region IDataCollection<TK> Members

            /// <summary>
            /// The returned position is in the whole table, not in the filtered view that the
            /// indexer uses.
            /// </summary>
            public int IndexOf(long ID)
            {
                return _dataContentItemsCollection.IndexOf(ID);
            }

            public IDataContentItem<TK> GetItem(long ID)
            {
                // !!! Повторение (item as TK) не должны вызвать exception
                return new DataContentItem<TK>(_dataContentItemsCollection.GetItem(ID).DataItem as TK);
            }

            /// <summary>
            /// Возвращает элемент по индексу, обернутый в DataContentItem&lt;TK&gt;
            /// </summary>
            /// <param name="index"></param>
            /// <returns>DataContentItem&lt;TK&gt; для элемента с указанным индексом</returns>
            public IDataContentItem<TK> this[int index]
            {
                // !!! Повторение (item as TK) не должны вызвать exception
                get
                {
                    IDataContentItem<TK2> item = _dataContentItemsCollection[index];
                    TK2 dataItem = item.DataItem;
                    TK typedItem = dataItem as TK;
                    return new DataContentItem<TK>(typedItem);
                }
            }

            /// <summary>
            /// Count of rows left after the filter, same as the wrapped collection.
            /// </summary>
            public int Count
            {
                get
                {
                    return _dataContentItemsCollection.Count;
                }
            }

            #endregion
        }
    }
}
