/*
 * Shows a list of IData items in a tree and raises SelectedFilterValueChanged with the clicked
 * item. LoadList fills the tree only once. ReLoadList clears the tree and resets the guard so the
 * list is filled again. Search text from the base panel's SearchExecuteEvent is passed to the tree
 * as a case-insensitive filter. The Clear link appears after an IData item is clicked, and it
 * hides again, with the tree selection cleared, on click or through ClearSelection.
 */
namespace AlriTia.Controls.Wall.Filters.CustomFilters {
    [System.ComponentModel.ToolboxItem(false)]
    public partial class WallCustomListFilterControl : CollapsableWithSearchPanel {
        /// <summary>
        /// _groupsLoaded makes LoadList return early after its first run. _loaded is only set by
        /// the Load handler.
        /// </summary>
        private bool _groupsLoaded, _loaded;

        public WallCustomListFilterControl() {
            InitializeComponent();

            contentPane.Background = UIInfrastructure.Strategies.FactoryBackgrounds.SimpleColor(System.Drawing.Color.White);
            niceTree.BackgroundBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            niceTree.Indent = -3;
        }

        /// <summary>
        /// Resetting _groupsLoaded before LoadList is needed, or LoadList would return without
        /// adding the new items.
        /// </summary>
        public void ReLoadList(System.Collections.Generic.List<QuariVia.Data.IData> items) {
            niceTree.BeginUpdate();
            niceTree.Clear();
            _groupsLoaded = false;

            LoadList(items);
            niceTree.EndUpdate(true);
        }

        public void LoadList(System.Collections.Generic.List<QuariVia.Data.IData> items) {
            if (_groupsLoaded) return;
            _groupsLoaded = true;

            // With five items or fewer, the panel is sized to fit them: 3 items give 20*3+15+5 =
            // 80. With more than five, the height is kept and the open-filter button is shown
            // instead.
            var count = items.Count;
            ShowOpenFilterButton = count > 5;
            if (!(count > 5)) {
                SetHeight(20*count + 15 + 5);
            }

            niceTree.BeginUpdate();

            var newItems = niceTree.LoadItems(items, new GroupItem());
            // The same bitmap is assigned to every item loaded in this call. Magenta matches the
            // tree's ImageTransparentColor.
            var icon = global::AlriTia.Properties.Resources.list_tag_icon;
            icon.MakeTransparent(System.Drawing.Color.Magenta);

            // Only the items returned by this LoadItems call get the icon, the selection rectangle
            // and the click handler.
            foreach (var group in newItems) {
                group.ShowSelectionRect = true;
                group.Icon = icon;
                group.Click += treeItem_Click;
            }

            niceTree.EndUpdate();
        }

        /// <summary>
        /// Tree items show each item's Caption and are keyed by its ID.
        /// </summary>
        private class GroupItem : AlriTia.Controls.Complex.NiceTree4.NiceTreeItemDefaultFormat<QuariVia.Data.IData> {
            public override string GetText(QuariVia.Data.IData item) {
                return item.Caption;
            }

            public override long UniqueID(QuariVia.Data.IData item) {
                return item.ID;
            }
        }

        public event System.EventHandler<WallWorkspacesControl.FilterValueChangedEventArgs> SelectedFilterValueChanged;

        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        private void FireSelectedFilterValueChanged(QuariVia.Data.IData value) {
            if (SelectedFilterValueChanged != null) {
                SelectedFilterValueChanged(this, new WallWorkspacesControl.FilterValueChangedEventArgs { FilterValue = value });
            }
        }

        private void treeItem_Click(object sender, AlriTia.Controls.Complex.NiceTree4.NiceTreeItemEventArgs e) {
            // Items whose Tag is not an IData hide the Clear link and send a null filter value.
            var tag = e.Item.Tag as QuariVia.Data.IData;
            linkClear.Visible = tag != null;
            FireSelectedFilterValueChanged(tag);
        }

        private void linkClear_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            ClearSelection();
        }

        public void ClearSelection() {
            linkClear.Visible = false;
            niceTree.ClearSelection();
        }

        private void WallGroupsControl_SearchExecuteEvent(object sender, AlriTia.Controls.Search.SearchHandler.SearchEventArgs e) {
            niceTree.OnApplyFilter(sender, new AlriTia.Controls.Complex.NiceTree4.NiceTreeFilterTextEventArgs {
                IgnoreCase = true,
                IgnoreChecked = true,
                Text = e.Text
            });
        }

        /// <summary>
        /// The _loaded flag keeps the body to a single run, and that run only sets the flag.
        /// </summary>
        private void WallTagsFilterControl_Load(object sender, System.EventArgs e) {
            if(_loaded) return;

            _loaded = true;
        }
    }
}
