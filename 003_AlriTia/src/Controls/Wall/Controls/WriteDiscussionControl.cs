/*
 * Provides the panel for composing a new discussion, with a recipients field, subject, body, a tag
 * strip and a growing row of attachments. Callers first hand over a UIFacade through SetUIFacade,
 * then fill the form with Reset, LoadElement, LoadExternal, LoadShareWith, LoadTags or
 * LoadAttachments. The attachment list is kept twice, as model entries in attachmentsFileNames and
 * as AttachmentControls in flowLayoutAttachments, and FixAttachmentsLayout resizes the whole
 * control whenever that second list changes. The shared tempTagsHolder carries the draft's tags,
 * caption and recipients to the tagging strip and side bar. Send checks subject and recipients and
 * then closes, while Close prompts to save a draft when anything was entered.
 */
namespace AlriTia.Controls.Wall.Controls
{
    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Outlook;
    using AlriTia;
    using AlriTia.Auxilliary;
    using AlriTia.Controls.Complex.Groups;
    using AlriTia.Controls.Complex.Tags;
    using AlriTia.Controls.Search.HyperSearch;
    using AlriTia.Controls.Search.SuperSearchBox;
    using AlriTia.Controls.Wall.Controls.WallNewItem;
    using AlriTia.Extra;
    using static AlriTia.Extra.More;
    using static AlriTia.Extra.More.Generics;
    using AlriTia.Proxies;
    using AlriTia.SideBar;
    using AlriTia.SimpleControls;
    using AlriTia.SimpleControls.Buttons;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using UIInfrastructure.Strategies;
    using Diagnostic;

    [NotUsing, UIFacadeAssigned(false), ToolboxItem(false), UsingUIFacade(false)]
    public class WriteDiscussionControl : UserControl
    {
        internal static readonly Color InsideColor = Color.FromArgb(0xcd, 0xdd, 0xf5);
        /// <summary>
        /// Matches the designer height of 0xec, so Reset and an empty LoadAttachments return the
        /// control to its designed size.
        /// </summary>
        private const int DefaultHeight = 236;
        /// <summary>
        /// Win32 sends this to a parent window when a child window is created or destroyed or is
        /// clicked.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x210;
        /// <summary>
        /// Model entries matched against the controls in flowLayoutAttachments by FilePath; entries
        /// built from existing items have IsFromPST set and a path of the form "Outlook\\Caption".
        /// </summary>
        private readonly List<AttachmentControl.AddedAttachment> attachmentsFileNames = new List<AttachmentControl.AddedAttachment>();
        private IContainer components = null;
        private bool followUpChangedByUser;
        private bool closing = false;
        /// <summary>
        /// Attachment panel height the control was last sized for, starting at a single 18-pixel
        /// row; FixAttachmentsLayout adds each growth to it.
        /// </summary>
        private int lastAttachmentsLayoutHeight = 0x12;
        private bool showCollaborationCombo = false;
        private bool detachMode;
        /// <summary>
        /// Set by the first Load event; SideBarFocus does nothing until then.
        /// </summary>
        private bool _loaded;
        private FakeElementContainer tempTagsHolder;
        /// <summary>
        /// The item the discussion is written about; LoadElement stores it only when it is null or
        /// not fake, and the Detach link passes it on.
        /// </summary>
        private IContent elementLoaded;
        private BackgroundPanel backgroundPanel1;
        private Label label2;
        private Label labelSubject;
        private BackgroundPanel shareFieldBorder;
        private HyperSearchBoxStrip shareWithField;
        private BackgroundPanel subjectFieldBorder;
        private TextBox subjectField;
        private LinkLabel sendButton;
        private FlowLayoutPanel flowLayoutAttachments;
        private LinkLabel linkAttach;
        private OpenFileDialog openFileDialog1;
        private LinkLabel cancelButton;
        private LinkLabel linkDetach;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripDropDownButton selectTaskDropDown;
        private LinkLabel linkFollowUpDesc;
        private ExToDo exToDo1;
        private Panel panel1;
        private BackgroundPanel tagStripPanel;
        private TagsToolStrip tagsToolStrip1;
        private ExTextBox exTextBoxBody;
        private Label label1;
        public event EventHandler<DiscussionEventArgs> OnDiscussionCreated;
        public event EventHandler Close;
        /// <summary>
        /// The share field gets its contact-search ops before anything is loaded into it, and the
        /// four backgrounds set here replace the designer's plain BackColor values.
        /// </summary>
        public WriteDiscussionControl()
        {
            this.InitializeComponent();
            this.shareWithField.SetOps(new HyperSearchContactsOps { 
                NoItemsLabel = "Click here to select contacts"
            });
            this.backgroundPanel1.Background = FactoryBackgrounds.GradientBG(Color.FromArgb(0xdd, 0xea, 0xfb), Color.FromArgb(0xc2, 0xd8, 0xf3), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            this.subjectFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(0xa2, 0xb9, 0xdb));
            this.shareFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(0xa2, 0xb9, 0xdb));
            this.tagStripPanel.Background = FactoryBackgrounds.NoBackground;
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            this.Send();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // FireClose(true) returns false when the user cancels the save-draft prompt, so the
            // form is cleared only when the close really goes ahead.
            if (this.FireClose(true))
            {
                this.Reset();
            }
        }

