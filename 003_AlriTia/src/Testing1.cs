/*
 * A WinForms test form that tries out the sidebar, conversation feed and tagging tree controls.
 * When it loads, it hides the sidebar content control and the header, then calls the UIFacade's
 * ManageBusinessTagsAndWorkspaces. button24 fills the conversation feed from the in-memory
 * TestSource: a ten-row DataTable of IDs 0–9, each ID resolved by GenerateItem to a prebuilt
 * ConversationItemBase. button1 and button4 each put a tree into panel1. One tree comes from the
 * facade's business tree control; the other is a hand-configured NiceTree4 that LoadItems fills
 * from the tagging categories and the business tags. button2 removes the first control in panel1.
 */
using QuariVia.Assistants;
using QuariVia.Data;
using static AlriTia.Extra.More.Generics;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Tagging;
using Diagnostic;

namespace AlriTia
{
    public class Testing1 : Form
    {
        /// <summary>
        /// The designer code never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button23;
        private AlriTia.SideBar.Header.SidebarSimpleHeader sidebarSimpleHeader1;
        private AlriTia.SideBar.ContentSidebar.ConversationFeed conversationWidget1;
        private System.Windows.Forms.Button button24;
        private AlriTia.SideBar.ContentSidebar.SidebarContentControl sidebarContentControl1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;

        public Testing1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Components are disposed only when disposing is true and the container exists;
        /// base.Dispose always runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while positions and sizes are set, and resumed once, so the form
        /// does not re-lay out after every property assignment.
        /// </summary>
        private void InitializeComponent()
        {
            this.button23 = new System.Windows.Forms.Button();
            this.button24 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.sidebarContentControl1 = new AlriTia.SideBar.ContentSidebar.SidebarContentControl();
            this.conversationWidget1 = new AlriTia.SideBar.ContentSidebar.ConversationFeed();
            this.sidebarSimpleHeader1 = new AlriTia.SideBar.Header.SidebarSimpleHeader();
            this.SuspendLayout();
            // 
            // button23
            // 
            this.button23.Location = new System.Drawing.Point(867, 471);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(75, 23);
            this.button23.TabIndex = 26;
            this.button23.Text = "button23";
            this.button23.UseVisualStyleBackColor = true;
            // 
            // button24
            // 
            this.button24.Location = new System.Drawing.Point(786, 471);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(75, 23);
            this.button24.TabIndex = 29;
            this.button24.Text = "button24";
            this.button24.UseVisualStyleBackColor = true;
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(117, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 34);
            this.button1.TabIndex = 31;
            this.button1.Text = "Load Business Tree";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(225, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 274);
            this.panel1.TabIndex = 32;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(128, 303);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 33;
            this.button2.Text = "Clear";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(117, 114);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(86, 34);
            this.button4.TabIndex = 34;
            this.button4.Text = "Load Manage Tree";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // sidebarContentControl1
            // 
            this.sidebarContentControl1.AllowDrop = true;
            this.sidebarContentControl1.DataProvider = null;
            this.sidebarContentControl1.Location = new System.Drawing.Point(541, 39);
            this.sidebarContentControl1.Name = "sidebarContentControl1";
            this.sidebarContentControl1.Size = new System.Drawing.Size(228, 442);
            this.sidebarContentControl1.TabIndex = 30;
            // 
            // conversationWidget1
            // 
            this.conversationWidget1.ChildIndent = 14;
            this.conversationWidget1.DataProvider = null;
            this.conversationWidget1.Location = new System.Drawing.Point(786, 156);
            this.conversationWidget1.Name = "conversationWidget1";
            this.conversationWidget1.OpenWriteCommentPaintBackgroundGray = false;
            this.conversationWidget1.ShowTimeLine = false;
            this.conversationWidget1.Size = new System.Drawing.Size(215, 309);
            this.conversationWidget1.SpaceBetweenItems = 0;
            this.conversationWidget1.TabIndex = 28;
            this.conversationWidget1.UpcomingMode = false;
            this.conversationWidget1.WallLeftMargin = null;
            // 
            // sidebarSimpleHeader1
            // 
            this.sidebarSimpleHeader1.Location = new System.Drawing.Point(786, 39);
            this.sidebarSimpleHeader1.Name = "sidebarSimpleHeader1";
            this.sidebarSimpleHeader1.Size = new System.Drawing.Size(198, 73);
            this.sidebarSimpleHeader1.TabIndex = 27;
            // 
            // Testing1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 559);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.sidebarContentControl1);
            this.Controls.Add(this.button24);
            this.Controls.Add(this.conversationWidget1);
            this.Controls.Add(this.sidebarSimpleHeader1);
            this.Controls.Add(this.button23);
            this.Name = "Testing1";
            this.Text = "Testing";
            this.Load += new System.EventHandler(this.Testing_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Testing_DragDrop);
            this.ResumeLayout(false);

        }

        private void Testing_Load(object sender, EventArgs e)
        {
            // Both controls stay in Controls, so they can be made visible again later.
            sidebarContentControl1.Visible = false;
            sidebarSimpleHeader1.Visible = false;

            // A new facade is created on every load; no reference to it is kept.
            UIFacade ui = new UIFacade();
            ui.Dialogs.ManageBusinessTagsAndWorkspaces();
        }

