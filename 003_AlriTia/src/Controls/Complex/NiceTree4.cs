using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;

namespace AlriTia.Controls.Complex
{
    /// <summary>
    /// The public tree control: hosts the drawn NiceTree and its vertical scroll bar, whose value
    /// is the row (among the shown rows) drawn at the top.
    /// </summary>
    public class NiceTree4 : UserControl
    {
        #region Nested types

        /// <summary>
        /// How an object of type T is shown as a tree item.
        /// </summary>
        public interface INiceTreeItemFormat<T>
        {
            bool IsJIT { get; }
            string GetText(T item);
            long UniqueID(T item);
            PaintEventHandler GetPaintHandler(T item);
            int GetHeight(T item);
        }

        /// <summary>
        /// Builds tree items of type K from objects of type T.
        /// </summary>
        public interface IUseExternalBuilder<T, K>
        {
            void Build(T item, K toBuild);
            INiceTreeItemFormat<T> Format { get; }
            Func<T, K, string> AppendTextAfterBuild { get; set; }
        }

        /// <summary>
        /// A format whose text is the object's ToString and whose unique ID is its hash code,
        /// with rows 20 pixels high and no own painting.
        /// </summary>
        public class NiceTreeItemDefaultFormat<T> : INiceTreeItemFormat<T>
        {
            public virtual bool IsJIT
            {
                get { return false; }
            }

            public virtual string GetText(T item)
            {
                return item == null ? string.Empty : item.ToString();
            }

            public virtual long UniqueID(T item)
            {
                return item == null ? 0 : item.GetHashCode();
            }

            public virtual PaintEventHandler GetPaintHandler(T item)
            {
                return null;
            }

            public virtual int GetHeight(T item)
            {
                return 20;
            }
        }

        /// <summary>
        /// Fills an item from its object through a format: the object goes to Tag, and the text
        /// (followed by AppendTextAfterBuild's text), unique ID, height and paint handler come
        /// from the format.
        /// </summary>
        public class NiceItemExternalBuilder<T, K> : IUseExternalBuilder<T, K> where K : NiceItem
        {
            private readonly INiceTreeItemFormat<T> format;
            private Func<T, K, string> appendTextAfterBuild;

            public NiceItemExternalBuilder(INiceTreeItemFormat<T> format)
            {
                this.format = format;
            }

            public INiceTreeItemFormat<T> Format
            {
                get { return format; }
            }

            public virtual Func<T, K, string> AppendTextAfterBuild
            {
                get { return appendTextAfterBuild; }
                set { appendTextAfterBuild = value; }
            }

            public void Build(T item, K toBuild)
            {
                BuildItem(item, toBuild);
                if (AppendTextAfterBuild != null)
                    toBuild.Text += AppendTextAfterBuild(item, toBuild);
            }

            public virtual void BuildItem(T item, K toBuild)
            {
                toBuild.Tag = item;
                toBuild.UniqueID = format.UniqueID(item);
                toBuild.Text = format.GetText(item);
                toBuild.Height = format.GetHeight(item);
                PaintEventHandler paint = format.GetPaintHandler(item);
                if (paint != null)
                    toBuild.PaintEvent = paint;
            }
        }

        /// <summary>
        /// A builder that checks the items of the objects given at construction (matched by
        /// unique ID) and locks the check state of objects that LockItemsCondition accepts.
        /// </summary>
        public class NiceItemWithPreCheckExternalBuilder<T, K> : NiceItemExternalBuilder<T, K> where K : NiceItem
        {
            private readonly List<long> itemsToCheck = new List<long>();

            public Predicate<T> LockItemsCondition { get; set; }

            public NiceItemWithPreCheckExternalBuilder(INiceTreeItemFormat<T> format, List<T> itemsToCheck)
                : base(format)
            {
                if (itemsToCheck != null)
                    foreach (T item in itemsToCheck)
                        if (item != null)
                            this.itemsToCheck.Add(format.UniqueID(item));
            }

            public NiceItemWithPreCheckExternalBuilder(INiceTreeItemFormat<T> format, T item)
                : this(format, new List<T> { item })
            {
            }

            public override void BuildItem(T item, K toBuild)
            {
                base.BuildItem(item, toBuild);
                if (itemsToCheck.Contains(toBuild.UniqueID))
                    toBuild.SystemCheckStateChange(CheckState.Checked);
                if (LockItemsCondition != null && LockItemsCondition(item))
                    toBuild.CheckStateLocked = true;
            }
        }

