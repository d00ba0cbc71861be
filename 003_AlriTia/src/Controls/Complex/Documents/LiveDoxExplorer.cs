/*
 * Builds a document explorer from a navigation tree on the left, a 3-pixel tiled splitter and a
 * document list that fills the rest, and forwards most of its properties and events to those two
 * children. Selecting a tree node loads that folder's files into the list. The selected-items node
 * instead shows the checked documents, filtered by the last search text. Searches and box-filter
 * changes reuse the last selected folder and text, held in lastSelectedFolder and lastTextFilter.
 * Dropping list items onto the tree tags them with a workspace or moves or copies them into a
 * directory; DragOver picks the effect and expands a node the pointer rests on.
 */
using QuariVia.Assistants;
using QuariVia.Data;
using static AlriTia.Controls.Search.SearchHandler;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Extra.More.Generics;
using AlriTia.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Diagnostic;

namespace AlriTia.Controls.Complex.Documents {
    [ToolboxItem(false)]
    public partial class LiveDoxExplorer : UserControl {
        /// <summary>
        /// Set only through SetUIFacade, which hands the same facade to the tree and the list.
        /// </summary>
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade) {
            UIFacade   = facade;
            navigationTree1.SetUIFacade(facade);
            documentsListEx1.SetUIFacade(facade);
        }

        /// <summary>
        /// Most recent non-null tree selection. The search handler reapplies filters to it; while
        /// it is null, a search loads documents for a null tag instead.
        /// </summary>
        private NavigationTree.FolderNode lastSelectedFolder;
        /// <summary>
        /// Starts as a 1x1 bitmap so CreateBackground can always dispose the previous image before
        /// making a new one.
        /// </summary>
        private Image background = new Bitmap(1, 1);
        /// <summary>
        /// Null until a search runs with a folder selected. It is reused when the selected-items
        /// node is chosen and when the box filter changes.
        /// </summary>
        private string lastTextFilter;
        /// <summary>
        /// Drag effect chosen when the pointer first reaches a node, then reused on each later
        /// DragOver over that same node.
        /// </summary>
        private DragDropEffects lastMode = DragDropEffects.None;
        /// <summary>
        /// Consecutive DragOver calls over lastItem. It resets to 0 whenever the pointer moves to a
        /// different node.
        /// </summary>
        private int count = 0;

        public LiveDoxExplorer() {
            InitializeComponent();
            // Skips building the splitter bitmap at design time.
            if (!DesignMode) CreateBackground();
            // The initial list view comes from the shared configuration's saved document view
            // state.
            View = QuariVia.Assistants.Configuration.Instance.DocumentViewState;
        }

        public bool LoadComputerDirectories { get { return navigationTree1.LoadComputerDirectories; } set { navigationTree1.LoadComputerDirectories = value; } }

        public ListView.SelectedListViewItemCollection SelectedItemsRelated {
            get { return documentsListEx1.SelectedItemsRelated; }
        }

        public ListView.SelectedListViewItemCollection SelectedItemsMain {
            get { return documentsListEx1.SelectedItemsMain; }
        }

        [Browsable(false)]
        public Dictionary<string, ThinDocumentClass> CheckedItems {
            get { return documentsListEx1.CheckedItems; }
        }

        [Browsable(false)]
        public Dictionary<string, ThinDocumentClass> CheckedItemsRelated {
            get { return documentsListEx1.CheckedItemsRelated; }
        }

        public View View {
            get { return documentsListEx1.View; }
            set { documentsListEx1.View = value; }
        }
        public event ListViewItemSelectionChangedEventHandler ItemMainSelectionChanged {
            add { documentsListEx1.ItemMainSelectionChanged += value; }
            remove { documentsListEx1.ItemMainSelectionChanged -= value; }
        }
        public event ListViewItemSelectionChangedEventHandler ItemRelatedSelectionChanged {
            add { documentsListEx1.ItemRelatedSelectionChanged += value; }
            remove { documentsListEx1.ItemRelatedSelectionChanged -= value; }
        }
        public event EventHandler CheckedChanged {
            add { documentsListEx1.CheckedChanged += value; }
            remove { documentsListEx1.CheckedChanged -= value; }
        }
        public event EventHandler<NavigationTree.FolderNodeEventArgs> FolderSelectionChanged {
            add { navigationTree1.NodeSelected += value; }
            remove { navigationTree1.NodeSelected -= value; }
        }
        public event EventHandler<EventArgs<Dictionary<ListViewItem, MenuActions>>> BeforeMenuOpen {
            add { documentsListEx1.BeforeMenuOpen += value; }
            remove { documentsListEx1.BeforeMenuOpen -= value; }
        }

