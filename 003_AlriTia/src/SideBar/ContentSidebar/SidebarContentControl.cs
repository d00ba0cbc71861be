/*
 * Shows a sidebar for the current element of an IQuameLiaCoreDataProvider: a header, a
 * collaborators panel and a feed with two tabs, conversation and documents. Loading takes two
 * steps: LoadDataProvider stores the provider and passes it to the child controls, then LoadUI
 * rebuilds the visible state for whichever tab _currentFeedsTab holds. A tab switch swaps the
 * strategy the feed widget uses (conversation, documents or attachments) and swaps the item
 * creator docked above or below the feed. CurrentCreator, documentsViewMode and
 * currentConversationFlowUpDown carry state between these calls. The feed strategies are created
 * lazily with whatever UIFacade is set at that moment, and SetUIFacade later updates only the ones
 * that already exist.
 */
namespace AlriTia.SideBar.ContentSidebar
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Extentions;
    using QuariVia.Widgets;

    using AlriTia.Auxilliary;
    using AlriTia.Controls.Wall.Tech;
    using AlriTia.Proxies;
    using AlriTia.SideBar.ContentControls;
    using AlriTia.SideBar.ContentSidebar.FeedStrategies;
    using AlriTia.SideBar.Header;
    using AlriTia.SimpleControls;

    using UIInfrastructure;
    using UIInfrastructure.Strategies;
    using Errors = Diagnostic.Errors;

    /// <summary>
    /// A user control that the host drives through ISideBarControl and IUseUIFacade, with its
    /// layout built in InitializeComponent.
    /// </summary>
    [UIFacadeAssigned(true)]
    [ToolboxItem(true)]
    [UsingUIFacade(true)]
    public class SidebarContentControl : UserControl, ISideBarControl, IUseUIFacade {
        /// <summary>
        /// Only ConversationTab and DocumentVersionsTab are ever assigned in this class. Any other
        /// value falls to the default branches of LoadDataProvider and LoadUI, except RelatedTab,
        /// which LoadDataProvider treats like ConversationTab.
        /// </summary>
        private enum FeedsTab {
            Undetermined,
            ConversationTab,
            DocumentVersionsTab,
            PreviewTab,
            RelatedTab,
        }

        /// <summary>
        /// Holds the TopDown value of the creator last applied. It starts as true to match the
        /// Bottom dock that panelItemCreator gets in InitializeComponent, so the dock is only
        /// rebuilt when a creator with the other direction arrives.
        /// </summary>
        private bool currentConversationFlowUpDown = true;

        /// <summary>
        /// Counts nested locks. Locked reports true while the count is above zero, and every
        /// decrement path clamps it at zero.
        /// </summary>
        private int lockCounter = 0;

        /// <summary>
        /// A constant false, so the Debug.WriteLineIf step traces in LoadUI never print unless this
        /// is changed.
        /// </summary>
        private const bool SideBarDebugging = false;

        /// <summary>
        /// Starts on the documents tab, which is why the constructor loads DocumentsStrategy into
        /// the feed. The tab handlers return early when the tab is already selected, so a first
        /// click on the documents tab changes nothing.
        /// </summary>
        private FeedsTab _currentFeedsTab = FeedsTab.DocumentVersionsTab;
        /// <summary>
        /// Copied into ConversationStrategy.WithRelatedMode each time the conversation feed is
        /// loaded.
        /// </summary>
        private bool conversationWithRelatedMode = false;
        /// <summary>
        /// Remembers the documents view across tab switches. feedTitle1_LinkClicked replaces it,
        /// and the documents branches reapply it to DocumentsStrategy.
        /// </summary>
        private DocumentFeedDataSources.DocumentsViewModes documentsViewMode = DocumentFeedDataSources.DocumentsViewModes.Shared;

        private SidebarSimpleHeader sidebarSimpleHeader1;
        private SidebarContentTabs sidebarContentTabs1;
        private Panel panelContent;
        private ConversationFeed feedWidget1;
        private FeedTitle feedTitle1;
        private Panel panelItemCreator;
        private ConversationItemCreator conversationItemCreator1;
        private ExTextBox textBoxItemCreatorPlaceHolder;
        private Panel panelCollaborators;
        private CollaboratorsPanel collaboratorsPanel;
        private Panel panelDisabled;
        private Label labelDisabled;
        private LinkLabel linkEnable;

        protected override void Dispose(bool disposing)
        {
            if(disposing) {
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls dock in reverse z-order, so the header docks at the top first, collaborators
        /// dock below it, and panelContent fills the rest. Inside panelContent, panelItemCreator
        /// docks at the bottom, the tabs and then the title dock at the top, and the feed fills the
        /// remaining space. panelDisabled is anchored over the feed area and is hidden at start.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SidebarContentControl));
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelDisabled = new System.Windows.Forms.Panel();
            this.feedWidget1 = new AlriTia.SideBar.ContentSidebar.ConversationFeed();
            this.feedTitle1 = new AlriTia.SideBar.ContentSidebar.FeedTitle();
            this.sidebarContentTabs1 = new AlriTia.SideBar.ContentSidebar.SidebarContentTabs();
            this.panelItemCreator = new System.Windows.Forms.Panel();
            this.conversationItemCreator1 = new AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemCreator();
            this.textBoxItemCreatorPlaceHolder = new AlriTia.SimpleControls.ExTextBox();
            this.sidebarSimpleHeader1 = new AlriTia.SideBar.Header.SidebarSimpleHeader();
            this.panelCollaborators = new System.Windows.Forms.Panel();
            this.collaboratorsPanel = new AlriTia.SideBar.ContentControls.CollaboratorsPanel();
            this.linkEnable = new System.Windows.Forms.LinkLabel();
            this.labelDisabled = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.panelItemCreator.SuspendLayout();
            this.panelCollaborators.SuspendLayout();
            this.panelDisabled.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.panelDisabled);
            this.panelContent.Controls.Add(this.feedWidget1);
            this.panelContent.Controls.Add(this.feedTitle1);
            this.panelContent.Controls.Add(this.sidebarContentTabs1);
            this.panelContent.Controls.Add(this.panelItemCreator);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 180);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(228, 280);
            this.panelContent.TabIndex = 2;
            // 
            // feedWidget1
            // 
            this.feedWidget1.ChildIndent = 14;
            this.feedWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.feedWidget1.Location = new System.Drawing.Point(0, 77);
            this.feedWidget1.Name = "feedWidget1";
            this.feedWidget1.OpenWriteCommentPaintBackgroundGray = false;
            this.feedWidget1.ShowTimeLine = false;
            this.feedWidget1.Size = new System.Drawing.Size(228, 109);
            this.feedWidget1.SpaceBetweenItems = 0;
            this.feedWidget1.TabIndex = 2;
            this.feedWidget1.UpcomingMode = false;
            this.feedWidget1.WallLeftMargin = null;
            // 
            // feedTitle1
            // 
            this.feedTitle1.BackColor = System.Drawing.Color.White;
            this.feedTitle1.Caption = "Conversation";
            this.feedTitle1.Dock = System.Windows.Forms.DockStyle.Top;
            this.feedTitle1.Image = ((System.Drawing.Image)(resources.GetObject("feedTitle1.Image")));
            this.feedTitle1.LinkCaption = "Reset";
            this.feedTitle1.LinkVisible = false;
            this.feedTitle1.Location = new System.Drawing.Point(0, 20);
            this.feedTitle1.Name = "feedTitle1";
            this.feedTitle1.Size = new System.Drawing.Size(228, 57);
            this.feedTitle1.TabIndex = 3;
            this.feedTitle1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.feedTitle1_LinkClicked);
            // 
            // sidebarContentTabs1
            // 
            this.sidebarContentTabs1.Dock = System.Windows.Forms.DockStyle.Top;
            this.sidebarContentTabs1.Location = new System.Drawing.Point(0, 0);
            this.sidebarContentTabs1.Name = "sidebarContentTabs1";
            this.sidebarContentTabs1.Size = new System.Drawing.Size(228, 20);
            this.sidebarContentTabs1.TabIndex = 1;
            this.sidebarContentTabs1.TabChangedEvent += new System.EventHandler<SidebarContentTabs.TabChangedEventArgs>(this.sidebarContentControl1_TabChangedEvent);
            // 
            // panelItemCreator
            // 
            this.panelItemCreator.BackColor = System.Drawing.Color.White;
            this.panelItemCreator.Controls.Add(this.conversationItemCreator1);
            this.panelItemCreator.Controls.Add(this.textBoxItemCreatorPlaceHolder);
            this.panelItemCreator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelItemCreator.Location = new System.Drawing.Point(0, 186);
            this.panelItemCreator.Name = "panelItemCreator";
            this.panelItemCreator.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.panelItemCreator.Size = new System.Drawing.Size(228, 94);
            this.panelItemCreator.TabIndex = 5;
            this.panelItemCreator.Visible = false;
            // 
            // conversationItemCreator1
            // 
            this.conversationItemCreator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversationItemCreator1.Location = new System.Drawing.Point(4, 20);
            this.conversationItemCreator1.Name = "conversationItemCreator1";
            this.conversationItemCreator1.Size = new System.Drawing.Size(220, 94);
            this.conversationItemCreator1.TabIndex = 0;
            // 
            // textBoxItemCreatorPlaceHolder
            // 
            this.textBoxItemCreatorPlaceHolder.AutoStandBy = true;
            this.textBoxItemCreatorPlaceHolder.BackColor = System.Drawing.Color.Transparent;
            this.textBoxItemCreatorPlaceHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxItemCreatorPlaceHolder.Location = new System.Drawing.Point(4, 0);
            this.textBoxItemCreatorPlaceHolder.MinimumSize = new System.Drawing.Size(20, 20);
            this.textBoxItemCreatorPlaceHolder.Multiline = false;
            this.textBoxItemCreatorPlaceHolder.Name = "textBoxItemCreatorPlaceHolder";
            this.textBoxItemCreatorPlaceHolder.ReadOnly = false;
            this.textBoxItemCreatorPlaceHolder.SelectedText = "";
            this.textBoxItemCreatorPlaceHolder.SelectionLength = 0;
            this.textBoxItemCreatorPlaceHolder.SelectionStart = 0;
            this.textBoxItemCreatorPlaceHolder.Size = new System.Drawing.Size(220, 20);
            this.textBoxItemCreatorPlaceHolder.StandByText = "Click to write a comment.";
            this.textBoxItemCreatorPlaceHolder.TabIndex = 1;
            this.textBoxItemCreatorPlaceHolder.Visible = false;
            this.textBoxItemCreatorPlaceHolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxItemCreatorPlaceHolder_MouseClick);
            // 
            // sidebarSimpleHeader1
            // 
            this.sidebarSimpleHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.sidebarSimpleHeader1.Location = new System.Drawing.Point(0, 0);
            this.sidebarSimpleHeader1.Name = "sidebarSimpleHeader1";
            this.sidebarSimpleHeader1.Size = new System.Drawing.Size(228, 104);
            this.sidebarSimpleHeader1.TabIndex = 0;
            // 
            // panelCollaborators
            // 
            this.panelCollaborators.BackColor = System.Drawing.Color.White;
            this.panelCollaborators.Controls.Add(this.collaboratorsPanel);
            this.panelCollaborators.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCollaborators.Location = new System.Drawing.Point(0, 95);
            this.panelCollaborators.Name = "panelCollaborators";
            this.panelCollaborators.Size = new System.Drawing.Size(228, 75);
            this.panelCollaborators.TabIndex = 5;
            // 
            // collaboratorsPanel
            // 
            this.collaboratorsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collaboratorsPanel.Location = new System.Drawing.Point(0, 0);
            this.collaboratorsPanel.Name = "collaboratorsPanel";
            this.collaboratorsPanel.Size = new System.Drawing.Size(228, 75);
            this.collaboratorsPanel.TabIndex = 0;
            // 
            // panelDisabled
            // 
            this.panelDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDisabled.BackColor = System.Drawing.Color.White;
            this.panelDisabled.Controls.Add(this.labelDisabled);
            this.panelDisabled.Controls.Add(this.linkEnable);
            this.panelDisabled.Location = new System.Drawing.Point(0, 77);
            this.panelDisabled.Name = "panelDisabled";
            this.panelDisabled.Size = new System.Drawing.Size(228, 203);
            this.panelDisabled.TabIndex = 6;
            this.panelDisabled.Visible = false;
            // 
            // linkEnable
            // 
            this.linkEnable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkEnable.Location = new System.Drawing.Point(16, 60);
            this.linkEnable.Name = "linkEnable";
            this.linkEnable.Size = new System.Drawing.Size(194, 35);
            this.linkEnable.TabIndex = 0;
            this.linkEnable.TabStop = true;
            this.linkEnable.Text = "This will be available in the next version";
            this.linkEnable.Enabled = false;
            // 
            // labelDisabled
            // 
            this.labelDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDisabled.Location = new System.Drawing.Point(16, 17);
            this.labelDisabled.Name = "labelDisabled";
            this.labelDisabled.Size = new System.Drawing.Size(194, 30);
            this.labelDisabled.TabIndex = 1;
            this.labelDisabled.Text = "This option is disabled because the item is not a workspace.";
            // 
            // SidebarContentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelCollaborators);
            this.Controls.Add(this.sidebarSimpleHeader1);
            this.Name = "SidebarContentControl";
            this.Size = new System.Drawing.Size(228, 332);
            this.panelContent.ResumeLayout(false);
            this.panelItemCreator.ResumeLayout(false);
            this.panelCollaborators.ResumeLayout(false);
            this.panelDisabled.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// LoadDataProvider and LoadUI set this. The tab handlers read CurrentElement from it
        /// without null checks, so a provider with a current element must be loaded before any tab
        /// changes.
        /// </summary>
        IQuameLiaCoreDataProvider dataProvider;
        public IQuameLiaCoreDataProvider DataProvider
        {
            get { return dataProvider; }
            set { dataProvider = value; }
        }

        /// <summary>
        /// Each feed strategy is created on first access, with the UIFacade current at that moment
        /// and a null second argument, and is then reused for the life of the control.
        /// </summary>
        DocumentsFeedStrategy _documentsStrategy;
        private DocumentsFeedStrategy DocumentsStrategy
        {
            get {
                if (_documentsStrategy == null)
                    _documentsStrategy = new DocumentsFeedStrategy(UIFacade, null);
                return _documentsStrategy;
            }
        }

        ConversationFeedStrategy _conversationStrategy;
        private ConversationFeedStrategy ConversationStrategy
        {
            get {
                if (_conversationStrategy == null)
                    _conversationStrategy = new ConversationFeedStrategy(UIFacade, null);
                return _conversationStrategy;
            }
        }

        TasksFeedStrategy _tasksFeedStrategy;
        private TasksFeedStrategy TasksStrategy
        {
            get {
                if (_tasksFeedStrategy == null)
                    _tasksFeedStrategy = new TasksFeedStrategy(UIFacade, (HotSpotsManager) null);
                return _tasksFeedStrategy;
            }
        }

        AttachmentsFeedStrategy _attachmentsStrategy;
        private AttachmentsFeedStrategy AttachmentsStrategy
        {
            get {
                if (_attachmentsStrategy == null)
                    _attachmentsStrategy = new AttachmentsFeedStrategy(UIFacade, (HotSpotsManager) null);
                return _attachmentsStrategy;
            }
        }

        /// <summary>
        /// InitializeComponent has to run first because every child field is null until it does.
        /// The feed starts on DocumentsStrategy to match the initial tab. CurrentCreator starts as
        /// the empty creator singleton so that later calls never reach a null creator. Closing
        /// conversationItemCreator1 restores the placeholder text and padding through
        /// ItemCreatorClosed.
        /// </summary>
        public SidebarContentControl()
        {
            InitializeComponent();

            AllowDrop = true;
            if (!DesignMode)
            {
                feedWidget1.LoadConversationStrategy(DocumentsStrategy);
                collaboratorsPanel.CollaboratorDragAndDrop += new EventHandler<ContactsSlide.DragToContactEventArgs>(collaboratorsPanel1_CollaboratorDragDrop);
                collaboratorsPanel.ContactDragDrop += new EventHandler<ContactsSlide.DragToContactEventArgs>(collaboratorsPanel1_CollaboratorDragDrop);

                CurrentCreator = ContentItemCreatorEmpty.Instance;
                conversationItemCreator1.Close += new EventHandler(ItemCreatorClosed);
                textBoxItemCreatorPlaceHolder.SetBackground(FactoryBackgrounds.BoundedBox(Color.Silver, Color.White), Color.White);
            }
        }

        /// <summary>
        /// The provider is stored even when the control is already disposing. data must not be
        /// null, because CurrentElement is read from it right away. The element's ID goes into the
        /// shared population assistant, then the feed and the current creator are reloaded for the
        /// active tab, and the collaborators panel is loaded last.
        /// </summary>
        [Updated("Robin", "30/12/2012")]
        public void LoadDataProvider(IQuameLiaCoreDataProvider data, bool reload)
        {
            DataProvider = data;
            if (Disposing || IsDisposed) return;
            BaseContentClass currentElement = data.CurrentElement;
            if (currentElement != null)
                WidgetPopulationAssistantClass.Instance.SelectedHeaderID = currentElement.ID;

            LastHeaderElement = currentElement;

            sidebarSimpleHeader1.LoadDataProvider(data);

            switch (_currentFeedsTab) {
                case FeedsTab.ConversationTab:
                case FeedsTab.RelatedTab:
                    ConversationStrategy.WithRelatedMode = conversationWithRelatedMode;
                    feedWidget1.LoadDataProvider(data, reload);
                    // The creator is switched to the comment creator, shown as a placeholder, only
                    // while the empty singleton is still active. Once another creator is set,
                    // later loads leave it in place.
                    if (data.IsInDocument && ReferenceEquals(CurrentCreator, ContentItemCreatorEmpty.Instance))
                    {
                        ChangeItemCreator(conversationItemCreator1, true);
                    }
                    CurrentCreator.LoadDataProvider(data);
                    break;

                case FeedsTab.DocumentVersionsTab:
                    feedWidget1.LoadDataProvider(data, reload);
                    DocumentsStrategy.DocumentsViewMode = documentsViewMode;
                    CurrentCreator.LoadDataProvider(data);
                    break;
                // For any other tab the disabled overlay is hidden and conversationItemCreator1
                // receives the header element directly.
                default:
                    feedWidget1.LoadDataProvider(data, reload);
                    panelDisabled.Visible = false;
                    conversationItemCreator1.LoadHeader(currentElement);
                    CurrentCreator.LoadDataProvider(data);
                    break;
            }
            collaboratorsPanel.LoadDataProvider(data);
        }

        [Updated("Robin", "30/12/2012", Comment = "Added disposed check.")]
        [Updated("Casey", "24/10/2012")]
        public void LoadUI(IQuameLiaCoreDataProvider data)
        {
            // The assignment inside the condition stores the provider before the checks run, so a
            // null provider is still recorded, and the method then returns without touching the
            // UI.
            if ((DataProvider = data) == null || Disposing || IsDisposed) return;

            // Any exception from the children is passed to Errors.OnError with this control as
            // sender, and the finally block always resumes this control's layout.
            try {
                BaseContentClass currentElement = data.CurrentElement;

                SuspendLayout();
                sidebarSimpleHeader1.LoadUI();

                if (currentElement != null) WidgetPopulationAssistantClass.Instance.SelectedHeaderID = currentElement.ID;

                feedWidget1.SuspendLayout();

                switch (_currentFeedsTab) {
                    case FeedsTab.ConversationTab:
                        ConversationStrategy.WithRelatedMode = conversationWithRelatedMode;
                        // Documents (SystemObjects.Documents) get the placeholder text box and the
                        // title link. Other items get the creator open at its preferred height.
                        var isDocument = currentElement != null && currentElement.ObjectID == (long)SystemObjects.Documents;
                        feedWidget1.LoadUI();
                        feedTitle1.LinkVisible = isDocument;
                        panelDisabled.Visible = false;
                        CurrentCreator.LoadUI();
                        if (isDocument) {
                            feedTitle1.LinkCaption = string.Empty;
                            CurrentCreator.ControlVisible = false;
                            textBoxItemCreatorPlaceHolder.Visible = true;
                            panelItemCreator.Height = textBoxItemCreatorPlaceHolder.Height + 2;
                        } else {
                            textBoxItemCreatorPlaceHolder.Visible = false;
                            CurrentCreator.ControlVisible = true;
                            panelItemCreator.Height = CurrentCreator.PreferedHeight;
                        }
                        feedTitle1.LinkVisible = false;
                        // TopDown true docks the creator at the bottom and false docks it at the
                        // top. Sending the title and then the tabs to the back makes them dock
                        // first, so the tabs stay topmost, the title sits under them, and a
                        // top-docked creator lands below the title, above the feed.
                        if (currentConversationFlowUpDown != CurrentCreator.TopDown) {
                            currentConversationFlowUpDown = CurrentCreator.TopDown;
                            panelItemCreator.Dock = CurrentCreator.TopDown ? DockStyle.Bottom : DockStyle.Top;
                            feedTitle1.SendToBack();
                            sidebarContentTabs1.SendToBack();
                        }
                        break;

                    // This branch loads no strategy into the feed. The feed keeps whichever
                    // strategy the documents tab handler last loaded and only rebuilds its UI. A
                    // document shows the view link and the documents strategy's title. An element
                    // whose ShadowOf is above zero gets a fixed caption, and any other element
                    // gets the attachments title.
                    case FeedsTab.DocumentVersionsTab:
                        feedWidget1.LoadUI();
                        panelDisabled.Visible = false;
                        isDocument = currentElement != null && currentElement.ObjectID == (long)SystemObjects.Documents;
                        if (isDocument) {
                            feedTitle1.LinkVisible = true;
                            DocumentsStrategy.DocumentsViewMode = documentsViewMode;
                            feedTitle1.Caption = DocumentsStrategy.Title;
                            DocumentsStrategy.SetDocumentsViewLink(feedTitle1.GetLinkControl());
                        } else {
                            feedTitle1.LinkVisible = false;
                            if (currentElement != null && currentElement.ShadowOf > 0)
                            {
                                feedTitle1.Caption = "Shared Documents";
                            }
                            else {
                                feedTitle1.Caption = AttachmentsStrategy.Title;
                            }
                        }

                        CurrentCreator.LoadUI();
                        break;

                    default:
                        feedWidget1.LoadUI();
                        panelDisabled.Visible = false;
                        feedTitle1.LinkVisible = true;
                        conversationItemCreator1.LoadHeader(currentElement);
                        CurrentCreator.LoadUI();
                        break;
                }

                // These step markers are written only when SideBarDebugging is true.
                Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document LoadDataProvider 5/7 ");

                collaboratorsPanel.LoadUI();
                feedWidget1.ResumeLayout();

                Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document LoadDataProvider 6/7 ");
            }
            catch (Exception exception) {
                Errors.OnError(this, exception);
            }
            finally {
                ResumeLayout();
            }
            Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document LoadDataProvider 7/7 Return");
        }

        /// <summary>
        /// These ISideBarControl members perform no work in this control.
        /// </summary>
        public void InitSideBar()
        {
        }

        public void StandBy()
        {
        }

        public void StandBy(string title, string standByText)
        {
        }

        bool isStandBy;
        public bool IsStandBy
        {
            get { return isStandBy; }
            private set { isStandBy = value; }
        }

        /// <summary>
        /// Setting true increments the count and setting false decrements it with a floor at zero.
        /// For example, true, true, false leaves the count at 1, so Locked still reads true.
        /// </summary>
        public bool Locked
        {
            get { return lockCounter != 0; }
            set
            {
                if (value) lockCounter++;
                else lockCounter--;

                lockCounter = Math.Max(lockCounter, 0); // prevent negative count
            }
        }

        public void Lock()
        {
            lockCounter++;
        }

        /// <summary>
        /// Returns true once the last lock is released. Extra calls at zero keep the count at zero
        /// and still return true.
        /// </summary>
        public bool Unlock()
        {
            lockCounter = Math.Max(lockCounter - 1, 0);
            return lockCounter == 0;
        }

        IBaseData lastHeaderElement;
        /// <summary>
        /// Set only by LoadDataProvider, to the provider's CurrentElement, which may be null.
        /// </summary>
        public IBaseData LastHeaderElement
        {
            get { return lastHeaderElement; }
            private set { lastHeaderElement = value; }
        }

        public int HeaderControlHeight
        {
            get { return sidebarSimpleHeader1.Height; }
        }

        /// <summary>
        /// Persists the conversation tab as the configured default, then rebuilds the title and
        /// clears and hides its link. A document gets the comment creator behind a placeholder. Any
        /// other element gets the empty creator shown open at its preferred height. The strategy is
        /// loaded into the feed before the forced data reload and the UI rebuild, and only
        /// non-documents scroll to the end.
        /// </summary>
        [Updated("Robin", "21/8/2012")]
        private void contentBoardTabs1_ConversationsTabSelect(object sender, EventArgs e)
        {
            if (_currentFeedsTab == FeedsTab.ConversationTab) return;
            _currentFeedsTab = FeedsTab.ConversationTab;

            Configuration.Instance.SidebarTabDefault = Configuration.SideBarTabsENUM.Conversation;
            SuspendLayout();
            panelDisabled.Visible = false;
            ConversationStrategy.WithRelatedMode = conversationWithRelatedMode;
            feedTitle1.Caption = ConversationStrategy.Title;
            feedTitle1.Image = Extra.More.GetImage("FeedConversations.png");
            bool isDocument = DataProvider.CurrentElement.ObjectID == (long)SystemObjects.Documents;
            feedTitle1.LinkVisible = isDocument;
            LinkLabel linkLabel = feedTitle1.GetLinkControl();
            linkLabel.Links.Clear();
            linkLabel.Visible = false;
            feedTitle1.Visible = true;
            if (isDocument)
                ChangeItemCreator(conversationItemCreator1, true);
            else
                ChangeItemCreator(ContentItemCreatorEmpty.Instance, false);
            feedWidget1.LoadConversationStrategy(ConversationStrategy);
            feedWidget1.LoadDataProvider(DataProvider, true);
            feedWidget1.LoadUI();
            // Only items that are not documents scroll to the newest entry.
            if (!isDocument)
                feedWidget1.ScrollToEnd();
            ResumeLayout();
        }

        /// <summary>
        /// Persists the documents tab as the default. A document uses DocumentsStrategy with the
        /// view link in the title and the empty creator. Any other element hides the creator panel
        /// by passing null and uses AttachmentsStrategy with a shadow-dependent caption. In both
        /// cases the feed is then reloaded with reload set to true.
        /// </summary>
        [Updated("Robin", "21/8/2012")]
        private void contentBoardTabs1_DocumentsTabSelect(object sender, EventArgs e)
        {
            if (_currentFeedsTab == FeedsTab.DocumentVersionsTab) return;
            _currentFeedsTab = FeedsTab.DocumentVersionsTab;
            Configuration.Instance.SidebarTabDefault = Configuration.SideBarTabsENUM.Documents;
            SuspendLayout();
            panelDisabled.Visible = false;

            feedTitle1.Visible = true;
            if (DataProvider.CurrentElement.ObjectID == (long)SystemObjects.Documents) {
                DocumentsStrategy.DocumentsViewMode = documentsViewMode;
                feedTitle1.Caption = DocumentsStrategy.Title;
                feedTitle1.Image = Extra.More.GetImage("FeedDocuments.png");
                feedTitle1.LinkVisible = true;
                DocumentsStrategy.SetDocumentsViewLink(feedTitle1.GetLinkControl());
                feedWidget1.LoadConversationStrategy(DocumentsStrategy);
                ChangeItemCreator(ContentItemCreatorEmpty.Instance, false);
            } else {
                ChangeItemCreator(null, false);
                feedTitle1.Caption = DataProvider.CurrentElement.ShadowOf > 0
                    ? "Shared Documents"
                    : AttachmentsStrategy.Title;
                feedTitle1.Image = Extra.More.GetImage("FeedDocuments.png");
                feedTitle1.LinkVisible = false;
                feedWidget1.LoadConversationStrategy(AttachmentsStrategy);
            }

            feedWidget1.LoadDataProvider(DataProvider, true);
            feedWidget1.LoadUI();


            ResumeLayout();
        }

        /// <summary>
        /// Acts only on the documents tab. The clicked link's LinkData must hold a
        /// DocumentsViewModes value, or the unboxing cast throws. The new mode is stored, the title
        /// and its links are rebuilt for it, and the feed is refreshed with reload set to false.
        /// Layout then resumes without forcing an immediate layout pass.
        /// </summary>
        [Updated("Robin", "21/8/2012")]
        private void feedTitle1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_currentFeedsTab == FeedsTab.DocumentVersionsTab) {
                documentsViewMode = (DocumentFeedDataSources.DocumentsViewModes) e.Link.LinkData;
                SuspendLayout();
                DocumentsStrategy.DocumentsViewMode = documentsViewMode;
                feedTitle1.Caption = DocumentsStrategy.Title;
                feedTitle1.Image = Extra.More.GetImage("FeedDocuments.png");
                feedTitle1.LinkVisible = true;
                DocumentsStrategy.SetDocumentsViewLink(feedTitle1.GetLinkControl());
                feedWidget1.LoadConversationStrategy(DocumentsStrategy);
                ChangeItemCreator(ContentItemCreatorEmpty.Instance, false);
                feedWidget1.LoadDataProvider(DataProvider, false);
                feedWidget1.LoadUI();
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// After the constructor this is never null, because ChangeItemCreator maps a null argument
        /// to the empty singleton.
        /// </summary>
        IContentItemCreator CurrentCreator;

        /// <summary>
        /// A null creator hides the whole creator panel. Otherwise the new creator gets the
        /// provider before it is shown, and the previous creator is closed and hidden. With
        /// showPlaceHolder, the panel shrinks to the placeholder height plus 2 (20 + 2 = 22 with
        /// the designer size). Without it, the panel takes the creator's PreferedHeight. The dock
        /// and placeholder text then follow the new creator.
        /// </summary>
        [Updated("Robin", "30/12/2012")]
        private void ChangeItemCreator(IContentItemCreator creator, bool showPlaceHolder)
        {
            if (Disposing || IsDisposed) return;
            if (creator == null) {
                panelItemCreator.Visible = false;
                CurrentCreator = ContentItemCreatorEmpty.Instance;
            } else {
                SuspendLayout();
                creator.LoadDataProvider(DataProvider);
                panelItemCreator.Visible = true;
                if (CurrentCreator != null) {
                    CurrentCreator.DoClose();
                    CurrentCreator.ControlVisible = false;
                }
                CurrentCreator = creator;
                if (showPlaceHolder) {
                    creator.ControlVisible = false;
                    textBoxItemCreatorPlaceHolder.Visible = true;
                    panelItemCreator.Height = textBoxItemCreatorPlaceHolder.Height + 2;
                } else {
                    textBoxItemCreatorPlaceHolder.Visible = false;
                    CurrentCreator.ControlVisible = true;
                    panelItemCreator.Height = CurrentCreator.PreferedHeight;
                }
                if (currentConversationFlowUpDown != CurrentCreator.TopDown) {
                    currentConversationFlowUpDown = CurrentCreator.TopDown;
                    panelItemCreator.Dock = CurrentCreator.TopDown ? DockStyle.Bottom : DockStyle.Top;
                    feedTitle1.SendToBack();
                    sidebarContentTabs1.SendToBack();
                }
                textBoxItemCreatorPlaceHolder.StandByText = CurrentCreator.PlaceHolderText;
                ResumeLayout();
            }
        }

        /// <summary>
        /// Matches the panel padding set in InitializeComponent. It is cleared when the creator
        /// opens and restored when the creator closes.
        /// </summary>
        readonly Padding placeHolderPadding = new Padding(4, 0, 4, 0);

        /// <summary>
        /// Expands the placeholder into the full creator at its preferred height. A creator that is
        /// a Control is widened to this control's width, and the padding is removed so it fills the
        /// panel edge to edge.
        /// </summary>
        private void textBoxItemCreatorPlaceHolder_MouseClick(object sender, MouseEventArgs e)
        {
            SuspendLayout();
            textBoxItemCreatorPlaceHolder.Visible = false;
            panelItemCreator.Height = CurrentCreator.PreferedHeight;
            if (CurrentCreator as Control != null) ((Control) CurrentCreator).Width = Width;
             
            CurrentCreator.ControlVisible = true;
            panelItemCreator.Padding = Padding.Empty;
            ResumeLayout();
        }

        /// <summary>
        /// Handles the Close event of conversationItemCreator1 and of the lazily built post editor.
        /// It restores the placeholder text and padding but leaves the creator's visibility and the
        /// panel height unchanged.
        /// </summary>
        [Updated("Robin", "30/12/2012")]
        void ItemCreatorClosed(object sender, EventArgs e)
        {
            if (Disposing || IsDisposed) return;
            SuspendLayout();
            textBoxItemCreatorPlaceHolder.StandByText = CurrentCreator.PlaceHolderText;
            panelItemCreator.Padding = placeHolderPadding;
            ResumeLayout();
        }

        [Updated("Robin", "30/12/2012")]
        void ItemCreatorClosedShowPlaceHolder(object sender, EventArgs e)
        {
            if (Disposing || IsDisposed) return;
            SuspendLayout();
            CurrentCreator.ControlVisible = false;
            textBoxItemCreatorPlaceHolder.Visible = true;
            panelItemCreator.Height = textBoxItemCreatorPlaceHolder.Height + 2;
            textBoxItemCreatorPlaceHolder.StandByText = CurrentCreator.PlaceHolderText;
            panelItemCreator.Padding = placeHolderPadding;
            ResumeLayout();
        }


        [Updated("Robin", "21/8/2012")]
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Tagging.Instance.MakeItAWorkspace(DataProvider.CurrentElement as EmailClass);
            UIFacade.DrillDown(DataProvider.CurrentElement);
        }

        TaskItemCreator taskItemCreator;
        private TaskItemCreator TaskItemCreator
        {
            get {
                if (taskItemCreator == null) {
                    
                }
                return taskItemCreator;
            }
        }


        DocumentUpdatePostEditor documentUpdatePostEditor;
        
        /// <summary>
        /// Builds the editor on first access, gives it the facade and the provider, docks it to
        /// fill panelItemCreator and routes its Close event to ItemCreatorClosed. When the control
        /// is disposing and the editor does not exist yet, the getter returns null instead.
        /// </summary>
        [Updated("Robin", "30/12/2012")]
        DocumentUpdatePostEditor DocumentUpdatePostEditor {
            get
            {
                if (documentUpdatePostEditor == null) {
                    if (Disposing || IsDisposed) return null;
                    documentUpdatePostEditor = new DocumentUpdatePostEditor();
                    documentUpdatePostEditor.SetUIFacade(UIFacade);
                    documentUpdatePostEditor.Location = new Point(0, 0);
                    documentUpdatePostEditor.Size = new Size(200, 94);
                    documentUpdatePostEditor.Dock = DockStyle.Fill;
                    documentUpdatePostEditor.Close += ItemCreatorClosed;

                    documentUpdatePostEditor.LoadDataProvider(DataProvider);

                    panelItemCreator.Controls.Add(documentUpdatePostEditor);
                    
                }
                return documentUpdatePostEditor;
            }
        }


        /// <summary>
        /// AllowDrop is enabled in the constructor. These drag overrides only pass each event on to
        /// the base implementation.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            base.OnGiveFeedback(gfbevent);
        }




        /// <summary>
        /// Both drag events of collaboratorsPanel are wired here, and the handler body takes no
        /// action.
        /// </summary>
        private void collaboratorsPanel1_CollaboratorDragDrop(object sender, ContactsSlide.DragToContactEventArgs e)
        {
        }

        /// <summary>
        /// Subscriptions are forwarded to the header, so handlers are attached to the header's
        /// event and receive whatever sender the header raises.
        /// </summary>
        public event EventHandler HelpPanelRequest
        {
            add { sidebarSimpleHeader1.HelpPanelRequest += value; }
            remove { sidebarSimpleHeader1.HelpPanelRequest -= value; }
        }
        
        /// <summary>
        /// Dispatches the tab strip's selection to the matching handler. A tab index other than
        /// conversation or documents throws ArgumentOutOfRangeException.
        /// </summary>
        [Updated("Robin", "30/12/2012")]
        private void sidebarContentControl1_TabChangedEvent(object sender, SidebarContentTabs.TabChangedEventArgs e)
        {
            if (Disposing || IsDisposed) return;
            switch (e.TabIndex)
            {
                case SidebarContentTabs.TabsEnum.ConversationTab:
                    contentBoardTabs1_ConversationsTabSelect(sender, e);
                    break;
                case SidebarContentTabs.TabsEnum.DocumentsTab:
                    contentBoardTabs1_DocumentsTabSelect(sender, e);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }


        #region Implementation of ISideBarControl

        UIFacade uiFacade;
        public UIFacade UIFacade
        {
            get { return uiFacade; }
            private set { uiFacade = value; }
        }
        /// <summary>
        /// Passes the facade to the child controls, and gives the header a reference back to this
        /// control. Creators and strategies that already exist get the facade now, while ones
        /// created later pick it up from UIFacade when they are built.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            if (sidebarSimpleHeader1 != null) {
                sidebarSimpleHeader1.SetUIFacade(facade);
                sidebarSimpleHeader1.SetSideBarContentControl(this);
            }
            if (feedWidget1 != null) feedWidget1.SetUIFacade(facade);
            if (collaboratorsPanel != null) collaboratorsPanel.SetUIFacade(facade);
            if (conversationItemCreator1 != null) conversationItemCreator1.SetUIFacade(facade);

            if (taskItemCreator != null) taskItemCreator.SetUIFacade(facade);
            if (documentUpdatePostEditor != null) documentUpdatePostEditor.SetUIFacade(facade);

            if (_conversationStrategy != null) _conversationStrategy.UIFacade = facade;
            if (_documentsStrategy != null) _documentsStrategy.UIFacade = facade;
            if (_attachmentsStrategy != null) _attachmentsStrategy.UIFacade = facade;
            if (_tasksFeedStrategy != null) _tasksFeedStrategy.UIFacade = facade;
        }

        /// <summary>
        /// Only the collaborators panel reacts to a protection change.
        /// </summary>
        public void ElementProtectionUpdated()
        {
            collaboratorsPanel.ProtectionUpdated();
        }

        /// <summary>
        /// The explicit ISideBarControl members expose this control's own Location, PointToScreen
        /// and Width.
        /// </summary>
        System.Drawing.Point ISideBarControl.Location
        {
            get { return Location; }
        }

        System.Drawing.Point ISideBarControl.PointToScreen(System.Drawing.Point a) { return PointToScreen(a); }

        int ISideBarControl.Width
        {
            get { return Width; }
        }

        #endregion
    }
}
