/*
 * Base wall row for one content item of type T. It paints a received-date block and a left-margin
 * date, and lays out interactive child controls as hot spots: sender and subject links, comments
 * badge, star and followers count, confidential toggle, actions and comment buttons, decision
 * choices, attachments strip and an inline comment editor. Their pixel bounds come from fixed
 * constants measured from the row's Left and Width. Each spot has an ...Inst callback that, when
 * the spot's control comes to life, fixes its location if asked, casts it to the expected type
 * (returning quietly on mismatch), copies item data and the current background colour into it, and
 * wires handlers. SetHover adds the top-right spots and OnClearHover removes them.
 * OpenWriteComment grows the row, scrolls the tree and locks the wall until CloseWriteComment
 * reverses all three.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Controls.Complex.Tags;
using AlriTia.Controls.Complex.Workspace;
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Controls.Wall.Controls;
using static AlriTia.Controls.Wall.Controls.WallLinksStrip;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Data.Menus.ContactMenu;
using AlriTia.SimpleControls.Buttons;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Extra;
using AlriTia.Properties;
using AlriTia.Proxies;
using AlriTia.Windows;
using static AlriTia.Extra.MoreQuameLia;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.Controls.Wall.Items
{
	public abstract class BaseElementWallItem<T> : WallDrawableGroup2<T> where T : BaseContentClass
	{
		/// <summary>
		/// Shown in the picture spot by picInst; Dispose only drops this reference and does not
		/// dispose the image.
		/// </summary>
		public Image picImage;
		/// <summary>
		/// Disposed and reset to null by Clean.
		/// </summary>
		private Image stateIndicatorImage;

		public const int DefaultHeight = 40;
		/// <summary>
		/// Tag controls loaded into the tags strip by tagsStripInst; Clean disposes each one before
		/// dropping the array.
		/// </summary>
		private ToolStripTagControl[] tagsStripCollection;
		/// <summary>
		/// Share-with controls disposed and released by Clean.
		/// </summary>
		private ToolStripShareWithControl[] groupsAndContactsCollection;

		/// <summary>
		/// Width of the star spot; InitFollowers also uses it to place the followers count just
		/// right of the star.
		/// </summary>
		protected int FollowWidth = 18;
		private int FollowersTextWidth = 40;
		private const int picLeftPadding = 2;
		private const int confidentialWidth = 18;
		private const int commentsIndicatorWidth = 23;
		/// <summary>
		/// Picture size in pixels; together with the two paddings it gives PicRightPosition = Left
		/// + 1 + 2 + 32 + 3 = Left + 38.
		/// </summary>
		private const int picDim = 32;
		private const int leftSpaceAfterPic = 3;

		private const int sharedWithLabelWidth = 110;
		private const int senderNameDefaultWidth = 110;

		private const int tagsMinItemWidthRequired = 150;
		private const int groupsMinItemWidthRequired = 50;
		/// <summary>
		/// UpdateSubjectSize only resizes the subject spot when InnerWidth is larger than this.
		/// </summary>
		private const int subjectMinItemWidthRequired = 200;

		/// <summary>
		/// Caption shown when item.Caption is null or empty.
		/// </summary>
		private const string NoSubject = "No Subject.";
        private const int actionsButtonWidth = 71;
        private const int commentButtonWidth = 16;
        /// <summary>
        /// Height of the inline comment editor spot, and the default amount the row grows while the
        /// editor is open.
        /// </summary>
        protected const int WriteCommentHeight = 94;
        /// <summary>
        /// Set by SetHover and cleared by OnClearHover; while true, InitConfidentialButton shows
        /// the toggle even for a non-confidential item.
        /// </summary>
        protected bool IsHover = false;
        /// <summary>
        /// Guards OpenWriteComment and CloseWriteComment so repeated calls neither grow nor shrink
        /// the row twice.
        /// </summary>
        private bool WriteCommentOpen = false;

		#region Spot Declarations
		private HotSpot2 picSpot;
		private HotSpot2 senderSpot;
		private HotSpot2 subjectSpot;
		private HotSpot2 sharedWithSpot;
		private HotSpot2 tagsSpot;
		private HotSpot2 commentsIndicatorSpot;
		private HotSpot2 followSpot;
		private HotSpot2 followersSpot;
		private HotSpot2 choicesLineSpot;
		private HotSpot2 confidentialSpot;
		private HotSpot2 actionsHotSpot;
		private HotSpot2 commentHotSpot;
		/// <summary>
		/// Spot for the inline comment editor; it is created on open and set back to null on close.
		/// </summary>
		private HotSpot2 WriteComment;
		protected HotSpot2 attachmentsSpot;
		#endregion Spot Declarations

		/// <summary>
		/// Built lazily by ChoicesLine from item.Decisions and then kept.
		/// </summary>
		private IWallLinkItem[] choicesLine;
		private ToolStripTagControl[] attachmentsColletion;
		/// <summary>
		/// Built once by AttachmentsLine from item.Attachments.
		/// </summary>
		private ToolStripAttachmentControl[] attachmentsLine;

		private Image picDefault;

		/// <summary>
		/// Cached comments badge bitmap; Repaint drops the reference so it is regenerated, and
		/// Clean disposes it.
		/// </summary>
		private Image commentsIndicatorBitmap;

		#region Constructor
	    /// <summary>
	    /// Subscribes the selection handlers so selecting or deselecting the row changes its
	    /// background and outline.
	    /// </summary>
	    protected BaseElementWallItem()
		{
			senderNameWidth = senderNameDefaultWidth;
		
			SelectEvent += OnSelect;
			DeSelectEvent += OnDeSelect;
		}
		#endregion Constructor

		#region Signed Properties
		protected virtual Boolean SubjectVisible { get { return true; } }
		protected virtual Boolean TagsVisible { get { return true; } }
		protected virtual Boolean ShareWithVisible { get { return true; } }
	    protected virtual bool StarIndicatorVisible{get {return true;}}
	    protected virtual Color RecievedDateBackColor { get { return BackgroundBrushColor; } }
		/// <summary>
		/// A 36 by 28 box at the row's Left, starting at BaseHeight, where DrawItemBackground
		/// paints the date text.
		/// </summary>
		protected virtual Rectangle RecievedDateRectangle { get { return new Rectangle(Left, BaseHeight, 36, 28); } }
		/// <summary>
		/// Two lines: day and abbreviated month, formatted with the invariant culture, then 24-hour
		/// time. The source is UpcomingDate in upcoming mode and RecievedDate otherwise.
		/// </summary>
		protected virtual string RecievedDateText
		{
			get
			{
				return Extender.UpcomingMode? string.Format("{0}\n{1}", item.UpcomingDate.ToString("dd-MMM", System.Globalization.DateTimeFormatInfo.InvariantInfo), item.UpcomingDate.ToString("HH:mm")) :
					string.Format("{0}\n{1}", item.RecievedDate.ToString("dd-MMM", System.Globalization.DateTimeFormatInfo.InvariantInfo), item.RecievedDate.ToString("HH:mm"));

			}
		}
		
		/// <summary>
		/// Also decides whether UpdateSubjectSize reserves 38 pixels for the badge when the row is
		/// not hovered.
		/// </summary>
		protected virtual Boolean ShowCommentsCountIndicator
		{
			get
			{
				return item.CommentsCount > 0;
			}
		}
		
		/// <summary>
		/// False here, so commentsIndicator_Click does nothing unless a subclass makes the row
		/// expandable.
		/// </summary>
		protected virtual Boolean Expandable{get{ return false;}}

		protected Boolean HasDecision
		{
			get
			{
				return item.Decisions != null && item.Decisions.Count>0 ;
			}
		}
		#endregion Signed Properties

		/// <summary>
		/// Only the right button opens the actions menu, placed at the current cursor position;
		/// other buttons are ignored.
		/// </summary>
		public override void OnClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				OpenActionsMenu(Control.MousePosition);
			}
		}
		/// <summary>
		/// Does nothing here; commentsIndicator_Click calls it with a synthetic two-click
		/// left-button event, so expandable subclasses react there.
		/// </summary>
		public override void OnDoubleClick(object sender, MouseEventArgs e) { }

		protected int PicLeftPosition
		{
			get
			{
				return Left + 1 + picLeftPadding;
			}
		}

		/// <summary>
		/// Right edge of the picture plus spacing, which is Left + 38; the sender name and
		/// shared-with label both start here.
		/// </summary>
		protected int PicRightPosition
		{
			get
			{
				return Left + 1 + picLeftPadding + picDim + leftSpaceAfterPic;
			}
		}

		protected int SenderNameLeftPosition
		{
			get
			{
				return PicRightPosition;
			}
		}

		private int SharedWithLabelLeft
		{
			get { return PicRightPosition; }
		}

		private int SharedWithLabelRight
		{
			get { return SharedWithLabelLeft + sharedWithLabelWidth; }
		}

		/// <summary>
		/// Override point for the sender column width; with the default of 110,
		/// SenderNameRightPosition is Left + 38 + 110 = Left + 148.
		/// </summary>
		protected virtual int SenderNameDefaultWidth
		{
			get { return senderNameDefaultWidth; }
		}

	    private int senderNameWidth;

		protected int SenderNameRightPosition
		{
			get
			{
				return SenderNameLeftPosition + SenderNameDefaultWidth;
			}
		}

		/// <summary>
		/// Sum of the top-right buttons and gaps: 4+71+4+16+2+18+4+23+6+9 = 157 pixels. The comment
		/// button sits at Width - 157, and a hovered subject is narrowed by this amount.
		/// </summary>
		private static int TopRightControlsWidth
		{
			get
			{
				return 4 + actionsButtonWidth + 4 + commentButtonWidth + 2 + confidentialWidth + 4 + commentsIndicatorWidth + 6 + 9; // button + confidential + comment + Comments + padding
			}
		}

		#region Subject Methods
		protected virtual String Subject
		{
			get
			{
				return String.IsNullOrEmpty(item.Caption) ? NoSubject : item.Caption;
			}
		}

		/// <summary>
		/// Uses the font of a temporary LinkBoldOver control when the manager supplies one, so
		/// subject text is measured in the font the link will render with; otherwise the theme
		/// default font is used.
		/// </summary>
		private Font ControlsFont
		{
			get
			{
				IComeToLife tempLink = Manager.GetTempControl(typeof(LinkBoldOver));
				return (tempLink != null && tempLink.control != null) ? tempLink.control.Font :
					MoreQuameLia.Theme.Fonts.DefaultFont;
			}
		}

		protected virtual SolidBrush BackgroundBrushClassDefault
		{
			get { return null; }
		}

		protected virtual Pen OutlinePenClassDefault
		{
			get { return null; }
		}

		/// <summary>
		/// Creates the star spot once and registers it only if the item is already starred; later
		/// calls just move it and re-initialise it. SetHover adds it separately, so an unstarred
		/// item shows the star only while hovered.
		/// </summary>
		private void InitFollowIndicator()
		{
            if (!StarIndicatorVisible) return;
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

		/// <summary>
		/// With the defaults, x = SharedWithLabelRight = Left + 38 + 110 = Left + 148, y = 22, and
		/// the size is 18 by 16.
		/// </summary>
		protected virtual Rectangle FollowRectangle
		{
			get { return new Rectangle(SharedWithLabelRight, 22, FollowWidth, commentButtonWidth); }
		}

        protected virtual bool ShowFollowersNumber { get { return true; } }

		/// <summary>
		/// The followers spot sits at Left + 148 + 2 + 18 = Left + 168, y = 24, 40 pixels wide.
		/// Once created it is always registered, whether or not the item is starred.
		/// </summary>
		private void InitFollowers()
		{
            if (!ShowFollowersNumber) return;
		    if (followersSpot == null)
			{
				followersSpot = new HotSpot2(this)
				{
					ControlType = typeof(ExFollowersIndicator),
					InstantiateStrategy = followersInst,
					Bounds = new Rectangle(SharedWithLabelRight + 2 + FollowWidth, 24, FollowersTextWidth, commentButtonWidth),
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
        /// Copies the following count and people into the indicator, with text such as "3 like it"
        /// for a count of 3.
        /// </summary>
        private void followersInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, controlPlaceHolder);

            ExFollowersIndicator followers = control as ExFollowersIndicator;
            if (followers == null)
                return;

            followers.NumberOfFollowers = item.FollowingCount;
            followers.FollowingPeople = item.Following;
            followers.AutoSize = false;
            followers.Text = string.Format("{0} like it", item.FollowingCount);
            followers.BackColor = BackgroundBrushColor;
        }

        /// <summary>
        /// Instance form that renders the badge with this row's TextFont.
        /// </summary>
        private Bitmap GenerateCommentsIndicatorBitmap()
        {
            return GenerateCommentsIndicatorBitmap(item, TextFont);
        }

        /// <summary>
        /// Returns null when CommentsCount is zero or negative. Otherwise it draws a 23 by 22
        /// bitmap: the read or new background image (chosen by NewCommentsCount), then the count in
        /// a 7-point font, centred in a 14 by 14 box at (4,5). The loaded background is disposed
        /// after drawing, and the caller owns the returned bitmap.
        /// </summary>
        public static Bitmap GenerateCommentsIndicatorBitmap(T item, Font font)
        {
            if (item.CommentsCount <= 0) return null;
            Bitmap comments = new Bitmap(commentsIndicatorWidth, 22);
            using (Graphics g = Graphics.FromImage(comments))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                using (Image back = item.NewCommentsCount <= 0 ? More.GetImage("ReadComments.png") : More.GetImage("NewComments.png"))
                    g.DrawImageUnscaled(back, 0, 0);

                using (Font small_font = new Font(font.FontFamily, 7))
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    string countText = item.CommentsCount.ToString();
                    g.DrawString(countText, small_font, Brushes.Black, new RectangleF(4, 5, 14, 14), new StringFormat { Alignment = StringAlignment.Center });
                }
            }
            return comments;
        }

        /// <summary>
        /// Loaded once on first use; Dispose releases it.
        /// </summary>
        public virtual Image PicDefault
        {
            get
            {
                if (picDefault == null) picDefault = More.GetImage("NoFace.png");
                return picDefault;
            }
        }
		#endregion Subject Methods

		#region Cleaning
		/// <summary>
		/// Runs base cleanup first, then releases each spot, control array and bitmap and sets the
		/// field to null, so a second call skips what is already gone.
		/// </summary>
		public override void Clean()
		{
			base.Clean();
			
			if (attachmentsSpot != null)
			{
				RemoveHotSpot(attachmentsSpot);
				attachmentsSpot.Clean();
				attachmentsSpot = null;
			}
			if (attachmentsColletion != null)
			{
				foreach (ToolStripTagControl tag in attachmentsColletion) tag.Dispose();
				Array.Clear(attachmentsColletion, 0, attachmentsColletion.Length);
				attachmentsColletion = null;
			}
			if (tagsStripCollection != null)
			{
			    foreach (ToolStripTagControl tag in tagsStripCollection)
			        tag.Dispose();
				Array.Clear(tagsStripCollection, 0, tagsStripCollection.Length);
				tagsStripCollection = null;
			}
			if (groupsAndContactsCollection != null)
			{
			    foreach (ToolStripShareWithControl groupOrContact in groupsAndContactsCollection)
			        groupOrContact.Dispose();
				Array.Clear(groupsAndContactsCollection, 0, groupsAndContactsCollection.Length);
				groupsAndContactsCollection = null;
			}
            if(actionsHotSpot != null)
            {
                actionsHotSpot.Clean();
                actionsHotSpot = null;
            }
            if (commentsIndicatorBitmap != null)
            {
                commentsIndicatorBitmap.Dispose();
                commentsIndicatorBitmap = null;
            }
            if (stateIndicatorImage != null)
            {
                stateIndicatorImage.Dispose();
                stateIndicatorImage = null;
            }
            
            // CloseWriteComment unlocks the wall through Manager, so it is only attempted while a
            // manager is attached.
            if (Manager != null) CloseWriteComment();
		}
		#endregion Cleaning

		#region Drawing
        /// <summary>
        /// Paints the base background, then the date text in gray 7-point type on
        /// RecievedDateBackColor; a subclass returning an empty date text suppresses the block.
        /// </summary>
        public override void DrawItemBackground(Graphics g, Rectangle bounds)
        {
            base.DrawItemBackground(g, bounds);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            if (!string.IsNullOrEmpty(RecievedDateText))
            {
                using (Font textFont = new Font(TextFont.FontFamily, 7))
                    TextRenderer.DrawText(g, RecievedDateText,
                                          textFont,
                                          RecievedDateRectangle, Color.Gray,
                                          RecievedDateBackColor);
            }
        }

		#region Link Initializations
		/// <summary>
		/// Skips setup when the link's control is disposed or being disposed. Otherwise it shows
		/// the sender name in the theme's sender colour and wires left-click drill-down and
		/// right-click menu handlers.
		/// </summary>
		private void senderLinkInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILink senderLink = obj as ILink;
            if (senderLink == null || senderLink.control.IsDisposed || senderLink.control.Disposing) return;
            {
                senderLink.BackColor = BackgroundBrushColor;
                senderLink.SetTextAndToolTip(item.SenderName, null, false);
                senderLink.ActiveLinkColor = Color.Black;
                senderLink.LinkColor = MoreQuameLia.Theme.Colors.Wall.Sender;
                senderLink.LinkBehavior = LinkBehavior.HoverUnderline;
                senderLink.Click += OnSenderClick;
                senderLink.MouseClick += senderLink_MouseClick;
            }
		}

		/// <summary>
		/// Any button selects the row and refreshes the tree; only the right button also opens a
		/// wall menu for the sender. Nothing happens until the extender, its UI facade and the tree
		/// all exist.
		/// </summary>
		void senderLink_MouseClick(object sender, MouseEventArgs e)
		{
			if (Extender == null || Extender.UIFacade == null || Tree == null) return;
            Select();
            Tree.Refresh();
			if (e.Button == MouseButtons.Right) 
				ContextMenusManager.OpenMenu(Control.MousePosition,
				                             new WallMenu(item.Sender, Extender.UIFacade), "WallItem");
		}

		/// <summary>
		/// Drills into the sender only after the side bar has been created.
		/// </summary>
		private void OnSenderClick(object sender, EventArgs e)
		{
			if (Extender != null && Extender.UIFacade != null && Extender.UIFacade.SideBarCreated)
				Extender.UIFacade.DrillDown(item.Sender);
		}

		/// <summary>
		/// Shows Subject in black with hover underline and wires single-click, double-click and
		/// right-click handlers.
		/// </summary>
		private void subjectInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);

			
			ILink subjectLink = obj as ILink;
			if (subjectLink == null || subjectLink.control.IsDisposed || subjectLink.control.Disposing) return;
			{
				subjectLink.BackColor = BackgroundBrushColor;
				subjectLink.SetTextAndToolTip(Subject, null, false);
				subjectLink.ActiveLinkColor = Color.Black;
				subjectLink.LinkColor = Color.Black;
				subjectLink.LinkBehavior = LinkBehavior.HoverUnderline;
				subjectLink.Click += OnSubjectClick;
                subjectLink.DoubleClick += OnSubjectDoubleClick;
				subjectLink.MouseClick += OnSubjectMouseClick;

			}
		}

	    /// <summary>
	    /// Reports the selection to the Outlook gateway using the item's object and item IDs before
	    /// selecting the row locally.
	    /// </summary>
	    protected virtual void OnSubjectClick(object sender, EventArgs e)
		{
            OutlookRequestsGateway.Instance.FireWallSelectionChange(item.ObjectID, item.ID, false);
			Select();
			Tree.Refresh();
		}

        /// <summary>
        /// Opens the item outside the wall through the external-open visitor.
        /// </summary>
        protected virtual void OnSubjectDoubleClick(object sender, EventArgs e)
        {
            ExternalOpenVisitorManager.ExternalOpen(item);
        }

		protected virtual void OnSubjectMouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) 
			{
				Tree.Refresh();
				OpenActionsMenu(Control.MousePosition);
			}
		}
		#endregion Link Intializations

		#region Small Comments Indicator
		/// <summary>
		/// Reuses the cached badge bitmap or generates and caches a new one; with no comments the
		/// image is null.
		/// </summary>
		private void commentsIndicatorInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);
		    IExCommentsIndicator comments = obj as IExCommentsIndicator;
		    if (comments == null) return;
			{
				comments.SizeMode = PictureBoxSizeMode.Normal;
				comments.Image = commentsIndicatorBitmap ?? (commentsIndicatorBitmap = GenerateCommentsIndicatorBitmap());
				comments.BackColor = BackgroundBrushColor;
				comments.Click += commentsIndicator_Click;
				comments.CommentsNumber = item.CommentsCount;
                comments.NewCommentsNumber = item.NewCommentsCount;
			}
		}

		/// <summary>
		/// Drops the cached badge without disposing it, so the next instantiation redraws it from
		/// the current counts.
		/// </summary>
		public override void Repaint()
		{
			commentsIndicatorBitmap = null;
		    base.Repaint();
		}

		/// <summary>
		/// Only expandable rows react: they simulate a double click, re-initialise the badge spot
		/// and refresh the tree.
		/// </summary>
		private void commentsIndicator_Click(object sender, EventArgs e)
		{
			if (Expandable)
			{
				OnDoubleClick(sender, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
				ReInitSpot(commentsIndicatorSpot);
				Tree.Refresh();
			}
		}
		#endregion Small Comments Indicator

	    private bool confidential;
	    /// <summary>
	    /// Local flag the toggle shows; confidentialButton_Click copies it into the item and
	    /// commits it.
	    /// </summary>
	    public bool Confidential
	    {
	        get { return confidential; }
	        set { confidential = value; }
	    }

        /// <summary>
        /// There are three cases. Not confidential and not hovered: the spot is unregistered but
        /// kept. No spot yet: one is created at x = Width - 44 - 23 - 2 = Width - 69, 18 by 16.
        /// Otherwise the existing spot is moved there and registered again.
        /// </summary>
        protected void InitConfidentialButton()
        {
            if(!Confidential && !IsHover)
            {
                if (confidentialSpot != null)
                    RemoveHotSpot(confidentialSpot);
            }
            else if (confidentialSpot == null)
            {
                confidentialSpot = new HotSpot2(this)
                    {
                        ControlType = typeof(ExConfidentialButton),
                        Bounds = new Rectangle(Width - 44-commentsIndicatorWidth - 2, 1, confidentialWidth, commentButtonWidth),
                        InstantiateStrategy = confidentialInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = true
                    };
                AddHotSpot(confidentialSpot);
                InitSpot(confidentialSpot);
            }
            else
            {
                confidentialSpot.Bounds = new Rectangle(Width - 44 - commentsIndicatorWidth - 2, 1, confidentialWidth,
                                                        commentButtonWidth);
                AddHotSpot(confidentialSpot);
            }
        }

        /// <summary>
        /// Returns true only when it actually removed the spot, which lets OnClearHover know a
        /// repaint is needed; a confidential item keeps its toggle.
        /// </summary>
        protected bool HideConfidentialButton()
        {
            if(confidentialSpot != null && !Confidential)
            {
                RemoveHotSpot(confidentialSpot);
                confidentialSpot = null;
                return true;
            }
            return false;
        }

        private void confidentialInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);

            IDualModeButton confidentialButton = control as IDualModeButton;
			if (confidentialButton == null) return;
            confidentialButton.Set(Confidential);
            confidentialButton.Click += confidentialButton_Click;
            confidentialButton.BackColor = BackgroundBrushColor;
		}

	    /// <summary>
	    /// Reads the new state from the clicked button, stores it on the item, persists it with
	    /// CommitChanges, then re-initialises the spot so the toggle shows the saved state.
	    /// </summary>
	    private void confidentialButton_Click(object sender, EventArgs e)
        {
            ExDualModeButton button = sender as ExDualModeButton;
            if (button == null) return;
            Confidential = button.IsSet;
            item.Confidential = Confidential;
            item.CommitChanges();
            ReInitSpot(confidentialSpot);
        }

        /// <summary>
        /// Re-initialises the toggle from Confidential and repaints after the flag changes from
        /// outside this row.
        /// </summary>
        public void OnExternalCondifentialUpdated()
        {
            ReInitSpot(confidentialSpot);
            Invalidate();
        }

        #region PicBox
		private void picInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);

			IPictureBox wallPic = obj as IPictureBox;
			if (wallPic == null) return;
			{
				UpdatePicture(wallPic, picImage);
			}
		}

		/// <summary>
		/// When called off the control's UI thread, it re-invokes itself on that thread with the
		/// same arguments and returns. An exception from assigning the image is written to debug
		/// output and swallowed, and the white back colour is still applied.
		/// </summary>
		private static void UpdatePicture(IPictureBox pic, Image image)
		{
			if (pic.InvokeRequired)
			{
				Action<IPictureBox, Image> update = UpdatePicture;
				pic.Invoke(update, new object[] { pic, image });
				return;
			}
			
			pic.SizeMode = PictureBoxSizeMode.StretchImage;
			try
			{
				pic.Image = image;
			}
			catch (Exception e) //picture probably disposed
			{
				Debug.WriteLine("picture probably disposed.");
				Debug.WriteLine(e.Message);
				Debug.WriteLine(e.StackTrace);
			}
			pic.BackColor = Color.White;
		}

		#endregion PicBox

		#region Follow stuff
		/// <summary>
		/// Only sets colour and click handling; whether the star is visible depends on spot
		/// registration, not on this callback.
		/// </summary>
		protected virtual void followIndicatorInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ExFollowOver followIndicator = obj as ExFollowOver;
            if (followIndicator == null) return;	    
            followIndicator.BackColor = BackgroundBrushColor;
            followIndicator.Click += followClicked;
		}


		/// <summary>
		/// Keeps the original value so the local Starred flag ends up toggled exactly once,
		/// whatever DoStar does to it. The spot is then registered, re-initialised and activated so
		/// the star stays visible even on an unstarred item.
		/// </summary>
		private void followClicked(object sender, EventArgs e)
		{
			Boolean originalStarValue = item.Starred;
			QuariVia.Assistants.Tagging.Instance.DoStar(item, !item.Starred);
			item.Starred = !originalStarValue;
			AddHotSpot(followSpot);
			Select();
            ReInitSpot(followSpot);
            followSpot.Activate();

		    Invalidate();

			Tree.Refresh(); 
		}

		/// <summary>
		/// Event-handler form of Invalidate; the comment editor's SizeChanged is wired to it so the
		/// row and tree repaint when the editor resizes.
		/// </summary>
		public void Invalidate(object sender, EventArgs e)
		{
			Invalidate();
			Tree.Refresh();
		}

		#endregion Follow stuff

		#region WrapLine
		/// <summary>
		/// Forces the tags strip to deactivate on mouse leave. It uses the item ID as strip text,
		/// locks the wall while the overflow drop-down is open, and replaces the strip's items with
		/// tagsStripCollection.
		/// </summary>
		private void tagsStripInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);

			controlPlaceHolder.DeactivateOnMouseLeave = true;

			IToolStripWithCount toolStripWithCount = obj as IToolStripWithCount;

			if (toolStripWithCount == null) return;
			{
				toolStripWithCount.MoreCaption = "tags";
				toolStripWithCount.Text = item.ID.ToString();
				toolStripWithCount.OverflowButtonDropDownOpened += LockWallForToolStrip;
				toolStripWithCount.OverflowButtonDropDownClosed += Manager.UnlockWall;
				toolStripWithCount.BackColor = BackgroundBrushColor;
				toolStripWithCount.SuspendLayout();
				toolStripWithCount.Items.Clear();
				toolStripWithCount.Items.AddRange(tagsStripCollection);
				toolStripWithCount.ResumeLayout(true);
			}
		}

		/// <summary>
		/// Grays the label when nothing is shared, and reloads the element only when none is loaded
		/// or its ID differs from the item's, which avoids reloading on every instantiation.
		/// </summary>
		private void sharedWithLabelInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);

		    ISharedWithLinkControlOver sharedLabel = obj as ISharedWithLinkControlOver;
		    if (sharedLabel == null) return;
			{
				sharedLabel.BackColor = BackgroundBrushColor;
				sharedLabel.ForeColor = item.ShareWith.Count > 0 ? Color.Black : Color.Silver;

				if (sharedLabel.Element == null || sharedLabel.Element.ID != item.ID)
					sharedLabel.LoadElement(item, item.SenderID);
			}
		}

        /// <summary>
        /// Expects the sender to be a ToolStripOverflowButton, because the cast throws otherwise.
        /// The lock callback closes the drop-down when the wall lock is released.
        /// </summary>
        protected void LockWallForToolStrip(object sender, EventArgs e)
        {
            ToolStripOverflowButton button = (ToolStripOverflowButton) sender;
            Manager.LockWall(false, true, null, (lockSender, lockArgs) => button.DropDown.Close());
        }

		#endregion WrapLine

		/// <summary>
		/// Writes time first, then date, the reverse of the received-date block. Outside upcoming
		/// mode it uses LastThreadDate rather than RecievedDate.
		/// </summary>
		protected override void DrawItemLeftMargin(Graphics g, Rectangle marginBounds)
		{
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			string marginText = Extender.UpcomingMode ? string.Format("{0}\n{1}", item.UpcomingDate.ToString("HH:mm"), item.UpcomingDate.ToString("dd-MMM"))
				: string.Format("{0}\n{1}", item.LastThreadDate.ToString("HH:mm"), item.LastThreadDate.ToString("dd-MMM"));

			Extender.WallLeftMargin.Draw(g, marginBounds, marginText);
        }
		#endregion Drawing

        /// <summary>
        /// x = Width - 71 - 4 - 44 - 18 - 2 = Width - 139; the button is 71 by 17 at the top edge.
        /// </summary>
        private Rectangle ActionsButtonBounds
	    {
            get { return new Rectangle(Width - actionsButtonWidth - 4 - 44 - confidentialWidth - 2, 1, actionsButtonWidth, 17); }
	    }

        /// <summary>
        /// Creates and initialises the spot on first hover; on later hovers while the spot still
        /// exists it is only registered again.
        /// </summary>
        private void InitActionsButton()
        {
            if (actionsHotSpot == null)
            {
                actionsHotSpot = new HotSpot2(this)
                {
                    ControlType = typeof(ExActionsWall),
                    Bounds = ActionsButtonBounds,
                    InstantiateStrategy = actionsButtonInst
                };
                AddHotSpot(actionsHotSpot);
                InitSpot(actionsHotSpot);
            }
            else
            {
                AddHotSpot(actionsHotSpot);
            }
        }

        private void actionsButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            ActionsButtonWallOver button = control as ActionsButtonWallOver;
            if (button == null) return;
            button.BackColor = BackgroundBrushColor;
            button.Click += actionsButton_Click;
            button.Invalidate();
        }

        void actionsButton_Click(object sender, EventArgs e)
        {
            Select();
            Tree.Refresh();
            OpenActionsMenu(Control.MousePosition);
        }

        /// <summary>
        /// Converts the item into menu actions with the menu visitor and opens them under the
        /// "WallItem" menu key.
        /// </summary>
        private void OpenActionsMenu(Point location)
        {
            MenuActions actions = WallItemMenusVisitorManager.Convert(item, Extender.UIFacade);
            ContextMenusManager.OpenMenu(location, actions, "WallItem");
        }

        /// <summary>
        /// Placed at Width - 157, the left edge of the whole top-right button group.
        /// </summary>
        private Rectangle CommentButtonBounds
        {
            get { return new Rectangle(Width - TopRightControlsWidth, 1, commentButtonWidth, 17); }
        }

        private void InitCommentButton()
        {
            if (commentHotSpot == null)
            {
                commentHotSpot = new HotSpot2(this)
                {
                    ControlType = typeof(ExCommentWall),
                    Bounds = CommentButtonBounds,
                    InstantiateStrategy = commentButtonInst
                };
                AddHotSpot(commentHotSpot);
                InitSpot(commentHotSpot);
            }
            else
            {
                AddHotSpot(commentHotSpot);
            }
            Invalidate();
        }

        private void commentButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            CommentButtonWallOver button = control as CommentButtonWallOver;
            if (button == null) return;
            button.BackColor = BackgroundBrushColor;
            button.Click += commentButton_Click;
            button.Invalidate();
        }

        void commentButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skipped when disposing or when the subject is hidden. The text is measured with '&amp;'
        /// replaced by 'H' so an ampersand, which text rendering can treat as a mnemonic prefix,
        /// still counts as a visible character. For example, with Left 0, Width 600 and no
        /// comments, the limit is 600 - 148 - 8 = 444; on hover it is 600 - 148 - 157 - 8 = 287.
        /// The spot starts at x 150.
        /// </summary>
        public void UpdateSubjectSize(bool hover)
        {
            if (disposed || disposing) return;
            if (!SubjectVisible) return;
            if (InnerWidth > subjectMinItemWidthRequired)
            {
                int subjectMinWidth = TextRenderer.MeasureText(Subject.Replace('&', 'H'), ControlsFont).Width + 4;
                int width =
                    Math.Min(subjectMinWidth,
                             Width - SenderNameRightPosition - (hover ? TopRightControlsWidth : ShowCommentsCountIndicator ? 38 : 0) - 8);
                subjectSpot.Bounds = new Rectangle(SenderNameRightPosition + 2, 1, width, 13);
                Repaint();
            }
        }

        /// <summary>
        /// Order matters. IsHover is set before InitConfidentialButton so the toggle appears on
        /// non-confidential items. The subject is resized last, once the top-right space is taken.
        /// </summary>
        public override void SetHover()
        {
            if (disposing || disposed) return;
            IsHover = true;
            base.SetHover();
            InitActionsButton();
            InitCommentButton();
            InitConfidentialButton();
            if (StarIndicatorVisible)
            {
                InitFollowIndicator();
                AddHotSpot(followSpot);
                InitSpot(followSpot);
            }

            UpdateSubjectSize(true);
        }

        /// <summary>
        /// The actions and comment spots are removed and set to null so the next hover recreates
        /// them. The star spot is only unregistered, and only when the item is not starred. The row
        /// repaints only if something was removed.
        /// </summary>
        public override void OnClearHover()
        {
            if (disposing || disposed) return;
            IsHover = false;
            base.OnClearHover();
            bool changed = false;
            if (actionsHotSpot != null)
            {
                RemoveHotSpot(actionsHotSpot);
                actionsHotSpot = null;
                changed = true;
            }

            if(commentHotSpot != null)
            {
                RemoveHotSpot(commentHotSpot);
                commentHotSpot = null;
                changed = true;
            }
            if(HideConfidentialButton() || changed) changed = true;
            if(!item.Starred && followSpot != null)
            {
                RemoveHotSpot(followSpot);
                changed = true;
            }

            UpdateSubjectSize(false);
            if (changed)
            {
                Invalidate();
            }
        }

       

	    /// <summary>
	    /// Applies a copy of the theme's selected brush and turns on the outline.
	    /// </summary>
	    protected virtual void OnSelect(object sender, EventArgs e)
	    {
            BackgroundBrush = MoreQuameLia.Theme.Brushes.WallSelectedBrushCopy;
            ShowOutline = true;
            Repaint();
        }

        protected virtual void OnDeSelect(object sender, EventArgs e)
        {
            BackgroundBrush = null;
            ShowOutline = false;
            Repaint();
        }

	    #region IDisposable Members
		/// <summary>
		/// Sets disposing first so hover handlers and UpdateSubjectSize bail out during teardown.
		/// picDefault is disposed, while picImage is only dereferenced.
		/// </summary>
		public override void Dispose()
		{
		    disposing = true;
            if (picImage != null)
            {
                picImage = null;
            }
            if (picDefault != null) picDefault.Dispose();

			senderSpot = null;
			subjectSpot = null;
			sharedWithSpot = null; 
			tagsSpot = null;
			base.Dispose();
		}
		#endregion IDisposable Members

		#region Choices Controls Strip

		/// <summary>
		/// Loads the choices separated and, if the strip's measured line width differs from the
		/// spot, resizes both the control and the spot to that width.
		/// </summary>
		private void choicesLineInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);
			IWallLinksStripOver linesStrip = control as IWallLinksStripOver;
			if (linesStrip == null) return;
			
			linesStrip.SeperateItems = true;
			linesStrip.LoadItems(ChoicesLine);
			if (linesStrip.LineWidth != controlPlaceHolder.Bounds.Width)
			{
				linesStrip.control.Width = linesStrip.LineWidth;
				controlPlaceHolder.Bounds = new Rectangle(controlPlaceHolder.Bounds.Left, controlPlaceHolder.Bounds.Top,
				                                          linesStrip.LineWidth,
				                                          controlPlaceHolder.Bounds.Height);
			}
			linesStrip.BackColor = BackgroundBrushColor;
		}

		/// <summary>
		/// Built once, with one OpenItem per decision captioned with its choice text; three
		/// decisions give three items. It stays null when Decisions is null, and later changes to
		/// Decisions are not picked up once built.
		/// </summary>
		public virtual IWallLinkItem[] ChoicesLine
		{
			get
			{
				if (choicesLine == null)
				{
					if (item.Decisions != null)
					{
						choicesLine = new IWallLinkItem[item.Decisions.Count];
						Int32 i = 0;
						foreach (String choice in item.Decisions)
						{
							choicesLine[i++] = new OpenItem(this, item, choice) {Caption = choice};
						}
					}
				}
				return choicesLine;
			}
		}

		/// <summary>
		/// Link item for one decision choice: a click opens the decision dialog for its element and
		/// choice, and a right-click does nothing.
		/// </summary>
		private class OpenItem : IWallLinkItem
		{
			private readonly BaseElementWallItem<T> wallItem;
			private readonly string choice;

			public BaseContentClass Element { get; set; }

			public OpenItem(BaseElementWallItem<T> wallItem, BaseContentClass element, string choice)
			{
				this.wallItem = wallItem;
				this.choice = choice;
				Element = element;
			}

			public string Caption { get; set; }

			public void Action(object sender, EventArgs e)
			{
				DialogsAssistant.DecisionDialog(wallItem.Extender.ExtenderHandle, Element, choice);
			}

			public void RightClickAction(object sender, MouseEventArgs e)
			{
			}
		}
		#endregion Links Strip

		#region Write Comment
		/// <summary>
		/// Selects the row if needed and drills into the item unless it is a comment or has a
		/// source item. It then loads the item into the editor and wires close, resize and
		/// comment-created events.
		/// </summary>
		private void commentCreatorInst(IComeToLife control, HotSpot2 placeHolder, bool fixPosition)
		{
            if (fixPosition) FixLocation(control, placeHolder);
            CommentCreatorOver commentCreator = control as CommentCreatorOver;
            if (commentCreator == null) return;
            {
                if (!Selected) Select();

                if (item.SourceItem == null && !(item is CommentClass))
                    Extender.UIFacade.DrillDown(item);

                commentCreator.SetUIFacade(Extender.UIFacade);
                commentCreator.BackColor = BackgroundBrushColor;
                commentCreator.LoadDiscussedItem(item);
                commentCreator.Close += CloseWriteComment;
                commentCreator.SizeChanged += Invalidate;
                commentCreator.CommentCreated += OnCommentCreated;

            }
		}

        /// <summary>
        /// Routes the comment through the same created-comment handler the editor uses, with a null
        /// sender.
        /// </summary>
        public virtual void AddComment(CommentClass comment)
        {
            OnCommentCreated(null, new CommentCreatorControl.CommentEventArgs { Comment = comment });
        }

	    protected virtual int WriteCommentMoreHeightNeeded
	    {
	        get { return WriteCommentHeight; }
	    }

        /// <summary>
        /// Grows the row, then counts how many scroll steps bring its bottom inside the tree. For
        /// example, with Top 420, Height 134 and Tree.Height 500, it adds the first visible item's
        /// height each round: 554 &gt; 500, then with 40 it is 514 &gt; 500, then 474 fits, giving
        /// 2 steps.
        /// </summary>
        public void OpenWriteComment()
        {
            if (WriteCommentOpen) return;
            
            try
            {
                WriteCommentOpen = true;

                Height += WriteCommentMoreHeightNeeded;
                int itemsInView = 0;
                int additionalScroll = 0;
                while (Bounds.Top + Height - itemsInView >
                       Tree.Height)
                {
                    itemsInView += Tree.FirstVisibleItem.Height;
                    additionalScroll++;
                }
                if (additionalScroll > 0) Tree.ScrollByDelta(additionalScroll);

                // The editor spot spans from the picture's right edge to the row's right edge
                // along the bottom 94 pixels, and deactivating it closes the editor.
                if (WriteComment == null)
                    WriteComment = new HotSpot2(this)
                    {
                        ControlType = typeof(CommentCreatorControl),
                        Bounds = new Rectangle(PicRightPosition, Height - WriteCommentHeight, Bounds.Width - PicRightPosition, WriteCommentHeight),
                        InstantiateStrategy = commentCreatorInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = false,
                        Deactivating = spot=> CloseWriteComment(),
                    };

                AddHotSpot(WriteComment);
                InitSpot(WriteComment);
                WriteComment.Activate();
                Invalidate();
                Tree.Refresh();
                // The wall stays locked while the editor is open; BeforeCloseWriteComment can veto
                // the unlock, and CloseWriteComment runs when it proceeds.
                Manager.LockWall(Extender.OpenWriteCommentPaintBackgroundGray, true, BeforeCloseWriteComment, 
                                 CloseWriteComment);
            }
            catch (Exception ex)
            {
                // Failures are passed to the shared error handler instead of propagating to the
                // caller.
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Asks the editor whether to save unsaved text; answering Cancel cancels the close, so the
        /// editor stays open.
        /// </summary>
        private void BeforeCloseWriteComment(object sender, CancelEventArgs e)
        {
            if (!WriteCommentOpen) return;
            CommentCreatorOver commentCreator = WriteComment.Control as CommentCreatorOver;
            if (commentCreator == null) return;
            if (commentCreator.AskToSave() == DialogResult.Cancel) e.Cancel = true;
        }

	    private void CloseWriteComment(object sender, EventArgs e)
	    {
	        CloseWriteComment();
	    }

        /// <summary>
        /// Undoes OpenWriteComment: it removes the spot, shrinks the row by the same extra height
        /// only if the spot existed, repaints and unlocks the wall.
        /// </summary>
        protected virtual void CloseWriteComment()
        {
            if (!WriteCommentOpen)
                return;
            WriteCommentOpen = false;
            if (WriteComment != null)
            {
                RemoveHotSpot(WriteComment);
                WriteComment = null;
                Height -= WriteCommentMoreHeightNeeded;
            }

            Invalidate();
            Manager.UnlockWall();
        }


        protected  bool hasAttachments { get { return item.HasAttachments; } }

		#region WrapLine Attachments
		/// <summary>
		/// Sits 35 pixels above the row bottom (18 + 17), 17 high, from just right of the picture
		/// to 40 pixels short of InnerWidth; with Height 40 its top is at y 5.
		/// </summary>
		protected virtual Rectangle attachmentsRectangle
		{
			get { return new Rectangle(PicRightPosition + 2, Height - confidentialWidth - 17, InnerWidth - PicRightPosition - 40, 17); }
		}

		/// <summary>
		/// Wraps each attachment in a wall attachment item and a tool strip control on first
		/// access, and caches the array.
		/// </summary>
		public ToolStripAttachmentControl[] AttachmentsLine
		{
			get
			{
                return attachmentsLine ?? (attachmentsLine = item.Attachments.ConvertAll(attachment => new ToolStripAttachmentControl(new WallAttachmentControlItem(attachment, item, Extender.UIFacade), Extender.UIFacade)).ToArray());
			}
		}

		/// <summary>
		/// Does nothing when the item has no attachments. On later calls a wider requested width is
		/// clamped to the current one, so the strip can shrink but not grow: current 300 with
		/// request 400 stays 300, a request of 250 becomes 250. The spot is re-initialised only
		/// when the bounds actually change.
		/// </summary>
		protected void InitAttachmentsStrip(Rectangle attachmentsBounds)
		{
            if (!hasAttachments) return;
			if (attachmentsSpot == null)
			{
				attachmentsSpot = new HotSpot2(this)
				{
					ControlType = typeof(ToolStripWithCount),
					InstantiateStrategy = attachmentsLineInst,
					Bounds = attachmentsBounds,
					DeactivateOnLostFocus = false,
					DeactivateOnMouseLeave = false
				};
				AddHotSpot(attachmentsSpot);
				InitSpot(attachmentsSpot);
			}
			else
			{
				if (attachmentsBounds.Width > 0 && attachmentsBounds.Width > attachmentsSpot.Bounds.Width)
					attachmentsBounds.Width = attachmentsSpot.Bounds.Width;
				if (!attachmentsBounds.Equals(attachmentsSpot.Bounds))
				{
					attachmentsSpot.Bounds = attachmentsBounds;
					ReInitSpot(attachmentsSpot);
				}
			}
		}

		/// <summary>
		/// Adds AttachmentsLine to the strip without clearing existing items first, and gives the
		/// overflow drop-down the same wall locking as the tags strip.
		/// </summary>
		private void attachmentsLineInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);

			IToolStripWithCount toolStripWithCount = control as IToolStripWithCount;

			if (toolStripWithCount == null) return;
			{
				toolStripWithCount.SuspendLayout();
				toolStripWithCount.MoreCaption = "groups";
				toolStripWithCount.Text = item.ID.ToString();
				toolStripWithCount.OverflowButtonDropDownOpened += LockWallForToolStrip;
				toolStripWithCount.OverflowButtonDropDownClosed += Manager.UnlockWall;
				toolStripWithCount.BackColor = AttachmentsStripBackColor;
				toolStripWithCount.Items.AddRange(AttachmentsLine);
				toolStripWithCount.ResumeLayout(true);
			}
		}

		/// <summary>
		/// White by default; subclasses can give the attachments strip another background.
		/// </summary>
		protected virtual Color AttachmentsStripBackColor
		{
			get { return Color.White; }
		}
		#endregion WrapLine Attachments
		#endregion Write Comment
	}
}