        public Func<ThinDocumentClass, ListViewItem, MenuActions> GenerateMenu {
            get { return documentsListEx1.GenerateMenu; }
            set { documentsListEx1.GenerateMenu = value; }
        }

        public MenuActions GenerateDefaultMenu(ThinDocumentClass doc, ListViewItem item) {
            return documentsListEx1.GenerateDefaultMenu(doc, item);
        }

        public void ShowSelectedItems() {
            navigationTree1.ShowSelectedItems();
        }

        /// <summary>
        /// Links checkboxes in the list to the tree's selected-items node, so that node is shown
        /// only when items can be checked.
        /// </summary>
        public bool MultiSelect {
            get { return documentsListEx1.CheckBoxes; }
            set {
                documentsListEx1.CheckBoxes = value;
                navigationTree1.ShowSelectedNode = value;
            }
        }
        private bool _canShowFolderStrip;
        /// <summary>
        /// Turning this off hides the list's folder strip at once. Turning it on shows nothing
        /// until the next folder selection loads the strip.
        /// </summary>
        public bool CanShowFolderStrip {
            get { return _canShowFolderStrip; }
            set {
                _canShowFolderStrip = value;
                if (!value) documentsListEx1.FolderStripVisible = false;
            }
        }

        public bool ShowActionItemCategories {
            get { return navigationTree1.ShowActionItemCategories; }
            set { navigationTree1.ShowActionItemCategories = value; }
        }

        private void navigationTree1_NodeSelected(object sender, NavigationTree.FolderNodeEventArgs e) {
            if (DesignMode || e.FolderSelected == null) return;

            lastSelectedFolder = e.FolderSelected;
            // Gathers checked main documents, then checked related ones, and keeps only names that
            // contain the last search text, ignoring case. For example, the filter "Rep" keeps "Q1
            // report.pdf".
            if (e.FolderSelected is NavigationTree.SelectedItemsNode) {
                var list = new List<ThinDocumentClass>();
                if (documentsListEx1.CheckedItems.Count > 0)        list.AddRange(documentsListEx1.CheckedItems.Values);
                if (documentsListEx1.CheckedItemsRelated.Count > 0) list.AddRange(documentsListEx1.CheckedItemsRelated.Values);

                if (!string.IsNullOrEmpty(lastTextFilter)) {
                    string lowerLastTextFilter = lastTextFilter.ToLower();
                    list.RemoveAll(item => !item.Name.ToLower().Contains(lowerLastTextFilter));
                }

                documentsListEx1.LoadItems(list, null);
                // A null directory clears the folder strip, since this node is not a real folder.
                if (CanShowFolderStrip) documentsListEx1.LoadFolderStripDirectory(null);
            } else {
                // Null when the workspace is not an ITag; that null is passed on to LoadItems as
                // the tag.
                var tag = e.FolderSelected.Workspace as ITag;
                if (CanShowFolderStrip) documentsListEx1.LoadFolderStripDirectory(e.FolderSelected);
                documentsListEx1.LoadItems(e.FolderSelected.Files, tag);

            }
        }

        private void documentsListEx1_SearchExecuteEvent(object sender, SearchEventArgs e) {
            // Always marked handled, so BoxFilterChanged, which copies this flag, also always
            // reports handled.
            e.Handled = true;

            // With no folder selected yet, documents are loaded for a null tag and the search text
            // is not stored.
            if (lastSelectedFolder == null) {
                Cursor.Current = Cursors.WaitCursor;
                documentsListEx1.LoadDocumentsOf((ITag)null);
                Cursor.Current = Cursor;
            } else {
                lastTextFilter = e.Text;

                // Rebuilds the same filtered checked-items list as NodeSelected, without a wait
                // cursor or a folder-strip update.
                if (lastSelectedFolder is NavigationTree.SelectedItemsNode) {
                    var list = new List<ThinDocumentClass>(documentsListEx1.CheckedItems.Values);
                    list.AddRange(documentsListEx1.CheckedItemsRelated.Values);

                    if (!string.IsNullOrEmpty(lastTextFilter)) {
                        string lowerLastTextFilter = lastTextFilter.ToLower();
                        list.RemoveAll(item => !item.Name.ToLower().Contains(lowerLastTextFilter));
                    }
                    documentsListEx1.LoadItems(list, null);
                } else {
                    Cursor.Current = Cursors.WaitCursor;
                    // Text and box filters are set on the folder before its Files are read for the
                    // reload.
                    lastSelectedFolder.SetTextFilter(e.Text);
                    lastSelectedFolder.SetBoxFilter(documentsListEx1.SelectedBoxID);

                    documentsListEx1.LoadItems(lastSelectedFolder.Files, lastSelectedFolder.Workspace as ITag);
                    documentsListEx1.TryShowNoItemsLabel();

                    // Selecting the filter text lets the next keystroke replace it.
                    documentsListEx1.FilterTextBox.SelectAll();
                    // Restores the cursor to this control's own Cursor, not to Cursors.Default.
                    Cursor.Current = Cursor;
                }
            }
        }