        private void dateTimePickerFollowUp_ValueChanged(object sender, EventArgs e)
        {
            this.followUpChangedByUser = true;
        }

        /// <summary>
        /// Called once, from the DetachMode setter on the change from false to true; it removes the
        /// gradient and hides the Close and Detach links.
        /// </summary>
        private void Detach()
        {
            this.backgroundPanel1.Background = FactoryBackgrounds.NoBackground;
            this.cancelButton.Visible = false;
            this.linkDetach.Visible = false;
        }

        /// <summary>
        /// Raises Close with a null sender and returns true, unless saveDraft is set and the draft
        /// prompt was cancelled, in which case Close is not raised.
        /// </summary>
        private bool FireClose(bool saveDraft)
        {
            this.closing = true;
            if (saveDraft && !this.TryCloseAndSaveDraft())
            {
                return false;
            }
            if (this.Close != null)
            {
                this.Close( null, EventArgs.Empty );
            }
            return true;
        }

        /// <summary>
        /// Keeps the attachment panel's bottom edge fixed and lets it grow or shrink upward row by
        /// row, resizing the whole control by the same amount.
        /// </summary>
        private void FixAttachmentsLayout()
        {
            int index = this.flowLayoutAttachments.Controls.Count - 1;
            if (index < 0)
            {
                // Empty list: collapse back to one row. For example, a panel 54 high gives shrink
                // = 36, so the panel moves down 36, the control loses 36 and the tracked height
                // returns to 18; X goes back to the designer value 0x62.
                int shrink = this.flowLayoutAttachments.Height - 0x12;
                this.flowLayoutAttachments.Height = 0x12;
                this.flowLayoutAttachments.Location = new Point(0x62, this.flowLayoutAttachments.Top + shrink);
                this.Height -= shrink;
                this.lastAttachmentsLayoutHeight = 0x12;
            }
            else
            {
                // This reads the laid-out position of the last attachment, so flow layout must
                // already have run. For example, with the last row at Y=18 and a tracked height of
                // 18, growth = 18 - 18 + 18 = 18, so everything grows by one row.
                int growth = this.flowLayoutAttachments.Controls[index].Location.Y - this.lastAttachmentsLayoutHeight;
                growth += 0x12;
                // Growth is negative when a row disappears. With a tracked height of 36 and the
                // last control back at Y=0, growth = 0 - 36 + 18 = -18 and everything shrinks by
                // one row.
                if (growth != 0)
                {
                    this.SuspendLayout();
                    this.lastAttachmentsLayoutHeight += growth;
                    this.Height += growth;
                    this.flowLayoutAttachments.Height += growth;
                    // Height rises and Top falls by the same amount, so the panel's bottom edge
                    // stays put.
                    this.flowLayoutAttachments.Location = new Point(this.flowLayoutAttachments.Left, this.flowLayoutAttachments.Top - growth);
                    this.ResumeLayout(true);
                    this.backgroundPanel1.Invalidate();
                }
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            // Any such child-window notice while a draft exists points the tagging strip back at
            // the draft before the message is processed.
            if ((m.Msg == WM_PARENTNOTIFY) && (this.tempTagsHolder != null))
            {
                this.UIFacade.TaggingToolStripControl.FocusOnItem(this.tempTagsHolder, "Tag new discussion.", true);
                this.DrillDownInternal(this.UIFacade.SideBar, this.tempTagsHolder);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Puts the tagging strip on the draft first, then places the caret in the recipients
        /// field.
        /// </summary>
        public void Opened()
        {
            this.SideBarFocus();
            this.shareWithField.StartInputFocus();
        }

        public void SideBarFocus()
        {
            if (this._loaded && (this.tempTagsHolder != null))
            {
                this.UIFacade.TaggingToolStripControl.FocusOnItem(this.tempTagsHolder, "Tag new discussion.", true);
                this.DrillDownInternal(this.UIFacade.SideBar, this.tempTagsHolder);
            }
        }

        /// <summary>
        /// Copies the share field's current items into the draft once its extended popup closes;
        /// items that are not IShareWith become null entries through the as cast.
        /// </summary>
        private void Ops_ExtendedClosed(object sender, EventArgs e)
        {
            this.tempTagsHolder.ShareWith = this.shareWithField.Ops.CurrentItems.ConvertAll<IShareWith>(shareWith => shareWith as IShareWith);
            this.DrillDownInternal(this.UIFacade.SideBar, this.tempTagsHolder);
        }

        private void OnRemovedAttachmentControl(object sender, AttachmentControl.AttachmentControlEventArgs e)
        {
            // Removes every entry with the same path, then the control itself, then resizes for
            // the new row count.
            this.attachmentsFileNames.RemoveAll(attachmentItem => attachmentItem.FilePath.Equals(e.AttachmentControl.Value.FilePath));
            this.flowLayoutAttachments.Controls.Remove(e.AttachmentControl);
            this.FixAttachmentsLayout();
        }

        /// <summary>
        /// Layout is suspended while the form is cleared. FixAttachmentsLayout collapses the
        /// emptied panel, and DefaultHeight is then set so any leftover difference is discarded.
        /// </summary>
        public void Reset()
        {
            this.SuspendLayout();
            this.elementLoaded = null;
            this.exToDo1.Checked = false;
            this.linkFollowUpDesc.Text = "Click here to set To Do Date.";
            // A fresh holder is created, so tags from the previous draft do not carry over.
            this.tempTagsHolder = new FakeElementContainer { 
                Tags = new List<ITag>(),
                TypeExpacted = SystemObjects.All,
                ObjectID = 0xcf0L
            };
            this.subjectField.Text = string.Empty;
            this.exTextBoxBody.Text = string.Empty;
            this.shareWithField.LoadElement(new FakeElementContainer { 
                ShareWith = new List<IShareWith>()
            });
            this.attachmentsFileNames.Clear();
            this.flowLayoutAttachments.Controls.Clear();
            this.FixAttachmentsLayout();
            this.Height = DefaultHeight;
            this.followUpChangedByUser = false;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Nothing happens unless ValidateInput passes, and it has already shown the reason.
        /// Recipients are filtered to non-null IShareWith values, and attachments from existing
        /// items are left out of the file path list.
        /// </summary>
        private void Send()
        {
            if (this.ValidateInput())
            {
                try
                {
                    List<IShareWith> listOfShareWiths = this.shareWithField.Items.ConvertAll<IShareWith>(hyperSearchItem => hyperSearchItem.TagData as IShareWith).FindAll(shareItem => shareItem != null);
                    EmailClass discussion = EmailClass.Generate(this.subjectField.Text, this.exTextBoxBody.Text, UIConfigurationProxy.MyID);
                    List<string> attachmentsList = this.attachmentsFileNames.FindAll(attachmentItem => !attachmentItem.IsFromPST).ConvertAll<string>(attachmentItem => attachmentItem.FilePath);
                    this.tempTagsHolder = null;
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }
                // Runs after the catch as well, so an error is reported and the control still
                // closes, with no draft prompt.
                this.FireClose(false);
            }
        }

        /// <summary>
        /// A null or empty list clears all attachments and restores DefaultHeight. Otherwise each
        /// item is appended to what is already attached, with a path such as "Outlook\\report.pdf"
        /// for the caption "report.pdf".
        /// </summary>
        public void LoadAttachments(List<IContent> attachments)
        {
            if ((attachments == null) || (attachments.Count == 0))
            {
                this.attachmentsFileNames.Clear();
                this.flowLayoutAttachments.Controls.Clear();
                this.FixAttachmentsLayout();
                this.Height = DefaultHeight;
            }
            else
            {
                using (List<IContent>.Enumerator enumerator = attachments.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        AttachmentControl.AddedAttachment addedAttachment = new AttachmentControl.AddedAttachment {
                            Element = enumerator.Current,
                            FilePath = string.Format( "Outlook\\{0}", enumerator.Current.Caption ),
                            IsFromPST = true
                        };
                        this.attachmentsFileNames.Add(addedAttachment);
                        AttachmentControl attachmentControl = new AttachmentControl {
                            Caption = enumerator.Current.Caption,
                            Value = addedAttachment
                        };
                        attachmentControl.Remove += new EventHandler<AttachmentControl.AttachmentControlEventArgs>(this.OnRemovedAttachmentControl);
                        this.flowLayoutAttachments.Controls.Add(attachmentControl);
                    }
                }
                // Relayout runs once after all controls are added, not once per item.
                this.FixAttachmentsLayout();
            }
        }

        /// <summary>
        /// Takes the same data linkDetach_LinkClicked collects. LoadElement runs first because it
        /// clears the subject and body, and the subject is set after it. The attachments argument
        /// must not be null, and tags default to an empty list.
        /// </summary>
        internal void LoadExternal(IContent item, string subject, List<IShareWith> sharedWith, int toolStripAddButtonIndex, List<AttachmentControl.AddedAttachment> attachments, List<ITag> tags, ISnapShot openedTypeSnapShot)
        {
            if (item != null)
            {
                this.LoadElement(item);
            }
            this.subjectField.Text = subject;
            FakeElementContainer container = new FakeElementContainer();
            if (sharedWith != null)
            {
                container.ShareWith = sharedWith;
                this.shareWithField.LoadElement(container);
            }
            this.LoadAttachments(attachments.ConvertAll<IContent>(attachment => attachment.Element));
            container.Tags = tags ?? new List<ITag>();
            this.UpdateTagsLine(container, container.Tags);
        }

        /// <summary>
        /// Needs UIFacade to be set. The holder is created only when none exists, typed by the
        /// item's ObjectID, so the item's tags are appended to any tags the holder already has.
        /// </summary>
        public void LoadElement(IContent item)
        {
            this.closing = false;
            if ((item == null) || !item.IsFake)
            {
                this.elementLoaded = item;
            }
            this.exTextBoxBody.Text = string.Empty;
            if (this.tempTagsHolder == null)
            {
                this.tempTagsHolder = new FakeElementContainer { 
                    Tags = new List<ITag>(),
                    TypeExpacted = (item == null) ? SystemObjects.All : (SystemObjects) item.ObjectID
                };
            }
            this.subjectField.Clear();
            this.subjectField.Focus();
            if ((item != null) && (item.Tags != null))
            {
                this.tempTagsHolder.Tags.AddRange(item.Tags);
            }
            this.UIFacade.TaggingToolStripControl.FocusOnItem(this.tempTagsHolder, "Tag new discussion.");
            this.UpdateTagsLine(this.tempTagsHolder, this.tempTagsHolder.Tags);
            this.UIFacade.TaggingToolStripControl.Ops.ExtendedClosed += new EventHandler(this.TaggingToolStripControl_ItemCollectionChanged);
        }

        /// <summary>
        /// Clears the field first so the given list replaces the previous recipients instead of
        /// adding to them.
        /// </summary>
        public void LoadShareWith(List<IShareWith> shareWith)
        {
            this.shareWithField.ClearItems();
            this.shareWithField.LoadElement(new FakeElementContainer { 
                ShareWith = shareWith
            });
        }

        /// <summary>
        /// Draws the tags, then passes them through TagsCollectionChanged so the draft holder
        /// adopts the same list.
        /// </summary>
        public void LoadTags(IData header, List<ITag> line)
        {
            this.UpdateTagsLine(header, line);
            this.TagsCollectionChanged(null, new EventArgs<List<ITag>>(line));
        }

        /// <summary>
        /// Builds a tag action item bound to this window's handle (reading Handle creates it if
        /// needed), using the header or the draft holder when the header is null. Clicking the
        /// empty strip link runs that same action.
        /// </summary>
        private void UpdateTagsLine(IData header, List<ITag> line)
        {
            ToolStripItem tagAction = this.UIFacade.FactoryQuickActions.TagActionDisconnectedInstance(this.Handle, header ?? this.tempTagsHolder, this.tagsToolStrip1.Width, line, new EventHandler<EventArgs<List<ITag>>>(this.TagsCollectionChanged));
            this.tagsToolStrip1.EmptyTagLinkAction = new Action(tagAction.PerformClick);
            this.tagsToolStrip1.ReloadFirstLine(tagAction, line, header ?? this.tempTagsHolder);
        }

        private void Init()
        {
        }

        private void DrillDownInternal(ISideBarControl sideBar, FakeElementContainer holder)
        {
        }

        /// <summary>
        /// Files chosen in the multi-select dialog that no longer exist are skipped. Paths already
        /// attached (exact string match) are counted and reported in one message: choosing three
        /// files where two are present adds one and reports 2.
        /// </summary>
        private void linkAttach_Click(object sender, EventArgs e)
        {
            this.flowLayoutAttachments.SuspendLayout();
            this.openFileDialog1.FileName = string.Empty;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int alreadyAttachedCount = 0;
                string[] fileNames = this.openFileDialog1.FileNames;
                for (int i = 0; i < fileNames.Length; i++)
                {
                    string fileName = fileNames[i];
                    if (File.Exists(fileName))
                    {
                        if (this.attachmentsFileNames.Exists(attachmentItem => attachmentItem.FilePath.Equals(fileName)))
                        {
                            ++alreadyAttachedCount;
                        }
                        else
                        {
                            AttachmentControl attachmentControl = new AttachmentControl {
                                Caption = Path.GetFileName(fileName),
                                Value = new AttachmentControl.AddedAttachment { 
                                    FilePath = fileName
                                }
                            };
                            this.attachmentsFileNames.Add(attachmentControl.Value);
                            attachmentControl.Remove += new EventHandler<AttachmentControl.AttachmentControlEventArgs>(this.OnRemovedAttachmentControl);
                            this.flowLayoutAttachments.Controls.Add(attachmentControl);
                        }
                    }
                }
                if (alreadyAttachedCount > 0)
                {
                    AlriTia.Extra.ErrorMessages.Wall.AttachmentsWereAlreadyAttached(alreadyAttachedCount);
                }
            }
            // Layout resumes before FixAttachmentsLayout because that method reads the final
            // positions of the added controls.
            this.flowLayoutAttachments.ResumeLayout(true);
            this.FixAttachmentsLayout();
        }

        private void linkDetach_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the subject, body, recipients, attachments and draft tags to a new window,
            // then closes with no draft prompt because the content goes with it.
            this.UIFacade.Dialogs.OpenWriteDiscussionWindow(Win32API.GetActiveWindow(), this.elementLoaded, this.subjectField.Text, this.exTextBoxBody.Text, this.shareWithField.Ops.CurrentItems.ConvertAll<IShareWith>(item => item as IShareWith), this.attachmentsFileNames, this.tempTagsHolder.Tags, null);
            this.FireClose(false);
        }

        private void subjectField_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Enter) && e.Control)
            {
                // Suppressing the key press keeps Ctrl+Enter out of the text box and stops
                // KeyPress from firing, so Send is not called a second time from
                // subjectField_KeyPress.
                e.SuppressKeyPress = true;
                this.Send();
            }
        }

        private void subjectField_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only a line-feed character triggers this; plain Enter produces a carriage return.
            if (e.KeyChar == '\n')
            {
                this.Send();
            }
        }

        private void subjectField_Leave(object sender, EventArgs e)
        {
            this.DrillDownInternal(this.UIFacade.SideBar, this.tempTagsHolder);
        }

        private void subjectField_TextChanged(object sender, EventArgs e)
        {
            // Keeps the draft's caption equal to the subject for the tagging strip and side bar.
            if (this.tempTagsHolder != null)
            {
                this.tempTagsHolder.Caption = this.subjectField.Text;
            }
        }

        private void TaggingToolStripControl_ItemCollectionChanged(object sender, EventArgs e)
        {
            // Reacts only when the tagging strip's last element is this exact draft holder, so tag
            // edits made for other items are ignored.
            if (object.ReferenceEquals(this.UIFacade.TaggingToolStripControl.LastElementLoaded, this.tempTagsHolder))
            {
                this.UpdateTagsLine(this.tempTagsHolder, this.tempTagsHolder.Tags);
                this.DrillDownInternal(this.UIFacade.SideBar, this.tempTagsHolder);
            }
        }

        /// <summary>
        /// Replaces the holder's tag list with the new list object (it does not merge), redraws the
        /// strip and refocuses tagging. The holder must not be null here.
        /// </summary>
        private void TagsCollectionChanged(object sender, EventArgs<List<ITag>> e)
        {
            this.tempTagsHolder.Tags = e.Item;
            this.UpdateTagsLine(this.tempTagsHolder, this.tempTagsHolder.Tags);
            this.UIFacade.TaggingToolStripControl.FocusOnItem(this.tempTagsHolder, "Add new discussion to a workspace.", true);
            this.DrillDownInternal(this.UIFacade.SideBar, this.tempTagsHolder);
        }

        /// <summary>
        /// Prompts only when the subject, recipients, attachments or body hold something. Cancel
        /// returns false and stops the close, Yes saves a draft with every attachment path, and No
        /// discards the content. Both Yes and No return true.
        /// </summary>
        private bool TryCloseAndSaveDraft()
        {
            if ((!string.IsNullOrEmpty(this.subjectField.Text) || (this.shareWithField.CurrentItems.Count != 0) || (this.attachmentsFileNames.Count != 0)) || !this.exTextBoxBody.Text.Equals(string.Empty))
            {
                DialogResult result = AlriTia.Proxies.ConfirmationProxy.SaveDraftConfirmation();
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                if (result == DialogResult.Yes)
                {
                    List<ITag> tagsSelected = (this.tempTagsHolder != null) ? this.tempTagsHolder.Tags : new List<ITag>(1);
                    List<IShareWith> sharedWithSelected = this.shareWithField.Items.ConvertAll<IShareWith>(hyperSearchItem => hyperSearchItem.TagData as IShareWith).FindAll(shareItem => shareItem != null);
                    Discussions.Instance.CreateDraft(this.subjectField.Text, this.exTextBoxBody.Text, sharedWithSelected, null, this.attachmentsFileNames.ConvertAll<string>(attachment => attachment.FilePath), tagsSelected, null);
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the subject before the recipients and shows only the first failure. A subject
        /// made of spaces passes, because only null or empty is rejected.
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrEmpty(this.subjectField.Text))
            {
                AlriTia.Extra.ErrorMessages.Wall.SubjectIsEmpty();
                return false;
            }
            if (this.shareWithField.Items.Count == 0)
            {
                AlriTia.Extra.ErrorMessages.Wall.ShareWithFieldIsEmpty();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The flag makes the gateway registration and the ExtendedClosed hook happen once, even if
        /// Load is raised again.
        /// </summary>
        private void WriteDiscussionControl_Load(object sender, EventArgs e)
        {
            if (!this._loaded)
            {
                this._loaded = true;
                OutlookRequestsGateway.Instance.FireRegisterTabSupport(this);
                this.Init();
                this.shareWithField.Ops.ExtendedClosed += new EventHandler(this.Ops_ExtendedClosed);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the control is 0xec high, matching DefaultHeight, and the attachment
        /// panel starts one 18-pixel row high, the baseline FixAttachmentsLayout tracks.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WriteDiscussionControl));
            this.openFileDialog1 = new OpenFileDialog();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.selectTaskDropDown = new ToolStripDropDownButton();
            this.backgroundPanel1 = new BackgroundPanel();
            this.label1 = new Label();
            this.exTextBoxBody = new ExTextBox();
            this.panel1 = new Panel();
            this.linkFollowUpDesc = new LinkLabel();
            this.exToDo1 = new ExToDo();
            this.tagStripPanel = new BackgroundPanel();
            this.tagsToolStrip1 = new TagsToolStrip();
            this.subjectFieldBorder = new BackgroundPanel();
            this.subjectField = new TextBox();
            this.linkDetach = new LinkLabel();
            this.labelSubject = new Label();
            this.cancelButton = new LinkLabel();
            this.linkAttach = new LinkLabel();
            this.flowLayoutAttachments = new FlowLayoutPanel();
            this.sendButton = new LinkLabel();
            this.shareFieldBorder = new BackgroundPanel();
            this.shareWithField = new HyperSearchBoxStrip();
            this.label2 = new Label();
            this.backgroundPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tagStripPanel.SuspendLayout();
            this.subjectFieldBorder.SuspendLayout();
            this.shareFieldBorder.SuspendLayout();
            base.SuspendLayout();
            this.openFileDialog1.Filter = "All Files(*.*)|*.*";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.ShowReadOnly = true;
            this.openFileDialog1.SupportMultiDottedExtensions = true;
            this.openFileDialog1.Title = "Select File To Attach";
            this.toolStripDropDownButton1.Alignment = ToolStripItemAlignment.Right;
            this.toolStripDropDownButton1.AutoSize = false;
            this.toolStripDropDownButton1.BackColor = Color.White;
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.ForeColor = Color.White;
            this.toolStripDropDownButton1.Image = (Image) resources.GetObject("toolStripDropDownButton1.Image");
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Margin = new Padding(0, 0, 0, 2);
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(50, 0x13);
            this.toolStripDropDownButton1.Text = "view1";
            this.toolStripDropDownButton1.TextAlign = ContentAlignment.MiddleLeft;
            this.selectTaskDropDown.Alignment = ToolStripItemAlignment.Right;
            this.selectTaskDropDown.AutoSize = false;
            this.selectTaskDropDown.BackColor = Color.White;
            this.selectTaskDropDown.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.selectTaskDropDown.ForeColor = Color.White;
            this.selectTaskDropDown.Image = (Image) resources.GetObject("selectTaskDropDown.Image");
            this.selectTaskDropDown.ImageTransparentColor = Color.Magenta;
            this.selectTaskDropDown.Margin = new Padding(0, 0, 0, 2);
            this.selectTaskDropDown.Name = "selectTaskDropDown";
            this.selectTaskDropDown.Size = new Size(50, 0x13);
            this.selectTaskDropDown.Text = "view1";
            this.selectTaskDropDown.TextAlign = ContentAlignment.MiddleLeft;
            this.backgroundPanel1.BackColor = Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.label1);
            this.backgroundPanel1.Controls.Add(this.exTextBoxBody);
            this.backgroundPanel1.Controls.Add(this.panel1);
            this.backgroundPanel1.Controls.Add(this.tagStripPanel);
            this.backgroundPanel1.Controls.Add(this.subjectFieldBorder);
            this.backgroundPanel1.Controls.Add(this.linkDetach);
            this.backgroundPanel1.Controls.Add(this.labelSubject);
            this.backgroundPanel1.Controls.Add(this.cancelButton);
            this.backgroundPanel1.Controls.Add(this.linkAttach);
            this.backgroundPanel1.Controls.Add(this.flowLayoutAttachments);
            this.backgroundPanel1.Controls.Add(this.sendButton);
            this.backgroundPanel1.Controls.Add(this.shareFieldBorder);
            this.backgroundPanel1.Controls.Add(this.label2);
            this.backgroundPanel1.Dock = DockStyle.Fill;
            this.backgroundPanel1.Location = new Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new Size(0x26d, 0xec);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 8f);
            this.label1.Location = new Point(5, 0x3a);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x3e, 13);
            this.label1.TabIndex = 0x20;
            this.label1.Text = "Collaborate";
            this.exTextBoxBody.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.exTextBoxBody.AutoStandBy = false;
            this.exTextBoxBody.BackColor = Color.Transparent;
            this.exTextBoxBody.Location = new Point(0x3b, 0x54);
            this.exTextBoxBody.MinimumSize = new Size(20, 20);
            this.exTextBoxBody.Multiline = true;
            this.exTextBoxBody.Name = "exTextBoxBody";
            this.exTextBoxBody.ReadOnly = false;
            this.exTextBoxBody.SelectedText = "";
            this.exTextBoxBody.SelectionLength = 0;
            this.exTextBoxBody.SelectionStart = 0;
            this.exTextBoxBody.Size = new Size(0x224, 0x73);
            this.exTextBoxBody.StandByText = null;
            this.exTextBoxBody.TabIndex = 0;
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.linkFollowUpDesc);
            this.panel1.Controls.Add(this.exToDo1);
            this.panel1.Location = new Point(0x20f, 0x3a);
            this.panel1.MinimumSize = new Size(80, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(80, 20);
            this.panel1.TabIndex = 5;
            this.tagStripPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.tagStripPanel.BackColor = Color.Transparent;
            this.tagStripPanel.Controls.Add(this.tagsToolStrip1);
            this.tagStripPanel.Location = new Point(0x3f, 0x36);
            this.tagStripPanel.Name = "tagStripPanel";
            this.tagStripPanel.Padding = new Padding(4, 0, 4, 0);
            this.tagStripPanel.Size = new Size(0x1cb, 0x18);
            this.tagStripPanel.TabIndex = 0x1f;
            this.tagStripPanel.Text = "tagStripPanel";
            this.tagsToolStrip1.Dock = DockStyle.Fill;
            this.tagsToolStrip1.EmptyGroupLinkAction = null;
            this.tagsToolStrip1.EmptyTagCaption = "Add to Workspace";
            this.tagsToolStrip1.EmptyTagLinkAction = null;
            this.tagsToolStrip1.FirstLineVisible = true;
            this.tagsToolStrip1.Font = new Font("Tahoma", 8f);
            this.tagsToolStrip1.Location = new Point(4, 0);
            this.tagsToolStrip1.Name = "tagsToolStrip1";
            this.tagsToolStrip1.Size = new Size(0x1c3, 0x18);
            this.tagsToolStrip1.TabIndex = 0;
            this.subjectFieldBorder.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.subjectFieldBorder.BackColor = Color.White;
            this.subjectFieldBorder.Controls.Add(this.subjectField);
            this.subjectFieldBorder.Location = new Point(0x3b, 0x1f);
            this.subjectFieldBorder.Name = "subjectFieldBorder";
            this.subjectFieldBorder.Padding = new Padding(2, 3, 2, 2);
            this.subjectFieldBorder.Size = new Size(0x224, 20);
            this.subjectFieldBorder.TabIndex = 3;
            this.subjectFieldBorder.Text = "subjectFieldBorder";
            this.subjectField.BorderStyle = BorderStyle.None;
            this.subjectField.Dock = DockStyle.Fill;
            this.subjectField.Location = new Point(2, 3);
            this.subjectField.Name = "subjectField";
            this.subjectField.Size = new Size(0x220, 13);
            this.subjectField.TabIndex = 0;
            this.subjectField.TextChanged += new EventHandler(this.subjectField_TextChanged);
            this.subjectField.KeyDown += new KeyEventHandler(this.subjectField_KeyDown);
            this.subjectField.Leave += new EventHandler(this.subjectField_Leave);
            this.subjectField.KeyPress += new KeyPressEventHandler(this.subjectField_KeyPress);
            this.linkDetach.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.linkDetach.Font = new Font("Tahoma", 7f);
            this.linkDetach.Image = Properties.Resources.DetachIcon;
            this.linkDetach.ImageAlign = ContentAlignment.MiddleLeft;
            this.linkDetach.LinkBehavior = LinkBehavior.HoverUnderline;
            this.linkDetach.LinkColor = Color.FromArgb(0x19, 0x5d, 0xba);
            this.linkDetach.Location = new Point(0x2c, 0xda);
            this.linkDetach.Name = "linkDetach";
            this.linkDetach.Size = new Size(0x32, 14);
            this.linkDetach.TabIndex = 7;
            this.linkDetach.TabStop = true;
            this.linkDetach.Text = "Detach";
            this.linkDetach.TextAlign = ContentAlignment.TopRight;
            this.linkDetach.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDetach_LinkClicked);
            this.linkDetach.Visible = false;
            this.labelSubject.AutoSize = true;
            this.labelSubject.Font = new Font("Tahoma", 8f);
            this.labelSubject.Location = new Point(5, 0x22);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new Size(0x2b, 13);
            this.labelSubject.TabIndex = 4;
            this.labelSubject.Text = "Subject";
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cancelButton.Font = new Font("Tahoma", 7f);
            this.cancelButton.Image = Properties.Resources.search2_close;
            this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.cancelButton.LinkBehavior = LinkBehavior.HoverUnderline;
            this.cancelButton.LinkColor = Color.FromArgb(0x19, 0x5d, 0xba);
            this.cancelButton.Location = new Point(3, 0xda);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(0x26, 14);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.TabStop = true;
            this.cancelButton.Text = "Close";
            this.cancelButton.TextAlign = ContentAlignment.TopRight;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.linkAttach.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.linkAttach.AutoSize = true;
            this.linkAttach.LinkColor = Color.FromArgb(0x19, 0x5d, 0xba);
            this.linkAttach.Location = new Point(0x1f3, 0xd8);
            this.linkAttach.Name = "linkAttach";
            this.linkAttach.Size = new Size(0x36, 13);
            this.linkAttach.TabIndex = 9;
            this.linkAttach.TabStop = true;
            this.linkAttach.Text = "Attach file";
            this.linkAttach.Click += new EventHandler(this.linkAttach_Click);
            this.flowLayoutAttachments.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.flowLayoutAttachments.BackColor = Color.Transparent;
            this.flowLayoutAttachments.Location = new Point(0x62, 0xd6);
            this.flowLayoutAttachments.Name = "flowLayoutAttachments";
            this.flowLayoutAttachments.Size = new Size(0x18b, 0x12);
            this.flowLayoutAttachments.TabIndex = 8;
            this.sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.sendButton.BackColor = Color.FromArgb(60, 0x5f, 0x8e);
            this.sendButton.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.sendButton.LinkBehavior = LinkBehavior.HoverUnderline;
            this.sendButton.LinkColor = Color.White;
            this.sendButton.Location = new Point(0x232, 0xd5);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new Size(0x2b, 0x11);
            this.sendButton.TabIndex = 10;
            this.sendButton.TabStop = true;
            this.sendButton.Text = "Send";
            this.sendButton.TextAlign = ContentAlignment.MiddleCenter;
            this.sendButton.Click += new EventHandler(this.sendButton_Click);
            this.shareFieldBorder.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.shareFieldBorder.BackColor = Color.Transparent;
            this.shareFieldBorder.Controls.Add(this.shareWithField);
            this.shareFieldBorder.Location = new Point(0x3b, 6);
            this.shareFieldBorder.Name = "shareFieldBorder";
            this.shareFieldBorder.Padding = new Padding(1);
            this.shareFieldBorder.Size = new Size(0x224, 20);
            this.shareFieldBorder.TabIndex = 1;
            this.shareFieldBorder.Text = "backgroundPanel2";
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
            this.shareWithField.Size = new Size(0x222, 0x12);
            this.shareWithField.TabIndex = 1;
            this.shareWithField.TextBoxStandByText = null;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 8f);
            this.label2.Location = new Point(5, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x13, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "To";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.backgroundPanel1);
            base.Name = "WriteDiscussionControl";
            base.Size = new Size(0x26d, 0xec);
            base.Load += new EventHandler(this.WriteDiscussionControl_Load);
            this.backgroundPanel1.ResumeLayout(false);
            this.backgroundPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tagStripPanel.ResumeLayout(false);
            this.subjectFieldBorder.ResumeLayout(false);
            this.subjectFieldBorder.PerformLayout();
            this.shareFieldBorder.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public bool DetachMode
        {
            get
            {
                return this.detachMode;
            }
            set
            {
                // Detach runs only on the change from false to true; setting false later does not
                // restore the gradient or the links.
                if (value && !this.detachMode)
                {
                    this.Detach();
                }
                this.detachMode = value;
            }
        }

        /// <summary>
        /// Must be set through SetUIFacade before Opened, LoadElement, LoadExternal or the tag
        /// handlers run, since they use it without a null check.
        /// </summary>
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
            // The share field gets the same facade so its search works against the same UI.
            this.shareWithField.SetUIFacade(facade);
        }

        /// <summary>
        /// Event data for OnDiscussionCreated, carrying the created discussion.
        /// </summary>
        public class DiscussionEventArgs : System.EventArgs
        {
            public BaseContentClass Discussion { get; set; }
        }
    }
}