        public class NiceTreeItemEventArgs : EventArgs
        {
            public NiceItem Item { get; set; }

            public NiceTreeItemEventArgs(NiceItem item)
            {
                Item = item;
            }
        }

        public class NiceTreeItemsEventArgs : EventArgs
        {
            public List<NiceItem> Items { get; private set; }

            public NiceTreeItemsEventArgs(List<NiceItem> items)
            {
                Items = items;
            }
        }

        public class NiceTreeItemCancelableMouseEventArgs : MouseEventArgs
        {
            public NiceItem Item { get; set; }
            public bool Handled { get; set; }

            public NiceTreeItemCancelableMouseEventArgs(MouseEventArgs e)
                : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
            {
            }
        }

        public class NiceItemHotTrackingEventArgs : EventArgs
        {
            public NiceVirtualItem CurrentItem { get; private set; }
            public NiceVirtualItem LastItem { get; private set; }

            public NiceItemHotTrackingEventArgs(NiceVirtualItem currentItem, NiceVirtualItem lastItem)
            {
                CurrentItem = currentItem;
                LastItem = lastItem;
            }
        }

        public delegate void NiceItemHotTrackingEventHandler(object sender, NiceItemHotTrackingEventArgs e);

        public delegate void NiceItemPaintEventHandler(object sender, NiceItem.NiceItemPaintEventArgs e);

        /// <summary>
        /// A text filter: items whose search string contains Text pass.
        /// </summary>
        public class NiceTreeFilterTextEventArgs : EventArgs
        {
            public string Text { get; set; }
            public bool IgnoreChecked { get; set; }
            public bool IgnoreGroups { get; set; }
            public bool IgnoreCase { get; set; }
            public bool HideEmptyGroups { get; set; }
        }

        #endregion

        #region Fields

        internal readonly NiceTree niceTree;
        internal readonly VScrollBar vScrollBar1;
        internal int lastFirstVisibleIndex;
        private bool useScroll = true;
        private bool scrollEnabled = true;

        #endregion

        public NiceTree4()
        {
            vScrollBar1 = new VScrollBar { Dock = DockStyle.Right, Minimum = 0, Maximum = 0, SmallChange = 1, LargeChange = 1 };
            niceTree = new NiceTree(this) { Dock = DockStyle.Fill };
            vScrollBar1.ValueChanged += vScrollBar1_ValueChanged;
            niceTree.MouseDown += (sender, e) => { if (TreeMouseDown != null) TreeMouseDown(this, e); };
            // The drawn tree fills this control: its mouse events are this control's too.
            niceTree.MouseClick += (sender, e) => OnMouseClick(e);
            niceTree.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(e);
            niceTree.MouseDown += (sender, e) => OnMouseDown(e);
            niceTree.MouseUp += (sender, e) => OnMouseUp(e);
            niceTree.MouseMove += (sender, e) => OnMouseMove(e);
            niceTree.MouseEnter += (sender, e) => OnMouseEnter(e);
            niceTree.MouseLeave += (sender, e) => OnMouseLeave(e);
            niceTree.Click += (sender, e) => OnClick(e);
            Invalidated += (sender, e) => niceTree.Invalidate(e.InvalidRect);
            Controls.Add(niceTree);
            Controls.Add(vScrollBar1);
        }

        #region Scrolling

        /// <summary>
        /// Moves the top row to the scroll bar's value; called by others (sender not the bar) it
        /// re-shows the row held in lastFirstVisibleIndex after items moved under the view.
        /// </summary>
        internal void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            int desired = ReferenceEquals(sender, vScrollBar1) ? vScrollBar1.Value : lastFirstVisibleIndex;
            if (niceTree.FirstItem == null)
                return;
            // A first row that was removed from the tree can no longer start the walk.
            if (niceTree.FirstVisibleItem == null || niceTree.FirstVisibleItem.IsRemoved())
            {
                niceTree.FirstVisibleItem = niceTree.FirstItem;
                lastFirstVisibleIndex = 0;
            }
            NiceVirtualItem item = niceTree.StartSearchVisible(desired);
            if (item != null)
            {
                niceTree.FirstVisibleItem = item;
                lastFirstVisibleIndex = desired;
            }
            if (vScrollBar1.Value != lastFirstVisibleIndex && lastFirstVisibleIndex <= vScrollBar1.Maximum)
                vScrollBar1.Value = lastFirstVisibleIndex;
            niceTree.FirstVisibleIndex = lastFirstVisibleIndex;
            if (FirstVisibleIndexChanged != null)
                FirstVisibleIndexChanged(this, EventArgs.Empty);
            niceTree.Invalidate();
        }

