/*
 * Shows the groups returned by Tagging.Instance.GetGroupsByScoring as a tree filter inside a
 * collapsible, searchable panel. The tree is built once on first Load, and ReloadGroups rebuilds
 * it on the UI thread. Clicking an item raises SelectedFilterValueChanged with that item's tag and
 * shows the Clear link. The Clear link, or the gateway's ClearFilter event, hides the link and
 * clears the tree selection. Search text filters the tree items without regard to case.
 */
namespace AlriTia.Controls.Wall.Filters
{
    using Complex;
    using Extra;
    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Outlook;
    using AlriTia.Controls.Search;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using UIInfrastructure.Strategies;

    [ToolboxItem(false)]
    public partial class WallWorkspacesControl : CollapsableWithSearchPanel
    {
        private NiceTree4 niceTree;
        private LinkLabel linkClear;

        /// <summary>
        /// Makes the Load handler build the tree only the first time the control loads.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Stops LoadGroups from adding the items a second time; only ReloadGroups resets it.
        /// </summary>
        private bool groupsLoaded;
        private IContainer components = null;

        [Auxilliary.UsingExternalEvent]
        public WallWorkspacesControl()
        {
            InitializeComponent();
            contentPane.Background = FactoryBackgrounds.SimpleColor(Color.White);
            niceTree.BackgroundBrush = new SolidBrush(Color.White);
            niceTree.Indent = -3;

            // The handler is attached to a singleton, so Dispose detaches it; otherwise the
            // gateway would keep calling into a disposed control.
            ImperaRequestsGateway.Instance.ClearFilter += Instance_ClearFilter;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ImperaRequestsGateway.Instance.ClearFilter -= Instance_ClearFilter;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void Instance_ClearFilter()
        {
            ClearSelection();
        }

        void WallGroupsControl_Load(object sender, EventArgs e)
        {
            if (loaded)
                return;

            loaded = true;
            LoadGroups();
        }


        /// <summary>
        /// Has the EventHandler signature so it can be attached to events directly. When called
        /// from another thread, it calls itself again through Invoke and blocks until the UI thread
        /// has rebuilt the tree.
        /// </summary>
        public void ReloadGroups(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                DebugT.WriteLine("Invoke Required for WallGroupsControl.ReloadGroups");
                EventHandler reload = ReloadGroups;
                this.Invoke(reload, new object[] {sender, e});
            }
            else
            {
                this.SuspendLayout();

                // Must be reset before LoadGroups runs, or LoadGroups returns at once and the
                // cleared tree stays empty.
                groupsLoaded = false;
                niceTree.Clear();
                LoadGroups();

                this.ResumeLayout(true);
                this.Refresh(); 
            }
        }
        private void LoadGroups()
        {
            if (groupsLoaded)
                return;

            groupsLoaded = true;

            List<ITag> tagsOrderedCopy = Tagging.Instance.GetGroupsByScoring();
            int nrGroups = tagsOrderedCopy.Count;
            // With 3 groups the button is hidden and the height becomes 20*3+15+5 = 80. With 6 or
            // more groups the button is shown and the height is not changed here.
            this.ShowOpenFilterButton = nrGroups > 5;
            if (nrGroups <= 5)
                this.SetHeight(20*nrGroups + 15 + 5);
            niceTree.BeginUpdate();
            // GroupItem supplies each tag's caption as the item text and its ID as the item's
            // unique key.
            List<NiceItem> items = niceTree.LoadItems(tagsOrderedCopy, new GroupItem());
            foreach (NiceItem item in items)
            {
                item.ShowSelectionRect = true;
                item.Icon = More.GetImage("Forums.png");
                item.Click += treeItem_Click;
            }
            niceTree.EndUpdate();
            Invalidate();
        }


        public event EventHandler<FilterValueChangedEventArgs> SelectedFilterValueChanged;

        private void FireSelectedFilterValueChanged(IData value)
        {
            if (SelectedFilterValueChanged != null)
            {
                SelectedFilterValueChanged(this,
                                           new FilterValueChangedEventArgs {
                                                   FilterValue =value
                                               });
            }
        }

        void treeItem_Click(object sender, NiceTree4.NiceTreeItemEventArgs e)
        {
            // Is null when the clicked item's Tag is not an ITag; the link is then hidden and
            // listeners receive a null filter value.
            ITag value = e.Item.Tag as ITag;
            this.linkClear.Visible = value != null;
            FireSelectedFilterValueChanged(value);
        }

        void linkClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearSelection();
        }

        /// <summary>
        /// Hides the link and clears the tree selection, but does not call
        /// FireSelectedFilterValueChanged itself.
        /// </summary>
        public void ClearSelection()
        {
            linkClear.Visible = false;
            this.niceTree.ClearSelection();
        }

        #region Search

        void WallGroupsControl_SearchExecuteEvent(object sender, SearchHandler.SearchEventArgs e)
        {
            // Sends the search text to the tree as a filter, ignoring case.
            niceTree.OnApplyFilter(sender,
                                  new NiceTree4.NiceTreeFilterTextEventArgs
                                      {
                                          IgnoreCase = true,
                                          IgnoreChecked = true,
                                          Text = e.Text
                                      });
        }

        #endregion

        public class FilterValueChangedEventArgs : EventArgs
        {
            public IData FilterValue { get; set; }
        }

        private class GroupItem : NiceTree4.NiceTreeItemDefaultFormat<ITag>
        {
            public override string GetText(ITag item)
            {
                return item.Caption;
            }

            public override long UniqueID(ITag item)
            {
                return item.ID;
            }
        }
    }
}