        /// <summary>
        /// Reruns the search with the stored text, so a box-filter change keeps the current text
        /// filter.
        /// </summary>
        private void documentsListEx1_BoxFilterChanged(object sender, HandledEventArgs e) {
            var searchArgs = new SearchEventArgs(lastTextFilter, true);
            documentsListEx1_SearchExecuteEvent(sender, searchArgs);
            e.Handled = searchArgs.Handled;
        }

        [DebuggerStepThrough]
        private void splitter2_Paint(object sender, PaintEventArgs e) {
            // Draws the control-sized cached bitmap at the splitter's origin. Paint errors are
            // passed to Errors.OnError rather than thrown.
            try {
                var G = e.Graphics;
                G.DrawImage(background, 0, 0, background.Width, background.Height);
            } catch (Exception ex) {
                Errors.OnError(this, ex);
            }
        }

        [DebuggerStepThrough]
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // The product is positive only when both sides are non-zero, and a Bitmap with a zero
            // dimension cannot be created.
            if (Width * Height > 0) CreateBackground();
        }

        /// <summary>
        /// Sizes the bitmap to the whole control and draws the tile at x = 0, 1 and 2 on every row
        /// to cover the splitter's 3-pixel width. For example, a height of 355 gives 355 rows and
        /// 1065 draws.
        /// </summary>
        private void CreateBackground() {
            background.Dispose();
            background = new Bitmap(Width, Height);
            Graphics G = Graphics.FromImage(background);
            Bitmap tile = Resources.splitter_bkg;
            for (int height = Height, row = 0; row < height; row++) {
                G.DrawImage(tile, 0, row, tile.Width, tile.Height);
                G.DrawImage(tile, 1, row, tile.Width, tile.Height);
                G.DrawImage(tile, 2, row, tile.Width, tile.Height);
            }
            G.Dispose();
        }

        private void documentsListEx1_CheckedChanged(object sender, EventArgs e) {
            if (navigationTree1.SelectedNode == null) return;
            // SelectedNode is always the selected-items node, not the highlighted one, so only
            // that node is renamed, e.g. 3 main plus 2 related checked gives
            // "Selected(5)".
            navigationTree1.SelectedNode.Text = $"Selected({(documentsListEx1.CheckedItems.Count + documentsListEx1.CheckedItemsRelated.Count)})";
        }

        public event EventHandler<EventArgs<ListViewItem>> DoubleClickCustomEvent;

        public void InvokeDoubleClickCustomEvent(EventArgs<ListViewItem> e) {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            var handler = DoubleClickCustomEvent;
            if (handler != null) handler(this, e);
        }

        private bool _doubleClickOpensItem = false;
        public bool DoubleClickOpensItem {
            get => _doubleClickOpensItem;
            set => _doubleClickOpensItem = value;
        }

        /// <summary>
        /// Always raises DoubleClickCustomEvent for the item under the pointer. It opens the
        /// document only when DoubleClickOpensItem is set and the item's Tag is a
        /// ThinDocumentClass.
        /// </summary>
        private void documentsListEx1_ItemDoubleClick(object sender, MouseEventArgs e) {
            var item = documentsListEx1.GetItemAt(e.Location);
            if (item == null) return;
            InvokeDoubleClickCustomEvent(new EventArgs<ListViewItem>(item));
            if (!DoubleClickOpensItem) return;

            var doc = item.Tag as ThinDocumentClass;
            if (doc == null) return;
            Cursor.Current = Cursors.WaitCursor;
            QuariVia.Assistants.General.Instance.OpenDocument(doc);
            // Resets to Cursors.Default, unlike the search handler, which restores the control's
            // Cursor.
            Cursor.Current = Cursors.Default;
        }

        private void navigationTree1_TreeDragDrop( object sender, DragEventArgs e ) {
            // e.X and e.Y are screen coordinates, so they are converted to tree client coordinates
            // before the hit test.
            var item = navigationTree1.Tree.GetNodeAt(navigationTree1.Tree.PointToClient(new Point(e.X, e.Y)));
            if (item == null) return;

            // Only a ListView selected-item collection is accepted; other drag data leaves the
            // drop as a no-op.
            object dragData = e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection));
            if (dragData == null) return;

            var selectedItems = (System.Windows.Forms.ListView.SelectedListViewItemCollection)dragData;
            if (selectedItems.Count == 0) return;
            List<ThinDocumentClass> docs = new List<ThinDocumentClass>();
            
            foreach (ListViewItem listItem in selectedItems) {
                // List items whose Tag is not a ThinDocumentClass are skipped.
                ThinDocumentClass document = listItem.Tag as ThinDocumentClass;
                if (document != null) docs.Add(document);
            }

            // Workspace nodes tag each document. Directory nodes copy each file there when DragOver
            // showed Copy (Ctrl held) and call MoveToFolder on each otherwise. Any other node type
            // does nothing.
            if (item is NavigationTree.WorkspaceNode) {
                var node  = (NavigationTree.WorkspaceNode) item;
                var workspace = node.Workspace as ITag;

                if (workspace != null) {
                    foreach (var doc in docs) {
                        QuariVia.Assistants.Tagging.Instance.Tag(doc.ID, workspace);
                    }
                }
            } else if (item is NavigationTree.DirectoryNode) {
                var node = (NavigationTree.DirectoryNode) item;
                var path = node.Path;
                foreach (var doc in docs) { 
                    // Copies keep the source file name, and the two-argument File.Copy does not
                    // overwrite an existing file.
                    if (e.Effect != DragDropEffects.Copy) doc.MoveToFolder(path);
                    else if (System.IO.File.Exists(doc.Location)) System.IO.File.Copy(doc.Location, System.IO.Path.Combine(path, System.IO.Path.GetFileName(doc.Location)));
                }
            } else {

            }
        }

        private void navigationTree1_TreeDragEnter( object sender, DragEventArgs e ) {
            // Copy is only the initial effect; each DragOver replaces it for the node under the
            // pointer.
            e.Effect = DragDropEffects.Copy;
        }

        private void navigationTree1_TreeDragLeave( object sender, EventArgs e ) {

        }

        private TreeNode lastItem;
        /// <summary>
        /// KeyState 9 means left button (1) plus Ctrl (8). Ctrl-dragging over a directory gives
        /// Copy, but adding Shift makes 13 and falls back to Move. When no node is hit, the effect
        /// is left unchanged.
        /// </summary>
        private void navigationTree1_TreeDragOver( object sender, DragEventArgs e ) {
            var item = navigationTree1.Tree.GetNodeAt(navigationTree1.Tree.PointToClient(new Point(e.X, e.Y)));
            if (item == null) return;

            if (object.ReferenceEquals(lastItem, item)) count++;
            else {
                lastItem = item;
                count = 0;

                if ( item is NavigationTree.WorkspaceNode )
                    lastMode = DragDropEffects.Move; 

                else if ( item is NavigationTree.DirectoryNode ) 
                    lastMode = e.KeyState == 9 ? DragDropEffects.Copy : DragDropEffects.Move; 
                
                else {
                    lastMode = DragDropEffects.None;

                }
            }

            // The node expands on the fifth repeated DragOver over it. Because count keeps rising
            // after that, it expands only once per visit.
            if (count == 5) item.Expand();
            e.Effect = lastMode;
        }

        private void navigationTree1_TreeItemDrag(object sender, ItemDragEventArgs e) {

        }

        private void navigationTree1_TreeQueryContinueDrag( object sender, QueryContinueDragEventArgs e ) {
            // Cancels when Escape is pressed or when all mouse buttons are released without a
            // drop. A Drop request is also turned into Cancel, so a drag reported here never ends
            // in a drop. While the drag continues, the cursor is the up arrow.
            if (e.EscapePressed || (e.Action != DragAction.Drop && Control.MouseButtons == MouseButtons.None)) {
                e.Action = DragAction.Cancel;
            } else switch (e.Action) {
                    case DragAction.Continue:
                        Cursor.Current = Cursors.UpArrow;
                        break;

                    case DragAction.Drop:
                        e.Action = DragAction.Cancel;
                        break;

                    case DragAction.Cancel:
                        break;
                }
        }
    }
}