        public event EventHandler FirstVisibleIndexChanged;

        public int FirstVisibleIndex
        {
            get { return lastFirstVisibleIndex; }
        }

        [Browsable(false)]
        public NiceVirtualItem FirstVisibleItem
        {
            get { return niceTree.FirstVisibleItem; }
            set { niceTree.FirstVisibleItem = value; }
        }

        /// <summary>
        /// Sets the scroll range for the given number of shown rows; the bar shows while there
        /// is more than one row and UseScroll is on.
        /// </summary>
        internal void UpdateScrollMaximum(int totalVisibleRows)
        {
            int maximum = Math.Max(0, totalVisibleRows - 1);
            if (vScrollBar1.Value > maximum)
                vScrollBar1.Value = maximum;
            vScrollBar1.Maximum = maximum;
            vScrollBar1.Visible = useScroll && maximum > 0;
        }

        public void ForceUpdateScrollMaximum()
        {
            UpdateScrollMaximum(niceTree.Root.TotalVisibleBranchItemsNumber);
        }

        public void ScrollByDelta(int delta)
        {
            GotoIndex(vScrollBar1.Value + delta);
        }

        public void ScrollToEnd()
        {
            GotoIndex(vScrollBar1.Maximum);
        }

        /// <summary>
        /// Shows the row at index (kept in the scroll range) at the top; returns the row shown.
        /// </summary>
        public int GotoIndex(int index)
        {
            int value = Math.Max(vScrollBar1.Minimum, Math.Min(vScrollBar1.Maximum, index));
            if (vScrollBar1.Value == value)
                vScrollBar1_ValueChanged(vScrollBar1, EventArgs.Empty);
            else
                vScrollBar1.Value = value;
            return value;
        }

        public int GotoItem(long uniqueID, out NiceItem item)
        {
            return GotoItem(uniqueID, true, out item);
        }

        /// <summary>
        /// Scrolls to the first item with the unique ID (with skipInvisible, the first shown one)
        /// and returns its row, or -1 when there is none.
        /// </summary>
        public int GotoItem(long uniqueID, bool skipInvisible, out NiceItem item)
        {
            item = null;
            foreach (NiceItem found in niceTree.FindTreeItems(new List<long> { uniqueID }))
            {
                int row = RowOf(found);
                if (row < 0 && skipInvisible)
                    continue;
                item = found;
                return row < 0 ? -1 : GotoIndex(row);
            }
            return -1;
        }

        /// <summary>
        /// The row of the item among the shown rows, or -1 when it is hidden or inside a closed
        /// branch.
        /// </summary>
        private int RowOf(NiceVirtualItem item)
        {
            if (!IsShown(item))
                return -1;
            int row = 0;
            foreach (NiceVirtualItem other in niceTree.ItemCollection)
            {
                if (ReferenceEquals(other, item) || ReferenceEquals(other.Inst, item))
                    return row;
                if (IsShown(other))
                    row++;
            }
            return -1;
        }

        private static bool IsShown(NiceVirtualItem item)
        {
            if (!item.Visible)
                return false;
            for (NiceItem parent = item.Parent; parent != null && parent._internalIndex != -1; parent = parent.Parent)
                if (!parent.Visible || !parent.Opened)
                    return false;
            return true;
        }

        internal void BeforeItemHidden(NiceVirtualItem item)
        {
            // A first row inside the branch being hidden can no longer start the drawing.
            for (NiceVirtualItem first = niceTree.FirstVisibleItem; first != null; first = first.Parent)
                if (ReferenceEquals(first, item))
                {
                    niceTree.FirstVisibleItem = niceTree.FirstItem;
                    lastFirstVisibleIndex = 0;
                    break;
                }
        }

        internal void AfterItemHidden(NiceVirtualItem item)
        {
            if (!niceTree.Root.Updating)
                ForceUpdateScrollMaximum();
            niceTree.Invalidate();
        }

        public bool UseScroll
        {
            get { return useScroll; }
            set
            {
                useScroll = value;
                ForceUpdateScrollMaximum();
            }
        }

        public bool ScrollEnabled
        {
            get { return scrollEnabled; }
            set
            {
                scrollEnabled = value;
                vScrollBar1.Enabled = value;
            }
        }

