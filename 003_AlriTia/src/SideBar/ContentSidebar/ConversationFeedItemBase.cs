/*
 * Renders one conversation or comment entry in a sidebar feed as a drawable wall group. The entry
 * has a sender picture with the sender's name and received date below it, a subject line across
 * the top, a wrapped body-text area, and small indicator buttons for the original message and the
 * recipients. Each interactive part is a HotSpot2 whose bounds come from Width, PicDim and the RTL
 * flag. Its live control is set up by an instantiate callback when the hot spot comes to life.
 * Init sets the item, RTL and selection styling, creates or repositions the hot spots, and then
 * calls the base Init. Drawing measures how many lines the body needs, and a More/Less link then
 * grows or shrinks Height.
 */
using System;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Controls.Wall.Tech;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using System.Drawing;
using QuariVia.Data;
using AlriTia.Windows;
using AlriTia.Extra;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia.Windows;
using AlriTia.SimpleControls.Buttons;
using QuariVia.Outlook;
using Diagnostic;
using AlriTia.Controls.Wall;
using System.Windows.Forms;
using static AlriTia.Windows.DialogsAssistant;
using System.Drawing.Drawing2D;
using UIInfrastructure;
using UIInfrastructure.Extra;
using AlriTia.Extra;
using QuariVia.Outlook;
using AlriTia.Proxies;
using QuariVia.Drivers;

namespace AlriTia.SideBar.ContentSidebar
{
    /// <summary>
    /// The base group holds the bound entry in item. Every bounds property, text getter and click
    /// handler below reads item, so none of them can be used before Init assigns it.
    /// </summary>
    public class ConversationFeedItemBase<T> : WallDrawableGroup2<T>
 where T : ConversationItemBase
    {
        #region vars

        /// <summary>
        /// InitSubjectControl creates or keeps the subject link only while InnerWidth is strictly
        /// greater than this, so a width of exactly 200 hides it.
        /// </summary>
        protected const int subjectMinItemWidthRequired = 200;
        private bool _subjectVisible = true;
        /// <summary>
        /// Copied from the item in Init. Every position property mirrors its layout from this flag,
        /// placing the picture column on the right side when it is true.
        /// </summary>
        protected bool RTL = false;
        private const int ownerNameDefaultWidth = 38;
        private const int picDim_Default = 38;
        private int _picDim = picDim_Default;
        private const int leftSpaceAfterPic = 3;
        protected const int paddingLeft = 2;

        protected bool hasRightMargin = false;
        /// <summary>
        /// Set by the data provider when the picture is fetched. Dispose releases picImage only
        /// while this is false.
        /// </summary>
        private bool cachedPicture = true;
        /// <summary>
        /// Makes CalcTextRequiredLines measure once. UpdateBounds clears it so that a new width
        /// causes one fresh measurement.
        /// </summary>
        protected bool textRequiredInitialized = false;
        /// <summary>
        /// Once true, CalcTextRequiredLines returns early on every later call.
        /// ExpandedTextLinesNumber therefore keeps the line count from the first measurement that
        /// overflowed.
        /// </summary>
        private bool hasMoreText = false;
        protected const int MaxExpandedTextLines = 16;
        private const int _textAreaDefaultNumberOfLinesDefault = 4;
        /// <summary>
        /// Line count used when the text is expanded. It also serves as the limit passed to the
        /// measuring call, and it is capped at MaxExpandedTextLines by its property.
        /// </summary>
        private int expandedTextLinesNumber = 6;
        /// <summary>
        /// Line count drawn in the collapsed state, recorded on each collapsed draw. The More/Less
        /// height change is the gap between this and ExpandedTextLinesNumber.
        /// </summary>
        protected int currentTextLinesNumber = 4;
        protected bool showingTextExpanded = false;
        private int _textAreaDefaultNumberOfLines = _textAreaDefaultNumberOfLinesDefault;
        private const string NoSubject = "No Subject.";
        private const string NoRecievedDate = "";


        protected const int attachmentsIndicatorWidth = 18;
        protected const int attachmentsIndicatorHeight = 16;

        protected const int originalMsgIndicatorWidth = 15;
        
        private const int recipientsIndicatorWidth = 16;

        public const int DefaultHeight = 65;
        private HotSpot2 receivedDateSpot;
        protected HotSpot2 subjectSpot;
        private HotSpot2 ownerSpot;
        private HotSpot2 picSpot;
        protected HotSpot2 showMoreOrLessTextSpot;
        private HotSpot2 attachmentsSpot;
        private HotSpot2 originalMsgIndicatorSpot;
        private HotSpot2 recipientsIndicatorSpot;

        protected Image picImage;
        private string recipientsString = null;
        private bool recipientsStringLoaded = false;
        /// <summary>
        /// Cache behind the Owner property. Because it is public, a value set from outside replaces
        /// the lookup.
        /// </summary>
        public ContactClass owner;

        private bool isInDocument;
        public bool IsInDocument
        {
            get { return isInDocument; }
            set { isInDocument = value; }
        }

        private bool highlighted;
        public bool Highlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }
    
        private IQuameLiaCoreDataProvider dataProvider;
        public IQuameLiaCoreDataProvider DataProvider
        {
            get { return dataProvider; }
            set { dataProvider = value; }
        }

        #endregion