        private void Testing_DragDrop(object sender, DragEventArgs e)
        {


        }

        /// <summary>
        /// Order matters: the source must be set before ReloadData(true) pulls items from it, and
        /// Refresh then repaints the feed.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            conversationWidget1.SetDataSource(new TestSource(0));  
            conversationWidget1.ReloadData(true);
            conversationWidget1.Refresh();
        }
        
        /// <summary>
        /// Serves a fixed set of ten conversation items. The rows and the items are all built in
        /// the constructor, and LoadData does nothing.
        /// </summary>
        private class TestSource : AlriTia.Controls.Complex.ActionsItems.CustomDataSources<ConversationItemBase>
        {
            public TestSource(long parentID)
            {
                items= new TestSourceCollection();

                // The ID column is added without a type, so DataTable stores it as string; each
                // row's value 0–9 must still match a key in TestSourceCollection.
                DataTable table = new DataTable();
                table.Columns.Add("ID");
                for (int i = 0; i < 10; i++)
                {
                    DataRow row = table.NewRow();
                    row["ID"] = i;
                    table.Rows.Add(row);
                }
                // Every row ID must have a matching key in testCollection, because GenerateItem
                // indexes the dictionary directly; a missing key would throw KeyNotFoundException.
                items.Table = table;
            }

            /// <summary>
            /// Empty, so a reload or a workspace change leaves the constructor's data unchanged.
            /// </summary>
            public override void LoadData(QuariVia.Data.IData workspace, bool reload)
            {
            }
        
            /// <summary>
            /// Maps row IDs to conversation items built ahead of time, instead of building them
            /// from the DataRow contents.
            /// </summary>
            private class TestSourceCollection : AlriTia.Controls.Complex.ActionsItems.DataContentItemsCollection<ConversationItemBase>
            {
                /// <summary>
                /// Keys 0–9, matching the ID values in TestSource's table.
                /// </summary>
                private Dictionary<long, ConversationItemBase> testCollection;
                public TestSourceCollection()
                {
                    Dictionary<long, ConversationItemBase> newCollection = new Dictionary<long, ConversationItemBase>();
                    // Only item 0 gets a body, a multi-line text using both \n and \n\r breaks, to
                    // try out wrapping and long lines.
                    newCollection.Add(0, new ConversationItemBase(0, 1, "test0", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now.AddDays(-1)){BodyPlainText="alllllot of text. and some more lines of text. \n\r and another line of text. and a loooooooooooooooooong line of text. \neof"});
                    newCollection.Add(1, new ConversationItemBase(1, 1, "test1", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now.AddDays(-2)));
                    newCollection.Add(2, new ConversationItemBase(2, 1, "test2", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now.AddDays(-10)));
                    // Timestamps are taken relative to DateTime.Now at construction: item 3 is one
                    // hour old, item 2 ten days old, and items 6–9 are created at about the same
                    // instant with the same text.
                    newCollection.Add(3, new ConversationItemBase(3, 1, "test3", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now.AddHours(-1)));
                    newCollection.Add(4, new ConversationItemBase(4, 1, "test4", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now.AddHours(-10)));
                    newCollection.Add(5, new ConversationItemBase(5, 1, "test5", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now.AddMilliseconds(-10)));
                    newCollection.Add(6, new ConversationItemBase(6, 1, "test6", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now));
                    newCollection.Add(7, new ConversationItemBase(7, 1, "test6", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now));
                    newCollection.Add(8, new ConversationItemBase(8, 1, "test6", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now));
                    newCollection.Add(9, new ConversationItemBase(9, 1, "test6", 42, AlriTia.Proxies.UIConfigurationProxy.MyID, DateTime.Now));


                    this.testCollection = newCollection;
                }

                /// <summary>
                /// The row argument is ignored; the item comes only from the ID lookup and is
                /// wrapped in a new DataContentItem on each call.
                /// </summary>
                protected override AlriTia.Controls.Complex.ActionsItems.DataContentItem<ConversationItemBase> GenerateItem(long ID, System.Data.DataRow row)
                {
                    return new AlriTia.Controls.Complex.ActionsItems.DataContentItem<ConversationItemBase>(this.testCollection[ID]);
                }
            }
        }