        public bool ScrollVisible
        {
            get { return vScrollBar1.Visible; }
        }

        /// <summary>
        /// Kept for the designers; the tree has no change monitor.
        /// </summary>
        [DefaultValue(false)]
        public bool UseMonitor { get; set; }

        #endregion

        #region The tree

        /// <summary>
        /// The control over which controls living on the items are placed.
        /// </summary>
        public Control ControlsContainer
        {
            get { return niceTree; }
        }

        public NiceItemCheckGroup RootItem
        {
            get { return niceTree.RootItem; }
        }

        public NiceVirtualItem FirstItem
        {
            get { return niceTree.FirstItem; }
        }

        public NiceVirtualItem LastItem
        {
            get { return niceTree.LastItem; }
        }

        public bool IsEmpty
        {
            get { return niceTree.IsEmpty; }
        }

        public override void Refresh()
        {
            base.Refresh();
            niceTree.Refresh();
        }

        public void BeginUpdate() { niceTree.BeginUpdate(); }
        public void EndUpdate() { niceTree.EndUpdate(); }
        public void EndUpdate(bool invalidate) { niceTree.EndUpdate(invalidate); }
        public bool Updating { get { return niceTree.Updating; } }

        public void Clear() { niceTree.Clear(); }
        public void ClearSelection() { niceTree.ClearSelection(); }
        public void UnCheckAll() { niceTree.UnCheckAll(); }
        public void ExpandFirstLevel() { niceTree.ExpandFirstLevel(); }
        public void ClearHotTrackedItem() { niceTree.ClearHotTrackedItem(); }

        public void AddItem(NiceVirtualItem item) { niceTree.AddItem(item); }
        public void InsertItem(NiceVirtualItem item, int index) { niceTree.InsertItem(item, index); }
        public void AddGroup(NiceItemCheckGroup item) { niceTree.AddGroup(item); }

        public NiceTypeGroup AddGroup<TGroup, NiceTypeGroup>(TGroup group, IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup)
            where NiceTypeGroup : NiceItem, new()
        {
            return niceTree.AddGroup(group, formatGroup);
        }

        public NiceTypeGroup AddCheckGroup<TGroup, NiceTypeGroup>(TGroup group, IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup)
            where NiceTypeGroup : NiceItemCheckGroup, new()
        {
            return niceTree.AddCheckGroup(group, formatGroup);
        }

        public void LoadItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(Dictionary<TGroup, List<T>> dictionary, INiceTreeItemFormat<TGroup> formatGroup, INiceTreeItemFormat<T> formatTag)
            where NiceTypeGroup : NiceItem, new()
            where NiceTypeItem : NiceItem, new()
        {
            niceTree.LoadItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(dictionary, formatGroup, formatTag);
        }

        public void LoadItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(Dictionary<TGroup, List<T>> dictionary, IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup, IUseExternalBuilder<T, NiceTypeItem> formatTag)
            where NiceTypeGroup : NiceItem, new()
            where NiceTypeItem : NiceItem, new()
        {
            niceTree.LoadItems(dictionary, formatGroup, formatTag);
        }

        public void LoadCheckItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(Dictionary<TGroup, List<T>> dictionary, IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup, IUseExternalBuilder<T, NiceTypeItem> formatTag)
            where NiceTypeGroup : NiceItemCheckGroup, new()
            where NiceTypeItem : NiceItem, new()
        {
            niceTree.LoadCheckItems(dictionary, formatGroup, formatTag);
        }

        public List<NiceItem> LoadItems<T>(List<T> list, INiceTreeItemFormat<T> format) where T : class
        {
            return niceTree.LoadItems(list, format);
        }

        public List<NiceTypeItem> LoadItems<NiceTypeItem, T>(List<T> list, INiceTreeItemFormat<T> format) where NiceTypeItem : NiceItem, new() where T : class
        {
            return niceTree.LoadItems<NiceTypeItem, T>(list, format);
        }

        public List<NiceTypeItem> LoadItemsWithBuilder<NiceTypeItem, T>(List<T> list, IUseExternalBuilder<T, NiceTypeItem> builder) where NiceTypeItem : NiceItem, new() where T : class
        {
            return niceTree.LoadItemsWithBuilder(list, builder);
        }

        public void LoadCheckItems<NiceTypeItem, T>(List<T> list, INiceTreeItemFormat<T> format) where NiceTypeItem : NiceItem, new() where T : class
        {
            niceTree.LoadCheckItems<NiceTypeItem, T>(list, format);
        }

