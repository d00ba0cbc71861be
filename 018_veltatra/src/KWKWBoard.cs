/// <summary>
/// A single-column virtual list that shows the rows of a MAPI table and caches each row as it
/// scrolls into view. SetMapiTable resets the board, reads the row count and sets VirtualListSize.
/// When the list view then raises CacheVirtualItems for a visible range, the handler seeks the
/// table to that range, reads the rows and stores each one in m_Collection under its list index.
/// RetrieveVirtualItem serves items from that cache, or a placeholder line for an index not yet
/// read. When the selection changes, subscribers added through AddOnSelected receive the values of
/// the selected cached row.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
    internal sealed class KWKWBoard : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Subscribers of the selection event, changed only through the compare-exchange loops of
        /// AddOnSelected and RemoveOnSelected.
        /// </summary>
        private KWKWBoard.KWKWEvent m_Event;
        private System.ComponentModel.IContainer m_Components;
        private System.Windows.Forms.ColumnHeader m_Header;
        /// <summary>
        /// Number of rows in the current source; it also sets VirtualListSize.
        /// </summary>
        private int m_Count;
        private veltatra.MAPI.IMAPITABLE m_Table;
        private System.Collections.Generic.IList<veltatra.MAPI.IMAPIOBJECT> m_Objects;
        /// <summary>
        /// Cache of rows already read, keyed by list index; emptied by Reset whenever the source
        /// changes.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, ListViewItemKeyword> m_Collection = new System.Collections.Generic.Dictionary<int, ListViewItemKeyword>();
        public KWKWBoard()
        {
            InitializeComponent();
            this.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler((c, e) =>
            {
                object rowsSought;
                object[] rows;
                // StartIndex and EndIndex are both inclusive, so a range of 10 to 19 asks for 10
                // rows.
                int count = e.EndIndex - e.StartIndex + 1;
                // If every index of the range is already cached, the whole range is taken as
                // read.
                if (System.Linq.Enumerable.All(System.Linq.Enumerable.Range(e.StartIndex, count), i => this.m_Collection.ContainsKey(i)))
                {
                    return;
                }
                if (this.GetMapiTable() != null)
                {
                    // The table is moved to the range start and then read for count rows; if
                    // either call fails nothing is cached and those lines keep the placeholder.
                    if (veltatra.CCOM.SUCCEEDED(this.GetMapiTable().SeekRow(0, e.StartIndex, out rowsSought)) &&
                        veltatra.CCOM.SUCCEEDED(this.GetMapiTable().QueryRows(count, 0, out rows)))
                    {
                        using (veltatra.MAPI.CSRowSet row = new veltatra.MAPI.CSRowSet(rows))
                        {
                            this.GetCachedItems(row, e);
                        }
                    }
                }
            });
            this.SelectedIndexChanged += new System.EventHandler((c, e) =>
            {
                if (this.GetMapiTable() != null)
                {
                    System.Collections.Generic.IEnumerable<KWKIcon> selected = this.GetSelected();
                    // Copied to a local first so a subscriber removed on another thread between
                    // the null check and the call cannot leave a null delegate to invoke.
                    KWKWBoard.KWKWEvent handler = this.m_Event;
                    // No event is raised when nothing is selected or the selected row has not been
                    // cached yet.
                    if (selected != null && handler != null)
                    {
                        handler(selected);
                    }
                }
            });
        }

        /// <summary>
        /// Lock-free subscribe: the combined delegate is stored only if m_Event still holds the
        /// value read, otherwise the loop retries with the newer value.
        /// </summary>
        internal void AddOnSelected(KWKWBoard.KWKWEvent e)
        {
            KWKWBoard.KWKWEvent current = this.m_Event;
            KWKWBoard.KWKWEvent previous;
            do
            {
                previous = current;
                KWKWBoard.KWKWEvent updated = (KWKWBoard.KWKWEvent)System.Delegate.Combine(previous, e);
                current = System.Threading.Interlocked.CompareExchange<KWKWBoard.KWKWEvent>(ref this.m_Event, updated, previous);
            }
            while ((object)current != (object)previous);
        }

        /// <summary>
        /// Same retry loop as AddOnSelected, with Delegate.Remove in place of Combine.
        /// </summary>
        internal void RemoveOnSelected(KWKWBoard.KWKWEvent e)
        {
            KWKWBoard.KWKWEvent current = this.m_Event;
            KWKWBoard.KWKWEvent previous;
            do
            {
                previous = current;
                KWKWBoard.KWKWEvent updated = (KWKWBoard.KWKWEvent)System.Delegate.Remove(previous, e);
                current = System.Threading.Interlocked.CompareExchange<KWKWBoard.KWKWEvent>(ref this.m_Event, updated, previous);
            }
            while ((object)current != (object)previous);
        }

        public int GetCount()
        {
            return this.m_Count;
        }

        private void SetCountMember(int count)
        {
            this.m_Count = count;
        }

        public veltatra.MAPI.IMAPITABLE GetMapiTable()
        {
            return this.m_Table;
        }

        public void SetMapiTableMember(veltatra.MAPI.IMAPITABLE table)
        {
            this.m_Table = table;
        }

        public System.Collections.Generic.IList<veltatra.MAPI.IMAPIOBJECT> GetObjects()
        {
            return this.m_Objects;
        }

        public void SetObjectsMember(System.Collections.Generic.IList<veltatra.MAPI.IMAPIOBJECT> items)
        {
            this.m_Objects = items;
        }

        /// <summary>
        /// Uses only the first selected index and returns null when that row is not in the cache.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<KWKIcon> GetSelected()
        {
            if (base.SelectedIndices.Count > 0)
            {
                int index = base.SelectedIndices[0];
                if (this.m_Collection.ContainsKey(index))
                {
                    return this.m_Collection[index].Get();
                }
            }
            return null;
        }

        public bool SetMapiTable(veltatra.MAPI.IMAPITABLE table)
        {
            bool result = false;
            // Reset releases any previous table and clears the cache before the new table is read.
            this.Reset();
            if (table != null)
            {
                object rowCountValue;
                if (veltatra.CCOM.SUCCEEDED(table.GetRowCount(out rowCountValue)))
                {
                    // A count above int.MaxValue turns negative after the cast, e.g. 4294967295
                    // becomes -1, and then the table is not stored.
                    uint rowCount = (uint)rowCountValue;
                    this.SetCountMember((int)rowCount);
                    if ((int)rowCount >= 0)
                    {
                        this.SetMapiTableMember(table);
                        this.VirtualListSize = this.GetCount();
                    }
                }
            }
            return result;
        }

        public bool SetObjects(System.Collections.Generic.IList<veltatra.MAPI.IMAPIOBJECT> items)
        {
            // Resets first, so a null list leaves the board empty and returns false.
            this.Reset();
            if (items == null)
            {
                return false;
            }
            this.SetCountMember(items.Count);
            this.SetObjectsMember(items);
            this.VirtualListSize = this.GetCount();
            return true;
        }

        public void Reset()
        {
            this.SetCountMember(0);
            // The virtual size drops to zero before the table is released, and the cache is
            // cleared so old indexes cannot show rows from the previous source.
            this.VirtualListSize = 0;
            veltatra.CCOM.ReleaseComObj(this.GetMapiTable());
            this.SetMapiTableMember(null);
            this.m_Collection.Clear();
        }

        /// <summary>
        /// Rows are placed at consecutive indexes from StartIndex. An index already cached keeps
        /// its entry, but the counter still advances so later rows stay aligned.
        /// </summary>
        private void GetCachedItems(veltatra.MAPI.CSRowSet rows, System.Windows.Forms.CacheVirtualItemsEventArgs e)
        {
            int index = e.StartIndex;
            while (rows.MoveNext())
            {
                if (!this.m_Collection.ContainsKey(index))
                {
                    // Each new row is disposed right after ListViewItemKeyword has copied its
                    // values.
                    using (veltatra.MAPI.CSRow row = rows.Current as veltatra.MAPI.CSRow)
                    {
                        this.m_Collection.Add(index, new ListViewItemKeyword(index, row));
                    }
                }
                index++;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.m_Components != null)
            {
                this.m_Components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Details view with one 250 px column and no header, full-row, single selection and
        /// virtual mode, so every item comes from RetrieveVirtualItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Header = new System.Windows.Forms.ColumnHeader();
            base.SuspendLayout();
            this.m_Header.Text = string.Empty;
            this.m_Header.Width = 250;
            base.BorderStyle = System.Windows.Forms.BorderStyle.None;
            base.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
            {
                this.m_Header
            });
            base.FullRowSelect = true;
            base.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            base.MultiSelect = false;
            base.View = System.Windows.Forms.View.Details;
            base.VirtualMode = true;
            base.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler((c, e) =>
            {
                if (this.m_Collection.ContainsKey(e.ItemIndex))
                {
                    e.Item = this.m_Collection[e.ItemIndex];
                }
                else
                {
                    e.Item = new System.Windows.Forms.ListViewItem
                    {
                        Text = "UNAVAILABLE"
                    };
                }
            });
            base.ResumeLayout(false);
        }

        internal delegate void KWKWEvent(System.Collections.Generic.IEnumerable<KWKIcon> selected);
    }

/// <summary>A keyword picked in the board: the values of its table row.</summary>
internal sealed class KWKIcon
{
    /// <summary>
    /// The same array the board line holds; it is handed over without copying.
    /// </summary>
    public readonly object[] Values;
    public KWKIcon(object[] values) { Values = values; }
}

/// <summary>A board line made from one MAPI table row (first value as its text).</summary>
internal sealed class ListViewItemKeyword : System.Windows.Forms.ListViewItem
{
    readonly object[] values;
    public ListViewItemKeyword(int index, veltatra.MAPI.CSRow row)
    {
        // Keeps each column's NativeValue; a row with no columns shows empty text.
        values = new object[row.Count];
        for (int i = 0; i < row.Count; i++) values[i] = row[i].NativeValue;
        Text = values.Length > 0 ? System.Convert.ToString(values[0]) : string.Empty;
    }
    /// <summary>
    /// Each enumeration yields exactly one KWKIcon wrapping this line's values array.
    /// </summary>
    public System.Collections.Generic.IEnumerable<KWKIcon> Get() { yield return new KWKIcon(values); }
}