        /// <summary>
        /// Hooks the selection events to the styling handlers. Dispose unhooks the same two
        /// handlers.
        /// </summary>
        public ConversationFeedItemBase()
            : base()
        {
            IsCustomChildIndent = true;

            
            SelectEvent += OnSelect;
            DeSelectEvent += OnDeSelect;
        }

        #region properties

        public virtual bool SubjectVisible
        {
            get { return _subjectVisible; }
            set { _subjectVisible = value; }
        }

        /// <summary>
        /// Left edge of the sender-name link. In LTR it is 2; in RTL with Width 300 it is 300 - 2 -
        /// 38 = 260, which right-aligns the 38-pixel name under the picture.
        /// </summary>
        protected int OwnerNameLeftPosition
        {
            get
            {
                if (RTL)
                    return (Width - paddingLeft - ownerNameDefaultWidth);
                else
                    return paddingLeft;
            }
        }

        protected virtual int OwnerNameDefaultWidth { get { return ownerNameDefaultWidth; } }

        private int OwnerNameWidth { get { return OwnerNameDefaultWidth; } }

        protected virtual int DateWidth { get { return picDim_Default + 1; } }

        protected virtual int PicDim
        {
            get { return _picDim; }
            set { _picDim = value; }
        }

        /// <summary>
        /// Left edge of the picture column. In LTR it is 2; in RTL with Width 300 and PicDim 38 it
        /// is 300 - 2 - 38 - 3 = 257.
        /// </summary>
        protected int PicLeftPosition
        {
            get
            {
                if (RTL)
                    return (Width - paddingLeft - PicDim - leftSpaceAfterPic);
                else
                    return paddingLeft;
            }
        }

        /// <summary>
        /// Edge where the content beside the picture begins. In LTR with PicDim 38 it is 2 + 38 + 3
        /// = 43; in RTL it is the picture column's right edge, Width - 2.
        /// </summary>
        protected int PicRightPosition
        {
            get
            {
                if (RTL)
                    return Width - paddingLeft;
                else
                    return paddingLeft + PicDim + leftSpaceAfterPic;
            }
        }

        /// <summary>
        /// Space reserved at the far side for indicators. It is 18 pixels once
        /// InitRecipientsIndicator has set hasRightMargin or the item has attachments, and 0
        /// otherwise. Subject and text widths subtract it.
        /// </summary>
        protected virtual int RightMarginWidth
        {
            get
            {
                if (!hasRightMargin && !item.HasAttachments)
                    return 0;
                else
                    return attachmentsIndicatorWidth;
            }
        }

        protected virtual Image PicImage
        {
            get
            {
                if (picImage == null)
                {
                    // Loaded once and kept. cachedPicture comes back from the provider, and
                    // Dispose frees the image only when it is false.
                    // A feed without a data provider (Testing1's feed) has no contact pictures: the default is shown.
                    if (DataProvider != null) picImage = DataProvider.GetContactPicture(item.SenderID, out cachedPicture);
                    // Falls back to PicDefault when there is no provider or the provider returned
                    // no picture.
                    if (picImage == null)
                    {
                        picImage = PicDefault;
                        cachedPicture = false;// to avoid disposing default image(treat it as custom picture)
                    }
                }
                return picImage;
            }
        }

        public virtual Image PicDefault
        {
            get
            {
                return More.GetImage("NoFace.png");
            }
        }

        public override int ChildIndent
        {
            get
            {
                return paddingLeft;
            }
        }

        /// <summary>
        /// Gives a highlighted item its highlight pen; otherwise the value is null. OnDeSelect
        /// reuses this value to return to the unselected look.
        /// </summary>
        protected virtual Pen OutlinePenClassDefault
        {
            get
            {
                return (Highlighted) ? Theme.Pens.FeedHighlightedOutlinePenCopy : null;
            }
        }

        /// <summary>
        /// Same rule as the outline pen: the highlight background brush when Highlighted, otherwise
        /// null.
        /// </summary>
        protected virtual SolidBrush BackgroundBrushClassDefault
        {
            get
            {
                return (Highlighted) ? Theme.Brushes.FeedHighlightedBackgroundBrushCopy : null; ;
            }
        }

        #endregion

        /// <summary>
        /// item and RTL are set first because the Init helpers that follow compute bounds from
        /// both. base.Init runs last, after all hot spots are registered.
        /// </summary>
        public override void Init(T item)
        {
            this.item = item;
            this.RTL = item.RTL;

            BackgroundBrush = BackgroundBrushClassDefault;
            OutlinePen = OutlinePenClassDefault;
            ShowOutline = Highlighted;

            InitPicControl();
            InitSenderControl();
            InitSubjectControl();
            InitDateSpot();
            
            InitOriginalMsgIndicator();
            InitRecipientsIndicator();
                        

            

            base.Init(item);
        }

        /// <summary>
        /// Places a 14-pixel-high name link under the picture. On later calls only the bounds move,
        /// so a width or RTL change repositions the existing link without adding a second hot spot.
        /// </summary>
        protected virtual void InitSenderControl()
        {
            if (ownerSpot == null)
            {
                ownerSpot = new HotSpot2(this);
                
                ownerSpot.ControlType = typeof(QuameLiaWallControlFactory.LinkSmallOver);
                // With the default PicDim of 38 the link sits at y = 42, with width 38.
                ownerSpot.Bounds = new Rectangle(OwnerNameLeftPosition, PicDim + 4, OwnerNameWidth, 14);
                ownerSpot.InstantiateStrategy = senderLinkInst;

                AddHotSpot(ownerSpot);
            }
            else
            {
                ownerSpot.Bounds = new Rectangle(OwnerNameLeftPosition, PicDim + 4, OwnerNameWidth, 14);
            }
        }