        public void LoadCheckItems<NiceTypeItem, T>(List<T> list, IUseExternalBuilder<T, NiceTypeItem> builder) where NiceTypeItem : NiceItem, new() where T : class
        {
            niceTree.LoadCheckItems(list, builder);
        }

        public void IterateTreeItems(Action<NiceVirtualItem> action) { niceTree.IterateTreeItems(action); }

        public NiceItem FindTreeItem<TValue>(TValue objectToFind, INiceTreeItemFormat<TValue> format) { return niceTree.FindTreeItem(objectToFind, format); }
        public List<NiceItem> FindTreeItems<TValue>(List<TValue> objectsToFind, INiceTreeItemFormat<TValue> format) { return niceTree.FindTreeItems(objectsToFind, format); }
        public NiceItem FindTreeItem(long uniqueIdToFind) { return niceTree.FindTreeItem(uniqueIdToFind); }
        public List<NiceItem> FindTreeItems(List<long> uniqueIdsToFind) { return niceTree.FindTreeItems(uniqueIdsToFind); }
        public NiceItem FindTreeItem(Predicate<NiceVirtualItem> equals) { return niceTree.FindTreeItem(equals); }
        public List<NiceItem> FindTreeItems(Predicate<NiceVirtualItem> equals) { return niceTree.FindTreeItems(equals); }
        public List<NiceVirtualItem> GetItems(Predicate<NiceVirtualItem> match) { return niceTree.GetItems(match); }

        public List<T> GetCheckedItems<T>() where T : class { return niceTree.GetCheckedItems<T>(); }
        public List<T> GetUnCheckedItems<T>() where T : class { return niceTree.GetUnCheckedItems<T>(); }
        public List<NiceVirtualItem> GetCheckedTreeItems() { return niceTree.GetCheckedTreeItems(); }
        public int GetCheckedTreeItemsCount() { return niceTree.GetCheckedTreeItemsCount(); }
        public List<NiceVirtualItem> GetUnCheckedTreeItems() { return niceTree.GetUnCheckedTreeItems(); }
        public List<NiceItem> SelectedItems { get { return niceTree.SelectedItems; } }
        public NiceVirtualItem SelectedItem { get { return niceTree.SelectedItem; } }
        public List<NiceVirtualItem> ItemCollection { get { return niceTree.ItemCollection; } }

        /// <summary>
        /// The rows shown now: from the first visible item down to the bottom of the view.
        /// </summary>
        public List<NiceVirtualItem> GetVisibleItems()
        {
            var list = new List<NiceVirtualItem>();
            int top = 0;
            for (NiceVirtualItem item = niceTree.FirstVisibleItem; item != null && top < niceTree.ClientSize.Height; item = item.GetNextVisibleItem())
            {
                list.Add(item);
                top += item.Height + SpaceBetweenItems;
            }
            return list;
        }
        public NiceItem LastItemHotTracked { get { return niceTree.LastItemHotTracked; } }
        public NiceVirtualItem GetItemAt(Point location) { return niceTree.GetItemAt(location); }

        #endregion

        #region Filtering

        public Predicate<NiceVirtualItem> Filter
        {
            get { return niceTree.Filter; }
            set { niceTree.Filter = value; }
        }

        public void ApplyFilter(Predicate<NiceVirtualItem> filter) { niceTree.ApplyFilter(filter); }

        public void OnApplyFilter(object sender, NiceTreeFilterTextEventArgs e) { niceTree.OnApplyFilter(sender, e); }

        #endregion

        #region Behaviour and look

