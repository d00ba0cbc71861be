/*
 * Wraps an owner-drawn ListBox and a filter box, and keeps the real data in two lists of
 * ListBoxElementItemWrapper<K>. AllItems holds every entry and ShowingItems holds the entries now
 * visible; both point to the same list until a filter runs. The populate and add methods push
 * placeholder zeros as rows, and listBox1_DrawItem paints row i from ShowingItems[i], so the row
 * count and ShowingItems must stay aligned. Typing in the search control rebuilds ShowingItems and
 * the rows. The selection handler then turns the selected row into an ItemSelectedEvent that
 * carries its element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UIInfrastructure.Strategies;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Controls.Search;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia.Lists;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.SimpleControls;
using Brushes = System.Drawing.Brushes;
using EventArgs = System.EventArgs;

namespace AlriTia.Windows.Parts
{
    /// <summary>
    /// K must be a class implementing IBaseData. Its Caption drives filtering and sorting, and its
    /// ID drives FocusOnItem and SelectItem.
    /// </summary>
    [ToolboxItem(false)]
    public class ExListBox<K> : UserControl where K : class, IBaseData
    {
        private System.ComponentModel.IContainer components = null;
        private BackgroundPanel backgroundPanel1;
        private BackgroundPanel backgroundPanel2;
        private ListBox listBox1;
        private BackgroundPanel filterPanel;
        private ExSearchControl exSearchControl1;
        private Label label2;

        /// <summary>
        /// Rows use this text brush while the control is enabled. Disabled rows use the gray brush,
        /// and selected rows get white text on ItemSelectedBrush.
        /// </summary>
        private readonly Brush normalItemBrush = new SolidBrush(Color.Black);
        private readonly Brush disabledItemBrush = new SolidBrush(Color.Gray);
        private readonly Brush ItemSelectedBrush = AlriTia.Extra.MoreQuameLia.Theme.Brushes.ListSelectedBrushCopy;

        /// <summary>
        /// ShowingItems and AllItems start as one empty list, which is the unfiltered state that
        /// the remove methods test by reference.
        /// </summary>
        public ExListBox()
        {
            InitializeComponent();
            backgroundPanel1.Background = FactoryBackgrounds.NoBackground;
            filterPanel.Background = FactoryBackgrounds.NoBackground;
            ShowingItems = AllItems = new List<ListBoxElementItemWrapper<K>>();
            backgroundPanel2.Background = FactoryBackgrounds.BoundedBox(Colors.Contours, Colors.ListBackgroundColor);
        }

        /// <summary>
        /// Besides the designer components, this disposes the panels, the current Background, the
        /// three brushes and every wrapper in AllItems, then empties AllItems.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing)
            {
                //Salvos contra null caso ele nao tenha sido criado de todo;
                if (backgroundPanel1 != null) backgroundPanel1.Dispose();
                if (backgroundPanel2 != null) backgroundPanel2.Dispose();
                if (Background != null) Background.Dispose();
                if (ItemSelectedBrush != null) ItemSelectedBrush.Dispose();
                if (disabledItemBrush != null) disabledItemBrush.Dispose();
                if (normalItemBrush != null) normalItemBrush.Dispose();

                foreach (ListBoxElementItemWrapper<K> item in AllItems)
                {
                    item.Dispose();
                }
                AllItems.Clear();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// listBox1 is OwnerDrawFixed with 18-pixel rows and MultiExtended selection. The search
        /// control raises its search on every text change.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundPanel1 = new BackgroundPanel();
            this.backgroundPanel2 = new BackgroundPanel();
            this.listBox1 = new ListBox();
            this.filterPanel = new BackgroundPanel();
            this.exSearchControl1 = new ExSearchControl();
            this.label2 = new Label();
            this.backgroundPanel1.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.backgroundPanel2);
            this.backgroundPanel1.Controls.Add(this.filterPanel);
            this.backgroundPanel1.Dock = DockStyle.Fill;
            this.backgroundPanel1.Location = new Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new Size(269, 205);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // backgroundPanel2
            // 
            this.backgroundPanel2.BackColor = Color.Transparent;
            this.backgroundPanel2.Controls.Add(this.listBox1);
            this.backgroundPanel2.Padding = new Padding(1);
            this.backgroundPanel2.Dock = DockStyle.Fill;
            this.backgroundPanel2.Location = new Point(0, 0);
            this.backgroundPanel2.Name = "backgroundPanel2";
            this.backgroundPanel2.Size = new Size(269, 184);
            this.backgroundPanel2.TabIndex = 0;
            this.backgroundPanel2.Text = "backgroundPanel2";
            // 
            // listBox1
            // 
            this.listBox1.BackColor = Color.FromArgb(240, 246, 253);
            this.listBox1.BorderStyle = BorderStyle.None;
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox1.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 18;
            this.listBox1.Location = new Point(0, 23);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = SelectionMode.MultiExtended;
            this.listBox1.Size = new Size(267, 182);
            this.listBox1.TabIndex = 23;
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DrawItem += new DrawItemEventHandler(this.listBox1_DrawItem);
            // 
            // filterPanel
            // 
            this.filterPanel.BackColor = Color.Transparent;
            this.filterPanel.Controls.Add(this.exSearchControl1);
            this.filterPanel.Controls.Add(this.label2);
            this.filterPanel.Dock = DockStyle.Top;
            this.filterPanel.Location = new Point(0, 0);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new Size(269, 23);
            this.filterPanel.TabIndex = 26;
            this.filterPanel.Text = "backgroundPanel2";
            // 
            // exSearchControl1
            // 
            this.exSearchControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.exSearchControl1.BackColor = Color.Transparent;
            this.exSearchControl1.Location = new Point(43, 2);
            this.exSearchControl1.Margin = new Padding(0);
            this.exSearchControl1.Name = "exSearchControl1";
            this.exSearchControl1.Size = new Size(221, 18);
            this.exSearchControl1.TabIndex = 24;
            this.exSearchControl1.ExecuteOnTextChanged = true;
            this.exSearchControl1.SearchExecuteEvent += new EventHandler<SearchHandler.SearchEventArgs>(this.exSearchControl1_SearchExecuteEvent);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.label2.ForeColor = Color.FromArgb(30, 54, 88);
            this.label2.Location = new Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Filter:";
            // 
            // ExListBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Name = "ExListBox";
            this.Size = new Size(269, 205);
            this.backgroundPanel1.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Reads and writes backgroundPanel1's strategy. The constructor sets it to NoBackground,
        /// and Dispose disposes whatever value is current.
        /// </summary>
        [Browsable(false)]
        public UIInfrastructure.Strategies.Background Background
        {
            get { return backgroundPanel1.Background; }
            set { backgroundPanel1.Background = value; }
        }

        public bool ShowFilter
        {
            get { return filterPanel.Visible; }
            set { filterPanel.Visible = value; }
        }

        /// <summary>
        /// Only MultiExtended counts as multi-select; setting false switches to One.
        /// </summary>
        public bool MultiSelect
        {
            get { return listBox1.SelectionMode == SelectionMode.MultiExtended; }
            set { listBox1.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
        }

        /// <summary>
        /// These expose the inner ListBox directly, and ItemsCollection holds placeholder rows or
        /// wrappers, not K elements.
        /// </summary>
        public ListBox.SelectedIndexCollection SelectedIndices { get { return listBox1.SelectedIndices; } }
        public ListBox.ObjectCollection ItemsCollection { get { return listBox1.Items; } }
        /// <summary>
        /// Builds a new list of elements from AllItems on each read, so it ignores the filter, and
        /// changes to the returned list don't reach the control.
        /// </summary>
        public List<K> Items { get { return AllItems.ConvertAll(item => item.Element); } }

        #region EventFirer
        /// <summary>
        /// Handlers attach to listBox1, so the sender they receive is the inner ListBox.
        /// </summary>
        public event EventHandler DoubleClickList
        {
            add { listBox1.DoubleClick += value; }
            remove { listBox1.DoubleClick -= value; }
        }

        public bool RegisterControl
        {
            get { return exSearchControl1.RegisterControl; }
            set { exSearchControl1.RegisterControl = value; }
        }

        private event EventHandler<AlriTia.Extra.More.Generics.EventArgs<K>> itemSelectedEvent;  // event

        public event EventHandler<AlriTia.Extra.More.Generics.EventArgs<K>> ItemSelectedEvent
        {
            add { itemSelectedEvent += value; }
            remove { itemSelectedEvent -= value; }
        }

        /// <summary>
        /// Runs on every ListBox selection change and from FireSelectedIndexChanged. It reports
        /// only SelectedIndex, so when several rows are selected, handlers see just one of them.
        /// </summary>
        [Updated("Alex", "20/3/2013")]
        void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (itemSelectedEvent != null)
            {
                // The reported item is the row at listBox1.SelectedIndex. Handlers get null when
                // no row is selected or the selected row is past ShowingItems.
                int index = listBox1.SelectedIndex;
                var item = index != -1 && index < ShowingItems.Count ? ShowingItems[index].Element : default(K);
                itemSelectedEvent.Invoke(this, new AlriTia.Extra.More.Generics.EventArgs<K>(item));
            }
        }

        /// <summary>
        /// Called after code changes rows or selection, so ItemSelectedEvent listeners get the new
        /// state, including null when nothing is selected.
        /// </summary>
        private void FireSelectedIndexChanged()
        {
            listBox1_SelectedIndexChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Properties
        /// <summary>
        /// AllItems keeps every entry in insertion or sort order. ShowingItems is either the same
        /// list object or, after a search or FocusOnItem, a separate filtered list.
        /// </summary>
        public List<ListBoxElementItemWrapper<K>> AllItems { get; private set; }
        public List<ListBoxElementItemWrapper<K>> ShowingItems { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// The added row is a placeholder, and drawing reads the wrapper from ShowingItems, so the
        /// row's value doesn't matter. Selection is cleared after each add.
        /// </summary>
        public void AddItem(ListBoxElementItemWrapper<K> item)
        {
            AllItems.Add(item);
            listBox1.Items.Add(0);
            listBox1.ClearSelected();
        }
        /// <summary>
        /// Inserts at the head of AllItems but still appends a placeholder row. That is enough
        /// because the rows only count entries.
        /// </summary>
        public void AddItemFirst(ListBoxElementItemWrapper<K> item)
        {
            AllItems.Insert(0, item);
            listBox1.Items.Add(0);
            listBox1.ClearSelected();
        }

        /// <summary>
        /// Removes the first wrapper equal to item from AllItems and, while a filter is active,
        /// from ShowingItems too. A row is taken only if ShowingItems lost an entry.
        /// </summary>
        public void RemoveItem(ListBoxElementItemWrapper<K> item)
        {
            AllItems.Remove(item);
            // Any row can go because rows hold no data. Taking one keeps the count equal to
            // ShowingItems.
            if (ShowingItems == AllItems || ShowingItems.Remove(item))
                listBox1.Items.RemoveAt(0);
            listBox1.ClearSelected();
        }

        /// <summary>
        /// Counts removals from the list the rows mirror: AllItems when unfiltered, otherwise
        /// ShowingItems. For example, with 5 entries unfiltered and 2 matching, 2 wrappers and 2
        /// rows go. Selection is cleared only when something was removed.
        /// </summary>
        public void RemoveAll(Predicate<K> predicate)
        {
            int removed = AllItems.RemoveAll(item => predicate(item.Element));
            if (ShowingItems != AllItems)
                removed = ShowingItems.RemoveAll(item => predicate(item.Element));
            for (int i = 0; i < removed; i++)
                listBox1.Items.RemoveAt(0);
            if (removed > 0)
                listBox1.ClearSelected();
        }

        /// <summary>
        /// index is a position in AllItems, not a row number, and the List indexer throws
        /// ArgumentOutOfRangeException when it is out of range.
        /// </summary>
        public void RemoveItemAt(int index)
        {
            ListBoxElementItemWrapper<K> item = AllItems[index];
            AllItems.RemoveAt(index);
            if (ShowingItems == AllItems || ShowingItems.Remove(item))
                listBox1.Items.RemoveAt(0);
            listBox1.ClearSelected();
        }

        /// <summary>
        /// Paints row e.Index from ShowingItems and skips -1 and any index past its end. The
        /// selection highlight is drawn only while Enabled, so a disabled control shows every row
        /// on the standard background with gray text.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1) return;
            if (e.Index >= ShowingItems.Count) return;
            Brush brush = Enabled ? normalItemBrush : disabledItemBrush;

            ListBoxElementItemWrapper<K> data = ShowingItems[e.Index];

            if (Enabled && (e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(ItemSelectedBrush, e.Bounds);
                brush = Brushes.White;
            }
            else
            {
                e.DrawBackground();
            }

			// The icon sits 2 pixels in from the row's top-left corner, and the text starts 4
			// pixels after the icon: with a 16-pixel icon in a row at X 0, the text starts at X
			// 20.
			e.Graphics.DrawImage(data.Icon, new Rectangle(Point.Add(e.Bounds.Location, new Size(2, 2)),
                                                          data.Icon.Size));
            e.Graphics.DrawString(data.ToString(), listBox1.Font, brush, e.Bounds.X + data.Icon.Width + 4, e.Bounds.Y + 2);
        }

        /// <summary>
        /// Extra handlers run alongside listBox1_DrawItem, not in place of it.
        /// </summary>
        public event DrawItemEventHandler DrawItem
        {
            add { listBox1.DrawItem += value; }
            remove { listBox1.DrawItem -= value; }
        }

        public event MeasureItemEventHandler MeasureItem
        {
            add { listBox1.MeasureItem += value; }
            remove { listBox1.MeasureItem -= value; }
        }

        /// <summary>
        /// Empties the rows and AllItems and makes ShowingItems the same list again, which drops
        /// any filtered view.
        /// </summary>
        public void Clear()
        {
            this.SuspendLayout();
            listBox1.Items.Clear();
            AllItems.Clear();
            ShowingItems = AllItems;
            this.ResumeLayout();
        }


        /// <summary>
        /// Forwarded to the ListBox so callers can batch several AddItem or RemoveItem calls into
        /// one repaint.
        /// </summary>
        public void BeginUpdate()
        {
            listBox1.BeginUpdate();
        }

        public void EndUpdate()
        {
            listBox1.EndUpdate();
        }

        /// <summary>
        /// Replaces all entries, building each wrapper with formatTemplate.CreateInstance(element).
        /// A null list leaves the control empty, and resetting ShowingItems to AllItems ends any
        /// filter view.
        /// </summary>
        public void PopulateAllItemsList<T>(List<T> list, ListBoxElementItemWrapper<K> formatTemplate)
            where T : K
        {
            this.SuspendLayout();
            listBox1.BeginUpdate();
            listBox1.Items.Clear();
            AllItems.Clear();
            if (list != null)
            {
                foreach (T element in list)
                {
                    listBox1.Items.Add(0);
                    formatTemplate.CreateInstance();
                    AllItems.Add(formatTemplate.CreateInstance(element));
                }
            }
            listBox1.EndUpdate();
            ShowingItems = AllItems;
            this.ResumeLayout();
        }

        /// <summary>
        /// Does the same replacement but wraps each element in a plain ListBoxElementItemWrapper.
        /// Null and empty lists take the early path, which leaves both lists empty and resumes
        /// drawing and layout.
        /// </summary>
        public void PopulateAllItemsList(List<K> list)
        {
            this.SuspendLayout();
            listBox1.BeginUpdate();
            listBox1.Items.Clear();
            AllItems.Clear();
            if (list == null || list.Count == 0)
            {
                listBox1.EndUpdate();
                ShowingItems = AllItems;
                this.ResumeLayout();
                return;
            }
            foreach (K element in list)
            {
                listBox1.Items.Add(0);
                AllItems.Add(new ListBoxElementItemWrapper<K> {Element = element});
            }
            listBox1.EndUpdate();
            ShowingItems = AllItems;
            this.ResumeLayout();
        }

        /// <summary>
        /// Sorts AllItems by Caption with string.CompareTo, which is culture-sensitive. The rows
        /// need no reordering because they are placeholders, so while unfiltered the redraw after
        /// EndUpdate shows the new order.
        /// </summary>
        public void SortAtoZ()
        {
            this.SuspendLayout();
            listBox1.BeginUpdate();
            AllItems.Sort((item1, item2) => item1.Element.Caption.CompareTo(item2.Element.Caption));
            listBox1.EndUpdate();
            this.ResumeLayout();
        }

        public void PopulateMore(K item)
        {
            PopulateMore(new List<K>{item});
        }
        /// <summary>
        /// Inserts the new elements ahead of the existing entries, keeping their list order. It
        /// then selects row 0 and notifies listeners, so the first new element becomes the
        /// selection.
        /// </summary>
        public void PopulateMore(List<K> items)
        {
            this.SuspendLayout();
            listBox1.BeginUpdate();
            var listToAdd = new List<ListBoxElementItemWrapper<K>>();
            foreach (K element in items)
            {
                listBox1.Items.Add(0);
                listToAdd.Add(new ListBoxElementItemWrapper<K>(element));
            }
            AllItems.InsertRange(0, listToAdd);
            listBox1.SelectedIndex = 0;
            FireSelectedIndexChanged();
            listBox1.EndUpdate();
            this.ResumeLayout();
        }

        #endregion

        #region Seacrh

        /// <summary>
        /// A null search text becomes empty, and an empty text matches every entry whose element
        /// and Caption are non-null. Matching is a lower-cased substring test, so "ab" matches
        /// "Cabin". The rows here hold the wrappers themselves; the selection is then reset and
        /// listeners get null.
        /// </summary>
        private void exSearchControl1_SearchExecuteEvent(object sender, SearchHandler.SearchEventArgs e)
        {
            string textLower = (e.Text ?? string.Empty).ToLower();
            ShowingItems = AllItems.FindAll(obj => obj.Element != null && obj.Element.Caption != null && obj.Element.Caption.ToLower().Contains(textLower));
            listBox1.Items.Clear();
            listBox1.Items.AddRange(ShowingItems.ToArray());
            listBox1.SelectedIndex = -1;
            FireSelectedIndexChanged();
        }

        /// <summary>
        /// Runs the search control's search as if the text had been typed, which ends in
        /// exSearchControl1_SearchExecuteEvent.
        /// </summary>
        public void ApplyFilter(string text)
        {
            exSearchControl1.ExecuteSearchExternally(this, text);
        }

        /// <summary>
        /// Reruns the current search text, for instance after entries were added, to rebuild
        /// ShowingItems from AllItems.
        /// </summary>
        public void ReApplyFilter()
        {
            exSearchControl1.ExecuteSearchExternally(this, exSearchControl1.CurrentSearchString);
        }

        /// <summary>
        /// First filters by the element's caption, then replaces that view with the entries whose
        /// ID equals element.ID. A row is selected only when exactly one entry matches; otherwise
        /// the selection is cleared and listeners get null.
        /// </summary>
        public void FocusOnItem(K element)
        {
            ApplyFilter(element.Caption);
            ShowingItems = AllItems.FindAll(obj => obj.Element.ID == element.ID);
            listBox1.Items.Clear();
            listBox1.Items.AddRange(ShowingItems.ToArray());
            listBox1.SelectedIndex = ShowingItems.Count == 1 ? 0 : -1;
            FireSelectedIndexChanged();
        }

        /// <summary>
        /// Finds the position in AllItems by ID, then selects that row and scrolls to it. FindIndex
        /// returns -1 when no ID matches.
        /// </summary>
        public void SelectItem(K element)
        {
            int index = AllItems.FindIndex(0, obj => obj.Element.ID == element.ID);
            listBox1.SelectedIndex = index;
            listBox1.TopIndex = index;
            FireSelectedIndexChanged();    
        }

        public int SelectedIndex
        {
            get { return listBox1.SelectedIndex; }
            set { listBox1.SelectedIndex = value; }
        }

        public int TopIndex
        {
            get { return listBox1.TopIndex; }
            set { listBox1.TopIndex = value; }
        }

        public int ItemHeight
        {
            get { return listBox1.ItemHeight; }
        }

        /// <summary>
        /// 2 bordas;
        /// </summary>
        public int NumberOfVisibleItems
        {
            // Subtracting 2 leaves out the border pixels. At the default height of 205 with
            // 18-pixel rows, that gives 203 / 18 = 11 rows, capped by the entry count.
            get { return Math.Min(Items.Count, (Height - 2) / ItemHeight); }
        }

        /// <summary>
        /// Unlike ItemSelectedEvent, this is the raw ListBox event with no element, and
        /// FireSelectedIndexChanged does not raise it.
        /// </summary>
        public event EventHandler SelectedIndexChanged
        {
            add { listBox1.SelectedIndexChanged += value; }
            remove { listBox1.SelectedIndexChanged -= value; }
        }

        /// <summary>
        /// Gives full access to the inner ListBox, and changing its Items directly breaks the
        /// alignment with ShowingItems.
        /// </summary>
        public ListBox ListBox
        {
            get { return listBox1; }
        }

        /// <summary>
        /// Adopts the caller's list as both AllItems and ShowingItems without copying, so later
        /// changes to that list show up here. The rows are filled with the wrappers and the
        /// selection is cleared.
        /// </summary>
        public void ChangeList(List<ListBoxElementItemWrapper<K>> list)
        {
            ShowingItems = AllItems = list;
            listBox1.Items.Clear();
            listBox1.Items.AddRange(ShowingItems.ToArray());
            listBox1.SelectedIndex = -1;
            FireSelectedIndexChanged();
        }
        #endregion
    }
}
