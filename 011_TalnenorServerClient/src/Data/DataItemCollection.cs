/*
 * Base class for typed collections built over a DataTable: a subclass supplies Count and the
 * enumerator of T items, and this class maps them onto the non-generic ICollection and IEnumerable
 * contracts. The explicit IDisposable path, also taken by the finalizer, marks the object disposed
 * before calling the subclass Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Talnenor.Server.Client.Data
{
    [Diagnostic.Support("maintainer@vendor.example")]
    public abstract class DataItemCollection<T> : IDisposable, ICollection, IEnumerable<T>
           where T: DataItem
    {
        private readonly DataTable table;
        private bool disposed;
        protected bool Disposed
        {
            get { return disposed; }
            private set { disposed = value; }
        }
        public DataTable Table
        {
            get
            {
                // Once the collection is disposed, the table is no longer handed out.
                if (this.Disposed)
                    throw new ObjectDisposedException(this.GetType().FullName);
                return this.table;
            }
        }

        protected DataItemCollection(DataTable Table)
        {
            // A null table is rejected here, so Table never returns null.
            if (Table == null)
                throw new ArgumentNullException("Table");
            this.table = Table;
        }

        ~DataItemCollection()
        {
            ((IDisposable)this).Dispose();
        }

        public abstract void Dispose();

        void IDisposable.Dispose()
        {
            if (!Disposed)
            {
                try
                {
                    // The flag is set before the subclass Dispose runs, so a repeated call skips
                    // the body even if that Dispose throws; its exceptions are discarded.
                    Disposed = true;
                    Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    System.GC.SuppressFinalize(this);
                }
            }
        }

        #region ICollection Members

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            // Locking uses the collection itself; no internal synchronization is done.
            get { return this; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // An empty array is rejected the same way as a null one.
            if (array == null || array.Length <= 0)
                throw new ArgumentNullException("array");
            if (index < array.GetLowerBound(0) || index > array.GetUpperBound(0))
                throw new ArgumentOutOfRangeException("index");
            using (IEnumerator<T> e = this.GetEnumerator())
            {
                if (e != null)
                {
                    int n = array.GetUpperBound(0);
                    e.Reset();
                    // Copying stops at the array's upper bound or at the last item, whichever
                    // comes first: with a length-3 array, index 1 and five items, the first two
                    // items land in slots 1 and 2 and the rest are left out.
                    while (index <= n && e.MoveNext())
                    {
                        array.SetValue(e.Current, index);
                        index++;
                    }
                }
            }
        }

        int ICollection.Count
        {
            get { return Count; }
        }

        #endregion

        #region IEnumerable<T> Members

        public abstract int Count { get; }

        public abstract IEnumerator<T> GetEnumerator();

        System.Collections.Generic.IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
