/*
 * A Windows Forms panel for writing a comment on a content item or an action item, picking its
 * recipients and attaching files. LoadDiscussedItem fills the recipient field, ReplayTo reads or
 * overrides it, and Send checks the input, raises CommentCreated and then the close handlers.
 * Every path that closes the panel (Close link, Escape, send, detach) runs the same Close
 * handlers, and the constructor registers Reset among them, so closing clears the text and the
 * attachments. Attachments live both in attachmentsFileNames and as AttachmentControls in
 * flowLayoutAttachments, and FixAttachmentsLayout grows the panel upward when the attachment rows
 * wrap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.SimpleControls;
using UIInfrastructure.Strategies;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Controls.Wall.Controls.WallNewItem;
using AlriTia.Controls.Complex.Groups;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.Controls.Toolbars;
using AlriTia.Controls.Search.HyperSearch;
using System.Linq;
using Diagnostic;

namespace AlriTia.Controls.Wall.Controls
{
	/// <summary>
	/// Answer message control.
	/// </summary>
	/// <seealso cref="T:System.Windows.Forms.UserControl" />
	/// <seealso cref="T:UIFacadeInterfaces.IUseUIFacade" />
	[ToolboxItem(false)]
	public class CommentCreatorControl : UserControl, IUseUIFacade
	{
		/// <summary>
		/// This event occurs after the user wrote the comment.
		/// </summary>
		public event EventHandler<CommentEventArgs> CommentCreated;

		/// <summary>
		/// Instantiates a new <see cref="CommentCreatorControl"/> object.
		/// </summary>
		public CommentCreatorControl()
		{
			this.InitializeComponent();
			backgroundPanel1.Background = FactoryBackgrounds.GradientBG(Color.FromArgb(221, 234, 251), Color.FromArgb(194, 216, 243), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			this.commentFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219));
			this.shareFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219));
			// The options object is kept in a field so ShowOnlyAlreadyCheckedItems can still
			// change it after SetOps.
			ops = new HyperSearchShareWithOps()
			{
				ShowOnlyAlreadyCheckedItems = false,
				ShowSpecificItems = false,
				NoItemsLabel = "Click to choose comment recipients."
			};
			this.shareWithField.SetOps(ops);
			// Subscribing through Close hooks Reset to both the Close link's Click and _Close, so
			// the panel is cleared however it is closed.
			this.Close += new EventHandler(Reset);
		}

		public List<IShareWith> ReplayTo
		{
			get
			{
				// Items in the field that are not IShareWith become null through "as" and are then
				// dropped.
				return this.shareWithField.CurrentItems.ConvertAll<IShareWith>(item => item as IShareWith).FindAll(item => item != null);
			}
			set
			{
				// The tooltip lists the sender, or the action item owner, together with the given
				// value, and reads "No recipients selected." when value is null or empty.
				SetToolTipMessage(discussedItem != null ? discussedItem.Sender : ElementsFactory.Instance.GenerateContact(discussedActionItem.Owner), value);
				var all = new List<IShareWith>();
				// A null value restores the default recipients of whichever item was loaded last.
				if (value == null)
				{
					all.AddRange(discussedItem != null ? discussedItem.ShareWith : discussedActionItem.SourceItem.ShareWith);
					// Only a content item adds its sender back; for an action item this branch
					// does not add the owner.
					bool senderMissing = discussedItem != null ? !all.Exists(item => item.ID == discussedItem.SenderID) : false;
					if (senderMissing)
						all.Add(discussedItem.Sender);
				}
				else
				{
					all.AddRange(value);
				}

				// The current user is never kept as a recipient.
				all.RemoveAll(contact => UIConfigurationProxy.IsItMe(contact.ID));
				shareWithField.LoadElement(new FakeElementContainer() { ShareWith = all });
			}
		}

		public bool ShowOnlyAlreadyCheckedItems
		{
			get
			{
				return ops.ShowOnlyAlreadyCheckedItems;
			}
			set
			{
				ops.ShowOnlyAlreadyCheckedItems = value;
			}
		}

		public string Body
		{
			get
			{
				return this.rtfTextEditor1.Text;
			}
			set
			{
				this.rtfTextEditor1.Text = value;
			}
		}

		/// <summary>
		/// The picture is set only on the first Load event; later Load events return early.
		/// </summary>
		void WriteCommentControl_Load(object sender, EventArgs e)
		{
			if (loaded)
				return;

			this.loaded = true;

			pictureBox1.Image = PicturesCache.Instance.MyWallPicture;
		}

		public void LoadDiscussedItem(BaseContentClass item)
		{
			this.discussedItem = item;
			// Only one of the two discussed fields is set at a time, and ReplayTo and Save test
			// which one is non-null.
			this.discussedActionItem = null;
			SetToolTipMessage(item.Sender, null);
			shareWithField.LoadElement(new FakeElementContainer() { ShareWith = GetRecipients(item) });
		}

		public void LoadDiscussedItem(ActionItemClass item)
		{
			this.discussedItem = null;
			this.discussedActionItem = item;
			SetToolTipMessage(ElementsFactory.Instance.GenerateContact(item.Owner), null);
			shareWithField.LoadElement(new FakeElementContainer() { ShareWith = GetRecipients(item) });
		}

		/// <summary>
		/// Example: ShareWith [A, Me] with sender B not in it gives [A, Me, B], and removing self
		/// gives [A, B]. The sender is matched by ID, so a sender already shared with is not added
		/// twice.
		/// </summary>
		static List<IShareWith> GetRecipients(BaseContentClass item)
		{
			var all = new List<IShareWith>();
			all.AddRange(item.ShareWith);
			if (!all.Exists(shareWith => shareWith.ID == item.SenderID))
				all.Add(item.Sender);
			all.RemoveAll(contact => contact == null || UIConfigurationProxy.IsItMe(contact.ID));
			return all;
		}

		/// <summary>
		/// Same as the content-item overload, with the owner ID turned into a contact through
		/// ElementsFactory when it is missing.
		/// </summary>
		static List<IShareWith> GetRecipients(ActionItemClass item)
		{
			var all = new List<IShareWith>();
			all.AddRange(item.SourceItem.ShareWith);
			if (!all.Exists(shareWith => shareWith.ID == item.Owner))
				all.Add(ElementsFactory.Instance.GenerateContact(item.Owner));
			all.RemoveAll(contact => contact == null || UIConfigurationProxy.IsItMe(contact.ID));
			return all;
		}

		void SetToolTipMessage(ContactClass sender, List<IShareWith> recipients)
		{
			string recipientsString = recipients == null || recipients.Count == 0 ? "No recipients selected."
				: string.Format("The message will be sent to: {0}.", RecipientsToString(sender, recipients));
			this.toolTip1.SetToolTip(this.sendButton, recipientsString);
		}

		/// <summary>
		/// Example: recipients captioned Ann and Bob, with sender Carl who is not the current user
		/// and not in the list, give 'Ann', 'Bob', 'Carl'.
		/// </summary>
		static string RecipientsToString(ContactClass sender, List<IShareWith> recipients)
		{
			var all = new List<IShareWith>();
			if (recipients != null)
				all.AddRange(recipients);
			if (sender != null && !UIConfigurationProxy.IsItMe(sender.ID) && !all.Exists(contact => contact.ID == sender.ID))
				all.Add(sender);
			return _RecipientsToString(all);
		}

		static string _RecipientsToString(List<IShareWith> recipients)
		{
			// Each caption is quoted and the captions are joined by commas.
			return string.Format("'{0}'", string.Join("', '", recipients.ConvertAll(item => item.Caption).ToArray()));
		}

		/// <summary>
		/// Handlers go both to the Close link's Click and to _Close, so code that raises _Close
		/// reaches the same subscribers as a click.
		/// </summary>
		public event EventHandler Close
		{
			add { this.cancelButton.Click += value; _Close += value; }
			remove { this.cancelButton.Click -= value; _Close -= value; }
		}

		void sendButton_Click(object sender, EventArgs e)
        {
			this.Send();
		}

		/// <summary>
		/// An empty body returns OK without asking. Otherwise the user's answer is returned and the
		/// draft is saved only on Yes, so the caller can see, for example, a cancel answer.
		/// </summary>
		public DialogResult AskToSave()
		{
			if (string.IsNullOrEmpty(this.Body))
				return DialogResult.OK;
			DialogResult answer = ConfirmationProxy.SaveDraftConfirmation();
			if (answer == DialogResult.Yes)
			{
				Save();
			}
			return answer;
		}

		void Save()
		{
			Discussions.Instance.SaveCommentAsDraft(discussedItem, Body, attachmentsFileNames, ReplayTo);
		}

		void Send()
		{
			// Any exception is passed to Errors.OnError instead of going back to the click
			// handler.
			try
			{
				List<IShareWith> recipients = ReplayTo;
				// At least one recipient is required; with none an error message is shown and
				// nothing is raised.
				if (recipients.Count == 0)
				{
					ErrorMessages.Wall.CommentShareWithFieldIsEmpty();
					return;
				}
				string text = Body;
				// An empty body is sent only if the user confirms.
				if (string.IsNullOrEmpty(text))
                {
					if (DialogResult.Yes != ConfirmationProxy.Wall.SendEmptyComment()) 
						return;
                }
					CommentClass commentClass = null;
				if (CommentCreated != null)
				{
					CommentCreated(this, new CommentEventArgs() { Comment = commentClass });
				}
				// Raising _Close runs Reset, so the text and attachments are cleared after
				// CommentCreated subscribers have run.
				if (_Close != null)
					_Close(null, EventArgs.Empty);
			}
			catch (Exception error)
			{
				Errors.OnError(this, error);
			}
		}

		/// <summary>
		/// New item event args.
		/// </summary>
		/// <seealso cref="T:System.EventArgs" />
		public class CommentEventArgs : EventArgs
		{
			/// <summary>
			/// Sets/gets the new content item.
			/// </summary>
			/// <value>
			/// The new content item.
			/// </value>
			public CommentClass Comment { get; set; }
		}

		void Reset(object sender, EventArgs e)
		{
			Reset();
		}

		protected void Reset()
		{
			this.rtfTextEditor1.Clear();
			this.attachmentsFileNames.Clear();
			this.flowLayoutAttachments.Controls.Clear();
			// The stored height goes back to 18 before FixAttachmentsLayout, which with no
			// attachment controls left resets the panel's height and position.
			this.lastAttachmentsLayoutHeight = 18;
			pictureBox1.Image = PicturesCache.Instance.MyWallPicture;
			FixAttachmentsLayout();
		}

		void linkLabel1_Click(object sender, EventArgs e)
		{
			flowLayoutAttachments.SuspendLayout();
			// Clearing FileName keeps the previous selection from being filled in again.
			this.openFileDialog1.FileName = string.Empty;
			DialogResult result = this.openFileDialog1.ShowDialog();
			if (result != DialogResult.OK)
			{
				// The layout was suspended before the dialog opened, so the cancel path must
				// resume it too.
				flowLayoutAttachments.ResumeLayout(true);
				return;
			}
			int currentlyAlreadyAttached = 0;
			foreach (string fileName in this.openFileDialog1.FileNames)
			{
				// Files that no longer exist are skipped without a message.
				if (!System.IO.File.Exists(fileName))
					continue;
				// Files already attached are counted and reported once with the total, instead of
				// one message per file.
				if (this.attachmentsFileNames.Contains(fileName))
				{
					currentlyAlreadyAttached++;
					continue;
				}
				this.attachmentsFileNames.Add(fileName);
				var attachmentControl = new AttachmentControl();
				attachmentControl.Caption = System.IO.Path.GetFileName(fileName);
				attachmentControl.Value = new AttachmentControl.AddedAttachment() { FilePath = fileName };
				attachmentControl.Remove += this.OnRemovedAttachmentControl;
				flowLayoutAttachments.Controls.Add(attachmentControl);
			}
			
			if (currentlyAlreadyAttached > 0)
			{
				ErrorMessages.Wall.AttachmentsWereAlreadyAttached(currentlyAlreadyAttached);
			}
			flowLayoutAttachments.ResumeLayout(true);
			// This runs after ResumeLayout so the flow panel has already placed its children,
			// whose Y positions FixAttachmentsLayout reads.
			this.FixAttachmentsLayout();
		}

		public void LoadAttachments(IList<string> attachments)
		{
            if (attachments == null || attachments.Count == 0)
                return;
			flowLayoutAttachments.SuspendLayout();
			foreach (string fileName in attachments)
			{
				// Missing files are skipped; the list and the controls stay in step because both
				// are added only for files that exist.
				if (!System.IO.File.Exists(fileName))
					continue;
				this.attachmentsFileNames.Add(fileName);

				AttachmentControl attachmentControl = new AttachmentControl();
				attachmentControl.Caption = System.IO.Path.GetFileName(fileName);
				attachmentControl.Value = new AttachmentControl.AddedAttachment() { FilePath = fileName };
				attachmentControl.Remove += this.OnRemovedAttachmentControl;
				flowLayoutAttachments.Controls.Add(attachmentControl);
			}
			flowLayoutAttachments.ResumeLayout(true);
			this.FixAttachmentsLayout();
		}

		void OnRemovedAttachmentControl(object sender, AttachmentControl.AttachmentControlEventArgs e)
		{
			// Every list entry with this path is removed, not only the first one.
			attachmentsFileNames.RemoveAll(filePath => filePath.Equals(e.AttachmentControl.Value.FilePath));
			flowLayoutAttachments.Controls.Remove(e.AttachmentControl);
			FixAttachmentsLayout();
		}

		private void FixAttachmentsLayout()
		{
			int lastIndex = flowLayoutAttachments.Controls.Count - 1;
			// With no attachment controls the panel goes back to one 18-pixel row just right of
			// the Detach link.
			if(lastIndex < 0)
			{
				flowLayoutAttachments.Height = 18;
				flowLayoutAttachments.Location = new Point(linkLabelDetach.Right + 2, 74);
				lastAttachmentsLayoutHeight = 18;
			}
            else
            {
				// lastAttachmentsLayoutHeight holds the last row's Y plus 18. If the last control
				// wraps from Y=0 to Y=22, then growth = 22 - 18 + 18 = 22. The control and panel
				// grow by 22, the panel moves up by 22 so its bottom stays put, and the stored
				// height becomes 40. The next call gives 22 - 40 + 18 = 0 and returns.
				int growth = flowLayoutAttachments.Controls[lastIndex].Location.Y - this.lastAttachmentsLayoutHeight + 18;
				// Zero growth means the row count has not changed, so nothing is resized.
				if (growth == 0)
					return;
				SuspendLayout();
				this.lastAttachmentsLayoutHeight += growth;
				this.Height += growth;
				flowLayoutAttachments.Height += growth;
				flowLayoutAttachments.Location = new Point(flowLayoutAttachments.Left, flowLayoutAttachments.Top - growth);
				ResumeLayout(true);
				// The background is repainted so its gradient fills the new height.
				backgroundPanel1.Invalidate();
			}
		}

		void linkLabelDetach_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			// The attachments and the body are copied first because _Close runs Reset, which
			// clears both.
			var attachments = new List<string>(this.attachmentsFileNames);
			string body = Body;
			if (this._Close != null)
				_Close(sender, EventArgs.Empty);
			// UIFacade must have been set through SetUIFacade before Detach is used.
			this.UIFacade.Dialogs.OpenWriteCommentWindow(discussedItem, ReplayTo, body, attachments);
		}

		void WriteCommentControl_KeyUp(object sender, KeyEventArgs e)
		{
			// Escape runs the close handlers, which include Reset, so unsent text and attachments
			// are lost.
			if (e.KeyCode == Keys.Escape)
				if (_Close != null)
					_Close(sender, EventArgs.Empty);
		}

		#region IUseUIFacade Members

		public UIFacade UIFacade { get; private set; }
		public void SetUIFacade(UIFacade facade)
		{
			// The share field gets the same facade for its own searches.
			this.UIFacade = facade;
			this.shareWithField.SetUIFacade(facade);
		}

		#endregion

		BaseContentClass discussedItem;
		ActionItemClass discussedActionItem;
		bool loaded;
		readonly List<string> attachmentsFileNames = new List<string>();
		/// <summary>
		/// Starts at 18 to match the designer height of flowLayoutAttachments, one attachment row.
		/// </summary>
		int lastAttachmentsLayoutHeight = 18;
		/// <summary>
		/// Holds the handlers added through Close, apart from the Close link's own Click list.
		/// </summary>
		event EventHandler _Close;
		HyperSearchShareWithOps ops;

		#region Component Designer generated code

		private IContainer components = null;
		private BackgroundPanel backgroundPanel1;
		private BackgroundPanel commentFieldBorder;
		private LinkLabel sendButton;
		private OpenFileDialog openFileDialog1;
		private PictureBox pictureBox1;
		private LinkLabel linkLabel1;
		private FlowLayoutPanel flowLayoutAttachments;
		private LinkLabel cancelButton;
		private TextBox rtfTextEditor1;
		private LinkLabel linkLabelDetach;
		private ToolTip toolTip1;
		private BackgroundPanel shareFieldBorder;
		private HyperSearchBoxStrip shareWithField;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.openFileDialog1 = new OpenFileDialog();
			this.backgroundPanel1 = new BackgroundPanel();
			this.pictureBox1 = new PictureBox();
			this.shareFieldBorder = new BackgroundPanel();
			this.shareWithField = new HyperSearchBoxStrip();
			this.linkLabelDetach = new LinkLabel();
			this.cancelButton = new LinkLabel();
			this.linkLabel1 = new LinkLabel();
			this.flowLayoutAttachments = new FlowLayoutPanel();
			this.sendButton = new LinkLabel();
			this.commentFieldBorder = new BackgroundPanel();
			this.rtfTextEditor1 = new TextBox();
			this.toolTip1 = new ToolTip(this.components);
			this.backgroundPanel1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.shareFieldBorder.SuspendLayout();
			this.commentFieldBorder.SuspendLayout();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "All Files(*.*)|*.*";
			this.openFileDialog1.Multiselect = true;
			this.openFileDialog1.ShowReadOnly = true;
			this.openFileDialog1.SupportMultiDottedExtensions = true;
			this.openFileDialog1.Title = "Select File To Attach";
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.BackColor = Color.Transparent;
			this.backgroundPanel1.Controls.Add(this.pictureBox1);
			this.backgroundPanel1.Controls.Add(this.shareFieldBorder);
			this.backgroundPanel1.Controls.Add(this.linkLabelDetach);
			this.backgroundPanel1.Controls.Add(this.cancelButton);
			this.backgroundPanel1.Controls.Add(this.linkLabel1);
			this.backgroundPanel1.Controls.Add(this.flowLayoutAttachments);
			this.backgroundPanel1.Controls.Add(this.sendButton);
			this.backgroundPanel1.Controls.Add(this.commentFieldBorder);
			this.backgroundPanel1.Dock = DockStyle.Fill;
			this.backgroundPanel1.Location = new Point(0, 0);
			this.backgroundPanel1.Name = "backgroundPanel1";
			this.backgroundPanel1.Size = new Size(621, 94);
			this.backgroundPanel1.TabIndex = 0;
			this.backgroundPanel1.Text = "backgroundPanel1";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(33, 33);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 21;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			// 
			// shareFieldBorder
			// 
			this.shareFieldBorder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.shareFieldBorder.BackColor = Color.Transparent;
			this.shareFieldBorder.Controls.Add(this.shareWithField);
			this.shareFieldBorder.Location = new Point(3, 3);
			this.shareFieldBorder.Name = "shareFieldBorder";
			this.shareFieldBorder.Padding = new Padding(1);
			this.shareFieldBorder.Size = new Size(615, 20);
			this.shareFieldBorder.TabIndex = 29;
			this.shareFieldBorder.Text = "backgroundPanel2";
			this.shareFieldBorder.Visible = false;
			// 
			// shareWithField
			// 
			this.shareWithField.Dock = DockStyle.Fill;
			this.shareWithField.DropDownButtonVisible = true;
			this.shareWithField.DropDownItemsLimit = 10;
			this.shareWithField.ExecuteButtonEnabled = true;
			this.shareWithField.ExecuteButtonVisible = true;
			this.shareWithField.InsideText = "";
			this.shareWithField.Location = new Point(1, 1);
			this.shareWithField.MaximumNumberOfItems = -1;
			this.shareWithField.Name = "shareWithField";
			this.shareWithField.SearchConstraint = SearchProxy.SearchConstraints.All;
			this.shareWithField.SearchMode = HyperSearchBoxStrip.SearchModes.CreateNewTags;
			this.shareWithField.Size = new Size(613, 18);
			this.shareWithField.TabIndex = 1;
			this.shareWithField.TextBoxStandByText = null;
			// 
			// linkLabelDetach
			// 
			this.linkLabelDetach.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.linkLabelDetach.Font = new Font("Tahoma", 7F);
			this.linkLabelDetach.Image = AlriTia.Properties.Resources.DetachIcon;
			this.linkLabelDetach.ImageAlign = ContentAlignment.MiddleLeft;
			this.linkLabelDetach.LinkBehavior = LinkBehavior.HoverUnderline;
			this.linkLabelDetach.LinkColor = Color.FromArgb(25, 93, 186);
			this.linkLabelDetach.Location = new Point(42, 79);
			this.linkLabelDetach.Name = "linkLabelDetach";
			this.linkLabelDetach.Size = new Size(50, 14);
			this.linkLabelDetach.TabIndex = 28;
			this.linkLabelDetach.TabStop = true;
			this.linkLabelDetach.Text = "Detach";
			this.linkLabelDetach.TextAlign = ContentAlignment.TopRight;
			this.linkLabelDetach.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelDetach_LinkClicked);
			this.linkLabelDetach.Visible = false;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.cancelButton.Font = new Font("Tahoma", 7F);
			this.cancelButton.Image = AlriTia.Properties.Resources.search2_close;
			this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.cancelButton.LinkBehavior = LinkBehavior.HoverUnderline;
			this.cancelButton.LinkColor = Color.FromArgb(25, 93, 186);
			this.cancelButton.Location = new Point(3, 79);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(38, 14);
			this.cancelButton.TabIndex = 24;
			this.cancelButton.TabStop = true;
			this.cancelButton.Text = "Close";
			this.cancelButton.TextAlign = ContentAlignment.TopRight;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(516, 76);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(54, 13);
			this.linkLabel1.TabIndex = 22;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Attach file";
			this.linkLabel1.Click += new EventHandler(this.linkLabel1_Click);
			// 
			// flowLayoutAttachments
			// 
			this.flowLayoutAttachments.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.flowLayoutAttachments.Location = new Point(89, 74);
			this.flowLayoutAttachments.Name = "flowLayoutAttachments";
			this.flowLayoutAttachments.Size = new Size(421, 18);
			this.flowLayoutAttachments.TabIndex = 23;
			// 
			// sendButton
			// 
			this.sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.sendButton.BackColor = Color.FromArgb(60, 95, 142);
			this.sendButton.Font = new Font("Tahoma", 9F, FontStyle.Bold);
			this.sendButton.LinkBehavior = LinkBehavior.HoverUnderline;
			this.sendButton.LinkColor = Color.White;
			this.sendButton.Location = new Point(574, 74);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new Size(43, 17);
			this.sendButton.TabIndex = 14;
			this.sendButton.TabStop = true;
			this.sendButton.Text = "Send";
			this.sendButton.TextAlign = ContentAlignment.MiddleCenter;
			this.sendButton.Click += new EventHandler(this.sendButton_Click);
			// 
			// commentFieldBorder
			// 
			this.commentFieldBorder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.commentFieldBorder.BackColor = Color.White;
			this.commentFieldBorder.Controls.Add(this.rtfTextEditor1);
			this.commentFieldBorder.Location = new Point(3, 24);
			this.commentFieldBorder.Name = "commentFieldBorder";
			this.commentFieldBorder.Padding = new Padding(2, 3, 2, 2);
			this.commentFieldBorder.Size = new Size(615, 48);
			this.commentFieldBorder.TabIndex = 8;
			this.commentFieldBorder.Text = "commentFieldBorder";
			// 
			// rtfTextEditor1
			// 
			this.rtfTextEditor1.Dock = DockStyle.Fill;
			this.rtfTextEditor1.Location = new Point(2, 3);
			this.rtfTextEditor1.Multiline = true;
			this.rtfTextEditor1.Name = "rtfTextEditor1";
			this.rtfTextEditor1.Size = new Size(611, 43);
			this.rtfTextEditor1.TabIndex = 1;
			this.rtfTextEditor1.KeyUp += new KeyEventHandler(this.WriteCommentControl_KeyUp);
			// 
			// CommentCreatorControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.backgroundPanel1);
			this.Name = "WriteCommentControl";
			this.Size = new Size(621, 94);
			this.Load += new EventHandler(this.WriteCommentControl_Load);
			this.KeyUp += new KeyEventHandler(this.WriteCommentControl_KeyUp);
			this.backgroundPanel1.ResumeLayout(false);
			this.backgroundPanel1.PerformLayout();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.shareFieldBorder.ResumeLayout(false);
			this.commentFieldBorder.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
