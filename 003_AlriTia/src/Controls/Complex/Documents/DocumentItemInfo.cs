/*
 * A WinForms control that shows the details of one document: its name, sender and received time,
 * file icon with state marks, last-modified time, size, details and a link to a related email.
 * LoadElement is the entry point. It stores the item as Element, fetches a full document object
 * from ElementsFactory (or builds a fake one when none comes back), fills the labels, and adds or
 * removes the Versions and Related tabs depending on whether those lists have entries. Choosing a
 * tab switches between the info fields panel and an inner documents list, which is loaded from
 * Element.Versions or Element.Related. The checked-items dictionary and the event wrappers pass
 * straight through to that inner list. An icon cache keyed by extension is shared across
 * GetDocumentIcon calls and is disposed with the control unless the caller supplied it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Auxilliary;
using static AlriTia.Controls.Complex.Tabs.TabsAreaControl;
using AlriTia.Extra;
using static AlriTia.Extra.MoreQuameLia.Types;
using AlriTia.Properties;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Complex.Documents
{
    [ToolboxItem(false)]
    [NoNeedForUIFacade]
    public class DocumentItemInfo : UserControl
    {
        /// <summary>
        /// Fallback image from Resources.DocumentIcon. It is used when an item is neither published
        /// nor latest, and as the base under the link mark when there is no file icon.
        /// </summary>
        private readonly Bitmap emptyImage;
        /// <summary>
        /// Backing store for CheckedItems. The same dictionary instance is given to the inner list
        /// control, so both see one set of checked entries.
        /// </summary>
        private Dictionary<string, ThinDocumentClass> checkedOnCache = new Dictionary<string, ThinDocumentClass>();
        /// <summary>
        /// Icons keyed by the extension from Path.GetExtension (leading dot included), filled
        /// lazily by GetDocumentIcon. The default comparer is case-sensitive, so ".PDF" and ".pdf"
        /// become separate entries.
        /// </summary>
        private Dictionary<string, Icon> FileIconsCache = new Dictionary<string, Icon>();
        /// <summary>
        /// True when the cache came from SetCustomFileIconsCache. Dispose then leaves those icons
        /// alone, because the caller owns them.
        /// </summary>
        private bool isCustomFileIconsCache = false;

        public DocumentItemInfo()
        {
            InitializeComponent();
            CheckedItems = new Dictionary<string, ThinDocumentClass>();
            documentsListInfoControl.SetCheckedItemsCache(CheckedItems);

            // Initial sort on the list's column index 2, ascending.
            documentsListInfoControl.Sort(2, SortOrder.Ascending);

            panelInfo.Background = FactoryBackgrounds.SimpleColor(241, 245, 251);
            panelMoreDocuments.Background = FactoryBackgrounds.NoBackground;

            emptyImage = Resources.DocumentIcon;

            labelFollowers.Visible = false;
            exStar1.Visible = false;
        }

        [Browsable(false)]
        public Dictionary<string, ThinDocumentClass> CheckedItems
        {
            // Returns the shared dictionary itself, not a copy, so changes made through it are
            // seen by the inner list.
            get { return checkedOnCache; }
            private set { checkedOnCache = value; }
        }

        [Browsable(false)]
        public ListView.SelectedListViewItemCollection SelectedItems
        {
            get
            {
                return documentsListInfoControl.SelectedItems;
            }
        }

        /// <summary>
        /// Replaces the dictionary on both this control and the inner list, so the caller's
        /// instance becomes the shared one. Passing one instance to several controls makes them
        /// share check state.
        /// </summary>
        public void SetCheckedItemsCache(Dictionary<string, ThinDocumentClass> list)
        {
            CheckedItems = list;
            documentsListInfoControl.SetCheckedItemsCache(CheckedItems);
        }

        /// <summary>
        /// Handlers are attached to the inner list control itself, so the sender they receive is
        /// whatever that control passes.
        /// </summary>
        public event ListViewItemSelectionChangedEventHandler ItemSelectionChanged
        {
            add
            {
                documentsListInfoControl.ItemSelectionChanged += value;
            }

            remove
            {
                documentsListInfoControl.ItemSelectionChanged -= value;
            }
        }

        public event EventHandler CheckedChanged
        {
            add
            {
                documentsListInfoControl.CheckedChanged += value;
            }
            remove
            {
                documentsListInfoControl.CheckedChanged -= value;
            }
        }

        /// <summary>
        /// Proxies the inner list's check boxes, which the designer turns on by default.
        /// </summary>
        public bool CheckBoxes
        {
            get
            {
                return documentsListInfoControl.CheckBoxes;
            }
            set
            {
                documentsListInfoControl.CheckBoxes = value;
            }
        }

        /// <summary>
        /// The item last given to LoadElement. After LoadElement it is never null, because a null
        /// argument is replaced by a placeholder with ID 0.
        /// </summary>
        public ThinDocumentClass Element { get; private set; }

        /// <summary>
        /// Re-runs LoadElement with the current Element. Before any load Element is null, so this
        /// shows the "No item selected." placeholder.
        /// </summary>
        public void ReloadData()
        {
            LoadElement(Element);
        }

        /// <summary>
        /// A null argument switches back to a fresh dictionary owned by this control, and the flag
        /// records who owns the icons.
        /// </summary>
        public void SetCustomFileIconsCache(Dictionary<string, Icon> customCache)
        {
            FileIconsCache = customCache ?? new Dictionary<string, Icon>();
            isCustomFileIconsCache = customCache != null;
        }

        /// <summary>
        /// Items with ID 0 or below get the plain document icon. For other items the gateway's
        /// large icon is tried first, then its regular icon. A null result is cached as well, so a
        /// failed lookup for an extension is not asked again.
        /// </summary>
        public Image GetDocumentIcon(ThinDocumentClass item)
        {
            if (item.ID > 0)
            {
                Icon fileIcon;
                string ext = Path.GetExtension(item.Name);
                if (!String.IsNullOrEmpty(ext))
                {
                    if (!FileIconsCache.TryGetValue(ext, out fileIcon))
                    {
                        fileIcon = OutlookRequestsGateway.Instance.FireDoGetLargeIconOfFileName(item.Name) ??
                             OutlookRequestsGateway.Instance.FireGetIconOfFileName(item.Name);
                        FileIconsCache[ext] = fileIcon;
                    }
                }
                else
                {
                    // Names without an extension skip the cache, so every call asks the gateway
                    // again.
                    fileIcon = OutlookRequestsGateway.Instance.FireDoGetLargeIconOfFileName(item.Name) ??
                         OutlookRequestsGateway.Instance.FireGetIconOfFileName(item.Name);
                }

                Image image = null;
                // The published mark takes precedence over the latest mark; a published item that
                // is also latest gets only the published mark. If the item is neither, the generic
                // emptyImage is used instead of the file icon. If no file icon is found, image
                // stays null.
                if (fileIcon != null)
                {
                    if (item.IsPublished)
                    {
                        image = fileIcon.ToBitmap().WeldImageToImage(Resources.DocumentIndicatorPublished, 8,
                            ContentAlignment.BottomRight);
                    }
                    else
                    {
                        if (item.IsLatest)
                        {
                            image = fileIcon.ToBitmap().WeldImageToImage(Resources.DocumentIndicatorNewest, 8,
                                ContentAlignment.BottomRight);
                        }
                        else
                        {
                            image = emptyImage;
                        }
                    }
                }
                // A Location that parses as a well-formed relative or absolute URI gets the link
                // mark at the top right, drawn on emptyImage when there is no other image. With no
                // file icon and no link the method returns null, and LoadElement then falls back
                // to emptyImage.
                if (!string.IsNullOrEmpty(item.Location) && Uri.IsWellFormedUriString(item.Location, UriKind.RelativeOrAbsolute))
                    image = (image ?? emptyImage).WeldImageToImage(Resources.DocumentLinkIndicator, 0,
                           ContentAlignment.TopRight);
                return image;
            }
            else
                return Resources.DocumentIcon;
        }

        public void LoadElement(ThinDocumentClass item)
        {
            Element = item;
            if (Element == null)
            {
                Element = new ThinDocumentClass(0, 0, "No item selected.", null, 0, null, DateTime.MinValue, null, 0, null, 0) { Location = null };
            }

            // Layout is suspended while labels and tabs change and resumed at the end of the
            // method.
            this.SuspendLayout();
            labelFilename.Text = Element.Name;
            labelFilename.Refresh();

            BaseDocumentClass documentClass = null;
            // ID 0 skips the factory lookup. Negative IDs still reach the factory here, even
            // though GetDocumentIcon treats them as plain.
            if (Element.ID != 0)
            {
                documentClass = ElementsFactory.Instance.GenerateDocument(Element.ID);
            }

            // When there is no ID, or the factory returns null, a fake object is built from
            // Element with sender "unknown" so every label below still has a value.
            if (documentClass == null)
            {
                documentClass = new DocumentClassFake()
                {
                    Caption = Element.Name,
                    DocumentName = Element.Name,
                    Path = Element.Location,
                    SenderName = "unknown",
                };
            }

            // DateTime.MinValue means no received time is known, so only the sender is shown, for
            // example "From: unknown".
            if (DateTime.MinValue.Equals(documentClass.RecievedDate))
                labelFrom.Text = string.Format("From: {0}", documentClass.SenderName);
            else
                labelFrom.Text = string.Format("From: {0} at {1} {2}", documentClass.SenderName, documentClass.RecievedDate.ToShortTimeString(),
                    documentClass.RecievedDate.ToShortDateString());

            pictureBox1.Image = GetDocumentIcon(Element) ?? emptyImage;

            // The modified time is read from the file on disk at documentClass.Path. A missing
            // path or a missing file shows "not available".
            if (!string.IsNullOrEmpty(documentClass.Path) && File.Exists(documentClass.Path))
            {
                FileInfo fileInfo = new FileInfo(documentClass.Path);
                labelLastModified.Text = string.Format("Modified: {0} {1}",
                                                       fileInfo.LastWriteTime.ToShortTimeString(),
                                                       fileInfo.LastWriteTime.ToShortDateString());
            }
            else
            {
                labelLastModified.Text = "Modified: not available.";
            }
            // A size of 0 shows "Size n/a."; any other value is formatted by
            // TextTransformer.GetFileSize.
            if (documentClass.FileSize != 0)
                labelSize.Text = TextTransformer.GetFileSize(documentClass.FileSize);
            else labelSize.Text = "Size n/a.";

            labelDetails.Text = !String.IsNullOrEmpty(documentClass.Details) ? documentClass.Details : "No Details.";

            // An EmailID of 0 or below shows plain text with an empty link area, so nothing can be
            // clicked.
            if (documentClass.EmailID <= 0)
            {
                labelRelatedEmail.Text = "No Related Email.";
                labelRelatedEmail.LinkArea = new LinkArea(0, 0);
            }
            else
            {
                BaseContentClass relatedEmail = ElementsFactory.Instance.GenerateContentItem(documentClass.EmailID);
                // Old links are cleared first so a previous email's link cannot remain. Each new
                // link carries the email object, which labelRelatedEmail_LinkClicked opens.
                labelRelatedEmail.Links.Clear();
                if (relatedEmail != null)
                {
                    if (String.IsNullOrEmpty(relatedEmail.Caption))
                    {
                        labelRelatedEmail.Text = "No Subject";
                        // An empty caption becomes a "No Subject" link spanning all 10 characters
                        // of that text.
                        labelRelatedEmail.Links.Add(0, "No Subject".Length, relatedEmail);
                    }
                    else
                    {
                        labelRelatedEmail.Text = relatedEmail.Caption;
                        labelRelatedEmail.Links.Add(0, relatedEmail.Caption.Length, relatedEmail);
                    }
                }
                else
                {
                    labelRelatedEmail.Text = "no email related.";
                    // Setting LinkArea replaces the links with one that has no LinkData, so
                    // clicking these first 10 characters returns early in
                    // labelRelatedEmail_LinkClicked.
                    labelRelatedEmail.LinkArea = new LinkArea(0, 10);
                }
            }

            // The Versions tab is present only while the list is non-empty. When the tab is first
            // added, the handler is detached and then attached so it is subscribed once. If the
            // tab already exists and is current, the list is refreshed here because that tab is
            // already showing.
            if (Element.Versions != null && Element.Versions.Count > 0)
            {
                if (!documentMoreInfoTabs1.Tabs.Contains(documentMoreInfoTabs1.TabVersions))
                {
                    documentMoreInfoTabs1.Tabs.Add(documentMoreInfoTabs1.TabVersions);
                    documentMoreInfoTabs1.AddTab(documentMoreInfoTabs1.TabVersions);
                    documentMoreInfoTabs1.VersionsTabSelect -= documentMoreInfoTabs1_VersionsTabSelect;
                    documentMoreInfoTabs1.VersionsTabSelect += documentMoreInfoTabs1_VersionsTabSelect;
                }
                else
                {
                    if (documentMoreInfoTabs1.CurrentTab == documentMoreInfoTabs1.TabVersions)
                        documentsListInfoControl.LoadItems(Element.Versions);
                }
            }
            else
            {
                // When the Versions tab is about to be removed while current, the Info tab is
                // selected first so the view does not stay on a tab that is gone.
                if (documentMoreInfoTabs1.CurrentTab == documentMoreInfoTabs1.TabVersions)
                {
                    documentMoreInfoTabs1.TabInfo.Select();
                }
                documentMoreInfoTabs1.Tabs.Remove(documentMoreInfoTabs1.TabVersions);
                documentMoreInfoTabs1.RemoveTab(documentMoreInfoTabs1.TabVersions);
            }

            // The Related tab follows the same add, refresh and remove pattern as Versions.
            if (Element.Related != null && Element.Related.Count > 0)
            {
                if (!documentMoreInfoTabs1.Tabs.Contains(documentMoreInfoTabs1.TabRelated))
                {
                    documentMoreInfoTabs1.Tabs.Add(documentMoreInfoTabs1.TabRelated);
                    documentMoreInfoTabs1.AddTab(documentMoreInfoTabs1.TabRelated);
                    documentMoreInfoTabs1.RelatedTabSelect -= documentMoreInfoTabs1_RelatedTabSelect;
                    documentMoreInfoTabs1.RelatedTabSelect += documentMoreInfoTabs1_RelatedTabSelect;
                }
                else
                {
                    if (documentMoreInfoTabs1.CurrentTab == documentMoreInfoTabs1.TabRelated)
                        documentsListInfoControl.LoadItems(Element.Related);
                }
            }
            else
            {
                if (documentMoreInfoTabs1.CurrentTab == documentMoreInfoTabs1.TabRelated)
                {
                    documentMoreInfoTabs1.TabInfo.Select();
                }
                documentMoreInfoTabs1.Tabs.Remove(documentMoreInfoTabs1.TabRelated);
                documentMoreInfoTabs1.RemoveTab(documentMoreInfoTabs1.TabRelated);
            }

            documentMoreInfoTabs1.InvalidateDoubleBuffered();

            // The labels use AutoEllipsis and may cut their text, so each tooltip repeats the full
            // text.
            toolTip1.SetToolTip(labelFrom, labelFrom.Text);
            toolTip1.SetToolTip(labelRelatedEmail, labelRelatedEmail.Text);
            toolTip1.SetToolTip(labelLastModified, labelLastModified.Text);
            toolTip1.SetToolTip(labelFilename, labelFilename.Text);
            toolTip1.SetToolTip(labelSize, labelSize.Text);
            toolTip1.SetToolTip(labelDetails, labelDetails.Text);

            this.ResumeLayout();
        }

        /// <summary>
        /// Happens when IsStarred is changed
        /// it is updated already 
        /// </summary>
        public event EventHandler ElementUpdated;

        /// <summary>
        /// Raises ElementUpdated with this control as sender. Copying the delegate to a local first
        /// means an unsubscribe between the null check and the call cannot cause a null call.
        /// </summary>
        public void InvokeElementUpdated(EventArgs e)
        {
            EventHandler handler = ElementUpdated;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The Info tab shows the fields panel and hides the documents list; the two panels fill
        /// the same area.
        /// </summary>
        private void documentMoreInfoTabs1_InfoTabSelect(object sender, EventArgs e)
        {
            panelInfoFields.Visible = true;
            panelMoreDocuments.Visible = false;
        }

        /// <summary>
        /// The list is reloaded on every selection, so it reflects the current Element.
        /// </summary>
        private void documentMoreInfoTabs1_RelatedTabSelect(object sender, EventArgs e)
        {
            panelInfoFields.Visible = false;
            panelMoreDocuments.Visible = true;

            if (Element != null)
                documentsListInfoControl.LoadItems(Element.Related);
        }

        private void documentMoreInfoTabs1_VersionsTabSelect(object sender, EventArgs e)
        {
            panelInfoFields.Visible = false;
            panelMoreDocuments.Visible = true;

            if (Element != null)
                documentsListInfoControl.LoadItems(Element.Versions);
        }

        /// <summary>
        /// Only link data that implements IElementVisitorHost is opened, such as the email object
        /// attached in LoadElement.
        /// </summary>
        private void labelRelatedEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData == null) return;

            IElementVisitorHost linkedElement = e.Link.LinkData as IElementVisitorHost;
            if (linkedElement != null)
                ExternalOpenVisitorManager.ExternalOpen(linkedElement);
        }

        /// <summary>
        /// Repaints after a resize so the ellipsis-trimmed text is redrawn for the new width.
        /// </summary>
        private void labelFrom_SizeChanged(object sender, EventArgs e)
        {
            labelFrom.Invalidate();
        }

        private void labelRelatedEmail_SizeChanged(object sender, EventArgs e)
        {
            labelRelatedEmail.Invalidate();
        }

        /// <summary>
        /// Writes the star state into Element.Followed, then reads back FollowingCount and notifies
        /// listeners. Element must be set first, which LoadElement does.
        /// </summary>
        private void exStar1_Click(object sender, EventArgs e)
        {
            Element.Followed = exStar1.IsStarred;
            labelFollowers.Text = string.Format("{0} like this", Element.FollowingCount);
            InvokeElementUpdated(EventArgs.Empty);
        }

        /// <summary>
        /// The cached icons are disposed only when this control owns the cache; a custom cache is
        /// left intact for its owner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                if (!isCustomFileIconsCache)
                {
                    if (FileIconsCache != null)
                    {
                        foreach (Icon ic in FileIconsCache.Values)
                        {
                            if (ic != null)
                                ic.Dispose();
                        }
                    }
                    // The cache is cleared so icons that were just disposed cannot be handed out
                    // again.
                    FileIconsCache.Clear();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// panelInfo fills the control and the tab strip docks at its top. panelInfoFields and
        /// panelMoreDocuments both fill the space below, and the tab handlers keep only one of them
        /// visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelInfo = new AlriTia.SimpleControls.BackgroundPanel();
            this.panelInfoFields = new System.Windows.Forms.Panel();
            this.labelDetails = new System.Windows.Forms.Label();
            this.labelFollowers = new System.Windows.Forms.Label();
            this.exStar1 = new AlriTia.SimpleControls.Buttons.ExStar();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelFilename = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelLastModified = new System.Windows.Forms.Label();
            this.labelRelatedEmail = new System.Windows.Forms.LinkLabel();
            this.panelMoreDocuments = new AlriTia.SimpleControls.BackgroundPanel();
            this.documentsListInfoControl = new AlriTia.Controls.Complex.Documents.DocumentsListControl();
            this.documentMoreInfoTabs1 = new AlriTia.Controls.Complex.Documents.DocumentMoreInfoTabs();
            this.panelInfo.SuspendLayout();
            this.panelInfoFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelMoreDocuments.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.Color.Transparent;
            this.panelInfo.Controls.Add(this.panelInfoFields);
            this.panelInfo.Controls.Add(this.panelMoreDocuments);
            this.panelInfo.Controls.Add(this.documentMoreInfoTabs1);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInfo.Location = new System.Drawing.Point(0, 0);
            this.panelInfo.MinimumSize = new System.Drawing.Size(0, 107);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(691, 107);
            this.panelInfo.TabIndex = 11;
            this.panelInfo.Text = "backgroundPanel1";
            // 
            // panelInfoFields
            // 
            this.panelInfoFields.AutoScroll = true;
            this.panelInfoFields.Controls.Add(this.labelDetails);
            this.panelInfoFields.Controls.Add(this.labelFollowers);
            this.panelInfoFields.Controls.Add(this.exStar1);
            this.panelInfoFields.Controls.Add(this.pictureBox2);
            this.panelInfoFields.Controls.Add(this.labelFilename);
            this.panelInfoFields.Controls.Add(this.pictureBox1);
            this.panelInfoFields.Controls.Add(this.labelFrom);
            this.panelInfoFields.Controls.Add(this.labelSize);
            this.panelInfoFields.Controls.Add(this.labelLastModified);
            this.panelInfoFields.Controls.Add(this.labelRelatedEmail);
            this.panelInfoFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInfoFields.Location = new System.Drawing.Point(0, 18);
            this.panelInfoFields.Name = "panelInfoFields";
            this.panelInfoFields.Size = new System.Drawing.Size(691, 89);
            this.panelInfoFields.TabIndex = 2;
            // 
            // labelDetails
            // 
            this.labelDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.labelDetails.AutoEllipsis = true;
            this.labelDetails.BackColor = System.Drawing.Color.Transparent;
            this.labelDetails.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(103)))), ((int)(((byte)(121)))));
            this.labelDetails.Location = new System.Drawing.Point(69, 38);
            this.labelDetails.Name = "labelDetails";
            this.labelDetails.Padding = new System.Windows.Forms.Padding(2);
            this.labelDetails.Size = new System.Drawing.Size(619, 49);
            this.labelDetails.TabIndex = 7;
            this.labelDetails.Text = "Details: ";
            this.labelDetails.UseCompatibleTextRendering = true;
            // 
            // labelFollowers
            // 
            this.labelFollowers.AutoEllipsis = true;
            this.labelFollowers.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelFollowers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(103)))), ((int)(((byte)(121)))));
            this.labelFollowers.Location = new System.Drawing.Point(4, 55);
            this.labelFollowers.Name = "labelFollowers";
            this.labelFollowers.Padding = new System.Windows.Forms.Padding(2);
            this.labelFollowers.Size = new System.Drawing.Size(64, 14);
            this.labelFollowers.TabIndex = 12;
            this.labelFollowers.Text = "XX Followers";
            // 
            // exStar1
            // 
            this.exStar1.BackColor = System.Drawing.Color.Transparent;
            this.exStar1.Location = new System.Drawing.Point(30, 71);
            this.exStar1.Name = "exStar1";
            this.exStar1.ShowFocus = false;
            this.exStar1.Size = new System.Drawing.Size(16, 16);
            this.exStar1.TabIndex = 11;
            this.exStar1.Click += new System.EventHandler(this.exStar1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AlriTia.Properties.Resources.tabs_icon_mail;
            this.pictureBox2.Location = new System.Drawing.Point(76, 21);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(17, 17);
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // labelFilename
            // 
            this.labelFilename.AutoEllipsis = true;
            this.labelFilename.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelFilename.ForeColor = System.Drawing.Color.Black;
            this.labelFilename.Location = new System.Drawing.Point(69, 3);
            this.labelFilename.Name = "labelFilename";
            this.labelFilename.Padding = new System.Windows.Forms.Padding(2);
            this.labelFilename.Size = new System.Drawing.Size(154, 19);
            this.labelFilename.TabIndex = 9;
            this.labelFilename.Text = "Filename";
            this.labelFilename.UseCompatibleTextRendering = true;
            this.labelFilename.UseMnemonic = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.DocumentIcon;
            this.pictureBox1.Location = new System.Drawing.Point(7, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(56, 49);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // labelFrom
            // 
            this.labelFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFrom.AutoEllipsis = true;
            this.labelFrom.BackColor = System.Drawing.Color.Transparent;
            this.labelFrom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(103)))), ((int)(((byte)(121)))));
            this.labelFrom.Location = new System.Drawing.Point(229, 21);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Padding = new System.Windows.Forms.Padding(2);
            this.labelFrom.Size = new System.Drawing.Size(456, 17);
            this.labelFrom.TabIndex = 0;
            this.labelFrom.Text = "From: ";
            this.labelFrom.UseCompatibleTextRendering = true;
            this.labelFrom.SizeChanged += new System.EventHandler(this.labelFrom_SizeChanged);
            // 
            // labelSize
            // 
            this.labelSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSize.AutoEllipsis = true;
            this.labelSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(103)))), ((int)(((byte)(121)))));
            this.labelSize.Location = new System.Drawing.Point(621, 2);
            this.labelSize.Name = "labelSize";
            this.labelSize.Padding = new System.Windows.Forms.Padding(2);
            this.labelSize.Size = new System.Drawing.Size(69, 17);
            this.labelSize.TabIndex = 2;
            this.labelSize.Text = "Size: ";
            // 
            // labelLastModified
            // 
            this.labelLastModified.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLastModified.AutoEllipsis = true;
            this.labelLastModified.BackColor = System.Drawing.Color.Transparent;
            this.labelLastModified.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelLastModified.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(103)))), ((int)(((byte)(121)))));
            this.labelLastModified.Location = new System.Drawing.Point(231, 2);
            this.labelLastModified.Name = "labelLastModified";
            this.labelLastModified.Padding = new System.Windows.Forms.Padding(2);
            this.labelLastModified.Size = new System.Drawing.Size(384, 17);
            this.labelLastModified.TabIndex = 5;
            this.labelLastModified.Text = "Last Modified: ";
            this.labelLastModified.UseCompatibleTextRendering = true;
            // 
            // labelRelatedEmail
            // 
            this.labelRelatedEmail.AutoEllipsis = true;
            this.labelRelatedEmail.BackColor = System.Drawing.Color.Transparent;
            this.labelRelatedEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelRelatedEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(103)))), ((int)(((byte)(121)))));
            this.labelRelatedEmail.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.labelRelatedEmail.Location = new System.Drawing.Point(95, 21);
            this.labelRelatedEmail.Name = "labelRelatedEmail";
            this.labelRelatedEmail.Padding = new System.Windows.Forms.Padding(2);
            this.labelRelatedEmail.Size = new System.Drawing.Size(129, 21);
            this.labelRelatedEmail.TabIndex = 6;
            this.labelRelatedEmail.TabStop = true;
            this.labelRelatedEmail.Text = "Related Email: ";
            this.labelRelatedEmail.UseCompatibleTextRendering = true;
            this.labelRelatedEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelRelatedEmail_LinkClicked);
            this.labelRelatedEmail.SizeChanged += new System.EventHandler(this.labelRelatedEmail_SizeChanged);
            // 
            // panelMoreDocuments
            // 
            this.panelMoreDocuments.BackColor = System.Drawing.Color.Transparent;
            this.panelMoreDocuments.Controls.Add(this.documentsListInfoControl);
            this.panelMoreDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMoreDocuments.Location = new System.Drawing.Point(0, 18);
            this.panelMoreDocuments.Name = "panelMoreDocuments";
            this.panelMoreDocuments.Size = new System.Drawing.Size(691, 89);
            this.panelMoreDocuments.TabIndex = 0;
            this.panelMoreDocuments.Text = "backgroundPanel2";
            this.panelMoreDocuments.Visible = false;
            // 
            // documentsListInfoControl
            // 
            this.documentsListInfoControl.CheckBoxes = true;
            this.documentsListInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsListInfoControl.GenerateMenu = null;
            this.documentsListInfoControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.documentsListInfoControl.Location = new System.Drawing.Point(0, 0);
            this.documentsListInfoControl.Name = "documentsListInfoControl";
            this.documentsListInfoControl.Size = new System.Drawing.Size(691, 89);
            this.documentsListInfoControl.TabIndex = 8;
            this.documentsListInfoControl.View = System.Windows.Forms.View.Details;
            // 
            // documentMoreInfoTabs1
            // 
            this.documentMoreInfoTabs1.Dock = System.Windows.Forms.DockStyle.Top;
            this.documentMoreInfoTabs1.Location = new System.Drawing.Point(0, 0);
            this.documentMoreInfoTabs1.Name = "documentMoreInfoTabs1";
            this.documentMoreInfoTabs1.Size = new System.Drawing.Size(691, 18);
            this.documentMoreInfoTabs1.TabIndex = 1;
            this.documentMoreInfoTabs1.RelatedTabSelect += new System.EventHandler(this.documentMoreInfoTabs1_RelatedTabSelect);
            this.documentMoreInfoTabs1.InfoTabSelect += new System.EventHandler(this.documentMoreInfoTabs1_InfoTabSelect);
            this.documentMoreInfoTabs1.VersionsTabSelect += new System.EventHandler(this.documentMoreInfoTabs1_VersionsTabSelect);
            // 
            // DocumentItemInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelInfo);
            this.Name = "DocumentItemInfo";
            this.Size = new System.Drawing.Size(691, 107);
            this.panelInfo.ResumeLayout(false);
            this.panelInfoFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelMoreDocuments.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private AlriTia.SimpleControls.BackgroundPanel panelInfo;
        private System.Windows.Forms.Panel panelInfoFields;
        private System.Windows.Forms.Label labelDetails;
        private System.Windows.Forms.Label labelFollowers;
        private AlriTia.SimpleControls.Buttons.ExStar exStar1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label labelFilename;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.Label labelLastModified;
        private System.Windows.Forms.LinkLabel labelRelatedEmail;
        private AlriTia.SimpleControls.BackgroundPanel panelMoreDocuments;
        private DocumentsListControl documentsListInfoControl;
        private DocumentMoreInfoTabs documentMoreInfoTabs1;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Holds the tooltip, which the Dispose override disposes together with the container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
