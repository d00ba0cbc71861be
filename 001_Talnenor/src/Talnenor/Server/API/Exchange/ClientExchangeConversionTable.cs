/*
 * Keeps a one-to-one mapping between positive long identifiers in two dictionaries: primary maps
 * index to value, and secondary maps value back to index, so lookups work in both directions.
 * Every change to a pair goes through the indexer setter, which drops any earlier pairing of
 * either side before adding the new pair, so the two dictionaries stay mirror images. Pairs can be
 * loaded from a database reader or from the text that Write produces. In that text a leading S or
 * C marks which side created the table and decides whether Read swaps each pair.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace Talnenor.Server.API.Exchange
{
    public sealed class ClientExchangeConversionTable: IDisposable, IEnumerable<KeyValuePair<long, long>>, ICollection
    {
        #region class EnumeratorToNull

        /// <summary>
        /// Empty enumerator handed out once the table is disposed: MoveNext always returns false
        /// and Current is a pair of zeros.
        /// </summary>
        private sealed class EnumeratorToNull: IEnumerator<KeyValuePair<long, long>>
        {
            KeyValuePair<long, long> IEnumerator<KeyValuePair<long, long>>.Current
            {
                get { return (new KeyValuePair<long, long>());  }
            }

            void IDisposable.Dispose()
            {
            }

            object IEnumerator.Current
            {
                get { return (new KeyValuePair<long, long>()); }
            }

            bool IEnumerator.MoveNext()
            {
                return false;
            }

            void IEnumerator.Reset()
            {
            }
        }

        #endregion

        #region Universal

        /// <summary>
        /// Write emits this as the header letter, and Read compares it with the header to decide
        /// the direction of each pair.
        /// </summary>
        public readonly bool CreatedAtServer;
        /// <summary>
        /// Set at construction and by Clear, and updated by the indexer setter only when a value
        /// actually changes. Remove leaves it unchanged.
        /// </summary>
        public DateTime Modified { get; private set; }
        public bool Disposed { get; private set; }

        #endregion

        #region Init/Fina/Dispose

        Dictionary<long, long> primary, secondary;

        public ClientExchangeConversionTable(bool CreatedAtServer)
        {
            this.CreatedAtServer = CreatedAtServer;
            this.primary = new Dictionary<long, long>();
            this.secondary = new Dictionary<long, long>();
            this.Modified = DateTime.Now;
        }

        ~ClientExchangeConversionTable()
        {
            (this as IDisposable).Dispose();
        }

        public void Dispose()
        {
            if (!this.Disposed)
            {
                try
                {
                    // Disposed is set before clearing, so even if clearing fails every guarded
                    // member already takes its disposed branch.
                    this.Disposed = true;
                    if (this.primary != null)
                        this.primary.Clear();
                    if (this.secondary != null)
                        this.secondary.Clear();
                }
                catch (Exception) { }
                finally
                {
                    this.primary = null;
                    this.secondary = null;
                    GC.SuppressFinalize(this);
                }
            }
        }

        #endregion

        public long this[long index]
        {
            get
            {
                // Non-positive indexes are never stored, so they read as 0, which also stands for
                // no mapping.
                if (this.Disposed || (this.primary == null) || (index <= 0))
                    return (0);
                //--------------------------------------------------
                long result;
                if ((this.primary.Count > 0) && (this.primary.TryGetValue(index, out result)))
                    if (result > 0)
                        return (result);
                //--------------------------------------------------
                return (0);
            }
            // A positive value pairs it with index, while 0 or a negative value removes the
            // index's pair. Example with {5→9}: setting this[7] = 9 finds 9 already owned by 5 in
            // secondary, drops 5→9 from both maps and stores 7→9 and 9→7.
            set
            {
                if (this.Disposed || (this.primary == null) || (index <= 0))
                    return;
                //--------------------------------------------------
                long existing = this[index];
                // Re-assigning the current value, including 0 to an absent index, returns before
                // Modified is touched.
                if (existing == value) return;
                this.Modified = DateTime.Now;
                //--------------------------------------------------
                if (existing > 0)
                {
                    // The old pair of this index goes first, so a replaced value no longer points
                    // back here.
                    this.primary.Remove(index);
                    this.secondary.Remove(existing);
                }
                if (value <= 0)
                    return;
                // If the value already belongs to another index, that pairing is removed on both
                // sides so the value keeps a single owner.
                if (this.secondary.TryGetValue(value, out existing))
                {
                    this.secondary.Remove(value);
                    if (existing != index)
                        this.primary.Remove(existing);
                }
                // Neither Add can meet an existing key here, because index and value were just
                // removed from the maps that hold them as keys.
                this.primary.Add(index, value);
                this.secondary.Add(value, index);
            }
        }
        /// <summary>
        /// Looks ID up in both directions. With Reverse set, an existing reverse pairing wins;
        /// otherwise the forward value is used, falling back to the reverse one. With {5→9},
        /// GetItem(9, false) has no forward value and returns 5, and GetItem(5, true) has no
        /// reverse value and returns 9. A result of 0 means neither exists.
        /// </summary>
        public long GetItem(long ID, bool Reverse)
        {
            if (this.Disposed || (ID <= 0))
                return (0);
            //--------------------------------------------------
            long target = this[ID];
            long source = this.IndexOf(ID);
            //--------------------------------------------------
            bool createSwap = ((Reverse && (source > 0)) || (target <= 0));
            return (createSwap ? source : target);
        }
        public long IndexOf(long value)
        {
            if (this.Disposed || (this.secondary == null) || (value <= 0))
                return (0);
            //--------------------------------------------------
            long result;
            if ((this.secondary.Count > 0) && (this.secondary.TryGetValue(value, out result)))
                if (result > 0)
                    return (result);
            //--------------------------------------------------
            return (0);
        }
        public bool Contains(long index)
        {
            if (this.Disposed || (this.primary == null) || (index <= 0))
                return (false);
            //--------------------------------------------------
            return ((this.primary.Count > 0) && this.primary.ContainsKey(index));
        }
        public void Clear()
        {
            if (this.Disposed) return;
            //--------------------------------------------------
            if (this.primary != null)
                this.primary.Clear();
            if (this.secondary != null)
                this.secondary.Clear();
            this.Modified = DateTime.Now;
        }

        /// <summary>
        /// An empty or disposed table writes nothing, not even the header, and in that case a null
        /// Stream is not rejected.
        /// </summary>
        public void Write(StringWriter Stream)
        {
            if (this.Disposed || (this.primary == null) || (this.primary.Count <= 0))
                return;
            if (Stream == null) throw (new ArgumentNullException("Stream"));
            //------------------------------------------------------------
            Stream.WriteLine(this.CreatedAtServer ? 'S' : 'C');
            // One pair per line as lowercase hexadecimal key and value; for example 255 and 10
            // become "ff,a".
            foreach (KeyValuePair<long, long> kvp in primary)
                Stream.WriteLine("{0},{1}", Convert.ToString(kvp.Key, 16), Convert.ToString(kvp.Value, 16));
        }
        /// <summary>
        /// Merges into the current contents through the indexer rather than replacing them, so the
        /// setter's pairing rules apply to every line.
        /// </summary>
        public void Read(StringReader Stream)
        {
            if (this.Disposed)
                return;
            if (Stream == null) throw (new ArgumentNullException("Stream"));
            //------------------------------------------------------------
            string firstLine = Stream.ReadLine();
            if (String.IsNullOrEmpty(firstLine))
                return;
            // Only an exact S counts as server-written; C or any other non-empty header is read as
            // client-written.
            bool SwapValues = (firstLine == "S");
            //------------------------------------------------------------
            string line = (Stream.ReadLine() ?? "").Trim();
            while (!String.IsNullOrEmpty(line))
            {
                string[] splitLine = line.Split(',');
                // A line without exactly one comma ends reading silently and keeps the pairs
                // already loaded. A part that is not valid hexadecimal makes Convert.ToInt64
                // throw.
                if (splitLine.Length != 2)
                    return;
                //------------------------------------------------------------
                long key = Convert.ToInt64(splitLine[0], 16);
                long value = Convert.ToInt64(splitLine[1], 16);
                // When the header's side matches CreatedAtServer the pair is stored as written;
                // otherwise key and value swap places, so text written by one side reads back
                // inverted on the other.
                if (SwapValues == this.CreatedAtServer) this[key] = value;
                else this[value] = key;
                //------------------------------------------------------------
                line = (Stream.ReadLine() ?? "").Trim();
            }
        }
        /// <summary>
        /// Reads rows until the reader ends or a row lacks exactly two non-null columns, then
        /// closes the reader. A disposed table returns without reading or closing it.
        /// </summary>
        public void Fill(DbDataReader Reader)
        {
            if (this.Disposed)
                return;
            if (Reader == null) throw (new ArgumentNullException("Reader"));
            //-------------------------------------------------------
            while (Reader.Read())
            {
                if ((Reader.FieldCount != 2) || Reader.IsDBNull(0) || Reader.IsDBNull(1))
                    break;
                long key = Reader.GetInt64(0);
                long value = Reader.GetInt64(1);
                // Goes through the indexer, so a non-positive key is ignored and a non-positive
                // value removes the key's existing pair.
                this[key] = value;
            }
            try
            {
                if (!Reader.IsClosed)
                    Reader.Close();
            }
            catch (InvalidOperationException) { }
        }

        #region IEnumerable<KeyValuePair<long,long>> Members

        public int Count
        {
            get
            {
                if (this.Disposed || (this.primary == null))
                    return (0);
                return (this.primary.Count);
            }
        }
        /// <summary>
        /// Enumerates primary directly, yielding index/value pairs. Changing the table during
        /// enumeration makes the Dictionary enumerator throw.
        /// </summary>
        public IEnumerator<KeyValuePair<long, long>> GetEnumerator()
        {
            if (this.Disposed || (this.primary == null))
                return (new EnumeratorToNull());
            return (this.primary.GetEnumerator());
        }
        
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (this.GetEnumerator());
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            if (this.Disposed || (this.primary == null))
                return;
            (this.primary as ICollection).CopyTo(array, index);
        }
        bool ICollection.IsSynchronized
        {
            get { return (false); }
        }
        object ICollection.SyncRoot
        {
            get { return (this); }
        }

        #endregion

        /// <summary>
        /// Returns null rather than an empty sequence once disposed.
        /// </summary>
        public IEnumerable<long> Keys { get { return (this.Disposed ? null : this.primary.Keys); } }

        /// <summary>
        /// First removes each listed index from primary while collecting its paired value, then
        /// removes those values from secondary. Absent or repeated indexes are skipped.
        /// </summary>
        public void Remove(IEnumerable<long> items)
        {
            // Count is 0 after Dispose, which keeps the null dictionaries from being touched.
            if ((items == null) || (this.Count <= 0))
                return;
            //---------------------------------
            List<long> list = new List<long>();
            long key, pairedValue;
            foreach (long item in items)
            {
                key = item;
                if (this.primary.Count <= 0)
                    break;
                if (!this.primary.TryGetValue(key, out pairedValue))
                    continue;
                this.primary.Remove(key);
                list.Add(pairedValue);
            }
            if (list.Count <= 0)
                return;
            foreach (long item in list)
            {
                key = item;
                if (this.secondary.Count <= 0)
                    break;
                if (this.secondary.ContainsKey(key))
                    this.secondary.Remove(key);
            }
            list.Clear();
        }
    }
}
