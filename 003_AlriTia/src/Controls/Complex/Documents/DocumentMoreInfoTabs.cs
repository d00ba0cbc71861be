/*
 * Shows a strip of document tabs over a stretched background image and tracks which tab was
 * selected last. The constructor builds three text tabs and hands them to one TabsAreaControl in
 * the container. It hooks each tab's SelectedEvent so that CurrentTabIndex and CurrentTab follow
 * the selection. AddTab hooks the same tracking, while AddTab and RemoveTab both pass through to
 * the tabs area. The public events attach handlers directly to the tab objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Complex.Documents;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.StandAloneControls;
using UIInfrastructure.Strategies;
using AlriTia.Controls.Complex.Tabs;

namespace AlriTia.Controls.Complex.Documents
{
    [ToolboxItem(false)]
    class DocumentMoreInfoTabs : LinkControlsContainerControl
    {
        private TabsAreaControl.ExTabTextControl tabInfo;
        public TabsAreaControl.ExTabTextControl TabInfo
        {
            get { return tabInfo; }
            set { tabInfo = value; }
        }
        private readonly TabsAreaControl tabsArea;
        private List<TabsAreaControl.ExTabControl> tabs;
        private UIInfrastructure.Strategies.Background background =
            UIInfrastructure.Strategies.FactoryBackgrounds.StrechedImage(Properties.Resources.tabs_bkg);
        /// <summary>
        /// A handler added here stays on the tab object held at that moment; assigning TabInfo
        /// afterwards does not move it to the new tab.
        /// </summary>
        public event EventHandler InfoTabSelect
        {
            add { TabInfo.SelectedEvent += value; }
            remove { TabInfo.SelectedEvent -= value; }
        }
        private TabsAreaControl.ExTabTextControl tabRelated;
        public TabsAreaControl.ExTabTextControl TabRelated
        {
            get { return tabRelated; }
            set { tabRelated = value; }
        }
        public event EventHandler RelatedTabSelect
        {
            add { TabRelated.SelectedEvent += value; }
            remove { TabRelated.SelectedEvent -= value; }
        }
        private TabsAreaControl.ExTabTextControl tabVersions;
        public TabsAreaControl.ExTabTextControl TabVersions
        {
            get { return tabVersions; }
            set { tabVersions = value; }
        }
        public event EventHandler VersionsTabSelect
        {
            add { TabVersions.SelectedEvent += value; }
            remove { TabVersions.SelectedEvent -= value; }
        }
        public DocumentMoreInfoTabs()
        {
            // Description holds the plain name, while the shown text carries leading spaces;
            // Information and Versions are 110 pixels wide and Related Documents is 150.
            TabInfo = new TabsAreaControl.ExTabTextControl(1,
                new Rectangle(new Point(0, 0), new Size(110, 18)), "   Information") {Description = "Information"};
            TabVersions = new TabsAreaControl.ExTabTextControl(0,
                new Rectangle(new Point(0, 0), new Size(110, 18)), "     Versions") {Description = "Versions"};
            TabRelated = new TabsAreaControl.ExTabTextControl(0,
                new Rectangle(new Point(0, 0), new Size(150, 18)), "    Related Documents") {Description = "Related Documents"};
            // List order sets the indexes reported by CurrentTabIndex: Information 0, Versions 1
            // and Related Documents 2, which differs from the order in which the properties are
            // declared.
            tabs = new List<TabsAreaControl.ExTabControl>{TabInfo, TabVersions, TabRelated};
            tabsArea = new TabsAreaControl(new Point(0,0), tabs);
            controlsContainer.Add(tabsArea);
            int i = 0;
            tabs.ForEach(tab =>
                             {
                                 // Copies the shared counter for each tab; without the copy every
                                 // handler would read i after the loop ends, so any selection
                                 // would report 3.
                                 int tabIndex = i;
                                 tab.SelectedEvent += (a, b) =>
                                 {
                                     CurrentTabIndex = tabIndex;
                                     CurrentTab = tab;
                                 };
                                 i++;
                             });
            // CurrentTabIndex keeps its default of 0, which matches the place of Information in
            // the list.
            CurrentTab = this.TabInfo;
        }
        private Int32 currentTabIndex;
        public Int32 CurrentTabIndex
        {
            get { return currentTabIndex; }
            private set { currentTabIndex = value; }
        }
        private TabsAreaControl.ExTabControl currentTab;
        public TabsAreaControl.ExTabControl CurrentTab
        {
            get { return currentTab; }
            private set { currentTab = value; }
        }
        public List<TabsAreaControl.ExTabControl> Tabs
        {
            get { return tabs; }
        }
        public void AddTab(TabsAreaControl.ExTabControl tab)
        {
            tabsArea.AddTab(tab);
            // For example, if tabsArea.controls holds four entries after the add, this tab reports
            // index 3.
            int tabIndex = tabsArea.controls.Count - 1;
            tab.SelectedEvent += (a, b) =>
                                     {
                                         // The index is worked out when the tab is added, not
                                         // when it is selected. It is the last slot in
                                         // tabsArea.controls at that moment.
                                         CurrentTabIndex = tabIndex;
                                         CurrentTab = tab;
                                     };
        }
        public void RemoveTab(TabsAreaControl.ExTabControl tab)
        {
            // Only detaches the tab from the area; its selection handler stays attached, indexes
            // captured for other tabs are not shifted, and CurrentTab is not cleared if it was
            // this tab.
            tabsArea.RemoveTab(tab);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Draw stretches the background to DisplayRectangle, so a size change needs the
            // buffered image redrawn.
            InvalidateDoubleBuffered();
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override void Draw(Graphics graphics)
        {
            // The background is painted first, so whatever base.Draw paints appears on top of it.
            background.Draw(graphics, DisplayRectangle);
            base.Draw(graphics);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The background is created per instance by its field initializer and is released
                // only on the disposing path.
                background.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(149)))), ((int)(((byte)(197)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "ContentViewTabs";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Size = new System.Drawing.Size(196, 25);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