        protected virtual Rectangle PicBounds
        {
            get
            {
                return new Rectangle(PicLeftPosition, 2, PicDim, PicDim);
            }
        }

        /// <summary>
        /// Square picture of side PicDim at y = 2. It stays active when focus is lost but
        /// deactivates when the mouse leaves.
        /// </summary>
        protected virtual void InitPicControl()
        {
            if (picSpot == null)
            {
                picSpot = new HotSpot2(this);

                picSpot.ControlType = typeof(PictureBox);
                picSpot.Bounds = PicBounds;
                picSpot.InstantiateStrategy = picInst;
                picSpot.DeactivateOnLostFocus = false;
                picSpot.DeactivateOnMouseLeave = true;
                AddHotSpot(picSpot);
            }
            else
            {
                picSpot.Bounds = PicBounds;
            }
        }

        /// <summary>
        /// The base background is painted first and the body text area is drawn over it.
        /// </summary>
        public override void DrawItemBackground(Graphics g, System.Drawing.Rectangle bounds)
        {
            base.DrawItemBackground(g, bounds);
            DrawItemExtensionBackground(g, bounds);
        }

        /// <summary>
        /// Width available to the body text for measuring. In LTR with Width 300 and PicDim 38 it
        /// is 300 - 43 - 4 = 253.
        /// </summary>
        public int CommentTextWidth
        {
            get
            {
                return Width - PicRightPosition - paddingLeft * 2;
            }
        }

        /// <summary>
        /// Returns the trimmed plain body, or an empty string when the body is null or empty.
        /// </summary>
        protected virtual String CommentText
        {
            get
            {
                string txt = item.BodyPlainText;
                if (string.IsNullOrEmpty(txt))
                    return String.Empty;
                else
                    return txt.Trim();
            }
        }

        /// <summary>
        /// Works out whether the body needs more than maxLines lines. The measured count, never
        /// below maxLines and capped at 16, becomes the expanded line count. For example, with
        /// maxLines 4 a measured 9 gives 9 and sets hasMoreText, which creates the More link, while
        /// a measured 3 gives 4 and no link.
        /// </summary>
        protected virtual void CalcTextRequiredLines(int maxLines)
        {
            if (textRequiredInitialized)
                return;
            textRequiredInitialized = true;
            if (hasMoreText)
                return;
            ExpandedTextLinesNumber = Math.Max(maxLines, GraphicAssistant.FrameTextMeasureNumberOfLines(CommentText, CommentTextWidth, TextFont, ExpandedTextLinesNumber));
            hasMoreText = ExpandedTextLinesNumber > maxLines;
            if (hasMoreText) 
            {
                UpdateShowMoreLessButton();
            }

            // Repaints so that the new line count and any new More link take effect.
            Invalidate();
        }

        /// <summary>
        /// The setter caps values at MaxExpandedTextLines, so a request for 20 lines stores 16.
        /// </summary>
        protected int ExpandedTextLinesNumber
        {
            get
            {
                return expandedTextLinesNumber;
            }
            set
            {
                expandedTextLinesNumber = Math.Min(MaxExpandedTextLines, value);
            }
        }

        public virtual int TextAreaDefaultNumberOfLines
        {
            get
            {
                return _textAreaDefaultNumberOfLines;
            }
        }

        /// <summary>
        /// Default content area: the body text clipped to TextAreaDefaultNumberOfLines lines.
        /// </summary>
        protected virtual void DrawItemExtensionBackground(Graphics g, System.Drawing.Rectangle extendedAreaBounds)
        {
            DrawItemTextArea(g, extendedAreaBounds, TextAreaDefaultNumberOfLines);
        }

        /// <summary>
        /// Overload with no fit size; Size.Empty passes zero width and height through to the text
        /// routine.
        /// </summary>
        protected void DrawItemTextArea(Graphics g, Rectangle extendedAreaBounds, int maxLines)
        {
            DrawItemTextArea(g, extendedAreaBounds, maxLines, Size.Empty);
        }

        /// <summary>
        /// Draws the body beside the picture, 14 pixels lower when the subject line is shown. In
        /// LTR with a 300-pixel area and no right margin the width is 300 - 43 - 2 - 0 = 255. In
        /// RTL the text starts at the right margin and ends before the picture column.
        /// </summary>
        protected virtual void DrawItemTextArea(Graphics g, System.Drawing.Rectangle extendedAreaBounds, int maxLines, Size fitToSize)
        {
            // Clamps maxLines to MaxExpandedTextLines, so a caller asking for more than 16 lines
            // still gets 16.
            maxLines = Math.Min(MaxExpandedTextLines, maxLines);

            Point location = new Point(PicRightPosition + extendedAreaBounds.Left, extendedAreaBounds.Top + (SubjectVisible ? 14 : 0));
            int width = extendedAreaBounds.Width - PicRightPosition - paddingLeft - RightMarginWidth;
            if (RTL)
            {
                width = PicLeftPosition - paddingLeft - RightMarginWidth;
                location.X = RightMarginWidth;
            }

            // A collapsed draw also triggers the one-time measurement and records how many lines
            // it drew. An expanded draw uses the measured count instead.
            if (!showingTextExpanded)
            {
                GraphicAssistant.TextRectNoFrame(g, CommentText, TextFont, BackgroundBrushColor, TextBrushColor, location, width, maxLines, 0, 0, fitToSize.Width, 0, fitToSize.Height, RTL);
                CalcTextRequiredLines(maxLines);
                currentTextLinesNumber = maxLines;
            }
            else
            {
                GraphicAssistant.TextRectNoFrame(g, CommentText, TextFont, BackgroundBrushColor, TextBrushColor, location, width, ExpandedTextLinesNumber, 0, 0, fitToSize.Width, 0, fitToSize.Height, RTL);
            }
        }