        /// <summary>
        /// Builds the business tree control with an empty check list, then docks it to fill panel1.
        /// Every click adds another control to panel1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<ITag> itemsToCheck = new List<ITag>();
            // This predicate returns false for every tag, so no tag matches the lock condition.
            Predicate<ITag> lockItemsCondition = tag =>
            {
                return false;
            };
            UIFacade facade = new UIFacade();
            SmartDataItemsSelection<ITag> niceTree1 = facade.Dialogs.GetBusinessTreeControl(itemsToCheck, false, lockItemsCondition, null, false, null, false, callback);
            panel1.Controls.Add(niceTree1);
            niceTree1.Dock = DockStyle.Fill;

        }
        /// <summary>
        /// Receives the tree's tag-list event and does nothing with it.
        /// </summary>
        private void callback(object sender, Extra.More.Generics.EventArgs<List<ITag>> e)
        {

        }
        private void button2_Click(object sender, EventArgs e)
        {
            // The count check prevents RemoveAt(0) from throwing on an empty panel; each click
            // removes only the oldest added control.
            if (panel1.Controls.Count > 0)
                panel1.Controls.RemoveAt(0);
        }
        List<Windows.ManageFacade.IDataBuffer> TagsHidden = new List<Windows.ManageFacade.IDataBuffer>();
        List<Windows.ManageFacade.IDataBuffer> TagsToDelete = new List<Windows.ManageFacade.IDataBuffer>();
        List<AlriTia.Windows.ManageFacade.TagProxy> TagsCreated = new List<AlriTia.Windows.ManageFacade.TagProxy>();        List<Windows.ManageFacade.IDataBuffer> ContactsCreated = new List<Windows.ManageFacade.IDataBuffer>();
        List<AlriTia.Windows.ManageFacade.CategoryBuffer> categoriesCreated = new List<Windows.ManageFacade.CategoryBuffer>();
        List<AlriTia.Windows.ManageFacade.CategoryBuffer> categoriesChanged = new List<Windows.ManageFacade.CategoryBuffer>();
        List<AlriTia.Windows.ManageFacade.CategoryBuffer> categoriesRemoved = new List<Windows.ManageFacade.CategoryBuffer>();

        /// <summary>
        /// Calls the management dialog first, then builds a NiceTree4 by hand, adds it to panel1
        /// and fills it with both workspaces and tags requested.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            UIFacade ui = new UIFacade();
            ui.Dialogs.ManageBusinessTagsAndWorkspaces();
            AlriTia.Controls.Complex.NiceTree4 niceTree1 = new Controls.Complex.NiceTree4();
            niceTree1.AutoScroll = true;
            // Minimum scroll width 251 with height 0: a horizontal scrollbar appears only when the
            // tree is narrower than 251 pixels.
            niceTree1.AutoScrollMinSize = new System.Drawing.Size(251, 0);
            niceTree1.BackColor = System.Drawing.Color.White;
            niceTree1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(124)), ((System.Byte)(174)));
            niceTree1.CheckChildrenOnClick = false;
            niceTree1.ChildIndent = 14;
            niceTree1.CustomDrawBackground = false;
            niceTree1.CustomDrawSpaceBetweenItems = false;
            niceTree1.CustomHotTracking = false;
            niceTree1.DeselectOnItemClick = false;
            // With DockStyle.Fill, the Location and Size set below are replaced by the panel's
            // client area once the tree is added.
            niceTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            niceTree1.GrayOnLock = false;
            niceTree1.HideAllItems = false;
            niceTree1.HotTracking = false;
            niceTree1.ImageTransparentColor = System.Drawing.Color.Magenta;
            niceTree1.Indent = 2;
            niceTree1.Location = new System.Drawing.Point(1, 32);
            niceTree1.MultiSelectEnabled = false;
            niceTree1.Name = "niceTree1";
            niceTree1.OnlyClickForMultiSelect = false;
            niceTree1.ReleaseLockOnClick = false;
            niceTree1.Size = new System.Drawing.Size(268, 313);
            niceTree1.SpaceBetweenItems = 0;
            niceTree1.TabIndex = 0;
            niceTree1.TreeEnabled = true;
            niceTree1.TreeLocked = false;
            niceTree1.UseMonitor = false;
            niceTree1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.niceTree1_MouseClick);
            niceTree1.ItemSelectionChanged += new System.EventHandler<AlriTia.Controls.Complex.NiceTree4.NiceTreeItemsEventArgs>(niceTree1_ItemSelected);
            niceTree1.CollapsedIcon = AlriTia.Properties.Resources.ClosedCategory;
            niceTree1.ExpandedIcon = AlriTia.Properties.Resources.OpenedCategory;

            // The tree is added to the panel before LoadItems runs, so it is already parented when
            // it is filled.
            panel1.Controls.Add(niceTree1);

            LoadItems(niceTree1, true, true);
        }

        void niceTree1_ItemSelected(object sender, Controls.Complex.NiceTree4.NiceTreeItemsEventArgs e)
        {

        }

        private void niceTree1_MouseClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Reads all categories and the business-scope tags from the Tagging singleton, then has
        /// BusinessTreeCacheManage (third argument null) load them into the tree. Any exception
        /// goes to Errors.OnError with this form as the source, and the tree is left as it was.
        /// </summary>
        public void LoadItems(NiceTree4 niceTree1, bool IncludeWorkspaces, bool IncludeTags)
        {
            try
            {
                List<CategoryClass> categories = QuariVia.Assistants.Tagging.Instance.GetAllCategories();
                List<ITag> tags = QuariVia.Assistants.Tagging.Instance.GetTags(TaggingScope.Business);

                BusinessTreeCacheManage manage = new BusinessTreeCacheManage(categories, tags, null);
                manage.LoadToBusinessTree(niceTree1);
                
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
            }
        }
    }
}
