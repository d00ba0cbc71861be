/*
 * Draws a scrollable, owner-drawn tree in which items are linked both as a hierarchy under a
 * hidden NiceTreeRoot (FirstChild, NextSibling, Opened) and as a flat itemCollection indexed by
 * _internalIndex, with the root keeping the two in step. Painting and hit testing walk the rows
 * the same way. They start at FirstVisibleItem, go through siblings and opened branches, then
 * climb to each ancestor's next sibling, adding up row heights so both agree on which item sits at
 * a given Y. Mouse handlers turn clicks into expand and collapse, selection through a
 * MultiSelectContainer, check-state copying and events. Filtering, loading and searching work
 * mostly on the flat list. Batch changes go between BeginUpdate and EndUpdate, so reindexing,
 * scroll range updates and invalidation wait until updating ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Extra;
using QuariVia.Extentions;
using static AlriTia.Extra.MoreQuameLia;
namespace AlriTia.Controls.Complex
{
    internal class NiceTree : Control
    {
        #region DisposeStuff
        /// <summary>
        /// When disposing, releases the root with its brushes, pen and font, the selection
        /// container and every virtual item. The item list is copied to an array first, so the loop
        /// still works if disposing an item changes the list; the list is emptied afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (root != null)
                    root.Dispose();
                lastItemHotTracked = null;

                if (multiSelectContainer != null)
                    multiSelectContainer.Dispose();

                if (itemCollection != null)
                {
                    NiceVirtualItem[] items = itemCollection.ToArray();
                    foreach (NiceVirtualItem item in items)
                    {
                        item.Dispose();
                    }
                    itemCollection.Clear();
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Design
        /// <summary>
        /// Creates the components container that Dispose releases and attaches the control's own
        /// mouse, size and location events to the handlers in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LocationChanged += new System.EventHandler(this.NiceTree4_LocationChanged);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.NiceTree_MouseWheel);
            this.MouseLeave += new System.EventHandler(this.NiceTree_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NiceTree_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NiceTree_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NiceTree_MouseClick);
            this.SizeChanged += new System.EventHandler(this.NiceTree4_SizeChanged);

        }
        #endregion
        #region Properties
        #region Generic
        /// <summary>
        /// The owning container. It supplies the scroll bar, ScrollEnabled and
        /// lastFirstVisibleIndex, and the root reports it as its Tree.
        /// </summary>
        private readonly NiceTree4 treeContainer;
        private System.ComponentModel.IContainer components = null;

        private bool invalidated = true;

        private bool treeEnabled = true;
        private bool treeLocked = false;
        private System.Drawing.Point lastPoint = System.Drawing.Point.Empty;
        private System.Drawing.Bitmap expandedIcon = new System.Drawing.Bitmap(1, 1);
        private System.Drawing.Bitmap collapsedIcon = new System.Drawing.Bitmap(1, 1);
        private System.Drawing.Color imageTransparentColor = System.Drawing.Color.Magenta;

        /// <summary>
        /// Holds the current selection. The constructor routes its ItemAdded and ItemRemoved events
        /// back to each item's own select state. Multi-select starts enabled.
        /// </summary>
        private readonly MultiSelectContainer<NiceItem> multiSelectContainer = new MultiSelectContainer<NiceItem>{IsMultiSelect = true};

        /// <summary>
        /// Item currently shown as hot tracked. MouseMove compares against it to unfocus the
        /// previous item, and Clear drops it.
        /// </summary>
        private NiceItem lastItemHotTracked = null;
        #endregion
        #region Filter
        /// <summary>
        /// Predicate given to ApplyFilter. The Filter setter falls back to it on null, and the text
        /// filter in OnApplyFilter adds it as an extra condition on its text match.
        /// </summary>
        private System.Predicate<NiceVirtualItem> innerFilter = null;
        /// <summary>
        /// Predicate currently used for filtering. It is never null, because _NoFilter stands in
        /// and keeps every item.
        /// </summary>
        private System.Predicate<NiceVirtualItem> filter = _NoFilter;

        /// <summary>
        /// Default filter that keeps every item; Filter and ApplyFilter fall back to it when given
        /// null.
        /// </summary>
        [DebuggerStepThrough]
        private static bool _NoFilter(NiceVirtualItem item)
        {
            return true;
        }
        #endregion
        #region Loading
        private object delayLock = new object();
        private bool loaded = false;
        private Timer delayTimer;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// The selection events are hooked before anything can be selected. The flat item list
        /// starts with room for 20 entries and is filled later by the root's ItemAdded callback.
        /// </summary>
        public NiceTree(NiceTree4 treeContainer)
        {
            this.treeContainer = treeContainer;
            InitializeComponent();
            multiSelectContainer.ItemAdded += OnItemAddedToMultiSelectContainer;
            multiSelectContainer.ItemRemoved += OnItemRemovedFromMultiSelectContainer;
            itemCollection = new List<NiceVirtualItem>(20);
            root = new NiceTreeRoot(treeContainer);
            Invalidated += NiceTree_Invalidated;
        }
        #endregion
        #region MultiSelectStuff
        /// <summary>
        /// Runs when the selection container drops an item. It is skipped while the control is
        /// disposing or disposed, and for items with no Parent, so detached items are not told to
        /// unselect.
        /// </summary>
        private void OnItemRemovedFromMultiSelectContainer(NiceItem item)
        {
            if (Disposing || IsDisposed) return;
            if (item == null) return;
            if (item.Parent != null)
            {
                item.UnSelectInternal();
            }
        }

        /// <summary>
        /// Copies an addition to the selection container into the item's own selected state.
        /// </summary>
        private void OnItemAddedToMultiSelectContainer(NiceItem item)
        {
            item.SelectInternal();
        }
        #endregion
        #region HeightCalculator
        public void NiceTree_Invalidated(object sender, InvalidateEventArgs e)
        {
            invalidated = true;
        }
        /// <summary>
        /// Hit test that returns the item whose row covers location.Y, measured from the top of the
        /// control and starting at FirstVisibleItem. IterateItems walks that item, its later
        /// siblings and their opened descendants. If the point lies lower, the loop climbs to each
        /// ancestor and continues from that ancestor's next sibling, in the same order DrawItems
        /// paints. Returns null for an empty tree, for a Y of 0 or less, and below the last row.
        /// </summary>
        internal NiceVirtualItem GetItemFromHeight(Point location, int spaceBetweenItems)
        {
            if (root.FirstChild == null)
                return null;

            int lTop = 0;
            NiceVirtualItem foundItem = null;
            // Sets the starting row to the first top-level item when none is set yet, the same
            // fallback DrawItems uses.
            if (FirstVisibleItem == null) FirstVisibleItem = root.FirstChild;
            NiceVirtualItem iteratedItem = FirstVisibleItem;


            if (IterateItems(iteratedItem, ref lTop, location, spaceBetweenItems, out foundItem))
            {
                return foundItem;
            }

            // The for initializer reads iteratedItem.Parent only once, so reassigning iteratedItem
            // inside the loop does not change which ancestors are visited.
            for (NiceItem parent = iteratedItem.Parent; parent != null; parent = parent.Parent)
            {
                iteratedItem = parent.NextSibling;

                if (IterateItems(iteratedItem, ref lTop, location, spaceBetweenItems, out foundItem))
                {
                    return foundItem;
                }
            }

            return foundItem;
        }
        /// <summary>
        /// Adds each visible item's Height plus spaceBetweenItems to lTop and stops at the first
        /// item whose running bottom reaches location.Y. Opened items recurse into their children
        /// with the same lTop, and hidden items are skipped without adding height. Example with
        /// heights of 20, spacing of 2 and Y of 45: the bottoms are 22, 44 and 66, so the third row
        /// is found. Any exception is logged and reported as no hit.
        /// </summary>
        private static bool IterateItems(NiceVirtualItem currentIteratedITem, ref int lTop, Point location, int spaceBetweenItems, out NiceVirtualItem foundItem)
        {
            try
            {
                while (lTop < location.Y && currentIteratedITem != null)
                {
                    // Works on the instantiated item, so Visible, Height and the child links come
                    // from the real NiceItem.
                    currentIteratedITem = currentIteratedITem.Inst;
                    if (!currentIteratedITem.Visible)
                    {
                        currentIteratedITem = currentIteratedITem.NextSibling;
                    }
                    else
                    {
                        NiceVirtualItem _currentIteratedItem = currentIteratedITem;
                        lTop += _currentIteratedItem.Height + spaceBetweenItems;
                        if (lTop >= location.Y)
                        {
                            foundItem = currentIteratedITem;
                            return true;
                        }

                        if (_currentIteratedItem.Opened)
                            if (IterateItems(_currentIteratedItem.FirstChild, ref lTop, location, spaceBetweenItems, out foundItem))
                            {
                                return true;
                            }

                        currentIteratedITem = currentIteratedITem.NextSibling;
                    }
                }

                foundItem = null;
                return false;
            }
            catch (Exception exc)
            {
                DebugT.WriteLine(exc.Message);
                DebugT.WriteLine(exc.StackTrace);
                foundItem = null;
                return false;
            }

        }
        #endregion
        #region Propertise

        /// <summary>
        /// Last clicked item that was Selectable; a background click sets it back to null.
        /// </summary>
        internal NiceVirtualItem SelectedItem { get; set; }
        /// <summary>
        /// Last item hit by a click, whether selectable or not; the double-click handler acts on
        /// it.
        /// </summary>
        internal NiceVirtualItem LastClickedItem { get; set; }

        /// <summary>
        /// Reads the selection straight from the multi-select container.
        /// </summary>
        public List<NiceItem> SelectedItems
        {
            get
            {
                return multiSelectContainer.ListOfItems;
            }
        }

        /// <summary>
        /// Disabling makes clicks do nothing and makes OnPaint draw the disabled image; the setter
        /// repaints.
        /// </summary>
        [DefaultValue(true)]
        public bool TreeEnabled
        {
            get { return this.treeEnabled; }
            set
            {
                this.treeEnabled = value;
                this.Invalidate();
            }

        }
        /// <summary>
        /// While locked, clicks are ignored apart from the optional lock release, and OnPaint grays
        /// the tree if GrayOnLock is set.
        /// </summary>
        [DefaultValue(true)]
        public bool TreeLocked
        {
            get { return this.treeLocked; }
            set { this.treeLocked = value; this.Invalidate(); }

        }
        public Font TextFont { get { return root.TextFont; } set { root.TextFont = value; } }
        public bool CheckChildrenOnClick { get; set; }
        [DefaultValue(false)]
        public bool CheckOnSelection { get; set; }

        public bool GrayOnLock { get; set; }

        /// <summary>
        /// When set, a click on a locked tree asks the BeforeReleaseLockEvent handlers and unlocks
        /// unless one of them cancels; that click still does nothing else.
        /// </summary>
        public bool ReleaseLockOnClick { get; set; }

        public event CancelEventHandler BeforeReleaseLockEvent;
        public event EventHandler ReleaseLockEvent;
        /// <summary>
        /// Raises BeforeReleaseLockEvent; a handler sets Cancel on the passed args to keep the
        /// lock.
        /// </summary>
        public void BeforeReleaseLock(CancelEventArgs e)
        {
            if (BeforeReleaseLockEvent != null)
            { BeforeReleaseLockEvent(this, e); }

        }

        /// <summary>
        /// Unlocks the tree, which repaints through the TreeLocked setter, and then raises
        /// ReleaseLockEvent.
        /// </summary>
        public void ReleaseLock()
        {
            TreeLocked = false;
            if (ReleaseLockEvent != null)
            { ReleaseLockEvent(this, EventArgs.Empty); }
        }
        #endregion

        #region mouse controls
        /// <summary>
        /// Click pipeline. It hit tests the row and updates SelectedItem and LastClickedItem. A
        /// click in the item's OpenRectangle toggles the branch; any other click runs selection.
        /// Selection goes through CanSelectItemClicked and the cancellable ItemClicked event, then
        /// either extends a Shift range or passes the click to the container. After that it calls
        /// the item's OnClick, copies its check state to other entries with the same UniqueID and
        /// raises ItemSelectionChanged.
        /// </summary>
        private void NiceTree_MouseClick(object sender, MouseEventArgs e)
        {
            if (!TreeEnabled || TreeLocked)
            {
                if (TreeLocked && ReleaseLockOnClick)
                {
                    CancelEventArgs releaseArgs = new CancelEventArgs();
                    BeforeReleaseLock(releaseArgs);
                    if (!releaseArgs.Cancel) ReleaseLock();
                }

                DebugT.WriteLine("Nice Tree locked. Click cancelled.");
                return;
            }
            NiceVirtualItem virtualItem = GetItemFromHeight(e.Location, SpaceBetweenItems);
            // A click below the last row clears the selection through the container and raises
            // TreeBackgroundClick.
            if (virtualItem == null)
            {
                multiSelectContainer.ItemClicked(null);
                SelectedItem = null;
                InvokeTreeBackgroundClick();
                return;
            }

            // Captured before SelectedItem changes, so a Shift-click can use it as the anchor of
            // the range.
            NiceVirtualItem currentSelectedTreeItem = SelectedItem;
            NiceItem item = virtualItem.Inst;
            if (item.Selectable)
            {
                SelectedItem = item;
            }

            LastClickedItem = item;

            Rectangle openRectangle = item.OpenRectangle;

            // Only the click's X position comes from the event; Y is passed as 0.
            if (openRectangle.Contains(e.Location.X, 0))
            {
                item.ToggleOpen();
                Invalidate();
            }
            else
            {
                // If the container refuses the item, the handler returns at once and skips the
                // repaint below.
                if (!multiSelectContainer.CanSelectItemClicked(item, "WallDrawableItem")) return;
                // FireItemClicked returns false when a handler marks the event Handled. That skips
                // the tree's own selection, OnClick and check copying, but the control is still
                // repainted.
                if (FireItemClicked(item, e))
                {
                    // A Shift-click with multi-select selects the rows strictly between the anchor
                    // and the clicked item in flat-list order. Example: clicked index 3 and anchor
                    // 7 give from 3 and to 7, swapped to to 4 and from 7, so indexes 4, 5 and 6
                    // are visited. Clicked 7 and anchor 3 give from 7 and to 3, with to raised to
                    // 4, which is the same range. Only selectable, visible and unselected rows are
                    // added.
                    if (MultiSelectEnabled && Control.ModifierKeys == Keys.Shift && currentSelectedTreeItem != null && currentSelectedTreeItem != item)
                    {
                        int to, from;
                        from = item._internalIndex;
                        to = currentSelectedTreeItem._internalIndex;
                        if (to > from)
                        {
                            to = item._internalIndex + 1;
                            from = currentSelectedTreeItem._internalIndex;
                        }
                        else
                        {
                            to++;
                        }

                        for (; to < from; to++)
                        {
                            var rangeItem = ItemCollection[to].Inst;
                            if (rangeItem.Selectable && rangeItem.Visible && !rangeItem.Selected)
                            {
                                multiSelectContainer.TrySelect(rangeItem, "WallDrawableItem");
                                rangeItem.Invalidate();
                            }
                        }
                        
                    }
                    else
                    {
                        // A plain click is passed to the container with the same key used for
                        // range selection.
                        multiSelectContainer.ItemClicked(item, "WallDrawableItem");
                    }
                    
                    item.OnClick(sender, e);
                    // The ID, index and check state are copied out before iterating so the lambda
                    // compares against the clicked entry. Every other entry with the same UniqueID
                    // but a different index receives the clicked check state, and those with an ID
                    // above 0 are repainted.
                    long clickedItemUniqueID = virtualItem.UniqueID;
                    int clickedItemInternalIndex = virtualItem._internalIndex;
                    var clickedItemCheckState = virtualItem.CheckState;
                    IterateTreeItems((item1) =>
                            {
                                if (item1.UniqueID == clickedItemUniqueID && item1._internalIndex != clickedItemInternalIndex)
                                {
                                    item1.Inst.SystemCheckStateChange(clickedItemCheckState);
                                    if (item1.UniqueID > 0) item1.Invalidate();
                                }
                            });
                    if (item.Selectable) FireItemsSelected(multiSelectContainer.ListOfItems);
                }
                // Invalidate followed by Refresh repaints at once instead of waiting for the next
                // paint message.
                Invalidate();
                Refresh();
            }
        }
        /// <summary>
        /// If no click has been recorded, the double-click first runs the click handler to set
        /// LastClickedItem. An item with no Parent clears SelectedItem instead of receiving
        /// OnDoubleClick.
        /// </summary>
        private void NiceTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (LastClickedItem == null)
            {
                NiceTree_MouseClick(sender, e);
                if (LastClickedItem == null)
                    return;
            }

            if (LastClickedItem.Parent == null)
            {
                SelectedItem = null;
                return;
            }

            LastClickedItem.Inst.OnDoubleClick(sender, e);
            Invalidate();
        }
        /// <summary>
        /// Uses integer division of Delta by 120, so each full wheel notch moves the scroll bar by
        /// one, upward for a positive Delta, clamped to the bar's Minimum and Maximum. Example:
        /// Delta 240 at value 5 gives 3, while Delta 60 moves nothing. MouseMove is then called
        /// with the wheel event's location.
        /// </summary>
        private void NiceTree_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!treeContainer.ScrollEnabled)
                return;
            treeContainer.vScrollBar1.Value = Math.Min(treeContainer.vScrollBar1.Maximum, Math.Max(treeContainer.vScrollBar1.Minimum, treeContainer.vScrollBar1.Value - e.Delta / 120));
            NiceTree_MouseMove(sender, e);
        }
        /// <summary>
        /// Only when an item is tracked, raises ItemHotTracked with both items null, forgets the
        /// item and repaints.
        /// </summary>
        public void ClearHotTrackedItem()
        {
            if (lastItemHotTracked != null)
            {
                FireItemHotTracked(null, null);
                lastItemHotTracked = null;
                Invalidate();
            }
        }
        /// <summary>
        /// Public hit test that uses the current item spacing; it follows the same rules as
        /// GetItemFromHeight.
        /// </summary>
        public NiceVirtualItem GetItemAt(Point location)
        {
            return GetItemFromHeight(location, SpaceBetweenItems);
        }
        /// <summary>
        /// Does nothing unless HotTracking is on, and ignores an event at the same point as the
        /// previous one. Errors are passed to Diagnostic.Errors.OnError instead of leaving the
        /// event handler.
        /// </summary>
        [DebuggerStepThrough]
        public void NiceTree_MouseMove(object sender, MouseEventArgs e)
        {
            if (!HotTracking)
                return;

            if (lastPoint.Equals(e.Location))
                return;

            lastPoint = e.Location;

            try
            {
                var item = GetItemFromHeight(e.Location, SpaceBetweenItems);

                // The pointer is over empty space. In custom mode the loss is reported through the
                // event; otherwise the previous item loses focus here.
                if (item == null)
                {
                    if (CustomHotTracking && ItemHotTracked != null)
                    {
                        // We need to report that the hottracked item is now null.
                        FireItemHotTracked(null, lastItemHotTracked);
                    }
                    else
                    {
                        if (lastItemHotTracked != null)
                        {
                            lastItemHotTracked.UnFocus();
                            Invalidate();
                        }
                        lastItemHotTracked = null;
                    }

                    return;
                }

                NiceItem newItemHotTracked = item.Inst;

                // If custom hot tracking is enabled, we raise an event which handler is
                // responsible for calling UnFocus / Focus for the newly hot tracked item.

                // If custom hot tracking is disabled, we automatically do the job here :
                // the item that is not currently the hot tracked element needs to UnFocus.

                if (CustomHotTracking && ItemHotTracked != null)
                {
                    FireItemHotTracked(newItemHotTracked, lastItemHotTracked);
                    lastItemHotTracked = newItemHotTracked;
                }
                else
                {
                    if (lastItemHotTracked != null)
                    {
                        // The same UniqueID means the pointer is still over the same item, so
                        // nothing is refocused or repainted.
                        if (lastItemHotTracked.UniqueID == newItemHotTracked.UniqueID)
                            return;
                        lastItemHotTracked.UnFocus();
                    }

                    newItemHotTracked.Focus();
                    DebugT.WriteLine("current tracked " + newItemHotTracked.Text);
                    lastItemHotTracked = newItemHotTracked;
                    Invalidate();
                }
            }
            catch (Exception exc)
            {
                Diagnostic.Errors.OnError(this, exc);
            }
        }
        /// <summary>
        /// Leaving the control removes the automatic hot-tracking highlight; in custom mode this is
        /// left to the event handlers.
        /// </summary>
        [DebuggerStepThrough]
        private void NiceTree_MouseLeave(object sender, EventArgs e)
        {
            if (!CustomHotTracking && lastItemHotTracked != null)
            {
                lastItemHotTracked.Inst.UnFocus();
                lastItemHotTracked = null;
                Invalidate();
            }
        }

        #endregion
        #region Tree Interactions

        public bool IsEmpty
        {
            get { return root.FirstChild == null; }
        }
        internal NiceTreeRoot Root
        {
            get { return root; }
        }
        /// <summary>
        /// Flat list of every virtual item. Once pending reindexing has run, each entry's
        /// _internalIndex equals its position in the list.
        /// </summary>
        internal List<NiceVirtualItem> ItemCollection
        {
            get { return itemCollection; }
        }

        private NiceTreeRoot root;
        private List<NiceVirtualItem> itemCollection;
        private NiceVirtualItem firstVisibleItem;

        /// <summary>
        /// Item drawn at the top of the control, where painting and hit testing start. The root
        /// sets it when the first item is added, and Clear resets it to null.
        /// </summary>
        [Browsable(false)]
        public NiceVirtualItem FirstVisibleItem
        {
            get { return firstVisibleItem; }
            set { firstVisibleItem = value; }
        }
        /// <summary>
        /// Compares flat indexes; FirstVisibleItem must already be set.
        /// </summary>
        internal bool IsTargetBeforeCurrentItem(NiceVirtualItem target)
        {
            return FirstVisibleItem._internalIndex > target._internalIndex;
        }
        /// <summary>
        /// Picks the cheaper starting point for Search: the first top-level item at index 0, or the
        /// current first visible item at lastFirstVisibleIndex. Searching back from the current
        /// position is used only when that distance is no larger than the distance from the start.
        /// Example: last 100 and desired 30 gives 70, which is more than 30, so the search starts
        /// at the top; desired 80 gives 20, so it starts at the current item. A desired index of -1
        /// returns null.
        /// </summary>
        internal NiceVirtualItem StartSearchVisible(int desiredIndex)
        {
            if (desiredIndex == -1)
                return null;// First

            if (treeContainer.lastFirstVisibleIndex > desiredIndex)
            {
                if (treeContainer.lastFirstVisibleIndex - desiredIndex > desiredIndex)
                {
                    return root.FirstChild.Search(0, desiredIndex, false);
                }
                else
                    return FirstVisibleItem.Inst.Search(treeContainer.lastFirstVisibleIndex, desiredIndex, false);
            }
            else
            {
                return FirstVisibleItem.Inst.Search(treeContainer.lastFirstVisibleIndex, desiredIndex, false);
            }
        }
        [DebuggerStepThrough]
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do not remove : The empty body is a dirty job by the author to boost perfs since NiceTree is already doing the job.
        }
        public int FirstVisibleIndex { get; set; } = 0;
        /// <summary>
        /// When set, DrawItems paints only the background.
        /// </summary>
        [DefaultValue(false)]
        public bool HideAllItems { get; set; } = false;
        /// <summary>
        /// Paints into an off-screen bitmap the size of the client area and copies it to the screen
        /// with one DrawImage. Painting is skipped while hidden, while the root is updating, or
        /// when nothing falls in the clip. Exceptions are passed to Diagnostic.Errors.OnError.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            try
            {
                base.OnPaint(pe);
                if (!Visible || Updating) return;

                if (pe.ClipRectangle.IsEmpty || pe.Graphics.IsVisibleClipEmpty || pe.Graphics.IsClipEmpty)
                    return;


                using (var bmp = new Bitmap(ClientRectangle.Width, ClientRectangle.Height))
                {
                    using (var bufferGraphics = Graphics.FromImage(bmp))
                    {
                        int width = ClientRectangle.Width;
                        DrawItems(bufferGraphics, FirstVisibleIndex, ClientRectangle.Height, width, 0);

                        // Normal drawing needs the tree enabled and either unlocked or with
                        // GrayOnLock off; otherwise ControlPaint draws the disabled image over
                        // BackColor.
                        if (treeEnabled && (!treeLocked || !GrayOnLock))
                            pe.Graphics.DrawImage(bmp, 0, 0);
                        else
                            ControlPaint.DrawImageDisabled(pe.Graphics, bmp, 0, 0, BackColor);
                    }
                }
            }
            catch (Exception exc)
            {
                Diagnostic.Errors.OnError(this, exc);
            }
            invalidated = false;
        }

        /// <summary>
        /// Draws rows from FirstVisibleItem down until height is filled, then fills the rest with
        /// the background brush or through the custom DrawBackgroundEvent. The root is held in
        /// update mode while drawing, and its _Invalidate returns early while updating, so
        /// invalidations that reach the root during painting do not schedule another paint. Does
        /// nothing when called from another thread.
        /// </summary>
        public void DrawItems(Graphics g, int index, int height, int width, int top)
        {
            if (InvokeRequired) return;
            if (root.FirstChild == null || HideAllItems)
            {
                DrawBackground(g, new Rectangle(0, 0, width, height));
            }
            else
            {
                int lTop = 0;

                root.BeginUpdate();
                if (FirstVisibleItem == null) FirstVisibleItem = root.FirstChild;

                NiceVirtualItem iteratedItem = FirstVisibleItem;

                DrawRec(g, iteratedItem, ref lTop, height, width);

                // Same climb as in GetItemFromHeight: after the first visible item's own siblings,
                // drawing continues with each ancestor's next sibling.
                for (NiceItem parent = iteratedItem.Parent; parent != null; parent = parent.Parent)
                {
                    iteratedItem = parent.NextSibling;
                    DrawRec(g, iteratedItem, ref lTop, height, width);
                }
                // Draw the rest of the background
                if (CustomDrawBackground && DrawBackgroundEvent != null)
                    FireDrawBackground(new PaintEventArgs(g, new Rectangle(0, lTop, width, height - lTop)));
                else DrawBackground(g, new Rectangle(0, lTop, width, height - lTop));
                // Ends the update without invalidating, so painting does not request another
                // paint.
                EndUpdate(false);
            }
        }

        /// <summary>
        /// When set and a handler exists, the space below the last row is painted by
        /// DrawBackgroundEvent instead of the background brush.
        /// </summary>
        public bool CustomDrawBackground { get; set; } = false;
        public event PaintEventHandler DrawBackgroundEvent;
        /// <summary>
        /// Skips the event when the leftover area has no height, for example when the rows fill the
        /// control.
        /// </summary>
        private void FireDrawBackground(PaintEventArgs e)
        {
            if (DrawBackgroundEvent != null && e.ClipRectangle.Height > 0)
            {
                DrawBackgroundEvent(this, e);
            }
        }
        public Color penRootBackgroundColor
        {
            get
            {
                return root.BackgroundBrushColor;
            }
        }
        /// <summary>
        /// Paints each visible item in a sibling chain, and recursively its opened descendants,
        /// moving lTop down until it reaches height. Each row is preceded by a SpaceBetweenItems
        /// gap, filled white or by the custom handler. With no gap, the row is outlined in the root
        /// background color. Exceptions are only logged, and drawing of that chain stops at the
        /// failing item.
        /// </summary>
        private void DrawRec(Graphics g, NiceVirtualItem item, ref int lTop, int height, int width)
        {
            try
            {
                using (Pen penRootBack = new Pen(penRootBackgroundColor))
                {
                    while (lTop < height && item != null)
                    {

                        item = item.Inst;
                        if (!item.Visible)
                        {
                            item = item.NextSibling;
                            continue;
                        }


                        if (SpaceBetweenItems > 0)
                        {
                            Rectangle spaceBetweenItemsRectangle = new Rectangle(0, lTop, width, SpaceBetweenItems);
                            if (CustomDrawSpaceBetweenItems && DrawSpaceBetweenItems != null)
                            {
                                DrawSpaceBetweenItems(this, new NiceItem.NiceItemPaintEventArgs(g, spaceBetweenItemsRectangle, item));
                            }
                            else
                            {
                                g.FillRectangle(Brushes.White, spaceBetweenItemsRectangle);
                            }
                            lTop += SpaceBetweenItems;
                        }

                        NiceVirtualItem _item = item;
                        Rectangle rectangle = new Rectangle(0, lTop, width, _item.Height);
                        if (SpaceBetweenItems == 0)
                            g.DrawRectangle(penRootBack, rectangle);

                        _item.Paint(new PaintEventArgs(g, rectangle));

                        lTop += _item.Height;

                        if (_item.Opened) DrawRec(g, _item.FirstChild, ref lTop, height, width);

                        item = item.NextSibling;
                    }
                }
            }
            catch (Exception exc)
            {
                DebugT.WriteLine(exc.Message);
                DebugT.WriteLine(exc.StackTrace);
            }

        }
        [DebuggerStepThrough]
        private void DrawBackground(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(root.BackgroundBrush, bounds);
        }

        public Color BorderColor { get; set; }
        /// <summary>
        /// Negative values are stored as 0; for example -3 becomes 0. Painting and hit testing both
        /// add this gap once per row.
        /// </summary>
        [DefaultValue(0)]
        public int SpaceBetweenItems
        {
            get { return this.spaceBetweenItems; }
            set { this.spaceBetweenItems = Math.Max(0, value); }
        }
        public bool CustomDrawSpaceBetweenItems { get; set; } = false;
        internal event NiceTree4.NiceItemPaintEventHandler DrawSpaceBetweenItems;

        private int spaceBetweenItems;
        public SolidBrush BackgroundBrush
        {
            get { return root.BackgroundBrush; }
            set { root.BackgroundBrush = value; }
        }
        public SolidBrush SelectedBackgroundBrush
        {
            get { return root.SelectedBackgroundBrush; }
            set { root.SelectedBackgroundBrush = value; }
        }
        public SolidBrush TextBrush
        {
            get { return root.TextBrush; }
            set { root.TextBrush = value; }
        }
        /// <summary>
        /// Reads from and writes to the root. Setting goes through SetChildIndent because the
        /// root's ChildIndent property has no setter.
        /// </summary>
        public int ChildIndent
        {
            get { return root.ChildIndent; }
            set { root.SetChildIndent(value); }
        }
        [DefaultValue(2)]
        public int Indent
        {
            get { return root.Indent; }
            set { root.Indent = value; }
        }

        /// <summary>
        /// The assigned bitmap itself is made transparent using the current ImageTransparentColor;
        /// changing that color later does not affect icons already set.
        /// </summary>
        public Bitmap ExpandedIcon
        {
            get { return this.expandedIcon; }
            set
            {
                this.expandedIcon = value;
                value.MakeTransparent(this.ImageTransparentColor);
            }
        }
        public Bitmap CollapsedIcon
        {
            get { return this.collapsedIcon; }
            set
            {
                this.collapsedIcon = value;
                value.MakeTransparent(this.ImageTransparentColor);
            }
        }
        public Color ImageTransparentColor
        {
            get { return this.imageTransparentColor; }
            set { this.imageTransparentColor = value; }
        }

        /// <summary>
        /// Forwarded to the root. While updating, the root holds back invalidation, reindexing and
        /// scroll range updates.
        /// </summary>
        public void BeginUpdate()
        {
            root.BeginUpdate();
        }

        public void EndUpdate()
        {
            root.EndUpdate();
        }

        public bool Updating
        {
            get
            {
                return root.Updating;
            }
        }

        /// <summary>
        /// The root's override also runs any pending reindexing and recomputes the scroll maximum
        /// once updating has ended.
        /// </summary>
        public void EndUpdate(bool invalidate)
        {

            root.EndUpdate(invalidate);

        }

        /// <summary>
        /// Appends a top-level item through the root, whose ItemAdded callback records it in the
        /// flat list.
        /// </summary>
        internal void AddItem(NiceVirtualItem item)
        {
            root.AddItem(item);
        }
        internal void InsertItem(NiceVirtualItem item, int index)
        {
            root.Insert(item, index);
        }

        internal void AddGroup(NiceItemCheckGroup item)
        {
            root.AddGroup(item);
        }
        /// <summary>
        /// Builds a group of the requested type from the caller's object with the given builder,
        /// marks it as not checkable and appends it at the top level.
        /// </summary>
        internal NiceTypeGroup AddGroup<TGroup, NiceTypeGroup>(TGroup group, NiceTree4.IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup)
            where NiceTypeGroup : NiceItem, new()
        {
            NiceTypeGroup niceGroup = new NiceTypeGroup();
            formatGroup.Build(group, niceGroup);
            niceGroup.IsCheckItem = false;
            root.AddItem(niceGroup);

            return niceGroup;
        }
        /// <summary>
        /// Same as AddGroup, but registers the group through root.AddGroup, which is used for check
        /// groups.
        /// </summary>
        internal NiceTypeGroup AddCheckGroup<TGroup, NiceTypeGroup>(TGroup group, NiceTree4.IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup)
            where NiceTypeGroup : NiceItemCheckGroup, new()
        {
            NiceTypeGroup niceGroup = new NiceTypeGroup();
            formatGroup.Build(group, niceGroup);
            niceGroup.IsCheckItem = false;
            root.AddGroup(niceGroup);

            return niceGroup;
        }

        internal NiceVirtualItem FirstItem
        {
            get
            {
                return root.FirstChild;
            }
        }
        internal NiceVirtualItem LastItem
        {
            get
            {
                return root.LastChild;
            }
        }
        /// <summary>
        /// Exposes the root as its check-group base type.
        /// </summary>
        public NiceItemCheckGroup RootItem
        {
            get { return Root; }
        }

        /// <summary>
        /// This property and the two after it pass straight through to the selection container.
        /// </summary>
        public bool MultiSelectEnabled
        {
            get
            {
                return multiSelectContainer.IsMultiSelect;
            }
            set
            {
                multiSelectContainer.IsMultiSelect = value;
            }
        }

        public bool DeselectOnItemClick
        {
            get
            {
                return multiSelectContainer.DeselectOnItemClick;
            }
            set
            {
                multiSelectContainer.DeselectOnItemClick = value;
            }
        }

        public bool OnlyClickForMultiSelect
        {
            get
            {
                return multiSelectContainer.OnlyClickForMultiSelect;
            }
            set
            {
                multiSelectContainer.OnlyClickForMultiSelect = value;
            }
        }

        internal event EventHandler<NiceTree4.NiceTreeItemsEventArgs> ItemSelectionChanged;
        /// <summary>
        /// Copies the items into a new list before raising ItemSelectionChanged, so handlers
        /// receive a separate list object.
        /// </summary>
        private void FireItemsSelected(IEnumerable<NiceItem> items)
        {
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(this, new NiceTree4.NiceTreeItemsEventArgs(new List<NiceItem>(items)));
        }

        internal event EventHandler TreeBackgroundClick;
        private void InvokeTreeBackgroundClick()
        {
            if (TreeBackgroundClick != null)
                TreeBackgroundClick(this, EventArgs.Empty);
        }
        internal event EventHandler<NiceTree4.NiceTreeItemCancelableMouseEventArgs> ItemClicked;
        /// <summary>
        /// Returns true when there is no handler or no handler set Handled; false tells the click
        /// handler to skip its own processing.
        /// </summary>
        private bool FireItemClicked(NiceItem item, MouseEventArgs mea)
        {
            if (ItemClicked != null)
            {
                NiceTree4.NiceTreeItemCancelableMouseEventArgs eventArgs = new NiceTree4.NiceTreeItemCancelableMouseEventArgs(mea) { Item = item };
                ItemClicked(this, eventArgs);
                return !eventArgs.Handled;
            }
            return true;
        }

        /// <summary>
        /// HotTracking turns on tracking in MouseMove. CustomHotTracking, together with an
        /// ItemHotTracked handler, hands focusing over to that handler.
        /// </summary>
        public bool HotTracking { get; set; } = false;
        public bool CustomHotTracking { get; set; } = false;
        internal event NiceTree4.NiceItemHotTrackingEventHandler ItemHotTracked;

        public NiceItem LastItemHotTracked
        {
            get
            {
                return lastItemHotTracked;
            }
            internal set
            {
                lastItemHotTracked = value;
            }
        }
        private void FireItemHotTracked(NiceVirtualItem item, NiceVirtualItem lastItem)
        {
            if (ItemHotTracked != null)
                ItemHotTracked(this, new NiceTree4.NiceItemHotTrackingEventArgs(item, lastItem));
        }
        #endregion

        #region Filtering Area

        /// <summary>
        /// Setting null falls back to the ApplyFilter predicate and then to keeping everything. The
        /// setter only repaints; it does not run the filter on the items again.
        /// </summary>
        internal Predicate<NiceVirtualItem> Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value ?? innerFilter ?? _NoFilter;
                Invalidate();
            }
        }

        /// <summary>
        /// Stores the predicate as the base filter, runs it through the whole tree inside one
        /// update, and asks every group entry to reinitialise so its shown children follow the new
        /// result. Passing null removes filtering.
        /// </summary>
        public void ApplyFilter(Predicate<NiceVirtualItem> filter)
        {
            innerFilter = filter;
            this.filter = filter ?? _NoFilter;
            this.BeginUpdate();
            this.root.ApplyFilter(Filter);
            this.IterateTreeItems((NiceVirtualItem obj) =>
            {
                if (obj.IsGroup)
                {
                    obj.Inst.RequestReInit();
                }
            });
            this.EndUpdate(true);
        }

        /// <summary>
        /// Builds a text filter. Because &amp;&amp; binds tighter than ||, an item passes in three
        /// cases. It is a group with IgnoreGroups set, unless ExcludedByFilterNumber is above 0 and
        /// NotExcludedByFilterNumber is 0 or less. Or it is checked with IgnoreChecked set. Or it
        /// is instantiated, has a non-empty SearchString containing the text, compared in lower
        /// case when IgnoreCase is set, and also passes the ApplyFilter predicate. The first two
        /// cases do not consult that predicate.
        /// </summary>
        internal void OnApplyFilter(object sender, NiceTree4.NiceTreeFilterTextEventArgs e)
        {
            this.BeginUpdate();
            this.Filter = treeItem =>
            treeItem.IsGroup && e.IgnoreGroups && !(treeItem.ExcludedByFilterNumber > 0 && treeItem.NotExcludedByFilterNumber <= 0) ||
            treeItem.IsChecked && e.IgnoreChecked ||
            (treeItem.HasBeenInstantiated && !String.IsNullOrEmpty(treeItem.Inst.SearchString) &&
            (e.IgnoreCase ? treeItem.Inst.SearchString.ToLower().Contains(e.Text.ToLower()) : treeItem.Inst.SearchString.Contains(e.Text)))
            && (innerFilter == null || innerFilter(treeItem));
            this.root.ApplyFilter(this.Filter);

            IterateTreeItems((NiceVirtualItem obj) =>
            {
                if (obj.IsGroup)
                {
                    obj.Inst.RequestReInit();
                }
            });
            EndUpdate(true);


        }
        #endregion
        #region Searching Area

        /// <summary>
        /// Removes everything inside one update. The hot-tracked item and the selection are dropped
        /// first, the root unlinks its children, and every virtual item is disposed from a copy of
        /// the flat list before the list is emptied. FirstVisibleItem is reset so the next added
        /// item becomes the top row. The repaint is skipped while an update is still open.
        /// </summary>
        public void Clear()
        {
            this.lastItemHotTracked = null;
            root.BeginUpdate();
            multiSelectContainer.ClearSelection();
            root.Clear();

            NiceVirtualItem[] items = itemCollection.ToArray();
            foreach (NiceVirtualItem item in items)
            {
                item.Dispose();
            }

            itemCollection.Clear();

            root.EndUpdate(false);
            FirstVisibleItem = null;
            if (!Updating)
                Refresh();
        }
        /// <summary>
        /// Collects the items that fit in the control's height, starting at FirstVisibleItem and
        /// walking with GetNextVisibleItem. The last item may be only partly shown, since the loop
        /// runs while any height remains, and spacing is not subtracted. Example: a height of 50
        /// with rows of 20 returns three items.
        /// </summary>
        internal List<NiceVirtualItem> GetVisibleItems()
        {
            var items = new List<NiceVirtualItem>(10);

            int height = this.Height;


            NiceVirtualItem iteratedItem = FirstVisibleItem;

            while (height > 0 && iteratedItem != null)
            {
                if (!iteratedItem.Visible)
                {
                    iteratedItem = iteratedItem.GetNextVisibleItem();
                    continue;
                }
                NiceItem niceItem = iteratedItem.Inst;
                height -= niceItem.Height;
                items.Add(niceItem);

                iteratedItem = niceItem.GetNextVisibleItem();
            }
            return items;
        }

        /// <summary>
        /// Wraps the single object in a list and returns the first match, or null.
        /// </summary>
        public NiceItem FindTreeItem<TValue>(TValue objectToFind, NiceTree4.INiceTreeItemFormat<TValue> format)
        {
            List<NiceItem> items = FindTreeItems<TValue>(new List<TValue>() { objectToFind }, format);

            return items.Count == 0 ? null : items[0];
        }
        /// <summary>
        /// Scans a copy of the flat list and keeps every entry whose UniqueID equals the format's
        /// UniqueID for any requested object. Results follow tree order rather than the order of
        /// objectToFind, and every entry sharing a matching ID is included.
        /// </summary>
        public List<NiceItem> FindTreeItems<TValue>(List<TValue> objectToFind, NiceTree4.INiceTreeItemFormat<TValue> format)
        {
            List<NiceItem> foundItems = new List<NiceItem>(objectToFind.Count);
            var items = itemCollection.ToArray();
            foreach (NiceVirtualItem item in items)
            {
                long itemUniqueID = item.UniqueID;
                if (objectToFind.Exists(obj => itemUniqueID == format.UniqueID(obj)))
                {
                    foundItems.Add(item.Inst);
                }
            }

            return foundItems;
        }
        /// <summary>
        /// Returns the first entry in tree order with the given UniqueID, or null.
        /// </summary>
        [Updated("Dana", "16/1/2013")]
        public NiceItem FindTreeItem(long uniqueIdToFind)
        {
            List<NiceItem> items = FindTreeItems(new List<long>() { uniqueIdToFind });
            return items.Count == 0 ? null : items[0];
        }
        /// <summary>
        /// Same scan as above, using raw IDs; each entry costs a linear Contains over the requested
        /// list.
        /// </summary>
        [Updated("Dana", "16/1/2013")]
        public List<NiceItem> FindTreeItems(List<long> uniqueIdToFind)
        {
            var items = new List<NiceItem>(uniqueIdToFind.Count);

            var virtualItems = itemCollection.ToArray();
            foreach (NiceVirtualItem item in virtualItems)
            {
                if (uniqueIdToFind.Contains(item.UniqueID))
                {
                    items.Add(item.Inst);
                }
            }

            return items;
        }

        public NiceItem FindTreeItem(Predicate<NiceVirtualItem> equals)
        {
            List<NiceItem> items = FindTreeItems(equals);
            return items.Count == 0 ? null : items[0];
        }
        /// <summary>
        /// The predicate is tested against the virtual entry, so it can inspect items that are not
        /// yet instantiated; matches are returned instantiated through Inst.
        /// </summary>
        public List<NiceItem> FindTreeItems(Predicate<NiceVirtualItem> equals)
        {
            var items = new List<NiceItem>();

            foreach (NiceVirtualItem itemAsObj in itemCollection.ToArray())
            {
                NiceVirtualItem item = itemAsObj;

                if (equals(itemAsObj))
                {
                    items.Add(item.Inst);
                }
            }

            return items;
        }
        #endregion

        #region Iterating Area

        /// <summary>
        /// Runs the action over a snapshot, so the action may add or remove items without breaking
        /// the loop; items added during the run are not visited.
        /// </summary>
        public void IterateTreeItems(Action<NiceVirtualItem> action)
        {
            var items = itemCollection.ToArray();
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// This method and the checked and unchecked queries below delegate to NiceItemCheckGroup
        /// helpers that start from the root.
        /// </summary>
        public List<T> GetCheckedItems<T>() where T : class
        {
            return NiceItemCheckGroup.GetAllCheckedItems<T>(root);
        }

        /// <summary>
        /// Unlike the Find methods, returns the virtual entries themselves without instantiating
        /// them.
        /// </summary>
        public List<NiceVirtualItem> GetItems(Predicate<NiceVirtualItem> match)
        {
            return this.itemCollection.FindAll(match);
        }

        public List<T> GetUnCheckedItems<T>() where T : class
        {
            return NiceItemCheckGroup.GetAllUnCheckedItems<T>(root);
        }

        public List<NiceVirtualItem> GetCheckedTreeItems()
        {
            return NiceItemCheckGroup.GetAllCheckedTreeItems(root);
        }
        public int GetCheckedTreeItemsCount()
        {
            return NiceItemCheckGroup.GetAllCheckedTreeItemsCount(root);
        }
        public List<NiceVirtualItem> GetUnCheckedTreeItems()
        {
            return NiceItemCheckGroup.GetAllUnCheckedTreeItems(root);
        }

        #endregion

        #region Loading Area
        #region Item loading with groups only
        /// <summary>
        /// Wraps the two formats in external builders and forwards to the builder overload.
        /// </summary>
        public void LoadItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(Dictionary<TGroup, List<T>> dictionary, NiceTree4.INiceTreeItemFormat<TGroup> formatGroup, NiceTree4.INiceTreeItemFormat<T> formatTag)
            where NiceTypeGroup : NiceItem, new()
            where NiceTypeItem : NiceItem, new()
        {
            LoadItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(dictionary, new NiceTree4.NiceItemExternalBuilder<TGroup, NiceTypeGroup>(formatGroup), new NiceTree4.NiceItemExternalBuilder<T, NiceTypeItem>(formatTag));
        }

        /// <summary>
        /// Creates one top-level group per dictionary key and fills it with one item per value,
        /// skipping values equal to default(T). The root and each group are kept in update mode
        /// while filling, which holds back per-item reindexing and scroll updates.
        /// </summary>
        public void LoadItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(Dictionary<TGroup, List<T>> dictionary, NiceTree4.IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup, NiceTree4.IUseExternalBuilder<T, NiceTypeItem> formatTag)
            where NiceTypeGroup : NiceItem, new()
            where NiceTypeItem : NiceItem, new()
        {
            root.BeginUpdate();

            foreach (KeyValuePair<TGroup, List<T>> kvp in dictionary)
            {
                TGroup niceGroupObj = kvp.Key;
                NiceTypeGroup niceGroup = new NiceTypeGroup();
                formatGroup.Build(niceGroupObj, niceGroup);

                // The group is attached to the root before its children are added, so they are
                // added to a group that is already in the tree.
                root.AddItem(niceGroup);
                niceGroup.BeginUpdate();

                List<T> tagItems = kvp.Value;
                foreach (T obj in tagItems)
                {
                    if (object.Equals(obj, default(T))) continue;

                    NiceTypeItem item = new NiceTypeItem();

                    formatTag.Build(obj, item);


                    niceGroup.AddItem(item);
                }
                niceGroup.EndUpdate();
            }

            root.EndUpdate();
        }
        /// <summary>
        /// Check-group variant. Groups are non-check items registered through AddGroup, and each
        /// child is created with IsCheckItem set before its builder runs.
        /// </summary>
        internal void LoadCheckItems<NiceTypeGroup, NiceTypeItem, TGroup, T>(Dictionary<TGroup, List<T>> dictionary, NiceTree4.IUseExternalBuilder<TGroup, NiceTypeGroup> formatGroup, NiceTree4.IUseExternalBuilder<T, NiceTypeItem> formatTag)
            where NiceTypeGroup : NiceItemCheckGroup, new()
            where NiceTypeItem : NiceItem, new()
        {
            root.BeginUpdate();
            foreach (KeyValuePair<TGroup, List<T>> kvp in dictionary)
            {
                TGroup niceGroupObj = kvp.Key;
                NiceTypeGroup niceGroup = new NiceTypeGroup();
                formatGroup.Build(niceGroupObj, niceGroup);
                niceGroup.IsCheckItem = false;
                root.AddGroup(niceGroup);

                niceGroup.BeginUpdate();

                List<T> tagItems = kvp.Value;
                foreach (T obj in tagItems)
                {
                    NiceTypeItem item = new NiceTypeItem { IsCheckItem = true };
                    formatTag.Build(obj, item);

                    niceGroup.AddItem(item);
                }
                niceGroup.EndUpdate();
            }

            root.EndUpdate();
        }
        #endregion
        #region Item loading with groups only

        /// <summary>
        /// Loads a flat list as top-level items of the base NiceItem type.
        /// </summary>
        public List<NiceItem> LoadItems<T>(List<T> list, NiceTree4.INiceTreeItemFormat<T> format) where T : class
        {
            return LoadItemsWithBuilder<NiceItem, T>(list, new NiceTree4.NiceItemExternalBuilder<T, NiceItem>(format));
        }
        public List<NiceTypeItem> LoadItems<NiceTypeItem, T>(List<T> list, NiceTree4.INiceTreeItemFormat<T> format) where NiceTypeItem : NiceItem, new() where T : class
        {
            return LoadItemsWithBuilder<NiceTypeItem, T>(list, new NiceTree4.NiceItemExternalBuilder<T, NiceTypeItem>(format));
        }

        /// <summary>
        /// Builds one top-level item per non-null object, in list order and inside one update, and
        /// returns them in that order. Nulls are skipped, so the result can be shorter than the
        /// input.
        /// </summary>
        public List<NiceTypeItem> LoadItemsWithBuilder<NiceTypeItem, T>(List<T> list, NiceTree4.IUseExternalBuilder<T, NiceTypeItem> builder) where NiceTypeItem : NiceItem, new() where T : class
        {
            var niceItems = new List<NiceTypeItem>(list.Count);
            root.BeginUpdate();
            foreach (T obj in list)
            {
                if (obj == null)
                {
                    continue;
                }

                NiceTypeItem item = new NiceTypeItem();
                builder.Build(obj, item);
                root.AddItem(item);

                niceItems.Add(item);
            }
            root.EndUpdate();
            Invalidate();
            return niceItems;
        }
        public void LoadCheckItems<NiceTypeItem, T>(List<T> list, NiceTree4.INiceTreeItemFormat<T> format) where NiceTypeItem : NiceItem, new() where T : class
        {
            LoadCheckItems<NiceTypeItem, T>(list, new NiceTree4.NiceItemExternalBuilder<T, NiceTypeItem>(format));
        }

        /// <summary>
        /// Like LoadItemsWithBuilder, but the items are checkable, nothing is returned and there is
        /// no explicit Invalidate.
        /// </summary>
        public void LoadCheckItems<NiceTypeItem, T>(List<T> list, NiceTree4.IUseExternalBuilder<T, NiceTypeItem> builder) where NiceTypeItem : NiceItem, new() where T : class
        {
            root.BeginUpdate();
            foreach (T obj in list)
            {
                if (obj == null)
                {
                    continue;
                }

                NiceTypeItem item = new NiceTypeItem { IsCheckItem = true };
                builder.Build(obj, item);
                root.AddItem(item);
            }
            root.EndUpdate();
        }
        #endregion

        [DebuggerStepThrough]
        private void NiceTree4_SizeChanged(object sender, System.EventArgs e)
        {
            if (!loaded) return;

            lock (delayLock)
            {
                if (delayTimer != null) return;
                delayTimer = new Timer();
                delayTimer.Interval = 200;//ms
                // This is ghetto, but .Net doesn't offer any throttling event triggers, therefore, we do it.
                delayTimer.Tick += StopDelayTimer;
                delayTimer.Start();
            }
        }

        /// <summary>
        /// Any move of the control repaints it completely.
        /// </summary>
        [DebuggerStepThrough]
        private void NiceTree4_LocationChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void StopDelayTimer(object sender, EventArgs e)
        {
            lock (delayLock)
            {
                if (delayTimer == null) return;

                delayTimer.Stop();
                delayTimer.Dispose();
                delayTimer = null;

                if (!Disposing || IsDisposed)
                    Invalidate();

            }
        }




        #endregion
        #region Tools
        /// <summary>
        /// Expands only the top-level items; deeper branches keep their own state.
        /// </summary>
        public void ExpandFirstLevel()
        {
            root.BeginUpdate();
            for (NiceVirtualItem item = root.FirstChild; item != null; item = item.NextSibling)
            {
                item.Inst.Expand();
            }
            root.EndUpdate();
        }
        /// <summary>
        /// Refresh repaints at once after the batch.
        /// </summary>
        public void ClearSelection()
        {
            root.BeginUpdate();
            multiSelectContainer.ClearSelection();
            root.EndUpdate();
            Refresh();
        }
        /// <summary>
        /// Entries that are not instantiated have only their virtual flag cleared; instantiated
        /// items are unchecked and repainted one by one.
        /// </summary>
        public void UnCheckAll()
        {
            root.BeginUpdate();
            List<NiceVirtualItem> checkedItems = GetCheckedTreeItems();
            foreach (NiceVirtualItem item in checkedItems)
            {
                if (item.HasBeenInstantiated)
                {
                    item.Inst.IsChecked = false;
                    item.Inst.Invalidate();
                }
                else item.IsChecked = false;
            }
            root.EndUpdate();
            Refresh();
        }
        #endregion
        #region All Key Events
        /// <summary>
        /// Raises TreeKeyUp from the key-up message, taking the virtual key from WParam. Key-down
        /// is left alone, and every message still reaches the base handler.
        /// </summary>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            // WM_KEYDOWN = 0x100
            // WM_KEYUP = 0x101

            switch (m.Msg)
            {
                case 0x100:
                    break;
                case 0x101:
                    if (TreeKeyUp != null)
                    {
                        TreeKeyUp(this, new KeyEventArgs((Keys)m.WParam.ToInt32()));
                    }
                    break;
            }
            base.WndProc(ref m);
        }
        public event KeyEventHandler TreeKeyUp;
        #endregion
        #region CheckboxStuff

        /// <summary>
        /// Invisible, always-open root above the top-level items. It keeps the flat item list in
        /// step with the hierarchy and owns the shared brushes, pen and font that items read. It
        /// also routes selection to the container, and turns change notifications into scroll range
        /// updates and invalidation of the control.
        /// </summary>
        internal class NiceTreeRoot : NiceItemCheckGroup
        {
            private readonly NiceTree4 tree;
            #region Required Stuff


            public override NiceTree4 Tree
            {
                get
                {
                    return tree;
                }
            }
            public override bool IsConnectedToRoot
            {
                get { return true; }
            }
            #endregion
            #region Props
            #region Process Props

            /// <summary>
            /// Pending reindex request and the lowest index it must start from; _updateIndex merges
            /// requests into these while updating.
            /// </summary>
            private bool updateIndexRequested = false;
            private int updateIndexStart = 0;
            #endregion

            private int childIndent = 14;
            System.Drawing.SolidBrush textBrush = new SolidBrush(Color.Black);
            Color textBrushColor = Color.Black;
            System.Drawing.SolidBrush backgroundBrush = new SolidBrush(Color.White);
            System.Drawing.SolidBrush selectedBackgroundBrush = new SolidBrush(Color.FromArgb(143, 176, 221));
            Color backgroundBrushColor = Color.White;
            public System.Drawing.Pen outlinePen = Theme.Pens.WallItemOutlineCopy;
            System.Drawing.Font textFont = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            System.Drawing.Point iconRelativePosition = new System.Drawing.Point(2, 2);
            #endregion

            /// <summary>
            /// Constructed with -1 and given _internalIndex -1, which places it outside the flat
            /// list's indexes; the indent starts at 2.
            /// </summary>
            public NiceTreeRoot(NiceTree4 niceTree)
                : base(-1)
            {
                _internalIndex = -1;
                this.tree = niceTree;
                Indent = 2;
            }

            #region Updating Area
            /// <summary>
            /// The first item added to an empty tree becomes the top row, with the scroll bar reset
            /// to 0. The scroll maximum follows the visible item count unless an update is open.
            /// </summary>
            public override void AddItem(NiceVirtualItem item)
            {
                // First item is automatically the first visible
                if (Tree.FirstVisibleItem == null)
                {
                    Tree.FirstVisibleItem = item;
                    Tree.lastFirstVisibleIndex = 0;
                    Tree.vScrollBar1.Value = 0;
                }

                base.AddItem(item);
                item.Indent = Indent;
                if (!Updating)
                    Tree.UpdateScrollMaximum(TotalVisibleBranchItemsNumber);
            }
            public override void Insert(NiceVirtualItem item, int index)
            {
                base.Insert(item, index);
                if (!Updating)
                    Tree.UpdateScrollMaximum(TotalVisibleBranchItemsNumber);
            }


            protected override void UpdateTotalBranchItemsNumber(int delta)
            {
                TotalBranchItemsNumber += delta;
            }
            /// <summary>
            /// Keeps the visible row count current and resizes the scroll range at once when not
            /// updating.
            /// </summary>
            protected override void UpdateBranchVisibleItemsNumber(int visibleDelta)
            {
                this.totalVisibleBranchItemsNumber += visibleDelta;
                if (!Updating && visibleDelta != 0)
                    Tree.UpdateScrollMaximum(TotalVisibleBranchItemsNumber);
            }
            protected override void _BeforeSubItemHidden(NiceVirtualItem removedItem)
            {
                Tree.BeforeItemHidden(removedItem);
            }
            protected override void _AfterSubItemHidden(NiceVirtualItem removedItem)
            {
                Tree.AfterItemHidden(removedItem);
            }

            /// <summary>
            /// A reappearing item is run through the current filter again before the repaint, so it
            /// stays hidden if the filter excludes it.
            /// </summary>
            protected internal override void _SubItemUnHide(NiceVirtualItem item)
            {
                BeginUpdate();
                item.ApplyFilter(Tree.Filter);
                EndUpdate(true);
            }

            protected internal override void _SubItemIncludedByFilter(NiceVirtualItem item)
            {
            }

            protected internal override void _SubItemExcludedByFilter(NiceVirtualItem item)
            {
            }

            /// <summary>
            /// Resets the root's own filter counters before filtering its children.
            /// </summary>
            public override void ApplyFilter(Predicate<NiceVirtualItem> filter)
            {
                ExcludedByFilterNumber = 0;
                NotExcludedByFilterNumber = 0;
                if (FirstChild != null) FirstChild.ApplyFilter(filter);
            }
            public override void EndUpdate(bool invalidate)
            {
                base.EndUpdate(invalidate);
                _EndUpdate();
            }
            /// <summary>
            /// Runs only when no update is open. It flushes any pending reindex and then always
            /// recomputes the scroll maximum.
            /// </summary>
            private void _EndUpdate()
            {
                if (Updating)
                    return;

                if (updateIndexRequested)
                {
                    UpdateIndex();
                    updateIndexRequested = false;
                }

                Tree.UpdateScrollMaximum(TotalVisibleBranchItemsNumber);

            }
            #endregion
            #region Internal Area
            /// <summary>
            /// Always open, so drawing and hit testing treat top-level items as shown; setting it
            /// has no effect.
            /// </summary>
            public override bool Opened
            {
                get
                {
                    return true;
                }
                set
                {
                    //never closes!
                }
            }
            #endregion
            #region Indexing stuff
            /// <summary>
            /// Records a reindex from startIndex and keeps the smallest start when requests pile up
            /// during an update; when not updating, it reindexes at once. Example: requests at 8
            /// and then 3 while updating leave a start of 3.
            /// </summary>
            private void _updateIndex(int startIndex)
            {
                if (updateIndexRequested)
                {
                    updateIndexStart = Math.Min(updateIndexStart, startIndex);
                }
                else
                {
                    updateIndexRequested = true;
                    updateIndexStart = startIndex;
                }

                if (!Updating)
                {
                    UpdateIndex();
                }
            }
            /// <summary>
            /// Renumbers entries from updateIndexStart to the end with their list positions.
            /// Earlier entries keep their index, though the counter still counts past them.
            /// Example: a start of 5 over 10 entries sets entries 5 to 9 to the indexes 5 to 9. The
            /// root is set back to -1 afterwards.
            /// </summary>
            private void UpdateIndex()
            {
                List<NiceVirtualItem> items = Tree.niceTree.itemCollection;
                int index = 0;
                foreach (NiceVirtualItem item in items)
                {
                    if (index < updateIndexStart)
                    {
                        index++;
                        continue; ;
                    }
                    item._internalIndex = index++;
                }
                Tree.RootItem._internalIndex = -1;
                updateIndexRequested = false;
            }
            #endregion
            #region Grouby   Child
            /// <summary>
            /// Puts the item into the flat list at index, or appends it if index is at or past the
            /// end and then uses its real position, and reindexes from there. Outside updates, a
            /// visible item inserted at or before the top row moves lastFirstVisibleIndex down by
            /// one and reruns the scroll handler. Errors are only logged.
            /// </summary>
            protected internal override void ItemAdded(NiceVirtualItem item, int index)
            {
                try
                {
                    item._internalIndex = index;
                    var list = Tree.niceTree.itemCollection;
                    if (index >= list.Count)
                    {
                        list.Add(item);
                        index = list.Count - 1;
                    }
                    else list.Insert(index, item);

                    _updateIndex(index);
                    if (!Updating)
                    {
                        if (index <= Tree.lastFirstVisibleIndex && item.Visible)
                        {
                            Tree.lastFirstVisibleIndex++;
                            Tree.vScrollBar1_ValueChanged(this, EventArgs.Empty);
                        }
                    }

                }
                catch (Exception exc)
                {
                    DebugT.WriteLine(exc.Message);
                    DebugT.WriteLine(exc.StackTrace);
                }
            }

            /// <summary>
            /// Runs any pending reindexing first, so the _internalIndex values used by RemoveAt are
            /// current. It then removes the item's children, removes the item itself when its index
            /// is still inside the list, and reindexes from just before its old slot. For index 0
            /// the start is -1, which renumbers everything.
            /// </summary>
            [Updated("Dana", "17/1/2013")]
            protected internal override void ItemRemoved(NiceVirtualItem item)
            {
                var collection = Tree.niceTree.itemCollection;
                if (updateIndexRequested)
                    UpdateIndex();
                RemoveChildren(collection, item.FirstChild);
                if (item._internalIndex < collection.Count)
                    collection.RemoveAt(item._internalIndex);
                _updateIndex(item._internalIndex - 1);
            }
            /// <summary>
            /// Removes later siblings first, then children, then the item itself. When the flat
            /// list is in depth-first order, this deletes from the highest index down, so each
            /// RemoveAt leaves the indexes still to be used valid.
            /// </summary>
            [Updated("Dana", "17/1/2013")]
            private void RemoveChildren(List<NiceVirtualItem> collection, NiceVirtualItem item)
            {
                if (item == null)
                    return;
                if (item.NextSibling != null)
                {
                    RemoveChildren(collection, item.NextSibling);
                }
                if (item.FirstChild != null)
                {
                    RemoveChildren(collection, item.FirstChild);
                }
                collection.RemoveAt(item._internalIndex);
            }
            #endregion
            #region Selecting
            /// <summary>
            /// Adds the item to the container as a new selection, raises ItemSelectionChanged and
            /// repaints only the item's bounds.
            /// </summary>
            protected override void _Select(NiceItem item)
            {
                MultiSelectContainer<NiceItem> mcontainer = tree.niceTree.multiSelectContainer;
                mcontainer.SelectNew(item, "WallDrawableItem");
                Tree.niceTree.FireItemsSelected(mcontainer.ListOfItems);
                _Invalidate(item.Bounds);

            }
            /// <summary>
            /// Removes the item from the container with HoldEvents set during the removal, then
            /// raises the selection event itself and repaints the item's bounds.
            /// </summary>
            protected override void _UnSelect(NiceItem item)
            {
                MultiSelectContainer<NiceItem> mcontainer = tree.niceTree.multiSelectContainer;
                mcontainer.HoldEvents = true;
                // This is useful when we don't want to deselect every item
                mcontainer.RemoveSelection(item);
                mcontainer.HoldEvents = false;
                Tree.niceTree.FireItemsSelected(mcontainer.ListOfItems);
                this._Invalidate(item.Bounds);
            }
            #endregion
            #region ItemSwapper
            /// <summary>
            /// Puts the replacement into the old entry's flat-list slot, or appends it with a new
            /// index if that slot is past the end. FirstVisibleItem, FirstChild and LastChild move
            /// to the new entry when they referred to the old one, checked by both index and
            /// reference. Ignored while disposing.
            /// </summary>
            protected override void _ReplacedItem(NiceVirtualItem oldItem, NiceVirtualItem newItem)
            {
                if (disposed || disposing) return;
                var i = oldItem._internalIndex;
                if (i < Tree.niceTree.itemCollection.Count)
                {
                    Tree.niceTree.itemCollection[i] = newItem;
                }
                else
                {
                    newItem._internalIndex = Tree.niceTree.itemCollection.Count;
                    Tree.niceTree.itemCollection.Add(newItem);
                }

                if (oldItem._internalIndex == Tree.lastFirstVisibleIndex &&
                    ReferenceEquals(oldItem, Tree.FirstVisibleItem))
                {
                    Tree.FirstVisibleItem = newItem;
                }

                if (oldItem._internalIndex == FirstChild._internalIndex && ReferenceEquals(oldItem, FirstChild))
                {
                    FirstChild = newItem;
                }

                if (oldItem._internalIndex == LastChild._internalIndex && ReferenceEquals(oldItem, LastChild))
                {
                    LastChild = newItem;
                }

            }
            #endregion
            #region DrawArea
            public override void DrawItem(Graphics g, Rectangle rect)
            {
                // Nothing to draw here
            }
#pragma warning disable 1591
            public override void Paint(PaintEventArgs pe)
            {
                // Nothing to draw here
            }
#pragma warning restore 1591
            /// <summary>
            /// Opening or closing a branch changes the number of visible rows, so the scroll range
            /// is recomputed unless an update is open.
            /// </summary>
            protected override void _ToggleOpen(NiceItem item)
            {
                if (!Updating)
                    Tree.UpdateScrollMaximum(TotalVisibleBranchItemsNumber);
            }
            #endregion
            #region Expanding

            public override void ExpandToItem()
            {
                // Useless for the root
            }
            #endregion
            #region Invalidation
            /// <summary>
            /// Does nothing during updates; an empty rectangle means the whole control is
            /// repainted.
            /// </summary>
            protected internal override void _Invalidate(Rectangle rect)
            {
                if (Updating)
                    return;

                if (rect.IsEmpty) tree.Invalidate();
                else tree.Invalidate(rect);
            }

            /// <summary>
            /// Setting it to true requests a full repaint at once.
            /// </summary>
            protected internal override bool ValidationNeeded
            {
                get
                {
                    return validationNeeded;
                }
                set
                {
                    validationNeeded = value;
                    if (value)
                        _Invalidate(Rectangle.Empty);
                }
            }

            #endregion

            #region Getters Setters

            public override int ChildIndent
            {
                get { return this.childIndent; }
            }

            /// <summary>
            /// The only way to change the child indent, since the ChildIndent override has no
            /// setter.
            /// </summary>
            public void SetChildIndent(int value)
            {
                this.childIndent = value;
            }

            public override bool IsRemoved()
            {
                return false;
            }

            public override bool Visible
            {
                get
                {
                    return true;
                }
                // Hide is only invalidating the item positioning. The function is not affected by hiding the root item
                set { /* Nothing to do here. Root can't hide! */ }
            }

            /// <summary>
            /// Disposes the previous brush and caches the new brush's color for TextBrushColor.
            /// </summary>
            public override SolidBrush TextBrush
            {
                get { return this.textBrush; }
                set
                {
                    this.textBrush.Dispose();
                    this.textBrush = value;
                    this.textBrushColor = value.Color;
                }
            }
            public override Color TextBrushColor
            {
                get { return this.textBrushColor; }
            }
            /// <summary>
            /// Disposes the previous brush. The color is read through a temporary Pen built from
            /// the new brush and cached for BackgroundBrushColor, which DrawRec uses for row
            /// outlines.
            /// </summary>
            public override System.Drawing.SolidBrush BackgroundBrush
            {
                get { return this.backgroundBrush; }
                set
                {
                    if (backgroundBrush != null)
                        this.backgroundBrush.Dispose();
                    this.backgroundBrush = value;
                    using (var rPen = new Pen(value))
                    {
                        this.backgroundBrushColor = rPen.Color;
                    }
                }
            }
            public override System.Drawing.SolidBrush SelectedBackgroundBrush
            {
                get { return this.selectedBackgroundBrush; }
                set
                {
                    if (selectedBackgroundBrush != null)
                        selectedBackgroundBrush.Dispose();
                    selectedBackgroundBrush = value;
                }
            }
            public override Color BackgroundBrushColor
            {
                get
                {
                    return this.backgroundBrushColor;
                }
            }
            public override System.Drawing.Pen OutlinePen
            {
                get { return this.outlinePen; }
                set
                {
                    if (outlinePen != null)
                        this.outlinePen.Dispose();
                    this.outlinePen = value;
                }
            }
            /// <summary>
            /// Assigning a new font disposes the previous one.
            /// </summary>
            public override System.Drawing.Font TextFont
            {
                get { return this.textFont; }
                set
                {
                    if (textFont != null)
                        this.textFont.Dispose();
                    this.textFont = value;
                }
            }

            public override Point IconRelativePosition
            {
                get { return this.iconRelativePosition; }
                set { this.iconRelativePosition = value; }
            }
            #endregion

            #region Removed Area

            /// <summary>
            /// Empties the check groups and child links and zeros the item counters before the base
            /// clear; NiceTree.Clear empties the flat list separately.
            /// </summary>
            public override void Clear()
            {
                this.CheckGroups.Clear();
                FirstChild = null;
                LastChild = null;
                TotalBranchItemsNumber = 0;
                TotalVisibleBranchItemsNumber = 0;
                DirectBranchItemsNumber = 0;

                base.Clear();
            }
            /// <summary>
            /// Marks the root as disposing first, which makes _ReplacedItem return at once, then
            /// releases its drawing resources before the base dispose.
            /// </summary>
            public override void Dispose()
            {
                disposing = true;
                if (textBrush != null)
                    textBrush.Dispose();
                if (backgroundBrush != null)
                    backgroundBrush.Dispose();
                if (selectedBackgroundBrush != null)
                    selectedBackgroundBrush.Dispose();
                if (outlinePen != null)
                    outlinePen.Dispose();
                if (textFont != null)
                    textFont.Dispose();
                base.Dispose();
            }
            public override bool IsTopLevel
            {
                get
                {
                    return true;
                }
            }

            #endregion


        }
        #endregion


    }
}