        /// <summary>
        /// Line count that UpdateBounds passes to the measurement.
        /// </summary>
        protected virtual int NumberOfTextLines
        {
            get
            {
                return TextAreaDefaultNumberOfLines;
            }
        }

        /// <summary>
        /// Unchanged bounds return at once, so repeated layout passes do not remeasure. After a
        /// real change the text is measured again. One extra line is allowed when the subject is
        /// hidden, because the text then starts at the top (5 instead of 4 by default).
        /// </summary>
        public override void UpdateBounds(Rectangle newBounds)
        {
            if (bounds.Equals(newBounds))
                return;
            base.UpdateBounds(newBounds);

            textRequiredInitialized = false;
            CalcTextRequiredLines(NumberOfTextLines + (SubjectVisible ? 0 : 1));
        }

        /// <summary>
        /// Extra pixels added to or removed from Height, on top of 13 per text line, when toggling
        /// More/Less.
        /// </summary>
        protected virtual int ExtraHeightForText
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Grows the item by 13 pixels per extra line plus the padding. Expanding from 4 to 9 lines
        /// adds 5 * 13 + 4 = 69. The guard stops a second call from growing it twice.
        /// </summary>
        protected virtual void ShowMoreFromComment()
        {
            if (showingTextExpanded)
                return;
            showingTextExpanded = true;
            Height += (ExpandedTextLinesNumber - currentTextLinesNumber) * 13 + ExtraHeightForText;
        }

        /// <summary>
        /// Removes the same amount ShowMoreFromComment added. The height is restored only if both
        /// line counts stay unchanged between expanding and collapsing.
        /// </summary>
        protected virtual void ShowLessFromComment()
        {
            if (!showingTextExpanded)
                return;
            showingTextExpanded = false;
            Height -= (ExpandedTextLinesNumber - currentTextLinesNumber) * 13 + ExtraHeightForText;
        }

        /// <summary>
        /// A 30 by 14 link anchored 15 pixels above the bottom edge. It sits on the far right in
        /// LTR and at the left padding in RTL, so it follows Height when the item grows or shrinks.
        /// </summary>
        protected virtual Rectangle showMoreOrLessTextRectangle
        {
            get
            {
                if (RTL)
                    return new Rectangle(paddingLeft + 1, Height - originalMsgIndicatorWidth, 30, 14);
                else
                    return new Rectangle(Width - 33, Height - originalMsgIndicatorWidth, 30, 14);
            }
        }


        /// <summary>
        /// The first call creates and initialises the link hot spot. Later calls move it to the
        /// current bottom edge and reinitialise it, so the caption is rebuilt from
        /// showingTextExpanded.
        /// </summary>
        public void UpdateShowMoreLessButton()
        {
            if (showMoreOrLessTextSpot == null)
            {
                showMoreOrLessTextSpot = new HotSpot2(this);

                showMoreOrLessTextSpot.ControlType = typeof(QuameLiaWallControlFactory.LinkSmallOver);
                showMoreOrLessTextSpot.InstantiateStrategy = showMoreOrLessTextInst;
                showMoreOrLessTextSpot.Bounds = showMoreOrLessTextRectangle;
                showMoreOrLessTextSpot.DeactivateOnLostFocus = true;
                showMoreOrLessTextSpot.DeactivateOnMouseLeave = true;
                AddHotSpot(showMoreOrLessTextSpot);
                InitSpot(showMoreOrLessTextSpot);
            }
            else
            {
                showMoreOrLessTextSpot.Bounds = showMoreOrLessTextRectangle;
                ReInitSpot(showMoreOrLessTextSpot);
            }
        }

        /// <summary>
        /// The caption shows More while collapsed and Less while expanded. Each time the control is
        /// set up, a click handler is attached to it.
        /// </summary>
        protected virtual void showMoreOrLessTextInst(IComeToLife control, HotSpot2 placeHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, placeHolder);

            LinkOver plainLink = control as LinkOver;
            if (plainLink == null)
                return;

