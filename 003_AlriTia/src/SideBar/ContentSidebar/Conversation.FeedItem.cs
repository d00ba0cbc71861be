/*
 * Draws one conversation entry, a comment or an email, as a row in a Windows Forms sidebar feed,
 * and manages the clickable hot spots placed on it. Init records the item and lays out the
 * attachment indicator, bookmark, delete and share-mode spots. On the first text paint,
 * CalcTextRequiredLines measures the body and sets More to NoMore or HasMore. The More/Less link
 * and the collapse button then switch between HasMore and ShowingMore, which changes Height and
 * moves the bottom-anchored spots. Attachments are loaded only on the first toggle and become
 * indented child rows, and the background bitmap is cached and rebuilt only when its size changes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Proxies;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using AlriTia.Windows;
using AlriTia.SimpleControls.Buttons;

using UIInfrastructure.Extra;

using ImperaImages = AlriTia.Extra.More;
using WallControl2 = AlriTia.Controls.Wall.Tech2.WallControl2;
using Theme = AlriTia.Extra.MoreQuameLia.Theme;
using System.Drawing.Imaging;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar
{
	public class ConversationFeedItem : ConversationFeedItemBase<ConversationItem>
	{
		/// <summary>
		/// Pixel heights for the row. ShowMoreFromComment assigns ShowingMore (235) and
		/// ShowLessFromComment assigns HasMore (78); NoMore is not assigned anywhere in this class.
		/// </summary>
		public enum HeightsPreset
		{
			NoMore = 60,
			HasMore = 78,
			ShowingMore = 235
		}

		/// <summary>
		/// NoMore is the first member, so a new item's More property starts as NoMore until
		/// CalcTextRequiredLines measures the text.
		/// </summary>
		public enum MoreStatus
		{
			NoMore,
			HasMore,
			ShowingMore,
		}

		/// <summary>
		/// Static images are loaded once and shared by every row; GetBackground picks a start,
		/// middle and end image from one of the three size sets according to More.
		/// </summary>
		private static Image Size0Middle = ImperaImages.GetImage("Size0Middle.png");

		private static Image Size0Start = ImperaImages.GetImage("Size0Start.png");

		private static Image Size0End = ImperaImages.GetImage("Size0End.png");

		/// <summary>
		/// In right-to-left layout GetBackground swaps the pair: the StartRTL image is drawn at the
		/// end position and the EndRTL image at the start.
		/// </summary>
		private static Image Size0StartRTL = ImperaImages.GetImage("Size0StartRTL.png");

		private static Image Size0EndRTL = ImperaImages.GetImage("Size0EndRTL.png");


		private static Image Size1Middle = ImperaImages.GetImage("Size1Middle.png");

		private static Image Size1Start = ImperaImages.GetImage("Size1Start.png");

		private static Image Size1End = ImperaImages.GetImage("Size1End.png");

		private static Image Size1StartRTL = ImperaImages.GetImage("Size1StartRTL.png");

		private static Image Size1EndRTL = ImperaImages.GetImage("Size1EndRTL.png");


		private static Image Size2Middle = ImperaImages.GetImage("Size2Middle.png");

		private static Image Size2Start = ImperaImages.GetImage("Size2Start.png");

		private static Image Size2End = ImperaImages.GetImage("Size2End.png");

		private static Image Size2StartRTL = ImperaImages.GetImage("Size2StartRTL.png");

		private static Image Size2EndRTL = ImperaImages.GetImage("Size2EndRTL.png");

		/// <summary>
		/// Drawn into the cached background when IsEmail is true.
		/// </summary>
		private static Image ConverationEmail = ImperaImages.GetImage("ConverationEmail.png");

		#region Buttons
		private const int bookmarkButtonWidth = 16;
		private const int bookmarkButtonHeight = 16;
		/// <summary>
		/// Copied from the item in Init; ShareModesSpotBounds reads it to shift the share button
		/// past the attachment indicator.
		/// </summary>
		private bool hasAttachments;
		#endregion

		#region HotSpots
		private AlriTia.Controls.Wall.Tech.HotSpot2 bookmarkSpot;
		private AlriTia.Controls.Wall.Tech.HotSpot2 deleteItemSpot;
		private AlriTia.Controls.Wall.Tech.HotSpot2 collapseItemSpot;
		private AlriTia.Controls.Wall.Tech.HotSpot2 shareModesSpot;
		#endregion

		#region DeleteItemButton
		private const int deleteButtonWidth = 9;
		private const int deleteButtonHeight = 9;
		#endregion

		#region CollapseItemButton
		private const int collapseItemButtonWidth = 13;
		private const int collapseItemButtonHeight = 13;
		#endregion

		#region Indicator
		// Email
		private const int EmailIndicatorWidth = 29;

		private const bool withShareModeButton = true;
		protected const int shareModesIndicatorWidth = 16;
		protected const int shareModesIndicatorHeight = 16;
		#endregion

		#region SubItem
		/// <summary>
		/// Child row for one attachment of the conversation, holding a name link that opens the
		/// attachment and a save button; its indent of 40 matches the CustomChildIndent set by
		/// TryLoadAttachments.
		/// </summary>
		private class AttachmentSubItem : Controls.Wall.Tech2.WallDrawableGroup2<AttachmentConversationItem>
		{
			public const int DefaultHeight = 17;
			private const string NoName = "unknown";
			private const int saveButtonWidth = 16;

			#region HotSpots
			private Controls.Wall.Tech.HotSpot2 attachmentNameSpot;
			private Controls.Wall.Tech.HotSpot2 saveButtonSpot;
			#endregion

			public IQuameLiaCoreDataProvider DataProvider { get; set; }

			private Image attachmentImage = ImperaImages.GetImage("Attachment.png");

			public AttachmentSubItem()
			{
				Indent = 40;
			}

			/// <summary>
			/// Each Init replaces BackgroundBrush with a new white brush and sets up both spots
			/// before base.Init receives the item.
			/// </summary>
			public override void Init(AttachmentConversationItem item)
			{
				BackgroundBrush = new SolidBrush(Color.White);
				InitAttachmentNameControl();
				InitSaveButton();

				base.Init(item);
			}

			public override void DrawItemBackground(Graphics g, Rectangle itemBounds)
			{
				base.DrawItemBackground(g, itemBounds);

				// The 14x14 attachment icon sits 16 pixels left of Left, inside the indent, and a
				// silver separator is drawn along the row's last pixel line.
				g.DrawImage(attachmentImage, Left - 16, itemBounds.Top + 2, 14, 14);

				g.DrawLine(Pens.Silver, Left, itemBounds.Bottom - 1, itemBounds.Right, itemBounds.Bottom - 1);
			}

			#region AttachmentName
			protected virtual void InitAttachmentNameControl()
			{
				int width;
				// The name spot is built on the first Init only; later calls recompute its bounds
				// and add it again. Its width of InnerWidth - 20 keeps it clear of the 16-pixel
				// save button at the right edge.
				if (attachmentNameSpot == null)
				{
					width = InnerWidth - 20;
					attachmentNameSpot = new Controls.Wall.Tech.HotSpot2(this)
						{
							ControlType = typeof(Controls.Wall.Tech.QuameLiaWallControlFactory.LinkSmallOver),
							Bounds = new Rectangle(Left, 1, width, 13),
							InstantiateStrategy = attachmentNameInst,
						};
					AddHotSpot(attachmentNameSpot);
				}
				else
				{
					width = InnerWidth - 20;
					attachmentNameSpot.Bounds = new Rectangle(Left, 1, width, 13);
					AddHotSpot(attachmentNameSpot);
				}
			}

			protected virtual string AttachmentName
			{
				// Falls back to "unknown" when the caption is null or empty.
				get { return !String.IsNullOrEmpty(item.Caption) ? item.Caption : NoName; }
			}

			/// <summary>
			/// Runs when the hot spot's real control is created; controls that are not links are
			/// ignored after being positioned.
			/// </summary>
			protected virtual void attachmentNameInst(Controls.Wall.Tech.IComeToLife obj, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
			{
				if (fixPosition) FixLocation(obj, controlPlaceHolder);
				Controls.Wall.Tech.ILink link = obj as Controls.Wall.Tech.ILink;
				if (link == null) return;

				link.BackColor = BackgroundBrushColor;
				link.SetTextAndToolTip(AttachmentName, null, false);
				link.ActiveLinkColor = Theme.Colors.LinkFontColor;
				link.LinkColor = Theme.Colors.LinkFontColor;
				link.LinkBehavior = LinkBehavior.HoverUnderline;
				link.LinkClicked += OnAttachmentNameMouseClick;
			}

			/// <summary>
			/// Only a left click opens the attachment; the header is built through the DataProvider
			/// that TryLoadAttachments assigns to each child.
			/// </summary>
			protected virtual void OnAttachmentNameMouseClick(object sender, LinkLabelLinkClickedEventArgs e)
			{
				if (e.Button == MouseButtons.Left)
				{
					ExternalOpenVisitorManager.ExternalOpen(DataProvider.GenerateHeader(item.ObjectID, item.ID));
				}
			}
			#endregion AttachmentName

			#region SaveButton
			/// <summary>
			/// The first call creates and initialises the spot; later calls only move it to Width -
			/// 17 and reinitialise it.
			/// </summary>
			protected void InitSaveButton()
			{
				if (saveButtonSpot == null)
				{
					saveButtonSpot = new Controls.Wall.Tech.HotSpot2(this)
						{
							ControlType = typeof(ExSaveOver),
							Bounds = new Rectangle(Width - 1 - saveButtonWidth, 1, saveButtonWidth, 16),
							InstantiateStrategy = saveButtonInst,
							DeactivateOnLostFocus = false,
							DeactivateOnMouseLeave = true
						};
					AddHotSpot(saveButtonSpot);
					InitSpot(saveButtonSpot);
				}
				else
				{
					saveButtonSpot.Bounds = new Rectangle(Width - 1 - saveButtonWidth, 1, saveButtonWidth, 16);
					ReInitSpot(saveButtonSpot);
				}
			}

			private void saveButtonInst(Controls.Wall.Tech.IComeToLife control, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
			{
				if (fixPosition) FixLocation(control, controlPlaceHolder);
				Controls.Wall.Tech.IButton button = control as Controls.Wall.Tech.IButton;
				if (button == null) return;
				button.MouseClick += saveButton_Click;
				button.BackColor = BackgroundBrushColor;
			}

			/// <summary>
			/// Nothing is saved when the provider returns no document for the attachment.
			/// </summary>
			private void saveButton_Click(object sender, EventArgs e)
			{
				Controls.Wall.Tech.IButton button = sender as Controls.Wall.Tech.IButton;
				if (button == null) return;
				BaseDocumentClass document = DataProvider.GenerateHeaderAs<BaseDocumentClass>(item.ObjectID, item.ID);
				if (document != null) OutlookProxy.SaveAs(document);
			}
			#endregion SaveButton

			/// <summary>
			/// Releases the per-instance attachment icon, which is loaded per row rather than
			/// shared statically.
			/// </summary>
			public override void Dispose()
			{
				if (attachmentImage != null) attachmentImage.Dispose();
				base.Dispose();
			}
		}

		/// <summary>
		/// Row format used by the group builder in TryLoadAttachments: rows are just-in-time, keyed
		/// by the attachment ID, have no paint handler and use the fixed 17-pixel height.
		/// </summary>
		private class AttachmentSubItemJITFormat : WallControl2.INiceTreeItemWithManagerFormat<AttachmentConversationItem>
		{
			#region Implementation of INiceTreeItemFormat<in AttachmentConversationItem>
			public virtual bool IsJIT { get { return true; } }

			public virtual string GetText(AttachmentConversationItem item)
			{
				return item.Caption;
			}

			public virtual long UniqueID(AttachmentConversationItem item)
			{
				return item.ID;
			}

			public virtual PaintEventHandler GetPaintHandler(AttachmentConversationItem item)
			{
				return null;
			}

			public virtual int GetHeight(AttachmentConversationItem item)
			{
				return AttachmentSubItem.DefaultHeight;
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Drives row height, background image set, the More/Less link text and the vertical
		/// position of the bottom buttons.
		/// </summary>
		protected MoreStatus More { get; set; }

		public ConversationFeedItem()
			: base()
		{
			hasRightMargin = false;
		}

		/// <summary>
		/// base.Init must run first so item is set, and hasAttachments must be stored before
		/// InitShareModeButton because ShareModesSpotBounds reads it.
		/// </summary>
		public override void Init(ConversationItem item)
		{
			base.Init(item);

			hasAttachments = item.HasAttachments;

			InitAttachmentIndicator();
			InitBookmarkButton();
			InitDeleteItemButton();
			InitShareModeButton();
		}

		// Text
		protected override string CommentText
		{
			get
			{
				// A null or empty body shows "<no text>". When ShowOriginalMessage is set, a
				// leading dot and spaces pad the start of the line, which OriginalMessageRect
				// overlaps.
				string body = item.BodyPlainText;
				if (String.IsNullOrEmpty(body))
				{
					if (item.ShowOriginalMessage) return ".     <no text>";
					return "<no text>";
				}
				if (item.ShowOriginalMessage) return string.Format(".      {0}", body.Trim());
				return body.Trim();
			}
		}

		// OriginalMessage
		protected override Rectangle OriginalMessageRect
		{
			get
			{
				// A 15x13 box 13 pixels right of the picture, or mirrored 13 pixels left of it in
				// RTL; it drops by 14 pixels when the subject line is visible, e.g. y = 17 instead
				// of 3.
				if (RTL) return new Rectangle(PicLeftPosition - 13 - 15, 3 + (SubjectVisible ? 14 : 0), 15, 13);
				return new Rectangle(PicRightPosition + 13, 3 + (SubjectVisible ? 14 : 0), 15, 13);
			}
		}

		// Subject
		protected override Rectangle SubjectRect
		{
			get
			{
				// LTR example: Width 300 and PicRightPosition 40 give x = 52 and width 300 - 40 -
				// 43 = 217. In RTL the box starts at 33 with width PicLeftPosition - 43.
				int width;
				if (RTL)
				{
					width = PicLeftPosition - 8 - 35;
					return new Rectangle(33, 3, width, 14);
				}

				width = Width - PicRightPosition - 8 - 35;
				return new Rectangle(PicRightPosition + 12, 3, width, 14);
			}
		}

		/// <summary>
		/// After the base strategy, forces a white background, skipping controls that are already
		/// disposed or disposing.
		/// </summary>
		protected override void subjectInst(AlriTia.Controls.Wall.Tech.IComeToLife obj, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			base.subjectInst(obj, controlPlaceHolder, fixPosition);

			if (fixPosition) FixLocation(obj, controlPlaceHolder);
			Controls.Wall.Tech.ILink link = obj as Controls.Wall.Tech.ILink;
			if (link == null || link.control.IsDisposed || link.control.Disposing) return;
			link.BackColor = Color.White;
		}

		#region BookmarkButton
		/// <summary>
		/// Anchored to the bottom edge, so it moves whenever Height or More changes. Example:
		/// NoMore at Height 60 gives y = 60 - 8 - 16 - 21 = 15; HasMore at Height 78 gives 78 - 8 -
		/// 16 - 2 = 52. RTL subtracts 3 more.
		/// </summary>
		private Rectangle BookmarkRect
		{
			get
			{
				if (RTL)
					return new Rectangle
							   (
								   8,
								   Height - 8 - 3 - bookmarkButtonHeight - (More == MoreStatus.NoMore ? 21 : 2),
								   bookmarkButtonWidth,
								   bookmarkButtonHeight
							   );
				return new Rectangle
						   (
							   Width - 8 - 3 - bookmarkButtonWidth,
							   Height - 8 - bookmarkButtonHeight - (More == MoreStatus.NoMore ? 21 : 2),
							   bookmarkButtonWidth,
							   bookmarkButtonHeight
						   );
			}
		}

		protected void InitBookmarkButton()
		{
			// Items without a bookmark get no bookmark spot, and one left by an earlier Init is removed.
			if (!item.HasBookmark)
			{
				if (bookmarkSpot != null)
				{
					RemoveHotSpot(bookmarkSpot);
					bookmarkSpot = null;
				}
				return;
			}
			// Later calls take the current BookmarkRect, which is why ShowMoreFromComment and
			// ShowLessFromComment call this again after changing Height.
			if (bookmarkSpot == null)
			{
				bookmarkSpot = new Controls.Wall.Tech.HotSpot2(this)
					{
						ControlType = typeof(ExBookmark),
						Bounds = BookmarkRect,
						InstantiateStrategy = bookmarkButtonInst,
						DeactivateOnLostFocus = false,
						DeactivateOnMouseLeave = true
					};
				AddHotSpot(bookmarkSpot);
				InitSpot(bookmarkSpot);
			}
			else
			{
				bookmarkSpot.Bounds = BookmarkRect;
				ReInitSpot(bookmarkSpot);
			}
		}

		private void bookmarkButtonInst(Controls.Wall.Tech.IComeToLife control, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);
			Controls.Wall.Tech.IButton button = control as Controls.Wall.Tech.IButton;
			if (button == null) return;
			button.Click += bookmarkButton_Click;
			button.BackColor = BackgroundBrushColor;
		}

		/// <summary>
		/// Asks the Outlook gateway to jump to the item's bookmark, then repaints the row.
		/// </summary>
		private void bookmarkButton_Click(object sender, EventArgs e)
		{
			OutlookRequestsGateway.Instance.FireJumpToBookmark(item.BookmarkData);
			Invalidate();
		}
		#endregion

		#region DeleteItemButton
		/// <summary>
		/// A 9x9 box 5 pixels from the top and 10 pixels from the outer edge; RTL mirrors it to the
		/// left.
		/// </summary>
		private Rectangle DeleteItemButtonRect
		{
			get
			{
				if (RTL) return new Rectangle(10, 5, deleteButtonWidth, deleteButtonHeight);
				return new Rectangle(Width - 10 - deleteButtonWidth, 5, deleteButtonWidth, deleteButtonHeight);
			}
		}

		/// <summary>
		/// The delete spot appears only when the provider's current element is the Documents system
		/// object; otherwise the method returns before touching any spot.
		/// </summary>
		protected void InitDeleteItemButton()
		{
			if (DataProvider == null || DataProvider.ElementIsNull || DataProvider.CurrentElement.ObjectID != (long)SystemObjects.Documents) return;
			if (deleteItemSpot == null)
			{
				deleteItemSpot = new Controls.Wall.Tech.HotSpot2(this)
					{
						ControlType = typeof(ExDeleteSmallOver),
						Bounds = DeleteItemButtonRect,
						InstantiateStrategy = deleteItemButtonInst,
						DeactivateOnLostFocus = false,
						DeactivateOnMouseLeave = true
					};
				AddHotSpot(deleteItemSpot);
				InitSpot(deleteItemSpot);
			}
			else
			{
				deleteItemSpot.Bounds = DeleteItemButtonRect;
				ReInitSpot(deleteItemSpot);
			}
		}
		private void deleteItemButtonInst(Controls.Wall.Tech.IComeToLife control, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);
			Controls.Wall.Tech.IButton button = control as Controls.Wall.Tech.IButton;
			if (button == null) return;
			button.Click += deleteItemButton_Click;
			button.BackColor = BackgroundBrushColor;
		}

		/// <summary>
		/// Hides the item through Explore first, then removes this row from its tree if it is
		/// attached. The tree reference is taken before Remove so the tree that held the row can be
		/// repainted afterwards; failures go to Errors.OnError instead of propagating.
		/// </summary>
		private void deleteItemButton_Click(object sender, EventArgs e)
		{
			Explore.Instance.HideItem(DataProvider.CurrentElement, item.ObjectID, item.ID);

			if (Parent == null) return;
			try
			{
				var localTree = Tree;

				Remove();
				localTree.Invalidate();
				localTree.Refresh();
			}
			catch (Exception ex)
			{
				Errors.OnError(this, ex);
			}
			
		}
		#endregion

		#region CollapseItemButton
		/// <summary>
		/// LTR x is Width - 13 - 9, e.g. 278 for Width 300, so the button sits just inside the
		/// delete button's slot; in RTL it is at x = 17.
		/// </summary>
		private Rectangle CollapseItemRect
		{
			get
			{
				if (RTL)
					return new Rectangle
							   (
								   3 + 14,
								   4,
								   collapseItemButtonWidth,
								   collapseItemButtonHeight
							   );
				return new Rectangle
						(
							Width - collapseItemButtonWidth - deleteButtonWidth,
							4,
							collapseItemButtonWidth,
							collapseItemButtonHeight
						);
			}
		}

		/// <summary>
		/// Does nothing unless the row is expanded; called from ShowMoreFromComment and from
		/// UpdateBounds so the button follows width changes.
		/// </summary>
		protected void InitConverationCollapseItemButton()
		{
			if (!(More == MoreStatus.ShowingMore)) return;
			if (collapseItemSpot == null)
			{
				collapseItemSpot = new Controls.Wall.Tech.HotSpot2(this)
				{
					ControlType = typeof(ExConversationItemCollapseOver),
					Bounds = CollapseItemRect,
					InstantiateStrategy = collapseItemButtonInst,
					DeactivateOnLostFocus = false,
					DeactivateOnMouseLeave = true
				};
				AddHotSpot(collapseItemSpot);
				InitSpot(collapseItemSpot);
			}
			else
			{
				collapseItemSpot.Bounds = CollapseItemRect;
				ReInitSpot(collapseItemSpot);
			}
		}

		/// <summary>
		/// Returns whether a spot was removed; clearing the field makes the next expansion build a
		/// fresh spot.
		/// </summary>
		protected bool HideConverationCollapseItemButton()
		{
			if (collapseItemSpot != null)
			{
				RemoveHotSpot(collapseItemSpot);
				this.collapseItemSpot = null;
				return true;
			}
			return false;
		}

		private void collapseItemButtonInst(Controls.Wall.Tech.IComeToLife control, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);
			Controls.Wall.Tech.IButton button = control as Controls.Wall.Tech.IButton;
			if (button == null) return;
			button.Click += collapseItemButton_Click;
			button.BackColor = BackgroundBrushColor;
		}

		/// <summary>
		/// The spot is deactivated before ShowLessFromComment removes it. Because the row shrinks
		/// from 235 to 78, the tree's scroll maximum is recomputed before the refresh.
		/// </summary>
		private void collapseItemButton_Click(object sender, EventArgs e)
		{
			collapseItemSpot.Deactivate();
			BeginUpdate();

			if (More == MoreStatus.ShowingMore)
			{
				ShowLessFromComment();
			}
			
			UpdateShowMoreLessButton();

			EndUpdate(true);
			Extender.Tree.ForceUpdateScrollMaximum();
			Extender.Tree.Refresh();
		}
		#endregion

		#region Attachments
		/// <summary>
		/// Uses the same bottom-anchored vertical rule as BookmarkRect; in LTR it sits 42 pixels
		/// plus its own width from the right edge.
		/// </summary>
		protected override Rectangle AttachmentsSpotBounds
		{
			get
			{
				if (RTL)
					return new Rectangle
							   (
								   3 + 32 + 14,
								   Height - 8 - attachmentsIndicatorHeight - (More == MoreStatus.NoMore ? 21 : 2),
								   attachmentsIndicatorWidth, attachmentsIndicatorHeight
							   );
				return new Rectangle
						   (
							   Width - 42 - attachmentsIndicatorWidth,
							   Height - 8 - attachmentsIndicatorHeight - (More == MoreStatus.NoMore ? 21 : 2),
							   attachmentsIndicatorWidth, attachmentsIndicatorHeight
						   );

			}
		}
		/// <summary>
		/// Set before the HasAttachments check, so the load is attempted at most once per row,
		/// including for rows with no attachments.
		/// </summary>
		private bool _loadedAttachments;
		private bool _showAttachments;
		private void TryLoadAttachments()
		{
			if (_loadedAttachments) return;
			_loadedAttachments = true;

			if (!item.HasAttachments) return;
			// The data source lists attachments of this conversation only (AllThread false). It
			// and the builder are disposed once every child row has been built.
			using (var AttachmentsItem = new AttachmentsFeedDataSources() { AllThread = false, DataProvider = DataProvider })
			{
				AttachmentsItem.LoadData(DataProvider.GenerateHeader(item.ObjectID, item.ID));
				using (var builder = new WallControl2.HotSpotsManagerGroupBuilder<AttachmentConversationItem, AttachmentSubItem>(
					new AttachmentSubItemJITFormat(), Manager))
				{
					int count = AttachmentsItem.Count;
					CustomChildIndent = 40;
					IsCustomChildIndent = true;
					for (int i = 0; i < count; i++)
					{
						// Each child gets this row's provider and Extender before it is added, and
						// the builder then fills it from the attachment's data item.
						AttachmentSubItem attachment = new AttachmentSubItem()
						{
							DataProvider = this.DataProvider,
						};
						attachment.Extender = Extender;
						this.AddItem(attachment);
						attachment.Indent = 40;

						builder.BuildItem(AttachmentsItem.Items[i].DataItem, attachment);
						attachment.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// _showAttachments starts false, so the first call loads the children and expands; each
		/// later call alternates between Collapse and Expand.
		/// </summary>
		public override void ToggleAttachmnets()
		{
			TryLoadAttachments();
			if (!_showAttachments)
			{
				Expand();
				_showAttachments = true;
			}
			else
			{
				Collapse();
				_showAttachments = false;
			}
			Tree.Refresh();
		}
		#endregion

		#region ShareModeButton
		/// <summary>
		/// Placed left of the attachment indicator when there are attachments. Example: Width 300
		/// and indicator width 20 give x = 300 - 42 - 20 - 16 = 222; without attachments x = 242,
		/// the indicator's own slot.
		/// </summary>
		protected Rectangle ShareModesSpotBounds
		{
			get
			{
				var attachmentsOffset = 0;
				if (hasAttachments) attachmentsOffset += attachmentsIndicatorWidth;
				
				if (RTL)
					return new Rectangle
							   (
								   44 + 5 + attachmentsOffset,
								   Height - 8 - shareModesIndicatorHeight - (More == MoreStatus.NoMore ? 21 : 2),
								   shareModesIndicatorWidth,
								   shareModesIndicatorHeight
							   );

				return new Rectangle
						   (
							   Width - 42 - attachmentsOffset - shareModesIndicatorWidth,
							   Height - 8 - shareModesIndicatorHeight - (More == MoreStatus.NoMore ? 21 : 2),
							   shareModesIndicatorWidth,
							   shareModesIndicatorHeight
						   );
			}
		}

		/// <summary>
		/// Shown only when the provider's current element is a shadow, that is, ShadowOf is
		/// non-zero.
		/// </summary>
		protected void InitShareModeButton()
		{
			if (DataProvider == null || DataProvider.ElementIsNull || DataProvider.CurrentElement.ShadowOf == 0) return;
			if (shareModesSpot == null)
			{
				shareModesSpot = new Controls.Wall.Tech.HotSpot2(this)
					{
						ControlType = typeof(ExShareModeButton),
						InstantiateStrategy = shareModesIndicatorInst,
						DeactivateOnLostFocus = false,
						DeactivateOnMouseLeave = true
					};
				shareModesSpot.Bounds = ShareModesSpotBounds;
				AddHotSpot(shareModesSpot);
				InitSpot(shareModesSpot);
			}
			else
			{
				shareModesSpot.Bounds = ShareModesSpotBounds;
				ReInitSpot(shareModesSpot);
			}
		}

		/// <summary>
		/// The dual-mode control shows the shared state as the opposite of IsConfidential and is
		/// locked for items that are not emails.
		/// </summary>
		private void shareModesIndicatorInst(Controls.Wall.Tech.IComeToLife control, Controls.Wall.Tech.HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, controlPlaceHolder);
			Controls.Wall.Tech.ExDualModeOver dualMode = control as Controls.Wall.Tech.ExDualModeOver;
			if (dualMode == null) return;
			dualMode.Click += shareModeButton_Click;
			dualMode.BackColor = BackgroundBrushColor;
			dualMode.Set(!item.IsConfidential);
			dualMode.Lock = !item.IsEmail;
		}

		/// <summary>
		/// Non-email items are ignored. Deactivating and reinitialising the spot recreates the
		/// control, so it is set again from the new IsConfidential value.
		/// </summary>
		private void shareModeButton_Click(object sender, EventArgs e)
		{
			if (!item.IsEmail) return;
			TogglePrivateShare();
			Manager.Deactivate(shareModesSpot, false);
			ReInitSpot(shareModesSpot);
			Invalidate();
		}

		/// <summary>
		/// Computes the new confidential value, asks Explore to make the shadow conversation
		/// private or shared to match, then stores the value on the item.
		/// </summary>
		private void TogglePrivateShare()
		{
			bool isConfi = !item.IsConfidential;
			if (isConfi)
			{
				Explore.Instance.MakeShadowConverationPrivate(DataProvider.CurrentElement, item.ID);
			}
			else
			{
				Explore.Instance.ShareShadowConveration(DataProvider.CurrentElement, item.ID);
			}
			item.IsConfidential = isConfi;
			ReInitSpot(shareModesSpot);
			Invalidate();
		}
		#endregion

		#region Recipients
		public override bool IsEmail
		{
			get { return item.IsEmail; }
		}

		protected override bool ShowRecipientsIndicator
		{
			get
			{
				return false;
			}
		}

		protected override Type RecipientsIndicatorType
		{
			get
			{
				return IsEmail ? typeof(ExShowRecipientsEmail) : typeof(ExShowRecipientsComment);
			}
		}
		#endregion

		/// <summary>
		/// Only a left double-click on a non-email opens the text window; emails and other buttons
		/// fall through to the base handler. An empty body is replaced by OriginalMessage, and the
		/// caption reads "Comment:" when ThreadID is positive.
		/// </summary>
		public override void OnDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			if (!item.IsEmail)
			{
				MoreTextWindow textWindow = new MoreTextWindow {StartPosition = FormStartPosition.CenterScreen};
				string body = item.BodyPlainText;
				if (String.IsNullOrEmpty(body))
				{
					body = item.OriginalMessage;
				}
				textWindow.TextContent = body;
				textWindow.CaptionText = item.ThreadID > 0 ? "Comment:" : "Conversation:";
				textWindow.Title = item.Caption;
				textWindow.Show();
				return;
			}

			base.OnDoubleClick(sender, e);
		}
		
		protected override int RightMarginWidth { get { return 14; } }

		/// <summary>
		/// The cached background is painted first so the text is drawn on top of it. LTR example:
		/// width 300 and PicRightPosition 40 give a text width of 300 - 40 - 2 - 14 - 11 - 4 = 229,
		/// starting 11 pixels right of the picture and 5 down, plus 12 more under a subject.
		/// </summary>
		protected override void DrawItemTextArea(Graphics g, Rectangle extendedAreaBounds, int maxLines, Size fitToSize)
		{
			Image buffImage = this.GetBackground(Bounds.Width, Bounds.Height - 4);
			g.DrawImageUnscaled(buffImage, 0, 0);

			maxLines = Math.Min(MaxExpandedTextLines, maxLines);
			Point pointText = new Point(PicRightPosition + extendedAreaBounds.Left, extendedAreaBounds.Top + (SubjectVisible ? 12 : 0));
			pointText.Offset(11, 5);
			int textRegionWidth = extendedAreaBounds.Width - PicRightPosition - 2 - RightMarginWidth - 11 - 4;

			if (RTL)
			{
				textRegionWidth = PicLeftPosition - 5 - 2 - 4 - 11;
				pointText.X = RightMarginWidth - 11;
			}

			// A visible subject takes one of the available lines.
			if (SubjectVisible) maxLines--;

			// When the row is not expanded, the text is clipped to maxLines and then measured.
			// When expanded, ExpandedTextLinesNumber lines are drawn.
			if (!(More == MoreStatus.ShowingMore))
			{
				GraphicAssistant.TextRectNoFrame(g, CommentText, TextFont, Color.Transparent, TextBrushColor,
					pointText, textRegionWidth, maxLines, 0, 0, fitToSize.Width, 0, fitToSize.Height, RTL);

					CalcTextRequiredLines(maxLines);
					currentTextLinesNumber = maxLines;
			}
			else
			{
				GraphicAssistant.TextRectNoFrame(g, CommentText, TextFont, Color.Transparent, TextBrushColor, pointText, textRegionWidth, ExpandedTextLinesNumber, 0, 0, fitToSize.Width, 0, fitToSize.Height, RTL);
			}
		}

		#region Image Generate
		/// <summary>
		/// Cached background bitmap, reused only while the requested width and height match; a size
		/// change disposes it and builds a new one.
		/// </summary>
		Image _imageBackground;
		public Image GetBackground(int width, int height)
		{
			if (_imageBackground != null)
			{
				if (_imageBackground.Size.Width == width && _imageBackground.Size.Height == height)
				{
					return _imageBackground;
				}
				_imageBackground.Dispose();
			}
			_imageBackground = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(_imageBackground))
			{
				Image backgroundStart = null, backgroundMiddle = null, backgroundEnd = null;

				// Values outside the enum throw; each case picks one of the three image sets and
				// mirrors start and end for RTL.
				switch (More)
				{
					case MoreStatus.NoMore:
						backgroundMiddle = Size0Middle;
						if (!RTL)
						{
							backgroundStart = Size0Start;
							backgroundEnd = Size0End;
						}
						else
						{
							backgroundEnd = Size0StartRTL;
							backgroundStart = Size0EndRTL;
						}
						break;
					case MoreStatus.HasMore:
						backgroundMiddle = Size1Middle;
						if (!RTL)
						{
							backgroundStart = Size1Start;
							backgroundEnd = Size1End;
						}
						else
						{
							backgroundEnd = Size1StartRTL;
							backgroundStart = Size1EndRTL;
						}
						break;
					case MoreStatus.ShowingMore:
						backgroundMiddle = Size2Middle;
						if (!RTL)
						{
							backgroundStart = Size2Start;
							backgroundEnd = Size2End;
						}
						else
						{
							backgroundEnd = Size2StartRTL;
							backgroundStart = Size2EndRTL;
						}
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

				// LTR spans x = 30 to width - 14; RTL starts at 14 and ends at Width - 30 minus
				// the end image width. The middle image is tiled from just after the start image,
				// and the end image drawn afterwards covers any overhang of the last tile.
				int indent = !RTL ? 16 + 14 : 14;
				int right = !RTL ? width - 14 : Width - 30 - backgroundEnd.Width;

				g.DrawImage(backgroundStart, indent, 0);
				indent += backgroundStart.Width;

				int middleWidth = backgroundMiddle.Width;
				for (int i = indent; i < right; i += middleWidth)
				{
					g.DrawImage(backgroundMiddle, i, 0);
				}

				g.DrawImage(backgroundEnd, right, 0);

				// The email mark sits 16 pixels from the right in LTR (x = 18 in RTL) and is
				// raised 26 pixels for NoMore rows, otherwise 7.
				if (IsEmail)
				{
					Image cImage = ConverationEmail;
					int markX = !RTL ? Width - cImage.Width - 16 : 14 + 4;
					g.DrawImage(cImage, markX, Height - 3 - cImage.Height - (More == MoreStatus.NoMore ? 18 + 8 : 7));
				}
			}
			return _imageBackground;
		}
		#endregion

		//display the show more or show less "button"
		protected override Rectangle showMoreOrLessTextRectangle
		{
			get
			{
				if (RTL) return new Rectangle(Width - 78, Height - 22, 30, 14);
				return new Rectangle(16 + 32, Height - 22, 30, 14);
			}
		}

		/// <summary>
		/// After the base updates the bounds, the collapse button is re-laid when expanded, because
		/// its x depends on Width.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public override void UpdateBounds(Rectangle newBounds)
		{
			base.UpdateBounds(newBounds);
			if (More == MoreStatus.ShowingMore)
			{
				InitConverationCollapseItemButton();
			}
		}

		protected override int ExtraHeightForText
		{
			get { return 10; }
		}

		/// <summary>
		/// Acts only from HasMore. It grows the row to 235 and re-lays the bookmark and attachment
		/// spots, whose y depends on Height, then adds the collapse button.
		/// </summary>
		protected override void ShowMoreFromComment()
		{
			if (!(More == MoreStatus.HasMore)) return;
			More = MoreStatus.ShowingMore;

			Height = (int)HeightsPreset.ShowingMore;
			
			InitBookmarkButton();
			InitAttachmentIndicator();

			InitConverationCollapseItemButton();
		}

		/// <summary>
		/// Acts only from ShowingMore. It shrinks the row back to 78, re-lays the bottom spots and
		/// removes the collapse button.
		/// </summary>
		protected override void ShowLessFromComment()
		{
			if (!(More == MoreStatus.ShowingMore)) return;
			More = MoreStatus.HasMore;

			Height = (int)HeightsPreset.HasMore;
			
			InitBookmarkButton();
			InitAttachmentIndicator();

			HideConverationCollapseItemButton();
		}

		/// <summary>
		/// The link reads "Less" only while expanded, and "More" for both NoMore and HasMore.
		/// </summary>
		protected override void showMoreOrLessTextInst(Controls.Wall.Tech.IComeToLife control, Controls.Wall.Tech.HotSpot2 placeHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(control, placeHolder);
			Controls.Wall.Tech.LinkOver moreLink = control as Controls.Wall.Tech.LinkOver;
			if (moreLink == null) return;
			moreLink.AutoSize = false;
			moreLink.LinkBehavior = LinkBehavior.HoverUnderline;
			moreLink.BackColor = Color.White;
			moreLink.LinkColor = Theme.Colors.LinkFontColor;
			string status = ((More != MoreStatus.ShowingMore) ? "More" : "Less");
			moreLink.SetTextAndToolTip(status, null, false);
			moreLink.LinkClicked += link_LinkClicked;
		}

		/// <summary>
		/// Deactivates the link spot before the state change. The updates are grouped between
		/// BeginUpdate and EndUpdate, then the tree's scroll range and paint are refreshed for the
		/// new height.
		/// </summary>
		protected override void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel link = sender as LinkLabel;
			if (link == null) return;

			showMoreOrLessTextSpot.Deactivate();
			BeginUpdate();

			if (More == MoreStatus.ShowingMore)
			{
				ShowLessFromComment();
			}
			else
			{
				ShowMoreFromComment();
			}

			UpdateShowMoreLessButton();

			EndUpdate(true);
			Extender.Tree.ForceUpdateScrollMaximum();
			Extender.Tree.Refresh();
		}

		/// <summary>
		/// Runs once until textRequiredInitialized is cleared. A HasMore row keeps its state, and
		/// an expanded row only refreshes the link. Otherwise the measured line count decides: with
		/// maxLines 3, a measure of 5 gives HasMore and shows the link, while a measure of 2 keeps
		/// 3 lines and gives NoMore.
		/// </summary>
		protected override void CalcTextRequiredLines(int maxLines)
		{
			if (textRequiredInitialized) return;
			textRequiredInitialized = true;

			if (More == MoreStatus.HasMore) return;
			if (More == MoreStatus.ShowingMore)
			{
				UpdateShowMoreLessButton();
				Invalidate();
				return;
			}

			ExpandedTextLinesNumber = Math.Max(maxLines, GraphicAssistant.FrameTextMeasureNumberOfLines(CommentText, CommentTextWidth, TextFont, ExpandedTextLinesNumber));

			// determine if the comment text is larger then originaly thought
			bool show = ExpandedTextLinesNumber > maxLines;

			if (show)
			{
				More = MoreStatus.HasMore;
				UpdateShowMoreLessButton();
			}
			else
			{
				More = MoreStatus.NoMore;
			}

			Invalidate();
		}

		/// <summary>
		/// Releases the cached background after the base cleanup; the static images shared by all
		/// rows are left alone.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if (_imageBackground != null) _imageBackground.Dispose();
		}
	}
}
