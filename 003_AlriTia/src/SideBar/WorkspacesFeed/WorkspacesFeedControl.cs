/*
 * A scrollable stack of workspace feed entries, with one WorkspaceFeedItemControl per entry. The
 * workspaceFeeds list is kept in the same order as Controls, so an index found in one is used on
 * the other. LoadWorkspaceFeed adds an item, or replaces the existing item with the same UID, and
 * it skips the item when its Time is unchanged. Rendering goes to the strategy set by
 * SetFeedProvider if one is set, otherwise to the control's own loader. Clear empties both
 * collections together.
 */
using QuariVia.Data;
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlriTia.SideBar.WorkspacesFeed
{
    [System.ComponentModel.ToolboxItem(true)]
    [AlriTia.Auxilliary.NoNeedForUIFacade]
    public class WorkspacesFeedControl : UserControl
    {
        private IFeedDisplayStrategy _feedProvider;
        /// <summary>
        /// Clean 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WorkspacesFeedControl
            // 
            this.Size = new System.Drawing.Size(186, 251);
            this.AutoScroll = true;
            this.ResumeLayout(false);
        }

        #region ctor

        public WorkspacesFeedControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Counts child controls rather than list items; the two match only while they are kept
        /// aligned.
        /// </summary>
        public bool IsEmpty
        {
            get { return Controls.Count == 0; }
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private List<WorkspaceFeedItemClass> workspaceFeeds = new List<WorkspaceFeedItemClass>();

        public void SetFeedProvider(IFeedDisplayStrategy feedProvider)
        {
            _feedProvider = feedProvider;
        }

        public void LoadWorkspaceFeed(WorkspaceFeedItemClass workspaceFeed)
        {
            if (workspaceFeed is null) return;

            SuspendLayout();

            // The index found in the list is used on Controls below, which depends on both
            // collections sharing order.
            int pos = workspaceFeeds.FindIndex(feed => feed.UID == workspaceFeed.UID);

            if (pos >= 0)
            {
                // Same UID with the same Time counts as unchanged. ResumeLayout has to be called
                // before returning, to balance the earlier SuspendLayout.
                if (workspaceFeeds[pos].Time.Equals(workspaceFeed.Time))
                {
                    ResumeLayout();
                    return;
                }

                var control = Controls[pos];
                // Removes the item object stored in the control's Tag when the control was
                // created.
                workspaceFeeds.Remove((WorkspaceFeedItemClass)control.Tag);
                Controls.RemoveAt(pos); // Presume that the container is in a state of wait. Rebuiding

            }

            var newFeedControl = new WorkspaceFeedItemControl()
            {
                Size = new System.Drawing.Size(Width, 38),
                Visible = true,
                Location = new System.Drawing.Point(0, 0),
                Dock = DockStyle.Top,
                Tag = workspaceFeed
            };

            if(_feedProvider != null)
            {
                _feedProvider.LoadWorkspaceFeed(newFeedControl, workspaceFeed);
            }
            else newFeedControl.LoadWorkspaceFeed(workspaceFeed);

            Controls.Add(newFeedControl);
            Controls.SetChildIndex(newFeedControl, 0);
            newFeedControl.SendToBack();
            // Reads the control's index back after SetChildIndex and SendToBack, so the list
            // insert lands at the control's final position.
            workspaceFeeds.Insert(Controls.GetChildIndex(newFeedControl), workspaceFeed);

            ResumeLayout();
        }

        /// <summary>
        /// Processes items in list order; a repeated UID later in the list replaces or skips the
        /// earlier entry, following the same rules.
        /// </summary>
        public void LoadWorkspacesFeed(List<WorkspaceFeedItemClass> recentWorkspacesFeeds)
        {
            foreach (WorkspaceFeedItemClass workspaceFeed in recentWorkspacesFeeds)
            {
                LoadWorkspaceFeed(workspaceFeed);
            }
        }

        public void Clear()
        {
            Controls.Clear();
            workspaceFeeds.Clear();
        }
    }
}
