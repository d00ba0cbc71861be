/*
 * A compact comment composer with a text box, an attachment strip and Send, Close and Detach
 * links. LoadDiscussedItem or SetRecipients fill the shared ReplayTo list and the Send tooltip.
 * Send checks the recipients and the body, then raises CommentCreated and afterwards the private
 * _Close event. The constructor subscribes Reset to Close, so the text and attachments are cleared
 * after a Close link click, Escape, a send or a detach. attachmentsFileNames and the flow panel's
 * controls are kept in step, and FixAttachmentsLayout grows the control as attachments wrap onto
 * new rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Extra;
using AlriTia.Properties;
using AlriTia.Auxilliary;
using AlriTia.Proxies;
using AlriTia.Controls.Wall.Controls.WallNewItem;
using UIInfrastructure.Strategies;
using System.Linq;
using Diagnostic;

namespace AlriTia.Controls.Wall.Controls
{
	[UsingUIFacade(true)]
	[ToolboxItem(false)]
	[UIFacadeAssigned(true)]
	public partial class CommentSimpleCreatorControl : UserControl, IUseUIFacade
	{
		private BaseContentClass discussedItem;
		private ActionItemClass discussedActionItem;

		private bool detachMode;
		/// <summary>
		/// ReplayTo hands out this same list rather than a copy; SetRecipients clears and refills
		/// it, and SetToolTipMessage strips nulls from it in place.
		/// </summary>
		private List<IShareWith> replayTo = new List<IShareWith>();

		#region Override

		private UIFacade uIFacade;

		public UIFacade UIFacade
		{
			get { return uIFacade; }
			private set { uIFacade = value; }
		}

		public void SetUIFacade(UIFacade facade)
		{
			UIFacade = facade;
		}

		#endregion Override

		/// <summary>
		/// Each path here has one matching AttachmentControl in flowLayoutAttachments; adding and
		/// removing always touch both.
		/// </summary>
		private readonly List<string> attachmentsFileNames = new List<string>();
		/// <summary>
		/// Holds the Y of the last attachment row plus 18, so FixAttachmentsLayout can tell when a
		/// new row has appeared.
		/// </summary>
		private int lastAttachmentsLayoutHeight = 18;

		public CommentSimpleCreatorControl()
		{
			InitializeComponent();
			this.backgroundPanel1.Background = FactoryBackgrounds.GradientBG(Color.FromArgb(221, 234, 251), Color.FromArgb(194, 216, 243), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			this.commentFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219));

			// Because Close also hooks the cancel link and _Close, Reset runs on every kind of
			// close.
			this.Close += new EventHandler(Reset);
		}

		public bool DetachMode
		{
			get
			{
				return detachMode;
			}
			set
			{
				// Only a false-to-true change runs Detach; setting false later does not restore
				// the layout.
				if (value && !detachMode)
					Detach();
				detachMode = value;
			}
		}

		private void Detach()
		{
			this.backgroundPanel1.Background = FactoryBackgrounds.NoBackground;
			cancelButton.Visible = false;
			linkLabelDetach.Visible = false;

			// Adding the Bottom anchor lets the text border stretch with the control's height once
			// detached.
			commentFieldBorder.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
			 | AnchorStyles.Left)
			 | AnchorStyles.Right));
		}

		public List<IShareWith> ReplayTo
		{
			get
			{
				return replayTo;
			}
		}

		public void SetRecipients(params IShareWith[] recipients)
		{
			replayTo.Clear();

			// Only an explicit null gets here; calling SetRecipients() with no arguments passes an
			// empty array and leaves the list empty.
			if (recipients == null)
			{
				replayTo.AddRange(discussedItem != null ? discussedItem.ShareWith : discussedActionItem.SourceItem.ShareWith);

				// The item's sender is appended unless a shared-with entry already has the
				// sender's ID.
				if (discussedItem != null && !replayTo.Exists(item => item.ID == discussedItem.SenderID))
					replayTo.Add(discussedItem.Sender);
			}
			else
			{
				replayTo.AddRange(recipients);
			}

			SetToolTipMessage(discussedItem != null ? discussedItem.Sender : ElementsFactory.Instance.GenerateContact(discussedActionItem.Owner), replayTo);
		}

		public string Body
		{
			get
			{
				return rtfTextEditor1.Text;
			}
			set
			{
				rtfTextEditor1.Text = value;
			}
		}

		bool loaded = false;

		private void WriteCommentControl_Load(object sender, EventArgs e)
		{
			if (!loaded) { loaded = true; }
		}

		public void LoadDiscussedItem(ActionItemClass item)
		{
			discussedItem = null;
			discussedActionItem = item;
			List<IShareWith> recipients = new List<IShareWith>();
			// An Owner of 0 is replaced by UIConfigurationProxy.Me as the first recipient.
			if (item.Owner == 0)
			{
				recipients.Add(UIConfigurationProxy.Me);
			}
			else
				recipients.Add(ElementsFactory.Instance.GenerateContact(item.Owner));
			// The requestor is added only when different from the owner, so a self-assigned item
			// yields one recipient.
			if (item.Requestor != item.Owner)
				recipients.Add(ElementsFactory.Instance.GenerateContact(item.Requestor));
			SetRecipients(recipients.ToArray());
		}

		private void SetToolTipMessage(ContactClass sender, List<IShareWith> recipients)
		{
			// This mutates the caller's list, which is replayTo itself when called from
			// SetRecipients.
			if (recipients != null)
				recipients.RemoveAll(item => item == null);
			string tip = recipients != null && recipients.Count > 0 ?
				string.Format(@"The message will be sent to: {0}.", RecipientsToString(sender, recipients))
				: "No recipients selected.";
			toolTip1.SetToolTip(sendButton, tip);
		}

		private static string RecipientsToString(ContactClass sender, List<IShareWith> recipients)
		{
			List<IShareWith> recipientsAndSender = new List<IShareWith>();
			if (recipients != null)
				recipientsAndSender.AddRange(recipients);
			// The sender is appended unless it is the current user or already listed by ID;
			// recipients X, Y with sender Z give 'X', 'Y', 'Z'.
			if (sender != null && !UIConfigurationProxy.IsItMe(sender.ID))
				if (!recipientsAndSender.Exists(delegate(IShareWith contact)
								{ return contact.ID == sender.ID; })
				)
					recipientsAndSender.Add(sender);

			return _RecipientsToString(recipientsAndSender);
		}

		private static string _RecipientsToString(List<IShareWith> recipients)
		{
			return string.Format("'{0}'",
						string.Join("', '",
										recipients.ConvertAll<string>(item => item.Caption)
										.ToArray()));
		}
		#region Close

		/// <summary>
		/// Each handler is wired to both the cancel link's Click and _Close, so it fires on the
		/// Close link and on internal closes; removal needs the same delegate instance.
		/// </summary>
		public event EventHandler Close
		{
			add
			{
				cancelButton.Click += value;
				_Close += value;
			}
			remove
			{
				cancelButton.Click -= value;
				_Close -= value;
			}
		}

		event EventHandler _Close;

		private void sendButton_Click(object sender, EventArgs e)
		{
			Send();
		}

		#endregion Close

		/// <summary>
		/// An empty body returns OK without asking; only Yes saves a draft, and every answer is
		/// returned so the caller can act on No or Cancel.
		/// </summary>
		public DialogResult AskToSave()
		{
			if (string.IsNullOrEmpty(Body)) return DialogResult.OK;

			DialogResult answer = ConfirmationProxy.SaveDraftConfirmation();

			switch (answer)
			{
				case DialogResult.Yes:
					Save();
					break;
			}

			return answer;
		}

		private void Save()
		{
			Discussions.Instance.SaveCommentAsDraft(discussedItem, Body, attachmentsFileNames, ReplayTo);
		}

		private void Send()
		{
			try
			{
				List<IShareWith> recipients = ReplayTo;

				// With no recipients an error is shown and neither CommentCreated nor _Close is
				// raised.
				if (recipients.Count == 0)
				{
					ErrorMessages.Wall.CommentShareWithFieldIsEmpty();

					return;
				}

				string body = Body;

				if (string.IsNullOrEmpty(body))
				{
					// An empty body is sent only after an explicit Yes.
					if (!(DialogResult.Yes == ConfirmationProxy.Wall.SendEmptyComment())) return;
				}

				CommentClass comment = null;

				// CommentCreated runs before _Close, so its handlers still see Body and the
				// attachments before Reset clears them.
				if (CommentCreated != null)
				{
					CommentCreated(this, new CommentCreatorControl.CommentEventArgs() { Comment = comment });
				}
				if (_Close != null) _Close(null, System.EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Errors.OnError(this, ex);
			}
		}

		public event EventHandler<CommentCreatorControl.CommentEventArgs> CommentCreated;

		private void Reset(object sender, EventArgs e)
		{
			Reset();
		}
		protected void Reset()
		{
			rtfTextEditor1.Text = string.Empty;

			attachmentsFileNames.Clear();
			flowLayoutAttachments.Controls.Clear();
			lastAttachmentsLayoutHeight = 18;
			// With the panel emptied, FixAttachmentsLayout takes its empty branch and puts the
			// strip back at its one-row position.
			FixAttachmentsLayout();
		}

		private void linkLabel1_Click(object sender, EventArgs e)
		{
			// Layout is suspended before the dialog opens, so both the cancel path and the normal
			// path must resume it.
			flowLayoutAttachments.SuspendLayout();
			openFileDialog1.FileName = String.Empty;
			DialogResult result = openFileDialog1.ShowDialog();
			if (result != DialogResult.OK)
			{
				flowLayoutAttachments.ResumeLayout(false);
				return;
			}
			int attachmentsAlreadyAttached = 0;

			foreach (string filePath in openFileDialog1.FileNames)
			{
				// Missing files are skipped silently; already attached paths are counted and
				// reported once with the total.
				if (!File.Exists(filePath))
				{ }
				else if (attachmentsFileNames.Contains(filePath))
				{
					attachmentsAlreadyAttached++;
				}
				else
				{
					attachmentsFileNames.Add(filePath);
					AttachmentControl attachmentControl = new AttachmentControl();
					attachmentControl.Caption = Path.GetFileName(filePath);
					attachmentControl.Value = new AttachmentControl.AddedAttachment() { FilePath = filePath };
					attachmentControl.Remove += OnRemovedAttachmentControl;

					flowLayoutAttachments.Controls.Add(attachmentControl);
				}

			}

			if (attachmentsAlreadyAttached > 0)
			{
				ErrorMessages.Wall.AttachmentsWereAlreadyAttached(attachmentsAlreadyAttached);
			}

			flowLayoutAttachments.ResumeLayout(true);
			FixAttachmentsLayout();
		}

		public void LoadAttachments(IList<string> attachments)
		{
			if (attachments == null || attachments.Count == 0)
				return;
			flowLayoutAttachments.SuspendLayout();

			// Unlike the file dialog path, this adds paths without checking for duplicates.
			foreach (var filePath in attachments)
			{
				if (!File.Exists(filePath))
				{ }
				else
				{
					this.attachmentsFileNames.Add(filePath);
					AttachmentControl attachmentControl = new AttachmentControl();
					attachmentControl.Caption = Path.GetFileName(filePath);
					attachmentControl.Value = new AttachmentControl.AddedAttachment() { FilePath = filePath };
					attachmentControl.Remove += OnRemovedAttachmentControl;

					flowLayoutAttachments.Controls.Add(attachmentControl);
				}

			}

			flowLayoutAttachments.ResumeLayout(true);
			FixAttachmentsLayout();
		}

		void OnRemovedAttachmentControl(object sender, AttachmentControl.AttachmentControlEventArgs e)
		{
			// Removes every entry whose path matches the removed control's path.
			attachmentsFileNames.RemoveAll(filePath => filePath.Equals(e.AttachmentControl.Value.FilePath));

			flowLayoutAttachments.Controls.Remove(e.AttachmentControl);
			FixAttachmentsLayout();
		}

		private void FixAttachmentsLayout()
		{
			int lastIndex = flowLayoutAttachments.Controls.Count - 1;
			if (lastIndex < 0)
			{
				flowLayoutAttachments.Height = 18;
				// An empty strip sits 2 px right of the Detach link, or 22 px above the bottom
				// when detached.
				flowLayoutAttachments.Location = !detachMode ? new Point(linkLabelDetach.Right + 2, 74)
					: new Point(42, this.Height - 22);
				lastAttachmentsLayoutHeight = 18;
			}
			else
			{
				// With rows 20 px apart and lastAttachmentsLayoutHeight 18, a wrap to Y=20 gives
				// diff 20-18+18=20, and the control, the strip and the stored height each grow by
				// 20.
				int diff = flowLayoutAttachments.Controls[lastIndex].Location.Y - lastAttachmentsLayoutHeight + 18;
				if (diff == 0)
					return;
				this.SuspendLayout();

				lastAttachmentsLayoutHeight += diff;
				this.Height += diff;
				flowLayoutAttachments.Height += diff;
				// The strip moves up by diff while growing, so its bottom edge stays where it was.
				flowLayoutAttachments.Location = new Point(flowLayoutAttachments.Left, flowLayoutAttachments.Top - diff);

				this.ResumeLayout(true);
				backgroundPanel1.Invalidate();

				if (detachMode)
					commentFieldBorder.Height = flowLayoutAttachments.Bottom - commentFieldBorder.Top - flowLayoutAttachments.Height - 3;
			}
		}

		private void linkLabelDetach_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Body and attachments are copied first because _Close triggers Reset, which clears
			// them.
			List<string> attachments = new List<string>(attachmentsFileNames);
			string body = Body;
			if (_Close != null) _Close(sender, System.EventArgs.Empty);
			this.UIFacade.Dialogs.OpenWriteCommentWindow(discussedItem, ReplayTo, body, attachments);
		}

		private void WriteCommentControl_KeyUp(object sender, KeyEventArgs e)
		{
			// This handler is wired to both the text box and the control, so Escape closes from
			// either.
			if (e.KeyCode == Keys.Escape)
				if (_Close != null) _Close(sender, System.EventArgs.Empty);
		}

	}
}
