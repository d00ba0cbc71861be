/*
 * A WinForms wall control that shows a conversation feed as a virtual tree list, with the rows
 * supplied by a pluggable feed strategy. SetDataSource wraps a data source in a
 * DataSourceFeedStrategy and passes it to LoadConversationStrategy, which gives the strategy this
 * control as its host and the current data provider. ReloadData clears the wall, adds one
 * just-in-time item per source index through AddToWall, selects the first row, and shows either
 * the tree or the "no items" panel. The nested format classes give the tree each item's text, ID
 * and row height, and ConversationItemVirtualItem builds the real row the first time its Inst is
 * read. A strategy must be loaded before LoadDataProvider, LoadUI or ReloadData is called, because
 * each of them dereferences CurrentFeedStrategy without a null check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Controls.Complex.Groups;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Extra;
using AlriTia.Proxies;
using static AlriTia.Proxies.WallItemMenusVisitorManager;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using AlriTia.SimpleControls.Buttons;
using static AlriTia.Controls.Complex.NiceTree4;
using System.Reflection;
using AlriTia.Auxilliary;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.SideBar.ContentSidebar {
    [System.ComponentModel.ToolboxItem(true)]
    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public class ConversationFeed : WallControl2, IWallItemExtender, IUseUIFacade {

        private const bool SideBarDebugging = false;

        /// <summary>
        /// Supplies both the list data source and the virtual items. It stays null until
        /// LoadConversationStrategy or SetDataSource runs.
        /// </summary>
        private IConversationFeedStrategy CurrentFeedStrategy;
        /// <summary>
        /// Re-entry guard for Tree_FirstVisibleIndexChanged, so that clearing the hover cannot
        /// recurse if OnClearHover itself changes the first visible index.
        /// </summary>
        private bool activatedInProgress;
        /// <summary>
        /// ReloadData resets this to null because the wall is rebuilt, and the old item would no
        /// longer belong to it.
        /// </summary>
        private NiceItem LastHoveredItem;
        private System.Windows.Forms.Panel panelNoItems;
        private System.Windows.Forms.Label labelNoItems;
        private System.ComponentModel.IContainer components = null;

        #region Constructor

        /// <summary>
        /// Customize runs after InitializeComponent, so the tree and the panel already exist when
        /// it attaches handlers and fonts.
        /// </summary>
        public ConversationFeed() {
            InitializeComponent();
            Customize();
        }

        /// <summary>
        /// Only wires the strategy and reloads nothing; the wall changes when ReloadData or LoadUI
        /// runs next. The provider copied here is whatever DataProvider holds at this moment, and a
        /// later LoadDataProvider call updates the strategy again.
        /// </summary>
        public void LoadConversationStrategy(IConversationFeedStrategy conversationStrategy) {
            conversationStrategy.Host = this;
            conversationStrategy.DataProvider = DataProvider;

            CurrentFeedStrategy = conversationStrategy;
        }

        /// <summary>
        /// Skipped in design mode and on a disposed control. Otherwise it sets the tree font, turns
        /// off both kinds of hot tracking, and subscribes to selection and scroll events.
        /// </summary>
        private void Customize() {
            if (DesignMode) return;
            if (Disposing || IsDisposed) return;

            Tree.TextFont = new Font("Tahoma", 7.25f);
            Tree.HotTracking = false;
            Tree.CustomHotTracking = false;

            Tree.ItemSelectionChanged += tree_ItemSelected;
            Tree.FirstVisibleIndexChanged += Tree_FirstVisibleIndexChanged;

            // The Load calls prepare the control types that wall rows use. Each RegisterQuickView
            // call then binds a hover type to the hotspot manager, with the given hint text or
            // null.
            QuameLiaWallControlFactory labelFactory = QuameLiaWallControlFactory;
            labelFactory.LoadLink();
            labelFactory.LoadLinkSmall();
            labelFactory.LoadLinkBold();
            labelFactory.LoadLinkSmallBold();
            labelFactory.LoadLabel();
            labelFactory.LoadLabelSmall();
            labelFactory.LoadGeneric<ExSaveOver>();
            labelFactory.LoadBookmarkButton();
            labelFactory.LoadConfidentialButton();
            labelFactory.LoadGeneric<ExDeleteSmallOver>();
            labelFactory.LoadExConversationItemCollapseButton();
            labelFactory.LoadPublishedIndicator();
            labelFactory.LoadShowOriginalMessageButton();
            labelFactory.LoadShowRecipientsButton();
            labelFactory.LoadShowRecipientsEmailButton();
            labelFactory.LoadShowRecipientsCommentButton();
            labelFactory.LoadGeneric<ExAttachmentOver>();
            labelFactory.LoadGeneric<ExTaskButton>();
            labelFactory.LoadGeneric<ExShareModeButton>();

            labelFactory.RegisterQuickView<ExTaskButton>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<ExPublishedOver>(HotSpotsManager, "This version is published.");
            labelFactory.RegisterQuickView<ExShowOriginalMessageButtonOver>(HotSpotsManager, null);
            labelFactory.RegisterQuickViewForShowRecipientsButton(HotSpotsManager);
            labelFactory.RegisterQuickViewForShowRecipientsEmailButton(HotSpotsManager);
            labelFactory.RegisterQuickViewForShowRecipientsCommentButton(HotSpotsManager);
            labelFactory.RegisterQuickViewForBookmark(HotSpotsManager);
            labelFactory.RegisterQuickView<ExConfidentialButton>(hotSpotsManager, "Click here to set the item as Private/Not Private.");
            labelFactory.RegisterQuickView<ExDeleteSmallOver>(HotSpotsManager, "Delete");
            labelFactory.RegisterQuickView<ExConversationItemCollapseOver>(HotSpotsManager, "Show less");
            labelFactory.RegisterQuickView<ExSaveOver>(HotSpotsManager, "Save");
            labelFactory.RegisterQuickView<LinkBoldOver>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<QuameLiaWallControlFactory.LinkSmallBoldOver>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<ExShareModeButton>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<LinkOver>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<LabelOver>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<QuameLiaWallControlFactory.LinkSmallOver>(HotSpotsManager, null);
            labelFactory.RegisterQuickView<QuameLiaWallControlFactory.LabelSmallOver>(HotSpotsManager, null);
        }

        #endregion

        #region Data

        /// <summary>
        /// Holds the last source passed to SetDataSource. The reads in this class go through
        /// CurrentFeedStrategy.ListDataSource instead.
        /// </summary>
        private CustomDataSources ListDataSource {
            get;
            set;
        }

        /// <summary>
        /// The cast in the next call throws InvalidCastException unless sources is a
        /// CustomDataSources&lt;ConversationItemBase&gt;. ListDataSource has already been assigned
        /// by the time that happens.
        /// </summary>
        public void SetDataSource(CustomDataSources sources) {
            ListDataSource = sources;
            // The feed then reads this source (ReloadData and AddToWall go through the current strategy).
            LoadConversationStrategy(new DataSourceFeedStrategy((CustomDataSources<ConversationItemBase>)sources, HotSpotsManager));
        }

        #endregion

        #region Data Provider

        public IQuameLiaCoreDataProvider DataProvider {
            get;
            set;
        }

        /// <summary>
        /// Stores the provider in three places: on this control, on the strategy, and on the
        /// strategy's list data source. The reload flag is passed only to the list data source.
        /// </summary>
        public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider, bool reload) {
            if (Disposing || IsDisposed) return;
            DataProvider = dataProvider;

            //Load the data provider in the list ...
            CurrentFeedStrategy.DataProvider = dataProvider;
            CurrentFeedStrategy.ListDataSource.LoadDataProvider(dataProvider, reload);
        }

        #endregion

        #region UI

        /// <summary>
        /// Rebuilds the wall from the data already held in memory, without reloading from the
        /// database.
        /// </summary>
        public void LoadUI() {
            ReloadData(false);
        }

        /// <summary>
        /// Returns this control, so every row built by ConversationItemVirtualItem takes the feed
        /// as its extender through Host.Extender.
        /// </summary>
        public override IWallItemExtender Extender {
            get {
                return this;
            }
        }

        public IMenuVisitorProxy WallMenuProxy {
            get {
                return wallMenuProxy;
            }
        }

        public UIFacade UIFacade {
            get;
            private set;
        }

        /// <summary>
        /// Also passes the facade to the menu proxy, so menus opened from wall items use the same
        /// facade.
        /// </summary>
        public void SetUIFacade(UIFacade facade) {
            UIFacade = facade;
            WallMenuProxy?.SetUIFacade(facade);
        }

        private IMenuVisitorProxy wallMenuProxy = new WallMenuProxy(null);

        /// <summary>
        /// Stores a placeholder rather than a built row. The real row is created only when the tree
        /// first reads its Inst.
        /// </summary>
        public void AddToWall(int indexID) {
            StoreJITItem(CurrentFeedStrategy.GetVirtualItem(indexID));
        }

        /// <summary>
        /// Set only around the final Refresh in ReloadData, so a reload requested during that
        /// repaint returns immediately.
        /// </summary>
        private bool refreshing = false;

        /// <summary>
        /// Rebuilds the whole wall inside one suspended layout and update batch. Errors are
        /// reported through Errors.OnError and are not rethrown.
        /// </summary>
        public void ReloadData(bool reloadFromDB) {
            if (this.refreshing) return;
            if (IsDisposed || Disposing) {
                return;
            }

            // Records whether SuspendLayout and BeginUpdate have run, so the catch block resumes
            // them only when they were actually started.
            bool suspended = false;
            try {

                if (reloadFromDB)
                    CurrentFeedStrategy.ListDataSource.ReloadFromDB();
                LastHoveredItem = null;

                this.SuspendLayout();
                suspended = true;

                BeginUpdate();

                ClearWall();

                // The count is read once, into i. For example, a count of 3 adds indexes 0, 1 and
                // 2, while a count of 0 adds nothing and leads to the no-items branch below.
                for (int i = CurrentFeedStrategy.ListDataSource.Count, j = 0; j < i; j++) {
                    AddToWall(j);
                }

                // Scrolls back to the top when a scroll position from before the rebuild is still
                // in place.
                if (Tree.FirstVisibleIndex > 0)
                    GotoIndex(0);

                // Reading FirstItem.Inst builds the first row just in time. Its own Inst is the
                // item that gets selected and repainted.
                if (Tree.FirstItem != null) {
                    if (Tree.FirstItem.Inst != null) {
                        NiceItem selectItem = Tree.FirstItem.Inst.Inst;
                        selectItem.Select();
                        selectItem.Invalidate();
                    }
                    // When the wall has items, the empty panel is hidden and the scroll maximum is
                    // recomputed for the new row set. When it has none, scrolling is turned off.
                    ShowNoItemsToDisplayPanel = false;
                    Tree.UseScroll = true;
                    Tree.ForceUpdateScrollMaximum();
                } else {
                    ShowNoItemsToDisplayPanel = true;
                    Tree.UseScroll = false;
                }
                // Ends the update batch before resuming layout, which is the reverse of the order
                // in which they were started.
                EndUpdate(true);
                this.ResumeLayout(true);
                suspended = false;
                this.refreshing = true;
                Refresh();
                this.refreshing = false;

            } catch (Exception ex) {
                if (suspended) {
                    EndUpdate(true);
                    this.ResumeLayout(true);
                }
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Does nothing while the tree is missing or being disposed.
        /// </summary>
        public void ScrollToEnd() {
            if (Tree == null || Tree.Disposing || Tree.IsDisposed) return;
            Tree.ScrollToEnd();
        }

        /// <summary>
        /// Has no backing field; the panel's Visible flag is the state itself.
        /// </summary>
        private bool ShowNoItemsToDisplayPanel {
            get {

                return panelNoItems.Visible;
            }
            set {

                panelNoItems.Visible = value;

            }
        }

        #region Not Implemented methods

        public NiceVirtualItem InsertIntoWall(NiceItem item, IContent comment, int i) {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
            return null;
        }

        /// <summary>
        /// IDs of zero or below return null without a search. Otherwise a FakeElementContainer
        /// carrying only the ID is used as the probe, together with the shared generic format.
        /// </summary>
        public NiceItem FindItemByElementID(long id) {
            if (id <= 0) return null;

            return Tree.FindTreeItem<IData>(new FakeElementContainer() { ID = id }, WallJITGenericFormat<IData>.InstanceGenericFormat);
        }

        #endregion

        #region Mode views

        public bool UpcomingMode {
            get;
            set;
        }

        public bool ShowTimeLine {
            get;
            set;
        }

        public WallLeftMargin WallLeftMargin {
            get;
            set;
        }

        /// <summary>
        /// Reading Handle creates the control's window handle if it does not exist yet.
        /// </summary>
        public IntPtr ExtenderHandle {
            get { return Handle; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Format for any IData row: just in time, captioned by Caption, identified by CarrierID,
        /// with no custom paint handler.
        /// </summary>
        public class WallJITGenericFormat<T> : INiceTreeItemWithManagerFormat<T> where T : IData {

            /// <summary>
            /// One instance per type argument T, created on first access and reused after that.
            /// </summary>
            private static WallJITGenericFormat<T> instGenericFormat;
            public static WallJITGenericFormat<T> InstanceGenericFormat {
                get {
                    if (instGenericFormat == null)
                        instGenericFormat = new WallJITGenericFormat<T>();
                    return instGenericFormat;
                }
            }

            public virtual bool IsJIT {
                get {
                    return true;
                }
            }

            public virtual string GetText(T item) {
                return item.Caption;
            }

            public virtual long UniqueID(T item) {
                return item.CarrierID;
            }

            public virtual PaintEventHandler GetPaintHandler(T item) {
                return null;
            }

            /// <summary>
            /// The base height is 20 + 20 = 40. A BaseContentClass with at least one decision gets
            /// 14 more, which makes 54; every other item stays at 40.
            /// </summary>
            public virtual int GetHeight(T item) {
                BaseContentClass content = item as BaseContentClass;
                int extraDocumentsHeight = (content != null && content.Decisions != null && content.Decisions.Count > 0) ? 14 : 0;

                return 20 + 20 + extraDocumentsHeight;
            }

        }

        /// <summary>
        /// Conversation rows are not just in time, are identified by ID, and have a fixed height of
        /// 78.
        /// </summary>
        public class ConversationFeedItemJITFormat<T> : INiceTreeItemWithManagerFormat<T> where T : ConversationItemBase {
            public virtual bool IsJIT {
                get {
                    return false;
                }
            }

            public virtual string GetText(T item) {
                return item.Caption;
            }

            public virtual long UniqueID(T item) {
                return item.ID;
            }

            public virtual PaintEventHandler GetPaintHandler(T item) {
                return null;
            }

            public virtual int GetHeight(T item) {
                return 78;
            }
        }

        /// <summary>
        /// Document rows are not just in time, are identified by ID, and are 32 high.
        /// </summary>
        public class DocumentFeedItemJITFormat : INiceTreeItemWithManagerFormat<DocumentConversationItem> {

            public virtual bool IsJIT {
                get {
                    return false;
                }
            }

            public virtual string GetText(DocumentConversationItem item) {
                return item.Caption;
            }

            public virtual long UniqueID(DocumentConversationItem item) {
                return item.ID;
            }

            public virtual PaintEventHandler GetPaintHandler(DocumentConversationItem item) {
                return null;
            }

            public virtual int GetHeight(DocumentConversationItem item) {
                return 32; // predefined height for document wall items
            }
        }

        /// <summary>
        /// A placeholder in the tree that defers building the TK row until Inst is read. It then
        /// builds the row through the strategy's Builder and replaces itself with it.
        /// </summary>
        internal class ConversationItemVirtualItem<T, TK> :
           NiceVirtualItem
           where T : ConversationItemBase
           where TK : ConversationFeedItemBase<T>, new() {

            /// <summary>
            /// Set to 0 by the constructor, so the fallback in InstantiateVirtualItem always asks
            /// the strategy for item 0.
            /// </summary>
            private readonly int index;
            private FeedStrategy<T, TK> _conversationStrategy;
            private IDataContentItem<T> elementSource;
            /// <summary>
            /// The built row. It is null until the first successful read of Inst.
            /// </summary>
            public WallDrawableGroup2 instVirtualItem = null;

            private NiceItem parentItem;
            public override NiceItem Parent {
                get => parentItem;
                protected internal set => parentItem = value;
            }

            private bool isDocument;

            public bool IsDocument {
                get => isDocument;
                set => isDocument = value;
            }

            /// <summary>
            /// The base constructor reads element.ID, so element must not be null.
            /// </summary>
            public ConversationItemVirtualItem(IDataContentItem<T> element, FeedStrategy<T, TK> conversationStrategy)
                : base(element.ID) {
                index = 0;
                _conversationStrategy = conversationStrategy;
                elementSource = element;
            }

            /// <summary>
            /// Before the row is built, the placeholder counts as visible so the tree still lays it
            /// out. After that, the built row's own Visible flag decides.
            /// </summary>
            public override bool Visible {
                get {
                    return instVirtualItem == null || instVirtualItem.Visible;
                }
            }

            /// <summary>
            /// Uses the stored element when there is one and otherwise asks the strategy. An
            /// exception from GetItem is reported and gives a null result.
            /// </summary>
            private WallDrawableGroup2 InstantiateVirtualItem() {
                IDataContentItem<T> item = null;
                try {
                    item = elementSource ?? _conversationStrategy.GetItem(index);
                } catch (Exception ex) {
                    Errors.OnError(this, ex);
                }
                if (item == null) return null;
                return InstantiateItem(item);
            }

            /// <summary>
            /// Creates the TK row and fills it from the item's data. It copies the ID and indent,
            /// applies the host tree's filter if there is one, and swaps the row into the tree with
            /// ReplaceWith.
            /// </summary>
            private WallDrawableGroup2 InstantiateItem(IDataContentItem<T> item) {
                WallDrawableGroup2 rowItem = null;
                try {

                    elementSource = item;
                    var newItem = new TK();
                    // Set before Build runs, so the builder already sees whether the row sits
                    // inside a document.
                    newItem.IsInDocument = this.IsDocument;
                    rowItem = newItem;
                    rowItem.SetParent(Parent);

                    newItem.DataProvider = _conversationStrategy.DataProvider;
                    _conversationStrategy.Builder.Build(item.DataItem, newItem);

                    rowItem.UniqueID = item.DataItem.ID;
                    rowItem.Indent = Indent;

                    // The host, its tree and the tree's filter may each be absent, and each is
                    // checked before use.
                    if (_conversationStrategy.Host != null) {
                        if (_conversationStrategy.Host.Tree != null) {
                            if (_conversationStrategy.Host.Tree.Filter != null)
                                rowItem.ApplyFilter(_conversationStrategy.Host.Tree.Filter);
                        }
                        rowItem.Extender = _conversationStrategy.Host.Extender;
                    }

                    ReplaceWith(rowItem);
                } catch (Exception ex) {
                    Debug.WriteLine("ConversationItemVirtualItem InstantiateItem failed.");
                    Errors.OnError(this, ex);
                }
                // Both references are dropped whether or not the build succeeded, so the
                // placeholder stops holding the strategy and the data once it has tried.
                _conversationStrategy = null;
                elementSource = null;

                return rowItem;
            }

            public override bool HasBeenInstantiated {
                get {
                    return !(instVirtualItem == null);
                }
            }

            /// <summary>
            /// Returns null once disposal has begun. Otherwise the first read builds the row, and
            /// later reads return the cached row; a null result is retried on the next read.
            /// </summary>
            public override NiceItem Inst {
                get {
                    if (this.disposed || this.disposing)
                        return null;

                    if (instVirtualItem == null) {
                        instVirtualItem = InstantiateVirtualItem();
                    }

                    return instVirtualItem;
                }
            }

            /// <summary>
            /// Does nothing before the row is built, because InstantiateItem applies the host
            /// filter when the row is created.
            /// </summary>
            public override void ApplyFilter(Predicate<NiceVirtualItem> filter) {
                if (instVirtualItem == null) return;
                instVirtualItem.ApplyFilter(filter);
            }

            /// <summary>
            /// Drops the source, the strategy and the parent, but not a row that has already been
            /// built.
            /// </summary>
            public override void Clean() {
                elementSource = null;
                _conversationStrategy = null;

                Parent = null;

                base.Clean();
            }

            /// <summary>
            /// The disposing flag is set first, so Inst returns null while teardown runs. The built
            /// row is disposed with the placeholder.
            /// </summary>
            public override void Dispose() {
                disposing = true;
                _conversationStrategy = null;
                if (instVirtualItem != null) {
                    instVirtualItem.Dispose();
                    instVirtualItem = null;
                }

                Parent = null;

                base.Dispose();
            }
        }

        #region Summary

        public bool OpenWriteCommentPaintBackgroundGray {
            get;
            set;
        }

        /// <summary>
        /// Repaints the whole control.
        /// </summary>
        public void RefreshExtender() {
            Refresh();
        }

        private void tree_ItemSelected(object sender, NiceTreeItemsEventArgs e) {
        }

        #endregion

        #region No Items

        /// <summary>
        /// When the visible range moves, it clears the hover state of the last hovered item. The
        /// flag blocks a nested call made while the hover is being cleared.
        /// </summary>
        private void Tree_FirstVisibleIndexChanged(object sender, EventArgs e) {
            if (IsDisposed || Disposing) return;
            if (activatedInProgress) return;

            if (LastHoveredItem != null) {
                activatedInProgress = true;
                LastHoveredItem.OnClearHover();
                activatedInProgress = false;
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer's component container before the base control's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelNoItems = new System.Windows.Forms.Panel();
            this.labelNoItems = new System.Windows.Forms.Label();
            this.panelNoItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelNoItems
            // 
            this.panelNoItems.BackColor = System.Drawing.Color.White;
            this.panelNoItems.Controls.Add(this.labelNoItems);
            this.panelNoItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNoItems.Location = new System.Drawing.Point(0, 0);
            this.panelNoItems.Name = "panelNoItems";
            this.panelNoItems.Size = new System.Drawing.Size(362, 76);
            this.panelNoItems.TabIndex = 9;
            // 
            // labelNoItems
            // 
            this.labelNoItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNoItems.Location = new System.Drawing.Point(0, 0);
            this.labelNoItems.Name = "labelNoItems";
            this.labelNoItems.Size = new System.Drawing.Size(362, 50);
            this.labelNoItems.TabIndex = 0;
            this.labelNoItems.Text = "No items to display.";
            this.labelNoItems.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ActionsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelNoItems);
            this.Name = "ActionsList";
            this.Controls.SetChildIndex(this.panelNoItems, 0);
            this.panelNoItems.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
