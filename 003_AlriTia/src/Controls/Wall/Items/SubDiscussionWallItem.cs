/*
 * Renders one sub-discussion as a collapsible group on the wall: a bold label on the left, a strip
 * of share-with tags, a line of action links, a comments indicator, and hover-only action and
 * comment buttons. Each on-screen control is a hot spot placeholder whose instantiate callback
 * wires the real control when it comes to life. Init places or repositions these spots, then loads
 * child comments and shows the first two. Toggling, writing and inserting comments all change the
 * item's height or its visible children, then re-expand the group. Opening the comment editor
 * locks the wall, and closing it unlocks the wall again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;

using AlriTia.Controls.Complex;
using AlriTia.Controls.Wall.Controls;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Proxies;
using AlriTia.SimpleControls.Buttons;
using Diagnostic;

namespace AlriTia.Controls.Wall.Items
{
    public class SubDiscussionWallItem : WallDrawableGroup2<SubDiscussionClass>
    {
        /// <summary>
        /// Height in pixels of the collapsed item.
        /// </summary>
        public const int DefaultHeight = 34;

        #region const fields

        private const string DiscussionWithLabel = "Sub Discussion With:";

        /// <summary>
        /// The share-with tag strip is only built when InnerWidth is greater than this. Narrower
        /// items drop the strip.
        /// </summary>
        private const int groupsMinItemWidthRequired = 300;
        private const int actionsButtonWidth = 71;
        /// <summary>
        /// Extra height added while the comment editor is open. WriteCommentMoreHeightNeeded
        /// returns it unless a subclass overrides that property.
        /// </summary>
        protected const int WriteCommentHeight = 94;
        private const int commentButtonWidth = 12;
        #endregion

        #region fields

        /// <summary>
        /// Tag controls for the people and groups the discussion is shared with. They are built in
        /// Init, loaded into the strip by groupsAndContactsStripInst, and disposed in Clean.
        /// </summary>
        private Complex.Tags.ToolStripShareWithControl[] groupsAndContactsCollection;


        private Tech.HotSpot2 sharedWithSpot;

        private Tech.HotSpot2 linksLineSpot;
        private Tech.HotSpot2 commentsIndicatorSpot;

        private List<WallLinksStrip.IWallLinkItem> actionsLine;

        /// <summary>
        /// Set after _toggleCommentsView first loads sub items, so later toggles do not load them
        /// again.
        /// </summary>
        private bool SubItemsInstantiatied;

        /// <summary>
        /// True while every child comment is shown, false while the view is cut down to the first
        /// two.
        /// </summary>
        private bool showingMore;

        /// <summary>
        /// Cached indicator image, generated on the first instantiation of the indicator and reused
        /// afterwards.
        /// </summary>
        private Image commentsIndicatorBitmap;
        #endregion

        #region properties

        /// <summary>
        /// The x position where the share-with strip and the links line start. The 140 pixel offset
        /// leaves room for the label that DrawItemBackground draws at Left + 4.
        /// </summary>
        public int DiscussionWithLineLeftPosition
        {
            get { return Left + 140; }
        }
        #endregion

        #region helpers

        /// <summary>
        /// Returns the strip width, clipped to the space left before the reserved top-right
        /// controls. Example: InnerWidth 600, strip left at Left + 140, and TopRightControlsWidth
        /// 133 give 600 - 133 - 140 = 327, so a strip needing 400 is clipped to 327. A null or
        /// empty collection gives 0.
        /// </summary>
        private int discussionWithStripWidth(Complex.Tags.ToolStripTagControl[] collection, int tagsStripLeft) {
            if (collection == null || collection.Length == 0) return 0;
            var width = collection.CalcInnerWidth();
            return Math.Min(width, InnerWidth - TopRightControlsWidth - (tagsStripLeft - Left));
        }
        #endregion

        public SubDiscussionWallItem()
        {
            BackgroundBrush = new SolidBrush(Color.White);
        }

        /// <summary>
        /// Creates each hot spot on the first call. On later calls it only moves the existing
        /// spots, because Width and Left may have changed. The spots must be in place before
        /// base.Init runs, and child loading and the first expansion follow after it.
        /// </summary>
        public override void Init(SubDiscussionClass item)
        {
            if(linksLineSpot==null)
            {
                // The links line starts 1 pixel wide. linksLineInst widens it to the strip's real
                // line width once the control exists.
                linksLineSpot = new Tech.HotSpot2(this) {
                    ControlType = typeof (WallLinksStrip),
                    InstantiateStrategy = linksLineInst,
                    Bounds = new Rectangle(DiscussionWithLineLeftPosition, 18, 1, 15),
                    DeactivateOnLostFocus = false,
                    DeactivateOnMouseLeave = false
                };
                AddHotSpot(linksLineSpot);
            } else
            {
                linksLineSpot.Bounds = new Rectangle(DiscussionWithLineLeftPosition, 18, 1, 15);
            }

            #region ShareWith

            // The sender is added to the share-with list unless the sender is the current user.
            var shareWiths = new List<IShareWith>(item.ShareWith);
            if (!UIConfigurationProxy.IsItMe(item.SenderID)) shareWiths.Add(item.Sender);
            // First build: the spot is created only if there is someone to show and the item is
            // wide enough. The else branch also runs when the spot is still null and the list is
            // empty, and in that case it does nothing.
            if (sharedWithSpot == null && shareWiths.Count > 0)
            {
                if (InnerWidth > groupsMinItemWidthRequired) {
                    groupsAndContactsCollection = shareWiths.ConvertAll
                     (shareWith => new Complex.Tags.ToolStripShareWithControl(shareWith, true, Extender.UIFacade)
                     {
                         LinkBehavior = LinkBehavior.HoverUnderline,
                         Margin = new Padding(1, 0, 1, 0),
                         MenuManager = Extender.WallMenuProxy
                     }).ToArray();
                     int left = DiscussionWithLineLeftPosition;
                     if (groupsAndContactsCollection.Length > 0) {
                         sharedWithSpot = new Tech.ToolSTripWithCountPlaceHolder(this) {
                             Bounds = new Rectangle(left, 0, discussionWithStripWidth(groupsAndContactsCollection, left), 20),
                             InstantiateStrategy = groupsAndContactsStripInst,
                             DeactivateOnMouseLeave = true
                         };
                         AddHotSpot(sharedWithSpot);
                     }
                 }
            }
                else
            {
                if (sharedWithSpot != null)
                {
                    // An existing spot is re-added and its tag controls rebuilt when the item is
                    // wide enough. Otherwise it is removed, so a narrow item shows no strip.
                    if (InnerWidth > groupsMinItemWidthRequired)
                    {
                        AddHotSpot(sharedWithSpot);

                        groupsAndContactsCollection = shareWiths.ConvertAll
                        (shareWith => new Complex.Tags.ToolStripShareWithControl(shareWith, true, Extender.UIFacade)
                        {
                            LinkBehavior = LinkBehavior.HoverUnderline,
                            Margin = new Padding(1, 0, 1, 0),
                            MenuManager = Extender.WallMenuProxy
                        }).ToArray();


                        int left = DiscussionWithLineLeftPosition;
                        if (groupsAndContactsCollection.Length > 0)
                        {
                            sharedWithSpot.Bounds = new Rectangle(left, 0, discussionWithStripWidth(groupsAndContactsCollection, left), 20);
                        }
                    } else
                    {
                        RemoveHotSpot(sharedWithSpot);
                    }
                }
            }
            #endregion

            #region comments
            // The indicator spot sits 44 pixels in from the right edge. It is created only when
            // the item already has comments.
            if (item.CommentsCount > 0)
            {
                if(commentsIndicatorSpot == null)
                {
                    commentsIndicatorSpot = new Tech.HotSpot2(this) {
                        ControlType = typeof (PictureBox),
                        Bounds = new Rectangle(Width - 44, 1, 23,  22),
                        InstantiateStrategy = commentsIndicatorInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = true
                    };
                    AddHotSpot(commentsIndicatorSpot);
                } else
                {
                    commentsIndicatorSpot.Bounds = new Rectangle(Width - 44, 1, 23,  22);
                }
            }
            #endregion

            // The comment button exists only while hovering. Its bounds follow Width, so they are
            // refreshed here.
            if(commentHotSpot!=null) {
                commentHotSpot.Bounds = CommentButtonBounds;
            }

            base.Init(item);
            FireLoadRecentSubItems();
            FireLoadSubItems();
            // Starts in the reduced view, which matches showingMore being false.
            Expand(0, 2);
        }

        #region lines
        /// <summary>
        /// Loads the action links into the strip. It then makes the placeholder's width equal to
        /// the strip's measured line width, so that clicks and layout cover exactly the visible
        /// links. ReInitSpot on the links line spot runs this again after a caption changes length.
        /// </summary>
        private void linksLineInst(Tech.IComeToLife control, Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            if (!(control is IWallLinksStripOver linksStrip)) return;

            linksStrip.LoadItems(ActionsLine.ToArray());
            if (linksStrip.LineWidth != controlPlaceHolder.Bounds.Width)
            {
                linksStrip.control.Width = linksStrip.LineWidth;
                controlPlaceHolder.Bounds = new Rectangle(controlPlaceHolder.Bounds.Left, controlPlaceHolder.Bounds.Top, linksStrip.LineWidth,
                  controlPlaceHolder.Bounds.Height);
            }


            linksStrip.BackColor = BackgroundBrushColor;
        }

        /// <summary>
        /// Built once per instance and reused each time the links strip comes to life. "Open" and
        /// "Comment" are always present. "Show all" is added only when DirectCommentsCount is over
        /// 2, and "Reply" only when the item allows replies. List order is display order.
        /// </summary>
        public List<WallLinksStrip.IWallLinkItem> ActionsLine
        {
            get
            {
                if (actionsLine == null)
                {
                    actionsLine = new List<WallLinksStrip.IWallLinkItem>();
                    actionsLine.Add(new OpenItem(item));
                    if(item.DirectCommentsCount > 2)
                    {
                        actionsLine.Add(new ShowAllCommentsItem(this, item));
                    }
                    if (item.CanReply)
                    {
                        actionsLine.Add(new ReplyItem(this, item));
                    }

                    actionsLine.Add(new WriteCommentItem(this, item));
                }
                return actionsLine;
            }
        }

        private class OpenItem : WallLinksStrip.IWallLinkItem
        {
            public BaseContentClass Element { get; set; }
            public OpenItem(BaseContentClass element) {
                Element = element;
            }

            public string Caption
            {
                get { return "Open"; }
            }

            public void Action(object sender, EventArgs e) {
            }

            public void RightClickAction(object sender, MouseEventArgs e) {
            }
        }

        /// <summary>
        /// Link that switches between the full comment list and the last two comments, and rewrites
        /// its own caption to match.
        /// </summary>
        private class ShowAllCommentsItem : WallLinksStrip.IWallLinkItem
        {
            private readonly SubDiscussionWallItem wallItem;
            public BaseContentClass Element { get; set; }
            public string Caption { get; set; }

            public ShowAllCommentsItem(SubDiscussionWallItem wallItem, BaseContentClass element) {
                this.wallItem = wallItem;
                Element = element;
                // The count in the caption comes from CommentsCount, not from the direct comment
                // count that decided whether this link exists.
                Caption = string.Format("Show all {0} comments", Element.CommentsCount);
            }

            /// <summary>
            /// Only reacts when raised by a LinkLabel, since the label's text is rewritten here.
            /// The toggle runs first, so showingMore already holds the new state when the caption
            /// is chosen. Caption is set as well so that a re-instantiated strip shows the same
            /// text. ReInitSpot then re-measures the links line for the new caption width.
            /// </summary>
            public void Action(object sender, EventArgs e) {
                var label = sender as LinkLabel;
                if (label == null) return;
                wallItem.BeginUpdate();
                wallItem._toggleCommentsView(sender, EventArgs.Empty);
                Caption  = label.Text = this.wallItem.showingMore ?  "Show last 2 comments" : string.Format("Show all {0} comments", Element.CommentsCount);
                wallItem.ReInitSpot( wallItem.linksLineSpot);
                wallItem.EndUpdate(true);
                wallItem.Tree.Refresh();
            }

            public void RightClickAction(object sender, MouseEventArgs e) {
            }
        }

        /// <summary>
        /// Opens the comment editor. The links line is removed first so the editor takes its place,
        /// and CloseWriteComment adds it back.
        /// </summary>
        private class WriteCommentItem : WallLinksStrip.IWallLinkItem
        {
            private readonly SubDiscussionWallItem wallItem;
            public BaseContentClass Element { get; set; }
            public WriteCommentItem(SubDiscussionWallItem wallItem, BaseContentClass element) {
                this.wallItem = wallItem;
                Element = element;
            }

            public string Caption
            {
                get { return "Comment"; }
            }

            public void Action(object sender, EventArgs e) {
                if (wallItem.linksLineSpot != null) wallItem.RemoveHotSpot(wallItem.linksLineSpot);
                wallItem.OpenWriteComment();
                // The reply-to list is the sender plus everyone the discussion is shared with,
                // with every entry that is the current user removed.
                var contacts = new List<IShareWith>();

                contacts.Add(Element.Sender);
                contacts.AddRange(Element.ShareWith);
                contacts.RemoveAll(contact=>UIConfigurationProxy.IsItMe(contact.ID));
                wallItem.SetCommentReplayTo(contacts);
            }

            public void RightClickAction(object sender, MouseEventArgs e) {
            }
        }

        private class ReplyItem : WallLinksStrip.IWallLinkItem
        {
            private readonly SubDiscussionWallItem wallItem;
            public BaseContentClass Element { get; set; }
            public ReplyItem(SubDiscussionWallItem wallItem, BaseContentClass element) {
                this.wallItem = wallItem;
                Element = element;
            }

            public string Caption
            {
                get { return "Reply"; }
            }

            /// <summary>
            /// Opens the editor and passes a reply-to list that holds the sender only when the
            /// sender is the current user; otherwise the list is empty.
            /// </summary>
            public void Action(object sender, EventArgs e) {

                wallItem.OpenWriteComment();
                var contacts = new List<IShareWith>();
                if (UIConfigurationProxy.IsItMe(Element.SenderID))
                    contacts.Add(Element.Sender);
                wallItem.SetCommentReplayTo(contacts);
            }

            public void RightClickAction(object sender, MouseEventArgs e) {
            }
        }
        #endregion
        /// <summary>
        /// Does nothing for fewer than two comments. The group is collapsed and re-expanded inside
        /// one update. In the reduced view, children after the first two are hidden unless they are
        /// nested sub-discussions. Example: with five children, children 0 and 1 stay visible, and
        /// children 2 to 4 are hidden unless they are SubDiscussionWallItem.
        /// </summary>
        public void _toggleCommentsView(object sender, EventArgs e) {
            if (item.CommentsCount < 2) return;
            BeginUpdate();
            Collapse();
            if (!SubItemsInstantiatied)
            {
                FireLoadSubItems();
                SubItemsInstantiatied = true;
            }
            showingMore = !showingMore;
            if (showingMore) {
                Expand();
            } else {
                Expand(0, 2);
                var child = FirstChild;
                int i = 0;
                while (child != null) {
                    if (!(i < 2)) {
                        child.Visible = child is SubDiscussionWallItem;
                    }
                    i++;
                    child = child.NextSibling;
                }
            }
            EndUpdate();
        }

        #region groupsAndContactsStrip
        /// <summary>
        /// Fills the share-with strip with the prebuilt tag controls between SuspendLayout and
        /// ResumeLayout. The same control instances are moved into each new strip, which is why
        /// Items is cleared first. Opening the overflow drop-down locks the wall, and closing it
        /// unlocks the wall.
        /// </summary>
        private void groupsAndContactsStripInst(Tech.IComeToLife obj, Tech.HotSpot2 controlPlaceHolder, bool fixPosition) {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            if (!(obj is Tech.IToolStripWithCount shareWithStrip)) return;

            shareWithStrip.SuspendLayout();

            shareWithStrip.Text = item.ID.ToString();
            shareWithStrip.OverflowButtonDropDownOpened += LockWallForToolStrip;
            shareWithStrip.OverflowButtonDropDownClosed += Manager.UnlockWall;
            shareWithStrip.BackColor = BackgroundBrushColor;

            shareWithStrip.Items.Clear();

            shareWithStrip.Items.AddRange(groupsAndContactsCollection);
            shareWithStrip.ResumeLayout(true);
        }
        #endregion

        #region help Menu logic

        /// <summary>
        /// The sender must be a ToolStripOverflowButton, or the cast throws. The callback given to
        /// LockWall closes that button's drop-down.
        /// </summary>
        protected void LockWallForToolStrip(object sender, EventArgs e) {
            var button = (ToolStripOverflowButton) sender;
            Manager.LockWall(false, true, null, (lockSender, lockArgs) => { button.DropDown.Close(); });
        }

        #endregion

        #region commentsIndicatorInst
        /// <summary>
        /// Shows the cached indicator bitmap and makes a click on it behave like a double-click on
        /// the item.
        /// </summary>
        private void commentsIndicatorInst(Tech.IComeToLife obj, Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);


            if (!(obj is Tech.IPictureBox commentIndicatorControl)) return;

            commentIndicatorControl.SizeMode = PictureBoxSizeMode.Normal;

            commentIndicatorControl.Image = commentsIndicatorBitmap ?? (commentsIndicatorBitmap = BaseElementWallItem<SubDiscussionClass>.GenerateCommentsIndicatorBitmap(item, TextFont));
            commentIndicatorControl.BackColor = BackgroundBrushColor;
           commentIndicatorControl.Click += commentsIndicator_Click;
        }

        private void commentsIndicator_Click(object sender, EventArgs e)
        {
            // Raises a synthetic left double-click at 0,0, then re-instantiates the indicator and
            // refreshes the tree to show the new state.
            OnDoubleClick(sender, new MouseEventArgs( MouseButtons.Left, 2, 0,  0, 0));
            ReInitSpot(commentsIndicatorSpot);
            Tree.Refresh();
        }
        #endregion

        public override void DrawItemBackground(Graphics g, Rectangle bounds)
        {
            base.DrawItemBackground(g, bounds);

            // The using block disposes the font after each draw.
            using (Font font = AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFontBoldCopy)
            { 
                g.DrawString(DiscussionWithLabel, font, Brushes.Black, Left + 4, bounds.Top + 4);

            }

        }

        /// <summary>
        /// Disposes the share-with tag controls and drops the links line spot before the base
        /// cleanup. A later Init therefore builds a new links line spot.
        /// </summary>
        public override void Clean() {
            if (groupsAndContactsCollection != null) {
                foreach (var control in groupsAndContactsCollection) {
                    control.Dispose();
                }
                Array.Clear(groupsAndContactsCollection, 0, groupsAndContactsCollection.Length);
                groupsAndContactsCollection = null;
            }

            linksLineSpot = null;

            base.Clean();
        }

        #region commentButton

        /// <summary>
        /// Sits left of the comments indicator. Example: Width 500 gives x = 500 - 71 - 4 - 44 =
        /// 381, 71 pixels wide and 17 tall.
        /// </summary>
        private Rectangle ActionsButtonBounds
        {
            get { return new Rectangle(Width - actionsButtonWidth - 4 - 44, 1, actionsButtonWidth, 17); }
        }
        Tech.HotSpot2 actionsHotSpot;
        AlriTia.Data.Menus.Abstracts.MenuActions actionsMenu;
        /// <summary>
        /// Called on hover. A spot left over from an earlier hover is re-added rather than rebuilt.
        /// </summary>
        private void InitActionsButton()
        {
            if (actionsHotSpot == null)
            {
                actionsHotSpot = new Tech.HotSpot2(this)
                {
                    ControlType = typeof(ExActionsWall),
                    Bounds = ActionsButtonBounds,
                    InstantiateStrategy = actionsButtonInst
                };
                AddHotSpot(actionsHotSpot);
                InitSpot(actionsHotSpot);
            } else
            {
                AddHotSpot(actionsHotSpot);
            }

            Invalidate();
        }

        private void actionsButtonInst(Tech.IComeToLife control, Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            if (!(control is ImperaWallInnerControls.ActionsButtonWallOver actionsButton)) return;

            actionsButton.BackColor = BackgroundBrushColor;
            actionsButton.Click += actionsButton_Click;
            actionsButton.Invalidate();
        }

        /// <summary>
        /// The menu is converted from the item once and reused. It opens at the mouse position
        /// captured when the click arrives.
        /// </summary>
        private void actionsButton_Click(object sender, EventArgs e) {
            var clickPosition = Control.MousePosition;
            if(actionsMenu ==null )
                actionsMenu = WallItemMenusVisitorManager.Convert(item, Extender.UIFacade);
            ContextMenusManager.OpenMenu(clickPosition, actionsMenu, "WallItem");
        }
        #endregion

        #region hover iubusuness

        /// <summary>
        /// Hovering adds the actions and comment buttons. OnClearHover removes them again.
        /// </summary>
        public override void SetHover() {
            base.SetHover();
            InitActionsButton();
            InitCommentButton();
        }

        /// <summary>
        /// Removes the hover buttons and nulls them, so the next hover builds fresh spots. The item
        /// is repainted only if something was removed.
        /// </summary>
        public override void OnClearHover() {
            base.OnClearHover();
            var refresh = false;

            if (actionsHotSpot != null) {
                RemoveHotSpot(actionsHotSpot);
                actionsHotSpot = null;
                refresh = true;
            }

            if(commentHotSpot!=null) {
                RemoveHotSpot(commentHotSpot);
                commentHotSpot = null;
                refresh = true;
            }
            if (refresh) Invalidate();
          
        }
        #endregion

        #region WriteComment

        /// <summary>
        /// Placeholder for the comment editor. It is non-null only between OpenWriteComment and
        /// CloseWriteComment.
        /// </summary>
        Tech.HotSpot2 WriteComment;

        bool WriteCommentOpen = false;

        /// <summary>
        /// Selects the item and drills the UI facade into it before loading it into the editor. The
        /// editor's close, resize and created events are routed back to this item.
        /// </summary>
        private void commentCreatorInst(Tech.IComeToLife control, Tech.HotSpot2 placeHolder, bool fixPosition) {
            if (fixPosition) FixLocation(control, placeHolder);
            if (!(control is ImperaWallInnerControls.CommentCreatorOver commentCreator)) return;
            if (!Selected) Select();

            Extender.UIFacade.DrillDown(item);

            commentCreator.SetUIFacade(Extender.UIFacade);
            commentCreator.BackColor = BackgroundBrushColor;
            commentCreator.LoadDiscussedItem(item);

            commentCreator.Close += CloseWriteComment;
            commentCreator.SizeChanged += Invalidate;
            commentCreator.CommentCreated += OnCommentCreated;
        }

        private void Invalidate(object sender, EventArgs e) {
            Invalidate();
        }

        /// <summary>
        /// Routes a comment created elsewhere through the same insertion path, with a null sender.
        /// </summary>
        public virtual void AddComment(CommentClass comment) {
            OnCommentCreated(null, new CommentCreatorControl.CommentEventArgs {Comment = comment});
        }

        /// <summary>
        /// Picks the wall item that should receive the new comment. If the comment belongs to this
        /// thread, or to no other known sub-discussion, it goes here. If it belongs to another
        /// sub-discussion shown on the wall, it goes to that item. If that sub-discussion is not on
        /// the wall, the event is passed to the parent group and this item's count is left
        /// unchanged. Failures are reported through Errors.OnError.
        /// </summary>
        internal override void OnCommentCreated(object sender, CommentCreatorControl.CommentEventArgs e)
        {
            try
            {
                #region create new fake element
                NiceVirtualItem created;
                var discussion = item.ID == e.Comment.SubThreadID ? null : Discussions.Instance.GetSubDiscussion(e.Comment);
                if (discussion == null || discussion.ID == item.ID)
                    created = Extender.InsertIntoWall(this, e.Comment);
                else
                {
                    var parent = Extender.FindItemByElementID(discussion.ID);
                    if (parent != null)
                        created = Extender.InsertIntoWall(parent, e.Comment);
                    else
                    {
                        ((WallDrawableGroup2)Parent).OnCommentCreated(sender, e);
                        return;
                    }
                }

                #endregion

                item.CommentsCount++;
                validationNeeded = true;

                // Re-expands in the current view mode so the new comment appears without changing
                // what the user chose to see.
                if (showingMore)
                {
                    Expand();
                }
                else
                {
                    Expand(0, 2);
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        protected virtual int WriteCommentMoreHeightNeeded { get { return WriteCommentHeight; } }

        /// <summary>
        /// Returns without action when the editor is already open. Otherwise the height grows
        /// first, so the editor placeholder created next lands in the new strip at the bottom.
        /// Example: Left 0 and Height 34 grow to 128. The editor then sits at x 132, y 34, 94
        /// pixels tall.
        /// </summary>
        public void OpenWriteComment()
        {

            if (WriteCommentOpen)
            {

            } else 
            try
            {
                WriteCommentOpen = true;
                Height += WriteCommentMoreHeightNeeded;

                if (WriteComment == null)
                    WriteComment = new Tech.HotSpot2(this)
                    {
                        ControlType = typeof(CommentCreatorControl),
                        Bounds = new Rectangle(DiscussionWithLineLeftPosition-8, Height - WriteCommentHeight, Bounds.Width - (DiscussionWithLineLeftPosition-8),
                            WriteCommentHeight),

                        InstantiateStrategy = commentCreatorInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = false,
                        Deactivating = (Tech.HotSpot2 spot) =>
                        {
                            CloseWriteComment();
                        }
                    };

                AddHotSpot(WriteComment);
                InitSpot(WriteComment);
                WriteComment.Activate();
                Invalidate();
                // While the editor is open the wall is locked. BeforeCloseWriteComment can veto an
                // unlock, and CloseWriteComment runs when the lock ends.
                Manager.LockWall(Extender.OpenWriteCommentPaintBackgroundGray,
                    true,
                    new System.ComponentModel.CancelEventHandler(BeforeCloseWriteComment),
                    new EventHandler(CloseWriteComment)
                );
            } catch (Exception exception)
            {
                Errors.OnError(this, exception);
            }
        }

        public void SetCommentReplayTo(List<IShareWith> contacts) {
            if (!WriteCommentOpen) return;
        }

        private void CloseWriteComment(object sender, EventArgs e)
        {
            CloseWriteComment();
        }

        /// <summary>
        /// Cancels the close when the editor's save prompt returns Cancel. Any other answer lets it
        /// close.
        /// </summary>
        private void BeforeCloseWriteComment(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!WriteCommentOpen) return;
            var commentCreator = WriteComment.Control as ImperaWallInnerControls.CommentCreatorOver;
            if (commentCreator != null)
            {
                if(commentCreator.AskToSave() == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Returns at once when the editor is not open, which makes repeated calls from several
        /// close paths harmless. The added height is taken back only when an editor spot exists.
        /// The links line removed by the Comment link is restored, and the wall is unlocked.
        /// </summary>
        protected virtual void CloseWriteComment()
        {
            if (!WriteCommentOpen) return;
            WriteCommentOpen = false;

            if (WriteComment != null)
            {
                RemoveHotSpot(WriteComment);
                WriteComment = null;
                Height -= WriteCommentMoreHeightNeeded;
            }
            if (linksLineSpot != null) AddHotSpot(linksLineSpot);
            Invalidate();
           
            Manager.UnlockWall();
        }
        #endregion


        #region commentButton

        /// <summary>
        /// Width reserved at the right for the top-right controls. It both limits the share-with
        /// strip and sets the comment button's x position.
        /// </summary>
        static private int TopRightControlsWidth {  get { return 133; } }

        /// <summary>
        /// Example: Width 500 puts the 12 pixel wide button at x = 367.
        /// </summary>
        private Rectangle CommentButtonBounds
        {
            get { return new Rectangle(Width - TopRightControlsWidth, 1, commentButtonWidth, 17); }
        }

        Tech.HotSpot2 commentHotSpot;

        /// <summary>
        /// Same lifecycle as InitActionsButton: built on the first hover and re-added if it still
        /// exists.
        /// </summary>
        private void InitCommentButton() {

            if (commentHotSpot == null)
            {
                commentHotSpot = new Tech.HotSpot2(this)
                {
                    ControlType = typeof(ExCommentWall),
                    Bounds = CommentButtonBounds,
                    InstantiateStrategy = commentButtonInst
                };
                AddHotSpot(commentHotSpot);
                InitSpot(commentHotSpot);
            } else
            {
                AddHotSpot(commentHotSpot);
            }

            Invalidate();
        }

        private void commentButtonInst(Tech.IComeToLife control, Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            
            if (!(control is ImperaWallInnerControls.CommentButtonWallOver commentButton)) return;

            commentButton.BackColor = BackgroundBrushColor;
            commentButton.Click += commentButton_Click;

            commentButton.Invalidate();
        }


        private void commentButton_Click(object sender, EventArgs e) {
        }
        #endregion
    }
}