        public bool TreeEnabled { get { return niceTree.TreeEnabled; } set { niceTree.TreeEnabled = value; } }
        public bool TreeLocked { get { return niceTree.TreeLocked; } set { niceTree.TreeLocked = value; } }
        public bool GrayOnLock { get { return niceTree.GrayOnLock; } set { niceTree.GrayOnLock = value; } }
        public bool ReleaseLockOnClick { get { return niceTree.ReleaseLockOnClick; } set { niceTree.ReleaseLockOnClick = value; } }
        public void ReleaseLock() { niceTree.ReleaseLock(); }
        public void BeforeReleaseLock(CancelEventArgs e) { niceTree.BeforeReleaseLock(e); }
        public event CancelEventHandler BeforeReleaseLockEvent { add { niceTree.BeforeReleaseLockEvent += value; } remove { niceTree.BeforeReleaseLockEvent -= value; } }
        public event EventHandler ReleaseLockEvent { add { niceTree.ReleaseLockEvent += value; } remove { niceTree.ReleaseLockEvent -= value; } }
        public bool CheckChildrenOnClick { get { return niceTree.CheckChildrenOnClick; } set { niceTree.CheckChildrenOnClick = value; } }
        public bool CheckOnSelection { get { return niceTree.CheckOnSelection; } set { niceTree.CheckOnSelection = value; } }
        public bool MultiSelectEnabled { get { return niceTree.MultiSelectEnabled; } set { niceTree.MultiSelectEnabled = value; } }
        public bool DeselectOnItemClick { get { return niceTree.DeselectOnItemClick; } set { niceTree.DeselectOnItemClick = value; } }
        public bool OnlyClickForMultiSelect { get { return niceTree.OnlyClickForMultiSelect; } set { niceTree.OnlyClickForMultiSelect = value; } }
        public bool HideAllItems { get { return niceTree.HideAllItems; } set { niceTree.HideAllItems = value; } }
        public bool HotTracking { get { return niceTree.HotTracking; } set { niceTree.HotTracking = value; } }
        public bool CustomHotTracking { get { return niceTree.CustomHotTracking; } set { niceTree.CustomHotTracking = value; } }
        public bool CustomDrawBackground { get { return niceTree.CustomDrawBackground; } set { niceTree.CustomDrawBackground = value; } }
        public bool CustomDrawSpaceBetweenItems { get { return niceTree.CustomDrawSpaceBetweenItems; } set { niceTree.CustomDrawSpaceBetweenItems = value; } }
        public int SpaceBetweenItems { get { return niceTree.SpaceBetweenItems; } set { niceTree.SpaceBetweenItems = value; } }
        public Color BorderColor { get { return niceTree.BorderColor; } set { niceTree.BorderColor = value; } }
        public SolidBrush BackgroundBrush { get { return niceTree.BackgroundBrush; } set { niceTree.BackgroundBrush = value; } }
        public SolidBrush SelectedBackgroundBrush { get { return niceTree.SelectedBackgroundBrush; } set { niceTree.SelectedBackgroundBrush = value; } }
        public SolidBrush TextBrush { get { return niceTree.TextBrush; } set { niceTree.TextBrush = value; } }
        public Font TextFont { get { return niceTree.TextFont; } set { niceTree.TextFont = value; } }
        public int ChildIndent { get { return niceTree.ChildIndent; } set { niceTree.ChildIndent = value; } }
        public int Indent { get { return niceTree.Indent; } set { niceTree.Indent = value; } }
        public Bitmap ExpandedIcon { get { return niceTree.ExpandedIcon; } set { niceTree.ExpandedIcon = value; } }
        public Bitmap CollapsedIcon { get { return niceTree.CollapsedIcon; } set { niceTree.CollapsedIcon = value; } }
        public Color ImageTransparentColor { get { return niceTree.ImageTransparentColor; } set { niceTree.ImageTransparentColor = value; } }

        #endregion

        #region Events

        public event EventHandler<NiceTreeItemsEventArgs> ItemSelectionChanged { add { niceTree.ItemSelectionChanged += value; } remove { niceTree.ItemSelectionChanged -= value; } }
        public event EventHandler<NiceTreeItemCancelableMouseEventArgs> ItemClicked { add { niceTree.ItemClicked += value; } remove { niceTree.ItemClicked -= value; } }
        public event EventHandler TreeBackgroundClick { add { niceTree.TreeBackgroundClick += value; } remove { niceTree.TreeBackgroundClick -= value; } }
        public event NiceItemHotTrackingEventHandler ItemHotTracked { add { niceTree.ItemHotTracked += value; } remove { niceTree.ItemHotTracked -= value; } }
        public event PaintEventHandler DrawBackgroundEvent { add { niceTree.DrawBackgroundEvent += value; } remove { niceTree.DrawBackgroundEvent -= value; } }
        public event NiceItemPaintEventHandler DrawSpaceBetweenItems { add { niceTree.DrawSpaceBetweenItems += value; } remove { niceTree.DrawSpaceBetweenItems -= value; } }
        public event KeyEventHandler TreeKeyUp { add { niceTree.TreeKeyUp += value; } remove { niceTree.TreeKeyUp -= value; } }
        public event MouseEventHandler TreeMouseDown;

        #endregion
    }
}
