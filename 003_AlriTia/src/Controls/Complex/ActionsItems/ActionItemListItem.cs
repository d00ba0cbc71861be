/*
 * Shows one action item as a row of a tree list, made of hot spots that each build their real
 * control only when an InstantiateStrategy callback brings them to life. Init copies the done
 * flag, comment count and details flag out of the ActionItemClass, then creates or moves each spot
 * from left to right: checkbox, owner and due date, then subject on the first row, with requestor,
 * stage, follow and followers on a second row. Hovering adds the actions, edit and follow buttons,
 * and clearing hover takes them away again. Opening the comment writer or the item editor grows
 * the row, scrolls the tree and locks the wall until the matching close method runs. Checkbox,
 * stage and follow clicks write straight back to the item and call CommitChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Controls.Wall.Controls;
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using AlriTia.Controls.Wall.Items;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Data.Menus;
using static AlriTia.Data.Menus.ContactMenu;
using AlriTia.Proxies;
using AlriTia.Properties;

using AlriTia.SimpleControls.Buttons;
using AlriTia.SimpleControls.Buttons.Abstracts;
using Diagnostic;
using CommentEventArgs = AlriTia.Controls.Wall.Controls.CommentCreatorControl.CommentEventArgs;
using IWallLinkItem = AlriTia.Controls.Wall.Controls.WallLinksStrip.IWallLinkItem;
using Theme = AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.Controls.Complex.ActionsItems
{
    /// <summary>
    /// Typed on ActionItemClass, so the item field is an ActionItemClass throughout, and Init must
    /// assign it before any getter that reads item runs.
    /// </summary>
    public class ActionItemListItem : ExtandableTreeItem<ActionItemClass>
    {
        #region Fields
        /// <summary>
        /// The subject link is laid out only when InnerWidth is more than this many pixels. At 200
        /// or less, a new subject spot is never created and an existing one is removed during Init.
        /// </summary>
        private const int subjectMinItemWidthRequired = 200;
        /// <summary>
        /// With LeftMarginWidth at 41, the owner link spans x 41 to 141. The due date then starts 2
        /// px later, at 143.
        /// </summary>
        private const int ownerNameDefaultWidth = 100;
        /// <summary>
        /// The due date column is 70 px wide, so it ends at 213 with the defaults. The requestor
        /// label is owner width plus this value wide, which is 170 px.
        /// </summary>
        private const int dueDateWidth = 70;
        /// <summary>
        /// This width is used for the generated indicator bitmap, for the indicator hot spot, and
        /// as room kept clear in ActionsButtonBounds.
        /// </summary>
        private const int commentsIndicatorWidth = 23;
        /// <summary>
        /// The comment writer needs this much height. The row grows by this amount minus the links
        /// line height, because the writer is placed over the links line.
        /// </summary>
        protected const int WriteCommentHeight = 94;
        private const string NoSubject = "No Subject.";
        private const string NoDueDate = "No Due Date.";
        private const string NO_STAGE = "No stage.";

        /// <summary>
        /// Also used as the height of the follow and followers rectangles, not only as the width of
        /// the actions button.
        /// </summary>
        private const int actionsButtonWidth = 16;
        /// <summary>
        /// Besides the edit button width, this value is the top y (20) of the requestor label. It
        /// is also subtracted when the subject text is measured.
        /// </summary>
        private const int editButtonWidth = 20;

        /// <summary>
        /// Each spot stays null until Init, or hover for the buttons, first creates it. Later Init
        /// passes reuse the spot and give it fresh bounds.
        /// </summary>
        private HotSpot2 dueDateSpot;
        private HotSpot2 subjectSpot;
        private HotSpot2 ownerSpot;
        private HotSpot2 requestorSpot;
        private HotSpot2 commentsIndicatorSpot;
        private HotSpot2 checkboxSpot;
        private HotSpot2 editHotSpot;
        private HotSpot2 stageSpot;
        private HotSpot2 followSpot;
        private HotSpot2 followersSpot;

        public const int DefaultHeight = 56;

        /// <summary>
        /// Set in Init from whether Details is empty. Expandable returns it, so items without
        /// details cannot be expanded.
        /// </summary>
        private bool hasDetails = false;
        /// <summary>
        /// Cached image for the comments indicator. Init sets it to null so the next instantiation
        /// draws it again with the current counts. Dispose and Clean release it.
        /// </summary>
        private Image commentsIndicatorBitmap;
        /// <summary>
        /// Local copy of item.CommentCount taken in Init. After that, only OnCommentCreated raises
        /// it.
        /// </summary>
        private int commentsCount;

        private HotSpot2 WriteComment;
        /// <summary>
        /// Guards OpenWriteComment and CloseWriteComment, so a second open or close does nothing.
        /// </summary>
        private bool WriteCommentOpen = false;
        private HotSpot2 actionsHotSpot;
        private HotSpot2 ItemEditor;
        /// <summary>
        /// Same guard for the item editor, checked by OpenItemEditor and CloseItemEditor.
        /// </summary>
        private bool ItemEditorOpen = false;
        #endregion Fields

        #region Public Fields
        /// <summary>
        /// Cache filled by the Owner getter on first access. Any non-null value already here is
        /// returned as it is.
        /// </summary>
        public ContactClass owner;

        /// <summary>
        /// Cache filled by the Requestor getter. A non-null value here is used without looking it
        /// up again.
        /// </summary>
        public ContactClass requestor;

        #endregion Public Fields

        #region Constructors

        /// <summary>
        /// The selection handlers swap background and outline between the selected look and the
        /// class defaults. Dispose unsubscribes them.
        /// </summary>
        public ActionItemListItem()
        {
            IsCustomChildIndent = true;
            SelectEvent += OnSelect;
            DeSelectEvent += OnDeSelect;
        }
        #endregion Constructors

        #region Inheritance Support
        /// <summary>
        /// Subclasses that return false skip all subject layout, both in Init and in
        /// UpdateSubjectSize.
        /// </summary>
        protected virtual bool SubjectVisible
        {
            get { return true; }
        }

        protected override bool Expandable
        {
            get { return hasDetails; }
        }

        protected int OwnerNameLeftPosition
        {
            get { return LeftMarginWidth; }
        }

        protected virtual int OwnerNameDefaultWidth
        {
            get { return ownerNameDefaultWidth; }
        }

        private int OwnerNameWidth
        {
            get { return OwnerNameDefaultWidth; }
        }

        /// <summary>
        /// Leaves a 2 px gap after the owner column. With the defaults this is 41 + 100 + 2 = 143.
        /// </summary>
        private int DueDateLeftPosition
        {
            get { return OwnerNameRightPosition + 2; }
        }

        /// <summary>
        /// Ends the due date column, at 143 + 70 = 213 with the defaults. The subject starts 2 px
        /// after this, at 215.
        /// </summary>
        protected int DueDateRightPosition
        {
            get { return DueDateLeftPosition + dueDateWidth; }
        }

        protected int OwnerNameRightPosition
        {
            get { return OwnerNameLeftPosition + OwnerNameDefaultWidth; }
        }

        /// <summary>
        /// Fixed room kept for the top-right buttons. It is added to the right margin and
        /// subtracted from the subject width while the row is hovered.
        /// </summary>
        private static int TopRightControlsWidth
        { get { return 65; } }

        public override int RightMarginWidth
        {
            get
            {
                return
                    base.RightMarginWidth
                    +
                    TopRightControlsWidth;
            }
        }

        protected override int ExtentionHeight
        {
            get { return 140; }
        }

        /// <summary>
        /// 41 px holds the 32 px checkbox drawn at x 2 (it ends at 34) plus a small gap. The owner
        /// and requestor columns start here.
        /// </summary>
        public override int LeftMarginWidth
        {
            get { return 41; }
        }

        public override int ChildIndent
        {
            get { return 40; }
        }

        /// <summary>
        /// Null default. Init and OnDeSelect both apply it, so a subclass override sets the
        /// unselected outline.
        /// </summary>
        protected virtual Pen OutlinePenClassDefault
        {
            get { return null; }
        }

        /// <summary>
        /// Null default background. Init and OnDeSelect assign it, and subclasses override it to
        /// give the row a colour.
        /// </summary>
        protected virtual SolidBrush BackgroundBrushClassDefault
        {
            get { return null; }
        }
        #endregion Inheritance Support

        #region Overriden Methods
        /// <summary>
        /// Can run more than once on the same instance; CloseItemEditor calls it again. On the
        /// first pass each spot is created and added. On later passes existing spots get new
        /// bounds, and the checkbox and due date spots are re-instantiated. base.Init runs last,
        /// after the spots are set up.
        /// </summary>
        public override void Init(ActionItemClass item)
        {
            this.item = item;
            // Decides Expandable. An empty or null Details means the row has no extension to open.
            hasDetails = !string.IsNullOrEmpty(item.Details);
            commentsCount = item.CommentCount;
            Checked = item.Done;

            // Puts the unselected look back on every Init, whatever the current selection state.
            BackgroundBrush = BackgroundBrushClassDefault;
            OutlinePen = OutlinePenClassDefault;
            ShowOutline = false;

            #region Checkbox
            // A 32x32 checkbox at (2,2). It stays active when focus is lost but deactivates when
            // the mouse leaves.
            if (checkboxSpot == null)
            {
                checkboxSpot = new HotSpot2(this)
                    {
                        ControlType = typeof(ExTaskButton),
                        Bounds = new Rectangle(2, 2, 32, 32),
                        InstantiateStrategy = checkboxInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = true
                    };
                AddHotSpot(checkboxSpot);
            }
            else
            {
                checkboxSpot.Bounds = new Rectangle(2, 2, 32, 32);
                ReInitSpot(checkboxSpot);
            }
            #endregion Checkbox

            #region DueDate
            if (dueDateSpot == null)
            {
                dueDateSpot = new HotSpot2(this)
                    {
                        ControlType = typeof(Label),
                        Bounds = new Rectangle(DueDateLeftPosition, 1, dueDateWidth, 13),
                        InstantiateStrategy = dueDateInst
                    };
                AddHotSpot(dueDateSpot);
            }
            else
            {
                dueDateSpot.Bounds = new Rectangle(DueDateLeftPosition, 1, dueDateWidth, 13);
                ReInitSpot(dueDateSpot);
            }
            #endregion DueDate

            #region Owner Link
            // Unlike the checkbox and due date spots, an existing owner spot only gets new bounds
            // here and is not re-instantiated.
            if (ownerSpot == null)
            {
                ownerSpot =
                    new HotSpot2(this)
                        {
                            ControlType = typeof(LinkBoldOver),
                            Bounds = new Rectangle(OwnerNameLeftPosition, 1, OwnerNameWidth, 13),
                            InstantiateStrategy = ownerLinkInst
                        };
                AddHotSpot(ownerSpot);
            }
            else
            {
                ownerSpot.Bounds = new Rectangle(OwnerNameLeftPosition, 1, OwnerNameWidth, 13);
            }
            #endregion Owner Link
            #region Requestor Link
            // Second row at y 20, wide enough to span both the owner and due date columns: 100 +
            // 70 = 170 px, from x 41 to 211.
            if (requestorSpot == null)
            {
                requestorSpot =
                    new HotSpot2(this)
                        {
                            ControlType = typeof(Label),
                            Bounds = new Rectangle(OwnerNameLeftPosition, editButtonWidth, OwnerNameWidth + dueDateWidth, 13),
                            InstantiateStrategy = requestorLabelInst
                        };
                AddHotSpot(requestorSpot);
            }
            else
            {
                requestorSpot.Bounds = new Rectangle(OwnerNameLeftPosition, editButtonWidth, OwnerNameWidth + dueDateWidth, 13);
            }
            #endregion Requestor  Label
            #region Comments Indicator
            // Dropping the cached image here forces commentsIndicatorInst to draw a new one that
            // reflects the counts just read.
            commentsIndicatorBitmap = null;
            if (ShowCommentsCountIndicator)
            {
                if (commentsIndicatorSpot == null)
                {
                    // Sits 42 px in from the right edge and is 23 px wide. The subject width
                    // calculation below keeps the same 42 px free when the indicator is shown.
                    commentsIndicatorSpot =
                        new HotSpot2(this)
                        {
                            ControlType = typeof(ExCommentsIndicator),
                            Bounds = new Rectangle(Width - 42, 0, commentsIndicatorWidth, 22),
                            InstantiateStrategy = commentsIndicatorInst,
                            DeactivateOnLostFocus = false,
                            DeactivateOnMouseLeave = true
                        };
                    AddHotSpot(commentsIndicatorSpot);
                }
                else
                {
                    commentsIndicatorSpot.Bounds = new Rectangle(Width - 42, 0, commentsIndicatorWidth, 22);
                }
            }
            #endregion Comments Indicator
            #region Subject
            // There are three cases. With no spot yet and enough width, the spot is created. An
            // existing spot is measured again and added, or removed if the row is now too narrow.
            // With no spot and too little width, nothing happens.
            if (SubjectVisible && subjectSpot == null)
            {
                if (InnerWidth > subjectMinItemWidthRequired)
                {
                    // Each '&' is measured as 'H', so ampersands count as full-width characters.
                    // For example, with Width 600 the text is measured within 600 - 213 - 20 - 8 =
                    // 359 px, and 12 px of padding is added.
                    var idealWidth = TextRenderer.MeasureText(Subject.Replace('&', 'H'), Manager.GetTempControl(typeof(LinkLabel)).control.Font, new Size(Width - DueDateRightPosition - editButtonWidth - 8, 14)).Width + 12;
                    // Caps the measured width at the free space. With Width 600 and the indicator
                    // shown, the cap is 600 - 213 - 42 - 8 = 337, so a 400 px subject gets 337.
                    var linkLabelWidth = Math.Min(idealWidth, Width - DueDateRightPosition - (ShowCommentsCountIndicator ? 42 : 0) - 8);
                    subjectSpot = new HotSpot2(this)
                    {
                        ControlType = typeof(LinkLabel),
                        Bounds =
                            new Rectangle(DueDateRightPosition + 2, 1, linkLabelWidth, 13),
                        InstantiateStrategy = subjectInst
                    };
                    AddHotSpot(subjectSpot);
                }
            }
            else
            {
                if (SubjectVisible)
                {
                    if (InnerWidth > subjectMinItemWidthRequired)
                    {
                        var idealWidth = TextRenderer.MeasureText(Subject.Replace('&', 'H'), Manager.GetTempControl(typeof(LinkLabel)).control.Font, new Size(Width - DueDateRightPosition - editButtonWidth - 8, 14)).Width + 12;
                        var linkLabelWidth = Math.Min(idealWidth, Width - DueDateRightPosition - (ShowCommentsCountIndicator ? 42 : 0) - 8);
                        subjectSpot.Bounds = new Rectangle(DueDateRightPosition + 2, 1, linkLabelWidth, 13);
                        AddHotSpot(subjectSpot);
                    }
                    else
                    {
                        RemoveHotSpot(subjectSpot);
                    }
                }
            }
            #endregion Subject

            #region Stage
            // Must come after the requestor block, because StageComboRect is placed from
            // requestorSpot.Bounds. While inactive it is drawn by
            // stageSpot_InactiveCustomDrawEvent instead of as a live combo box.
            if (stageSpot == null)
            {
                stageSpot = new HotSpot2(this)
                {
                    ControlType = typeof(ComboBox),
                    Bounds = StageComboRect,
                    InstantiateStrategy = stagesComboBoxInst,
                    InactiveCustomDraw = true,
                    DeactivateOnMouseLeave = true
                };
                stageSpot.InactiveCustomDrawEvent += stageSpot_InactiveCustomDrawEvent;
                AddHotSpot(stageSpot);
            }
            else
            {
                stageSpot.Bounds = StageComboRect;
            }
            #endregion Stage

            // The follow spot is thrown away on every Init, so InitFollowIndicator builds it
            // again. The new spot is added only when the item is starred.
            if (followSpot != null)
            {
                RemoveHotSpot(followSpot);
                followSpot = null;
            }
            InitFollowIndicator();
            InitFollowers();

            base.Init(item);
        }

        protected override void DrawItemExtensionBackground(Graphics g, Rectangle extendedAreaBounds)
        {
            base.DrawItemExtensionBackground(g, extendedAreaBounds);
        }
        #endregion Overriden Methods

        #region Checkbox

        private bool isChecked;
        /// <summary>
        /// Local mirror of item.Done. Init, checkbox clicks and OnExternalDoneUpdated keep it in
        /// step.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// Same shape as the other instantiate callbacks: position the control if asked, cast it,
        /// stop if the type does not match, then fill it from the item and attach handlers.
        /// </summary>
        private void checkboxInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            IDualModeButton checkbox = control as IDualModeButton;
            if (checkbox == null) return;
            checkbox.Set(Checked);
            checkbox.Click += cb_Click;
            checkbox.BackColor = BackgroundBrushColor;
        }

        /// <summary>
        /// Only an ExDualModeButton sender is handled. Its IsSet value becomes item.Done, is
        /// committed, and the spot is re-instantiated to show the stored state.
        /// </summary>
        void cb_Click(object sender, EventArgs e)
        {
            ExDualModeButton cb = sender as ExDualModeButton;
            if (cb == null) return;
            Checked = cb.IsSet;
            item.Done = Checked;
            item.CommitChanges();
            ReInitSpot(checkboxSpot);
        }
        /// <summary>
        /// For when item.Done is changed somewhere else. It copies the value into Checked and
        /// redraws the checkbox and the row.
        /// </summary>
        public void OnExternalDoneUpdated()
        {
            Checked = item.Done;
            ReInitSpot(checkboxSpot);
            Invalidate();
        }
        #endregion Checkbox

        #region Comments Indicator
        /// <summary>
        /// Subclasses return false to leave out the indicator and the 42 px it reserves when the
        /// subject is laid out.
        /// </summary>
        protected virtual bool ShowCommentsCountIndicator { get { return true; } }

        private void commentsIndicatorInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            IExCommentsIndicator exCommentsIndicator = obj as IExCommentsIndicator;
            if (exCommentsIndicator == null) return;
            exCommentsIndicator.SizeMode = PictureBoxSizeMode.Normal;
            // Builds the bitmap only when the cache is empty, and stores it so later
            // instantiations share the same image.
            exCommentsIndicator.Image = (commentsIndicatorBitmap = commentsIndicatorBitmap ?? GenerateCommentsIndicatorBitmap());
            exCommentsIndicator.BackColor = BackgroundBrushColor;
            exCommentsIndicator.Click += commentsIndicator_Click;
            exCommentsIndicator.CommentsNumber = CommentsCount;
            exCommentsIndicator.NewCommentsNumber = NewCommentsCount;
        }

        /// <summary>
        /// Fakes a left double-click (2 clicks at 0,0) so the row's usual double-click handling
        /// runs. Then the indicator is re-instantiated and the tree redrawn.
        /// </summary>
        void commentsIndicator_Click(object sender, EventArgs e)
        {
            OnDoubleClick(sender, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            ReInitSpot(commentsIndicatorSpot);
            Tree.Refresh();
        }

        /// <summary>
        /// Returns null when the count is negative. Otherwise it draws the new-comments background
        /// when NewCommentsCount is above zero, else the plain one, and centres the count in a
        /// 14x14 box at (4,5). For example, 12 comments with 3 new draws "12" on the new-comments
        /// background.
        /// </summary>
        private Bitmap GenerateCommentsIndicatorBitmap()
        {
            if (CommentsCount < 0) return null;
            var bmp = new Bitmap(commentsIndicatorWidth, 22);
            Graphics g = Graphics.FromImage(bmp);

            try
            {
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                Bitmap backImage = NewCommentsCount > 0 ? Resources.CommentsNewIndicator : Resources.CommentsIndicator;
                g.DrawImageUnscaled(backImage, 0, 0);
                // A 7-point font in TextFont's family is made on each call and released in the
                // inner finally.
                Font txtFont = new Font(TextFont.FontFamily, 7);
                try
                {
                    g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    string countText = CommentsCount.ToString();
                    g.DrawString(countText, txtFont, Brushes.Black, new RectangleF(4, 5, 14, 14), new StringFormat { Alignment = StringAlignment.Center });
                }
                finally
                {
                    if (txtFont != null) txtFont.Dispose();
                }
            }
            finally
            {
                if (g != null) g.Dispose();
            }
            return bmp;
        }

        protected override string CommentText
        {
            get { return item.Details; }
        }

        public override int CommentsCount
        {
            get { return commentsCount; }
        }

        public virtual int NewCommentsCount { get; set; }

        /// <summary>
        /// A comment that belongs to a sub-discussion goes to that sub-discussion's wall item,
        /// which is found by ID or inserted at position CommentsCount. Any other comment is
        /// inserted at index 0. Then the local count goes up and the row expands, fully when
        /// showingMore is set or to two entries otherwise. Exceptions go to Errors.OnError instead
        /// of being thrown.
        /// </summary>
        internal override void OnCommentCreated(object sender, CommentEventArgs e)
        {
            try
            {
                NiceVirtualItem newItem;
                SubDiscussionClass sub = Discussions.Instance.GetSubDiscussion(e.Comment);
                if (sub == null) newItem = Extender.InsertIntoWall(this, e.Comment, 0);
                else
                {
                    NiceItem subNiceItem = Extender.FindItemByElementID(sub.ID) ?? Extender.InsertIntoWall(this, sub, Convert.ToInt32(CommentsCount)).Inst;
                    ((SubDiscussionWallItem)subNiceItem).OnCommentCreated(sender, e);
                }
                commentsCount++;
                validationNeeded = true;
                if (showingMore) Expand();
                else Expand(0, 2);

            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        #endregion Comments Indicator

        #region Write Comment
        /// <summary>
        /// Selects the row and drills the facade down to this item before handing the facade to the
        /// creator. The creator's Close, SizeChanged and CommentCreated events are then tied back
        /// to this row.
        /// </summary>
        private void commentCreatorInst(IComeToLife control, HotSpot2 placeHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, placeHolder);
            CommentSimpleCreatorOver commentCreatorOver = control as CommentSimpleCreatorOver;
            if (commentCreatorOver == null) return;
            if (!Selected) Select();
            Extender.UIFacade.DrillDown(item);
            commentCreatorOver.SetUIFacade(Extender.UIFacade);

            commentCreatorOver.BackColor = BackgroundBrushColor;
            commentCreatorOver.LoadDiscussedItem(item);
            commentCreatorOver.Close += CloseWriteComment;
            commentCreatorOver.SizeChanged += Invalidate;
            commentCreatorOver.CommentCreated += OnCommentCreated;
        }

        /// <summary>
        /// Adapter that lets event-handler signatures, such as SizeChanged, trigger a plain
        /// Invalidate.
        /// </summary>
        public void Invalidate(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Lets outside code add a comment through the same path as one written in the creator,
        /// with a null sender.
        /// </summary>
        public virtual void AddComment(CommentClass comment)
        {
            OnCommentCreated(null, new CommentEventArgs { Comment = comment });
        }

        protected virtual int WriteCommentMoreHeightNeeded
        {
            get { return WriteCommentHeight; }
        }

        /// <summary>
        /// Grows the row, scrolls it into view, creates and activates the writer spot, and only
        /// then locks the wall. The flag is set first, so a second call made during setup returns
        /// straight away.
        /// </summary>
        public void OpenWriteComment()
        {
            if (WriteCommentOpen) return;
            try
            {
                WriteCommentOpen = true;
                #region Make the room for writeCommentOver

                var linksLinkRect = LinksLineRectangle;
                // The writer covers the links line, so only the difference is added. For example,
                // a 20 px links line with the default 94 makes the row 74 px taller.
                Height += (WriteCommentMoreHeightNeeded - linksLinkRect.Height);

                var distToMove = 0;
                var countToScroll = 0;
                // Counts how many leading items to scroll past until the row's bottom fits. For
                // example, with Tree.Height 500, top 450, height 130 and 56 px items, the overflow
                // of 80 needs two items (112 px), so the tree scrolls by 2.
                while (Bounds.Top + Height - distToMove > Tree.Height)
                {
                    distToMove += Tree.FirstVisibleItem.Height;
                    countToScroll++;
                }
                if (countToScroll > 0)
                    Tree.ScrollByDelta(countToScroll);
                #endregion Make the room for writeCommentOver
                if (WriteComment == null)
                {
                    // CloseWriteComment sets this field to null, so in practice a new spot is
                    // built on each open. Its Deactivating callback unlocks the wall.
                    WriteComment = new HotSpot2(this)
                    {
                        ControlType = typeof(CommentSimpleCreatorControl),
                        Bounds = new Rectangle(LeftMarginWidth, linksLinkRect.Top, Bounds.Width - LeftMarginWidth, WriteCommentHeight),
                        InstantiateStrategy = commentCreatorInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = false,
                        Deactivating = a => Manager.UnlockWall()
                    };
                }

                AddHotSpot(WriteComment);
                InitSpot(WriteComment);
                WriteComment.Activate();

                Invalidate();
                Tree.Refresh();

                // Locks the wall with the gray background setting. BeforeCloseWriteComment can
                // veto the close, and CloseWriteComment is the close callback.
                Manager.LockWall(Extender.OpenWriteCommentPaintBackgroundGray, true, BeforeCloseWriteComment,
                                 CloseWriteComment);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// If the creator's save prompt returns Cancel, e.Cancel is set so the writer stays open.
        /// </summary>
        private void BeforeCloseWriteComment(object sender, CancelEventArgs e)
        {
            if (WriteComment == null) return;
            CommentCreatorOver commentCreatorOver = WriteComment.Control as CommentCreatorOver;
            if (commentCreatorOver != null)
            {
                if (commentCreatorOver.AskToSave() == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void CloseWriteComment(object sender, EventArgs e)
        {
            CloseWriteComment();
        }

        /// <summary>
        /// The flag makes repeated calls, from the creator's Close event, the wall lock callback or
        /// OnCollapse, run only once. The height taken off mirrors the growth in OpenWriteComment,
        /// using the current links line height.
        /// </summary>
        protected virtual void CloseWriteComment()
        {
            if (!WriteCommentOpen) return;
            WriteCommentOpen = false;

            if (WriteComment != null)
            {
                RemoveHotSpot(WriteComment);
                WriteComment = null;
                Height -= (WriteCommentMoreHeightNeeded - LinksLineRectangle.Height);
            }
            Invalidate();
        }
        #endregion Write Comment

        #region Owner
        /// <summary>
        /// An owner ID of 0 means the current user. Any other ID is turned into a contact by
        /// ElementsFactory and then cached.
        /// </summary>
        public ContactClass Owner
        {
            get
            {
                if (owner == null) owner = item.Owner == 0 ? UIConfigurationProxy.Me : ElementsFactory.Instance.GenerateContact(item.Owner);
                return owner;
            }
        }

        private void ownerLinkInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILink ownerLink = obj as ILink;
            if (ownerLink == null) return;
            ownerLink.BackColor = BackgroundBrushColor;
            ownerLink.SetTextAndToolTip(Owner.Caption, string.Format("Assigned To: {0}", Owner.Caption), false);
            ownerLink.ActiveLinkColor = Color.Black;
            ownerLink.LinkColor = Theme.Colors.Wall.Sender;
            ownerLink.LinkBehavior = LinkBehavior.HoverUnderline;
            ownerLink.Click += OnOwnerClick;
            ownerLink.MouseClick += ownerLink_MouseClick;
        }

        /// <summary>
        /// Ignores clicks after the row is disposed or detached from the root. A right click
        /// selects the row and opens a WallMenu for the owner at the cursor.
        /// </summary>
        void ownerLink_MouseClick(object sender, MouseEventArgs e)
        {
            if (disposed || disposing || !IsConnectedToRoot) return;
            Select();
            Tree.Refresh();
            if (e.Button == MouseButtons.Right)
            {
                ContextMenusManager.OpenMenu(
                    Control.MousePosition,
                    new WallMenu(Owner, Extender.UIFacade), "WallItem");
            }
        }

        /// <summary>
        /// A left click on the owner link drills the facade down to the owner contact.
        /// </summary>
        private void OnOwnerClick(object sender, EventArgs e)
        {
            Extender.UIFacade.DrillDown(Owner);
        }
        #endregion Owner

        #region Requestor
        /// <summary>
        /// A requestor ID of 0 means the current user. Otherwise the contact comes from
        /// General.Instance.GetRequestor and is cached.
        /// </summary>
        public ContactClass Requestor
        {
            get
            {
                if (requestor == null) requestor = item.Requestor == 0 ? UIConfigurationProxy.Me : QuariVia.Assistants.General.Instance.GetRequestor(item.Requestor);
                return requestor;
            }
        }
        private void requestorLabelInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILabel requestorLabel = obj as ILabel;
            if (requestorLabel == null) return;
            requestorLabel.BackColor = BackgroundBrushColor;
            requestorLabel.AutoSize = false;
            // Self-created items show "Created at" and the received date. Items from others show
            // "From: name at date". When the lookup returns null, both text and tooltip are
            // "unknown". The tooltips also add the time.
            if (item.Requestor == 0 || UIConfigurationProxy.IsItMe(item.Requestor))
            {
                requestorLabel.Text = string.Format("Created at {0}", item.RecievedDate.ToShortDateString());
                requestorLabel.CustomToolTip = string.Format("Created at {0} {1}", item.RecievedDate.ToShortTimeString(), item.RecievedDate.ToShortDateString());
            }
            else
            {
                if (Requestor != null)
                {
                    requestorLabel.Text = string.Format("From: {0} at {1}", Requestor.Caption, item.RecievedDate.ToShortDateString());
                    requestorLabel.CustomToolTip = string.Format("From: {0} at {1} {2}", Requestor.Caption, item.RecievedDate.ToShortTimeString(), item.RecievedDate.ToShortDateString());
                }
                else
                    requestorLabel.Text = requestorLabel.CustomToolTip = "unknown";
            }
            requestorLabel.ForeColor = Color.FromArgb(80, 80, 80);
        }
        #endregion

        #region Subject
        /// <summary>
        /// Falls back to "No Subject." when the caption is null or empty, so the measuring code
        /// always has text.
        /// </summary>
        protected virtual string Subject
        {
            get
            {
                return !string.IsNullOrEmpty(item.Caption) ? item.Caption : NoSubject;
            }
        }

        private void subjectInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILink subjectLink = obj as ILink;
            if (subjectLink == null) return;
            subjectLink.BackColor = BackgroundBrushColor;
            subjectLink.SetTextAndToolTip(Subject, null, false);
            subjectLink.ActiveLinkColor = Color.Black;
            subjectLink.LinkColor = Color.Black;
            subjectLink.LinkBehavior = LinkBehavior.HoverUnderline;
            subjectLink.Click += OnSubjectClick;
            subjectLink.DoubleClick += OnSubjectDoubleClick;
            subjectLink.MouseClick += OnSubjectMouseClick;
        }

        /// <summary>
        /// A double-click on the subject drills down into the item's shadow workspace, not the item
        /// itself.
        /// </summary>
        protected virtual void OnSubjectDoubleClick(object sender, EventArgs e)
        {
            Extender.UIFacade.DrillDown(item.ShadowWorkspace);
        }

        /// <summary>
        /// A right click on the subject opens the same actions menu as the actions button, at the
        /// cursor.
        /// </summary>
        protected virtual void OnSubjectMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Tree.Refresh();
                OpenActionsMenu(Control.MousePosition);
            }
        }

        /// <summary>
        /// Measures the subject and caps it against the space left free. Hover keeps 65 px for the
        /// buttons; otherwise 20 px is kept when the indicator is shown, or 0. 28 px is taken off
        /// in both cases. With Width 600 that is 294 px on hover and 339 px off hover.
        /// </summary>
        public void UpdateSubjectSize(bool hover)
        {
            if (!SubjectVisible) return;
            if (InnerWidth > subjectMinItemWidthRequired)
            {
                var idealWidth = TextRenderer.MeasureText(Subject.Replace('&', 'H'), Manager.GetTempControl(typeof(LinkLabel)).control.Font).Width + 12;
                var linkLabelWidth = Math.Min(idealWidth,
                                               Width - DueDateRightPosition - (hover ? TopRightControlsWidth : ShowCommentsCountIndicator ? editButtonWidth : 0) - 28);
                subjectSpot.Bounds = new Rectangle(DueDateRightPosition + 2, 1, linkLabelWidth, 13);
                Repaint();

            }
        }
        #endregion Subject

        #region Due Date
        /// <summary>
        /// DateTime.MinValue means no due date has been set, and the label then reads "No Due
        /// Date.".
        /// </summary>
        private string DueDate
        {
            get
            {
                return DateTime.MinValue.Equals(item.DueDate) ? NoDueDate : item.DueDate.ToShortDateString();
            }
        }

        private string DueDateAndTime
        {
            get
            {
                return String.Format("{0} {1}", item.DueDate.ToShortTimeString(), item.DueDate.ToShortDateString());
            }
        }

        private void dueDateInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILabel dueDateLabel = obj as ILabel;
            if (dueDateLabel == null) return;
            dueDateLabel.BackColor = BackgroundBrushColor;
            dueDateLabel.AutoSize = false;
            dueDateLabel.Text = DueDate;
            dueDateLabel.ForeColor = Color.FromArgb(131, 131, 131);
            // The tooltip shows time and date, unless there is no due date, in which case it
            // repeats "No Due Date.".
            dueDateLabel.CustomToolTip = DateTime.MinValue.Equals(item.DueDate) ? NoDueDate : string.Format("Due Date: {0}", DueDateAndTime);
        }
        #endregion Due Date

        #region Stage
        /// <summary>
        /// Placed 2 px right of the requestor label. With the defaults that is x 213, width 100 and
        /// y 18, so it ends at 313.
        /// </summary>
        private Rectangle StageComboRect
        {
            get
            {
                return new Rectangle(requestorSpot.Bounds.Right + 2, 18, OwnerNameWidth, 21);
            }
        }

        /// <summary>
        /// The shadow workspace ID is used as a key that tells whether the combo box already holds
        /// this workspace's stage list.
        /// </summary>
        private string StagesItemsMark { get { return item.ShadowWorkspace.ID.ToString(); } }
        private void stagesComboBoxInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            IComboBox cb = control as IComboBox;
            if (cb == null) return;
            // The combo box keeps the mark of the list it last loaded, so items are reloaded only
            // for a different workspace. An empty stage selects index 0. A stage missing from the
            // list gives IndexOf -1, which clears the selection.
            if (!StagesItemsMark.Equals(cb.InternalLoadedItemsMark))
            {
                cb.InternalLoadedItemsMark = StagesItemsMark;
                cb.Items.Clear();
                var availableStages = item.AvailableStages;
                if (availableStages != null && availableStages.Count > 0)
                {
                    cb.Items.AddRange(availableStages.ToArray());
                    cb.SelectedIndex = string.IsNullOrEmpty(item.Stage) ? 0 : availableStages.IndexOf(item.Stage);
                }
            }
            else
            {
                if (cb.Items.Count > 0)
                    cb.SelectedIndex = string.IsNullOrEmpty(item.Stage) ? 0 : cb.Items.IndexOf(item.Stage);
            }
            cb.control.Text = item.Stage;
            stageSpot.RedrawControl(control, true);
            // Attached after SelectedIndex is set, so setting the index on this pass does not
            // commit a stage.
            cb.SelectedIndexChanged += cb_SelectedIndexChanged;
        }

        /// <summary>
        /// Commits the chosen stage, then deactivates the spot so the inactive custom drawing shows
        /// the new value.
        /// </summary>
        void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null || cb.SelectedItem == null) return;

            item.Stage = cb.SelectedItem.ToString();
            item.CommitChanges();
            if (stageSpot.Active) stageSpot.Deactivate();
        }

        /// <summary>
        /// Fills the clip rectangle, grown and shifted so the fill reaches 2 px past its top and
        /// left edges: (0,0,100,21) becomes (-2,-2,102,23). It then draws the stage, or "No
        /// stage.", in gray.
        /// </summary>
        void stageSpot_InactiveCustomDrawEvent(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            string text = string.IsNullOrEmpty(item.Stage) ? NO_STAGE : item.Stage;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rec = e.ClipRectangle;
            rec.Inflate(1, 1);
            rec.Offset(-1, -1);
            SolidBrush backBrush = new SolidBrush(BackgroundBrushColor);
            try
            {
                g.FillRectangle(backBrush, rec);
            }
            finally
            {
                if (backBrush != null) backBrush.Dispose();
            }

            backBrush = new SolidBrush(Color.FromArgb(131, 131, 131));
            try
            {
                g.DrawString(text, TextFont, backBrush, rec);
            }
            finally
            {
                if (backBrush != null) backBrush.Dispose();
            }
        }
        #endregion Stage

        #region Follow
        /// <summary>
        /// To the right of the stage combo box: x 315, y 22, 18x16 with the defaults.
        /// </summary>
        protected virtual Rectangle FollowRectangle
        {
            get
            {
                return new Rectangle(StageComboRect.Right + 2, 22, FollowWidth, actionsButtonWidth);
            }
        }

        protected virtual Rectangle FollowersTextRect
        {
            get
            {
                return new Rectangle(FollowRectangle.Right + 2, 24, FollowersTextWidth, actionsButtonWidth);
            }
        }

        protected int FollowWidth = 18;
        private int FollowersTextWidth = 40;

        /// <summary>
        /// A new follow spot is added only when the item is starred. SetHover adds it anyway, so
        /// unstarred items show it only while hovered.
        /// </summary>
        private void InitFollowIndicator()
        {
            if (followSpot == null)
            {
                followSpot = new HotSpot2(this)
                {
                    ControlType = typeof(ExFollowOver),
                    Bounds = FollowRectangle,
                    InstantiateStrategy = followIndicatorInst,
                    DeactivateOnLostFocus = false,
                    DeactivateOnMouseLeave = true
                };
                if (item.Starred) AddHotSpot(followSpot);
            }
            else
            {
                followSpot.Bounds = FollowRectangle;
                ReInitSpot(followSpot);
            }
        }

        protected virtual void followIndicatorInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ExFollowOver exFollowOver = obj as ExFollowOver;
            if (exFollowOver == null) return;
            exFollowOver.Set(item.Starred);
            exFollowOver.BackColor = BackgroundBrushColor;
            exFollowOver.Click += followClicked;
        }

        /// <summary>
        /// Toggles Starred and commits it. After unstarring, the spot is added again so the button
        /// stays visible. Then the follow and followers spots are re-instantiated to show the new
        /// state.
        /// </summary>
        private void followClicked(object sender, EventArgs e)
        {
            var starred = item.Starred;
            item.Starred = !starred;
            item.CommitChanges();
            if (!item.Starred)
                AddHotSpot(followSpot);
            Select();
            ReInitSpot(followSpot);
            ReInitSpot(followersSpot);
            followSpot.Activate();
            Invalidate();
            Tree.Refresh();
        }

        protected virtual bool ShowFollowersNumber
        {
            get { return true; }
        }
        /// <summary>
        /// Does nothing when ShowFollowersNumber is false. Otherwise a new spot is instantiated
        /// before being added, and an existing one is only re-instantiated.
        /// </summary>
        private void InitFollowers()
        {
            if (!ShowFollowersNumber) return;
            if (followersSpot == null)
            {
                followersSpot =
                    new HotSpot2(this)
                    {
                        ControlType = typeof(ExFollowersIndicator),
                        InstantiateStrategy = followersInst,
                        Bounds = FollowersTextRect,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = false
                    };
                InitSpot(followersSpot);
                AddHotSpot(followersSpot);
            }
            else
            {
                ReInitSpot(followersSpot);
            }
        }

        /// <summary>
        /// The text is the follower count followed by "like it", for example "3 like it".
        /// </summary>
        private void followersInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            ExFollowersIndicator indicator = control as ExFollowersIndicator;
            if (indicator == null) return;
            indicator.NumberOfFollowers = item.FollowingCount;
            indicator.FollowingPeople = item.Following;
            indicator.AutoSize = false;
            indicator.Text = string.Format("{0} like it", indicator.NumberOfFollowers);
            indicator.BackColor = BackgroundBrushColor;
        }
        #endregion Follow
        #region LinksLine
        /// <summary>
        /// Built once, on first access. "Comment" is always first, and "Show all N comments" is
        /// added only if CommentsCount was above zero at that moment.
        /// </summary>
        private List<IWallLinkItem> linksLineActions;
        public override List<IWallLinkItem> LinksLineActions
        {
            get
            {
                if (linksLineActions == null)
                {
                    linksLineActions = new List<IWallLinkItem>();
                    var commentAction = new LinkActionItem { Caption = "Comment" };
                    commentAction.OnAction += comment_OnAction;
                    linksLineActions.Add(commentAction);
                    if (CommentsCount > 0)
                    {
                        var showAllAction = new LinkActionItem { Caption = (showingMore) ? "Show last comments" : string.Format("Show all {0} comments", CommentsCount) };
                        showAllAction.OnAction += showAllComments_OnAction;
                        linksLineActions.Add(showAllAction);
                    }
                }
                return linksLineActions;
            }
        }

        /// <summary>
        /// Returns without toggling if the sender is not a LinkLabel. The toggle and the relabel
        /// both sit between BeginUpdate and EndUpdate, and the label is computed after the toggle,
        /// so it names the view you switch to next.
        /// </summary>
        private void showAllComments_OnAction(object sender, EventArgs e)
        {
            #region Update link's text

            var link = sender as LinkLabel;
            if (link == null) return;

            BeginUpdate();
            _toggleCommentsView(sender, EventArgs.Empty);
            link.Text = (showingMore) ? "Show last 2 comments" : string.Format("Show all {0} comments", CommentsCount);
            EndUpdate(true);

            #endregion Update link's text

            Extender.Tree.Refresh();
        }

        protected virtual void comment_OnAction(object sender, EventArgs e)
        {
            OpenWriteComment();
        }
        #endregion LinkActions

        #region Actions Menu Button

        /// <summary>
        /// Right-aligned: Width minus the 16 px button, the base right margin, the 23 px indicator
        /// and 6 px. With Width 600 and a base margin of B, x is 555 - B.
        /// </summary>
        private Rectangle ActionsButtonBounds
        {
            get
            {
                return new Rectangle(Width - actionsButtonWidth - base.RightMarginWidth - commentsIndicatorWidth - 6, 1, actionsButtonWidth, 17);
            }
        }
        /// <summary>
        /// An existing spot gets new bounds, is re-instantiated and then added. A new spot is added
        /// first and then instantiated.
        /// </summary>
        private void InitActionsButton()
        {
            if (actionsHotSpot == null)
            {
                actionsHotSpot =
                    new HotSpot2(this)
                    {
                        ControlType = typeof(ActionsMenuOver),
                        Bounds = ActionsButtonBounds,
                        InstantiateStrategy = actionsButtonInst
                    };
                AddHotSpot(actionsHotSpot);
                InitSpot(actionsHotSpot);
            }
            else
            {
                actionsHotSpot.Bounds = ActionsButtonBounds;
                ReInitSpot(actionsHotSpot);
                AddHotSpot(actionsHotSpot);
            }
            Invalidate();
        }

        private void actionsButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            ActionsMenuOver actionsMenuOver = control as ActionsMenuOver;
            if (actionsMenuOver == null) return;
            actionsMenuOver.BackColor = BackgroundBrushColor;
            actionsMenuOver.Click += actionsButton_Click;
            actionsMenuOver.Invalidate();
        }

        private void actionsButton_Click(object sender, EventArgs e)
        {
            Select();
            Tree.Refresh();
            OpenActionsMenu(Control.MousePosition);
        }

        private void OpenActionsMenu(Point location)
        {
            ActionItemMenu menu = new ActionItemMenu(item, this, Extender.UIFacade);
            ContextMenusManager.OpenMenu(location, menu, "WallItem");
        }
        #endregion Actions Menu Button
        #region Edit Button
        /// <summary>
        /// Placed 24 px to the left of the actions button, so actionsHotSpot must exist first. This
        /// is why SetHover calls InitActionsButton before InitEditButton.
        /// </summary>
        private Rectangle editButtonBounds
        {
            get
            {
                return new Rectangle(actionsHotSpot.Bounds.Left - editButtonWidth - 4, 1, editButtonWidth, 18);
            }
        }
        private void InitEditButton()
        {
            if (editHotSpot == null)
            {
                editHotSpot =
                    new HotSpot2(this)
                    {
                        ControlType = typeof(ExEditOver),
                        Bounds = editButtonBounds,
                        InstantiateStrategy = editButtonInst
                    };
                AddHotSpot(editHotSpot);
                InitSpot(editHotSpot);
            }
            else
            {
                editHotSpot.Bounds = editButtonBounds;
                ReInitSpot(editHotSpot);
                AddHotSpot(editHotSpot);
            }
            Invalidate();
        }

        private void editButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            IActionButton actionButton = control as IActionButton;
            if (actionButton == null) return;
            actionButton.BackColor = BackgroundBrushColor;
            actionButton.Click += editButton_Click;
        }
        /// <summary>
        /// Expands the row first so that ExtendedHeight includes the extension, then scrolls by the
        /// same rule as OpenWriteComment. The editor covers the whole row,
        /// (0,0,Width,ExtendedHeight). The wall lock has no pre-close check, so closing cannot be
        /// cancelled.
        /// </summary>
        public void OpenItemEditor()
        {
            if (ItemEditorOpen) return;
            try
            {
                ItemEditorOpen = true;
                if (!Expanded) { OnExpand(); }
                #region Make the room for the item editor

                var distToMove = 0;
                var countToScroll = 0;
                while (Bounds.Top + ExtendedHeight - distToMove > Tree.Height)
                {
                    distToMove += Tree.FirstVisibleItem.Height;
                    countToScroll++;
                }
                if (countToScroll > 0)
                    Tree.ScrollByDelta(countToScroll);
                #endregion Make the room for the item editor
                if (ItemEditor == null)
                {
                    ItemEditor = new HotSpot2(this)
                    {
                        ControlType = typeof(ActionListItemEditorOver),
                        Bounds = new Rectangle(0, 0, Width, ExtendedHeight),
                        InstantiateStrategy = itemEditorInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = false,
                        Deactivating = a => CloseItemEditor()
                    };
                }

                AddHotSpot(ItemEditor);
                InitSpot(ItemEditor);
                ItemEditor.Activate();

                Invalidate();
                Tree.Refresh();

                Manager.LockWall(true, true, null,
                                 CloseItemEditor);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }
        private void CloseItemEditor(object sender, EventArgs e)
        {
            CloseItemEditor();
        }
        /// <summary>
        /// The flag makes this run once per open. It calls Init again so every spot reflects the
        /// edited item, then unlocks the wall.
        /// </summary>
        private void CloseItemEditor()
        {
            if (!ItemEditorOpen) return;
            ItemEditorOpen = false;

            if (ItemEditor != null)
            {
                RemoveHotSpot(ItemEditor);
                ItemEditor = null;
            }
            Init(item);
            Invalidate();
            Manager.UnlockWall();
        }
        /// <summary>
        /// Selects the row if needed and loads the item into the editor. The editor's Close event
        /// leads back to CloseItemEditor.
        /// </summary>
        private void itemEditorInst(IComeToLife control, HotSpot2 placeHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, placeHolder);
            ActionsListItemEditor itemEditor = control as ActionsListItemEditor;
            if (itemEditor == null) return;
            if (!Selected) Select();
            itemEditor.BackColor = BackgroundBrushColor;
            itemEditor.LoadActionItem(item);
            itemEditor.Close += CloseItemEditor;
            itemEditor.SizeChanged += Invalidate;
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            OpenItemEditor();
        }
        #endregion Edit Button
        /// <summary>
        /// Order matters: the actions button must exist before the edit button takes its bounds
        /// from it. The follow spot is added even when the item is not starred, and the subject
        /// shrinks to make room for the buttons.
        /// </summary>
        public override void SetHover()
        {
            base.SetHover();
            InitActionsButton();
            InitEditButton();
            InitFollowIndicator();
            AddHotSpot(followSpot);
            InitSpot(followSpot);
            UpdateSubjectSize(true);
        }

        /// <summary>
        /// The actions and edit spots are removed and set to null, so the next hover builds them
        /// again. The follow spot is removed only for unstarred items and keeps its reference
        /// either way.
        /// </summary>
        public override void OnClearHover()
        {
            base.OnClearHover();
            var needInvalidate = false;

            if (actionsHotSpot != null)
            {
                RemoveHotSpot(actionsHotSpot);
                actionsHotSpot = null;
                needInvalidate = true;
            }
            if (editHotSpot != null)
            {
                RemoveHotSpot(editHotSpot);
                editHotSpot = null;
                needInvalidate = true;
            }
            if (followSpot != null && !item.Starred)
            {
                RemoveHotSpot(followSpot);
                needInvalidate = true;
            }
            UpdateSubjectSize(false);
            if (needInvalidate)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Uses the theme's Copy brush and pen for the selected look. OnDeSelect puts the class
        /// defaults back.
        /// </summary>
        protected virtual void OnSelect(object sender, EventArgs e)
        {
            BackgroundBrush = Theme.Brushes.ListBackgroundBrushCopy;
            ShowOutline = true;
            OutlinePen = Theme.Pens.ActionItemOutlineUnreadCopy;
            Repaint();
        }
        protected virtual void OnDeSelect(object sender, EventArgs e)
        {
            BackgroundBrush = BackgroundBrushClassDefault;
            ShowOutline = false;
            OutlinePen = OutlinePenClassDefault;
            Repaint();
        }

        /// <summary>
        /// After a real expand, the buttons are deactivated, moved to their current bounds and
        /// re-instantiated. The followers spot is created or refreshed in every case.
        /// </summary>
        protected override void OnExpand()
        {
            base.OnExpand();
            if (Expanded)
            {
                if (actionsHotSpot != null)
                {
                    if (actionsHotSpot.Active)
                        actionsHotSpot.Deactivate();
                    actionsHotSpot.Bounds = ActionsButtonBounds;
                    ReInitSpot(actionsHotSpot);
                }
                if (editHotSpot != null)
                {
                    if (editHotSpot.Active)
                        editHotSpot.Deactivate();
                    editHotSpot.Bounds = editButtonBounds;
                    ReInitSpot(editHotSpot);
                }
            }
            InitFollowers();
        }

        /// <summary>
        /// After a real collapse, the buttons are repositioned, the followers spot is discarded,
        /// and any open comment writer is closed. Closing it also shrinks the row back.
        /// </summary>
        protected override void OnCollapse()
        {
            base.OnCollapse();
            if (!Expanded)
            {
                if (actionsHotSpot != null)
                {
                    if (actionsHotSpot.Active)
                        actionsHotSpot.Deactivate();
                    actionsHotSpot.Bounds = ActionsButtonBounds;
                    ReInitSpot(actionsHotSpot);
                }
                if (editHotSpot != null)
                {
                    if (editHotSpot.Active)
                        editHotSpot.Deactivate();
                    editHotSpot.Bounds = editButtonBounds;
                    ReInitSpot(editHotSpot);
                }
                if (followersSpot != null)
                {
                    RemoveHotSpot(followersSpot);
                    followersSpot = null;
                }

                CloseWriteComment();
            }

        }

        /// <summary>
        /// Sealed, so subclasses cannot skip releasing the indicator bitmap or removing the
        /// selection handlers before base.Dispose.
        /// </summary>
        public sealed override void Dispose()
        {
            if (commentsIndicatorBitmap != null)
                commentsIndicatorBitmap.Dispose();

            SelectEvent -= OnSelect;
            DeSelectEvent -= OnDeSelect;
            base.Dispose();
        }

        /// <summary>
        /// The bitmap is set to null after release so a later Dispose does not release it again.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            if (actionsHotSpot != null)
            {
                actionsHotSpot.Clean();
                actionsHotSpot = null;
            }
            if (commentsIndicatorBitmap != null)
            {
                commentsIndicatorBitmap.Dispose();
                commentsIndicatorBitmap = null;
            }
        }
    }
}