            plainLink.LinkBehavior = LinkBehavior.HoverUnderline;
            plainLink.BackColor = BackgroundBrushColor;
            plainLink.LinkColor = Theme.Colors.LinkFontColor;
            String txtCaption = (!showingTextExpanded) ? "More" : "Less";
            plainLink.SetTextAndToolTip(txtCaption, null, false);
            plainLink.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);

        }

        /// <summary>
        /// Deactivates the link before Height changes, then toggles the state and moves the link
        /// inside one BeginUpdate/EndUpdate pair. The tree recalculates its scroll range afterwards
        /// because this item's height has changed.
        /// </summary>
        protected virtual void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel link = sender as LinkLabel;
            if (link == null)
                return;
            showMoreOrLessTextSpot.Deactivate();
            BeginUpdate();
            {
                if (showingTextExpanded)
                {
                    ShowLessFromComment();
                }
                else
                {
                    ShowMoreFromComment();
                }
                UpdateShowMoreLessButton();
            }

            EndUpdate(true);
            Extender.Tree.ForceUpdateScrollMaximum();

            Extender.Tree.Refresh();
        }

        /// <summary>
        /// Puts PicImage into the picture box; controls that are not picture boxes are left alone.
        /// </summary>
        private void picInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(obj, controlPlaceHolder);

            IPictureBox plainPic = obj as IPictureBox;
            if (plainPic == null)
                return;

            UpdatePicture(plainPic, PicImage);
        }

        /// <summary>
        /// When called from a thread other than the control's own, it re-enters itself through
        /// Invoke with the same arguments. An exception while assigning the image is written to
        /// debug output and does not propagate.
        /// </summary>
        private static void UpdatePicture(IPictureBox pic, Image image)
        {

            if (pic.InvokeRequired)
            {
                System.Action<IPictureBox, Image> simpleAction = new System.Action<IPictureBox, Image>(UpdatePicture);
                pic.Invoke(simpleAction, new object[] { pic, image });
            }
            else
            {
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                try
                {
                    pic.Image = image;
                }
                catch (Exception exe)
                {
                    Debug.WriteLine("picture probably disposed.");
                    Debug.WriteLine(exe.Message);
                    Debug.WriteLine(exe.StackTrace);
                }
                // In case the picture was transparent
                pic.BackColor = Color.White;
            }
        }

        public ContactClass Owner {
            get
            {
                // SenderID 0 is shown as the current user. A contact is cached once found. If
                // GenerateContact returns null, the lookup is tried again on the next access. A feed without a data
                // provider (Testing1's feed) looks the contact up in the factory.
                if (owner == null)
                    owner = item.SenderID == 0 ? UIConfigurationProxy.Me : DataProvider != null ? DataProvider.GenerateContact(item.SenderID) : QuariVia.Assistants.ElementsFactory.Instance.GenerateContact(item.SenderID);
                return owner;
            }
        }

        /// <summary>
        /// Skips controls that are being or have been disposed. When an owner is found, the link
        /// shows the owner's caption with a "By ..." tooltip, and a click handler is attached.
        /// Otherwise the text is cleared.
        /// </summary>
        private void senderLinkInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(obj, controlPlaceHolder);

            ILink plainLink = obj as ILink;
            if (plainLink == null || plainLink.control.Disposing || plainLink.control.IsDisposed)
                return;

            plainLink.BackColor = BackgroundBrushColor;
            plainLink.RightToLeft = (RTL) ? RightToLeft.Yes : RightToLeft.No;
            plainLink.ActiveLinkColor = Color.Black;
            plainLink.LinkColor = Theme.Colors.Wall.Sender;
            plainLink.LinkBehavior = LinkBehavior.HoverUnderline;
            

            if (Owner != null)
            {
                plainLink.MouseClick += new MouseEventHandler(ownerLink_MouseClick);
                plainLink.SetTextAndToolTip(Owner.Caption, String.Format("By {0}", Owner.Caption), false);
            }
            else
            {
                plainLink.SetTextAndToolTip(string.Empty, null, false);
            }
        }

        private void ownerLink_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only left clicks act; they open the contact page for the owner's ID.
        /// </summary>
        private void ownerLink_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                LocalDriversEngine.Instance.OpenContactPage(Owner.ID);

            }

        }

        private void OnOwnerClick(object sender, EventArgs e)
        {
            Extender.UIFacade.DrillDown(Owner);
        }

        /// <summary>
        /// Subject strip on the top row, 14 pixels high. In LTR with Width 300, PicDim 38 and no
        /// margin it spans x = 45 with width 300 - 43 - 2 - 0 = 255. In RTL it starts after the
        /// right margin and ends before the picture column.
        /// </summary>
        protected virtual Rectangle SubjectRect
        {
            get
            {
                int w = Width - PicRightPosition - paddingLeft - RightMarginWidth;
                int x = PicRightPosition + paddingLeft;
                if (RTL)
                {
                    w = PicLeftPosition - paddingLeft - RightMarginWidth;
                    x = RightMarginWidth;
                }
                return new Rectangle(x, 1, w, 14);
            }
        }

        /// <summary>
        /// With the subject visible and no hot spot yet, one is created only when the item is wider
        /// than 200. Once it exists, later calls resize and re-add it while wide enough and remove
        /// it when too narrow. A hidden subject leaves everything unchanged.
        /// </summary>
        protected virtual void InitSubjectControl()
        {
            if (SubjectVisible && subjectSpot == null)
            {
                if (InnerWidth > subjectMinItemWidthRequired)
                {
                    subjectSpot = new HotSpot2(this);
                    subjectSpot.ControlType = typeof(QuameLiaWallControlFactory.LinkSmallBoldOver);
                    subjectSpot.Bounds = SubjectRect;
                    subjectSpot.InstantiateStrategy = subjectInst;

                    AddHotSpot(subjectSpot);
                }
            }
            else
            {
                if (SubjectVisible)
                {
                    if (InnerWidth > subjectMinItemWidthRequired)
                    {
                        subjectSpot.Bounds = SubjectRect;
                        AddHotSpot(subjectSpot);
                    }
                    else
                    {
                        RemoveHotSpot(subjectSpot);
                    }
                }
            }
        }

        /// <summary>
        /// An empty or null caption is shown as "No Subject.".
        /// </summary>
        protected virtual String Subject
        {
            get
            {
                return (!string.IsNullOrEmpty(item.Caption)) ? item.Caption : NoSubject;
            }
        }
        /// <summary>
        /// Sets up the bold subject link in black with a hover underline and attaches the click
        /// handler.
        /// </summary>
        protected virtual void subjectInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(obj, controlPlaceHolder);

            ILink plainLink = obj as ILink;
            if (plainLink == null || plainLink.control.IsDisposed || plainLink.control.Disposing)
                return;

            plainLink.BackColor = BackgroundBrushColor;
            plainLink.SetTextAndToolTip(Subject, null, false);
            plainLink.ActiveLinkColor = Color.Black;
            plainLink.LinkColor = Color.Black;
            plainLink.LinkBehavior = LinkBehavior.HoverUnderline;

            plainLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnSubjectMouseClick);
        }

        protected virtual void OnSubjectMouseClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
            }
        }

        protected virtual String RecievedDateFormatString
        {
            get
            {
                return "Received Date: {0}";
            }
        }

        /// <summary>
        /// DateTime.MinValue counts as no date and gives NoRecievedDate. Any other value is turned
        /// into a friendly day string.
        /// </summary>
        private String ReceivedDate
        {
            get
            {
                return ( !DateTime.MinValue.Equals(item.DateTime) ? TextTransformer.DateToFriendlyDateStringDays(item.DateTime, true) : NoRecievedDate );
            }
        }
        /// <summary>
        /// Short time followed by short date; used only in the date label's tooltip.
        /// </summary>
        private String ReceivedDateAndTime
        {
            get
            {
                return String.Format("{0} {1}", item.DateTime.ToShortTimeString(), item.DateTime.ToShortDateString());
            }
        }


        /// <summary>
        /// A 13-pixel-high label under the sender name, at y = 57 with the default PicDim of 38,
        /// and 39 pixels wide. In RTL it starts one pixel left of the picture column.
        /// </summary>
        protected virtual Rectangle DateRectangle
        {
            get
            {
                if (RTL)
                    return new Rectangle(PicLeftPosition - 1, PicDim + 19, DateWidth, 13);
                else
                    return new Rectangle(2, PicDim + 19, DateWidth, 13);

            }
        }

        /// <summary>
        /// The first call creates the label hot spot; later calls move it and reinitialise it so
        /// the text and colours are read again.
        /// </summary>
        protected virtual void InitDateSpot()
        {
            if (receivedDateSpot == null)
            {
                receivedDateSpot = new HotSpot2(this);
                receivedDateSpot.ControlType = typeof(QuameLiaWallControlFactory.LabelSmallOver);
                receivedDateSpot.Bounds = DateRectangle;
                receivedDateSpot.InstantiateStrategy = receivedDateInst;
                AddHotSpot(receivedDateSpot);
            }
            else
            {
                receivedDateSpot.Bounds = DateRectangle;
                ReInitSpot(receivedDateSpot);
            }


        }

        /// <summary>
        /// Fills the date label. Its RightToLeft is set to the opposite of the item's RTL flag. The
        /// tooltip shows the full time and date, or nothing when the date is missing.
        /// </summary>
        private void receivedDateInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(obj, controlPlaceHolder);

            ILabel plainLabel = obj as ILabel;
            if (plainLabel == null)
                return;
            plainLabel.BackColor = BackgroundBrushColor;
            plainLabel.AutoSize = false;

            plainLabel.Text = ReceivedDate;
            plainLabel.RightToLeft = (RTL) ? RightToLeft.No : RightToLeft.Yes;
            plainLabel.ForeColor = Color.FromArgb(131, 131, 131);
            plainLabel.CustomToolTip = (!DateTime.MinValue.Equals(item.DateTime)) ? String.Format(RecievedDateFormatString, ReceivedDateAndTime) : NoRecievedDate;
        }

        /// <summary>
        /// Attachments button at y = 17, 18 by 16, placed against the far edge. In LTR with Width
        /// 300 it sits at x = 281; in RTL it sits at x = 1.
        /// </summary>
        protected virtual Rectangle AttachmentsSpotBounds
        {
            get
            {
                if (RTL)
                    return new Rectangle(1, 17,
                        attachmentsIndicatorWidth, attachmentsIndicatorHeight);
                else
                    return new Rectangle(Width - 1 - attachmentsIndicatorWidth, 17,
                        attachmentsIndicatorWidth, attachmentsIndicatorHeight);
            }
        }

        /// <summary>
        /// Does nothing for items without attachments. Otherwise it creates the button hot spot on
        /// the first call and moves and reinitialises it afterwards.
        /// </summary>
        protected void InitAttachmentIndicator()
        {

            if (!item.HasAttachments)
                return;

            if (attachmentsSpot == null)
            {
                attachmentsSpot = new HotSpot2(this);

                attachmentsSpot.ControlType = typeof(ExAttachmentOver);
                attachmentsSpot.InstantiateStrategy = attachmentsIndicatorInst;
                attachmentsSpot.DeactivateOnLostFocus = false;
                attachmentsSpot.DeactivateOnMouseLeave = true;
                attachmentsSpot.Bounds = AttachmentsSpotBounds;

                AddHotSpot(attachmentsSpot);
                InitSpot(attachmentsSpot);
            }
            else
            {
                attachmentsSpot.Bounds = AttachmentsSpotBounds;
                ReInitSpot(attachmentsSpot);
            }
        }

        /// <summary>
        /// Attaches the click handler and matches the button's background to the item's background.
        /// </summary>
        private void attachmentsIndicatorInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, controlPlaceHolder);

            IButton btn = control as IButton;

            if (btn == null)
            {
                return;
            }

            btn.Click += new EventHandler(attachmentButton_Click);
            btn.BackColor = BackgroundBrushColor;
        }

        /// <summary>
        /// After the toggle hook, the button is deactivated and its hot spot reinitialised, so it
        /// is rebuilt on the next activation.
        /// </summary>
        private void attachmentButton_Click(object sender, EventArgs e)
        {

            ToggleAttachmnets();
            Manager.Deactivate(attachmentsSpot, false);
            ReInitSpot(attachmentsSpot);
            Invalidate();
        }

        /// <summary>
        /// Does nothing here; it is virtual so a derived type can respond to the attachments
        /// button.
        /// </summary>
        public virtual void ToggleAttachmnets()
        {

        }

        /// <summary>
        /// Small button next to the picture on the text's first row, 14 pixels lower when the
        /// subject is shown. In LTR with PicDim 38 it sits at x = 45 and y = 15.
        /// </summary>
        protected virtual Rectangle OriginalMessageRect
        {
            get
            {
                if (RTL)
                    return new Rectangle(PicLeftPosition - paddingLeft - originalMsgIndicatorWidth, 1 + (SubjectVisible ? 14 : 0),
                                         originalMsgIndicatorWidth, 13);
                else
                    return new Rectangle(PicRightPosition + paddingLeft,  1 + (SubjectVisible ? 14 : 0), 
                        originalMsgIndicatorWidth, 13); 
               
            }
        }

        /// <summary>
        /// Only items flagged to show an original message get this button. It is created once and
        /// moved and reinitialised on later calls.
        /// </summary>
        protected void InitOriginalMsgIndicator()
        {

            if (!item.ShowOriginalMessage)
                return;

            if (originalMsgIndicatorSpot == null)
            {
                originalMsgIndicatorSpot = new HotSpot2(this);

                originalMsgIndicatorSpot.ControlType = typeof(ExShowOriginalMessageButtonOver);
                originalMsgIndicatorSpot.Bounds = OriginalMessageRect;
                originalMsgIndicatorSpot.InstantiateStrategy = OriginalMsgIndicatorInst;
                originalMsgIndicatorSpot.DeactivateOnLostFocus = false;
                originalMsgIndicatorSpot.DeactivateOnMouseLeave = true;

                AddHotSpot(originalMsgIndicatorSpot);
                InitSpot(originalMsgIndicatorSpot);
            }
            else
            {
                originalMsgIndicatorSpot.Bounds = OriginalMessageRect;
                ReInitSpot(originalMsgIndicatorSpot);
            }
        }

        /// <summary>
        /// The tooltip carries the original message text when the control supports custom tooltips.
        /// </summary>
        private void OriginalMsgIndicatorInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, controlPlaceHolder);
            
            IButton btn = control as IButton;

            if (btn == null)
                return;

            IHaveCustomTooltip customToolTip = control as IHaveCustomTooltip;
            if (customToolTip != null)
                customToolTip.CustomToolTip = item.OriginalMessage;

            btn.Click += new EventHandler(OriginalMsgIndicator_Click);
            btn.BackColor = BackgroundBrushColor;
        }

        private void OriginalMsgIndicator_Click(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// 16 by 16 button at the top far corner. In LTR with Width 300 it sits at x = 282.
        /// </summary>
        private Rectangle RecipientsIndicatorRect
        {
            get
            {
                if (RTL)
                    return new Rectangle(paddingLeft, 1,
                        recipientsIndicatorWidth, recipientsIndicatorWidth);
                else
                    return new Rectangle(Width - paddingLeft - recipientsIndicatorWidth, 1,
                        recipientsIndicatorWidth, recipientsIndicatorWidth);
            }
        }


        public virtual bool IsEmail
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True only when there is a recipients text to show in the tooltip.
        /// </summary>
        protected virtual bool ShowRecipientsIndicator
        {
            get
            {
                return !string.IsNullOrEmpty(RecipientsString);
            }
        }


        protected virtual Type RecipientsIndicatorType
        {
            get
            {
                return typeof(ExShowRecipients);
            }
        }


        /// <summary>
        /// When shown, it sets hasRightMargin, so every later RightMarginWidth read reserves 18
        /// pixels beside the subject and body text.
        /// </summary>
        protected void InitRecipientsIndicator()
        {

            if (!ShowRecipientsIndicator)
                return;

            hasRightMargin = true;

            if (recipientsIndicatorSpot == null)
            {
                recipientsIndicatorSpot = new HotSpot2(this);

                recipientsIndicatorSpot.ControlType = RecipientsIndicatorType;
                recipientsIndicatorSpot.Bounds = RecipientsIndicatorRect;
                recipientsIndicatorSpot.InstantiateStrategy = RecipientsIndicatorInst;
                recipientsIndicatorSpot.DeactivateOnLostFocus = false;
                recipientsIndicatorSpot.DeactivateOnMouseLeave = true;

                AddHotSpot(recipientsIndicatorSpot);
                InitSpot(recipientsIndicatorSpot);
            }
            else
            {
                recipientsIndicatorSpot.Bounds = RecipientsIndicatorRect;
                ReInitSpot(recipientsIndicatorSpot);
            }
        }

        /// <summary>
        /// Built once, guarded by recipientsStringLoaded. It stays null when the item has no
        /// recipients text or when its single recipient is the current user. Otherwise it holds
        /// "Recipients: " followed by the contacts' names.
        /// </summary>
        private string RecipientsString
        {
            get
            {
                if (recipientsString == null && !recipientsStringLoaded)
                {
                    recipientsStringLoaded = true;
                    if (!string.IsNullOrEmpty(item.RecipientsString))
                    {
                        if (item.Recipients != null && item.Recipients.Count == 1)
                        {
                            if (UIConfigurationProxy.IsItMe(item.Recipients[0]))
                                return null;
                        }

                        recipientsString = "Recipients: " + More.Generics.ListToString<ContactClass>(item.Recipients, ",", ".", Converters.ContactToNameString);
                    }
                }
                return recipientsString;
            }
        }

        /// <summary>
        /// The tooltip shows the recipients text, and a click handler is attached.
        /// </summary>
        private void RecipientsIndicatorInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, controlPlaceHolder);
            
            IButton btn = control as IButton;

            if (btn == null)
                return;

            IHaveCustomTooltip customToolTip = control as IHaveCustomTooltip;
            if (customToolTip != null)
                customToolTip.CustomToolTip = RecipientsString;

            btn.Click += new EventHandler(RecipientsIndicator_Click);
            btn.BackColor = BackgroundBrushColor;
        }

        /// <summary>
        /// For items that are not emails, it opens a centred text window with the body, or the
        /// original message when the body is empty. The caption is "Comment:" when ThreadID is
        /// positive and "Conversation:" otherwise. For emails it asks the requests gateway to open
        /// the item.
        /// </summary>
        private void RecipientsIndicator_Click(object sender, EventArgs e)
        {
            if (!IsEmail)
            {
                MoreTextWindow l_win = new MoreTextWindow();
                l_win.StartPosition = FormStartPosition.CenterScreen;

                string contents = item.BodyPlainText;
                if (string.IsNullOrEmpty(contents))
                    contents = item.OriginalMessage;

                l_win.TextContent = contents;
                l_win.CaptionText = (item.ThreadID > 0 ) ? "Comment:" : "Conversation:";
                l_win.Title = item.Caption;
                l_win.Show(new DialogParent(this.Tree.Handle));
            }
            else
            {
                OutlookRequestsGateway.Instance.FireOpenItem(item.ObjectID, item.ID);
                Invalidate();
            }
        }

        public override void SetHover()
        {
            base.SetHover();
        }

        public override void OnClearHover()
        {
            base.OnClearHover();

            bool dirty = false;

            if (dirty)
            {
                Invalidate();
            }
        }


        /// <summary>
        /// Applies the selected look. The dispose guard stops a late event from touching brushes
        /// after Dispose has begun.
        /// </summary>
        protected virtual void OnSelect(object sender, EventArgs e)
        {
            if (disposed || disposing)
                return;

            BackgroundBrush = Theme.Brushes.ListBackgroundBrushCopy;
            ShowOutline = true;
            OutlinePen = Theme.Pens.ActionItemOutlineUnreadCopy;

            this.Repaint();
        }

        /// <summary>
        /// Returns to the unselected look, which still depends on Highlighted.
        /// </summary>
        protected virtual void OnDeSelect(object sender, EventArgs e)
        {
            if (disposed || disposing)
                return;

            BackgroundBrush = BackgroundBrushClassDefault;
            ShowOutline = Highlighted;
            OutlinePen = OutlinePenClassDefault;

            this.Repaint();
        }
        /// <summary>
        /// Left empty so that a single click on the item does nothing.
        /// </summary>
        public override void OnClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// A left double-click asks the requests gateway to open the underlying item.
        /// </summary>
        public override void OnDoubleClick(object sender, MouseEventArgs e)
        {
            if (disposed || disposing)
                return;

            if (e.Button == MouseButtons.Left)
                OutlookRequestsGateway.Instance.FireOpenItem(item.ObjectID, item.ID);
        }

        public override void Clean()
        {
            base.Clean();
        }

        /// <summary>
        /// disposing is set first so that selection handlers arriving during teardown return early.
        /// The picture is released only when the provider did not mark it as cached. The entry
        /// object is disposed here too, so this feed item owns it.
        /// </summary>
        public override void Dispose()
        {
            disposing = true;

            SelectEvent -= this.OnSelect;
            DeSelectEvent -= this.OnDeSelect;

            if (PicImage != null && !cachedPicture)
            {
                PicImage.Dispose();
            }
            if (item != null)
                item.Dispose();

            base.Dispose();
        }
    }
}
