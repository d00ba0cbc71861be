/*
 * Collects a workspace's name, category and collaborator list, then writes them into a tag object
 * and commits it. The caller first calls LoadWorkspace, which sets the tag being edited, puts the
 * current user at the top of the list and then adds the tag's existing sharing entries. LoadName,
 * LoadContacts and LoadCategory can then prefill fields before the dialog is shown. After the
 * dialog returns OK, the caller calls GetItemResult. The OK button is enabled only while the name
 * is non-empty and does not already exist in the selected category. The members editor and the
 * admin picker each report back through a callback that updates the list or the stored admins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows.Parts;
namespace AlriTia.Windows
{
    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public class CreateWorkspaceDialog : DialogBase, IUseUIFacade
    {
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel;
        private AlriTia.SimpleControls.BackgroundPanel windowButtonsPanel;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exCancelButton;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exOKButton;
        private AlriTia.Controls.Tagging.Manage.WorkspaceSimplePropertiesControl workspaceSimplePropertiesControl1;
        private System.Windows.Forms.Panel panelCollaborators;
        private AlriTia.Controls.Simple.Buttons.QuickHelp quickHelpRestricted;
        private System.Windows.Forms.LinkLabel linkLabelRestricted;
        private System.Windows.Forms.LinkLabel linkLabelEditMembers;
        private AlriTia.Windows.Parts.ShareWithListBox contactsListBox1;
        private System.Windows.Forms.CheckBox checkBoxRestricted;
        private System.Windows.Forms.Label labelCollaborators;
        /// <summary>
        /// Set on the first Load so the handler's body runs only once, even if Load fires again.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// The tag being created or edited, set by LoadWorkspace; GetItemResult writes into it
        /// without a null check, so LoadWorkspace must run first.
        /// </summary>
        private ITag currentElement;
        /// <summary>
        /// Stays null until the Restricted link copies the tag's owners or the admin picker returns
        /// a selection; LoadWorkspace resets it to null.
        /// </summary>
        private List<ContactClass> selectedAdmins;

        private IContainer components = null;
        /// <summary>
        /// Caches the committed tag, so later GetItemResult calls return it without committing
        /// again.
        /// </summary>
        private ITag itemResult = null;
        /// <summary>
        /// Starts at -1 and is then seeded from the tag's ObjectID; UpdateNofity compares against
        /// it so the duplicate-name check reruns only when the category actually changes.
        /// </summary>
        private long lastCategorySelectedID = -1L;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel set DialogResult and also serve as the form's Accept and Cancel buttons;
        /// the Restricted check box, link and help icon start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            UIInfrastructure.Strategies.BackgroundEmpty backgroundEmpty1 = new UIInfrastructure.Strategies.BackgroundEmpty();
            this.windowButtonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exOKButton = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exCancelButton = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.panelCollaborators = new System.Windows.Forms.Panel();
            this.labelCollaborators = new System.Windows.Forms.Label();
            this.quickHelpRestricted = new AlriTia.Controls.Simple.Buttons.QuickHelp();
            this.linkLabelRestricted = new System.Windows.Forms.LinkLabel();
            this.linkLabelEditMembers = new System.Windows.Forms.LinkLabel();
            this.contactsListBox1 = new AlriTia.Windows.Parts.ShareWithListBox();
            this.checkBoxRestricted = new System.Windows.Forms.CheckBox();
            this.workspaceSimplePropertiesControl1 = new AlriTia.Controls.Tagging.Manage.WorkspaceSimplePropertiesControl();
            this.backgroundPanel1.SuspendLayout();
            this.ContentPane.SuspendLayout();
            this.windowButtonsPanel.SuspendLayout();
            this.backgroundPanel.SuspendLayout();
            this.panelCollaborators.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.Size = new System.Drawing.Size(290, 295);
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.backgroundPanel);
            this.ContentPane.Controls.Add(this.windowButtonsPanel);
            this.ContentPane.Size = new System.Drawing.Size(288, 266);
            this.ContentPane.TabIndex = 0;
            // 
            // windowButtonsPanel
            // 
            this.windowButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.windowButtonsPanel.Controls.Add(this.exOKButton);
            this.windowButtonsPanel.Controls.Add(this.exCancelButton);
            this.windowButtonsPanel.Location = new System.Drawing.Point(106, 235);
            this.windowButtonsPanel.Name = "windowButtonsPanel";
            this.windowButtonsPanel.Size = new System.Drawing.Size(175, 24);
            this.windowButtonsPanel.TabIndex = 1;
            this.windowButtonsPanel.Text = "backgroundPanel2";
            // 
            // exOKButton
            // 
            this.exOKButton.BackColor = System.Drawing.Color.Transparent;
            this.exOKButton.Caption = "OK";
            this.exOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exOKButton.Icon = null;
            this.exOKButton.Location = new System.Drawing.Point(59, 0);
            this.exOKButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.Name = "exOKButton";
            this.exOKButton.ShowFocus = true;
            this.exOKButton.Size = new System.Drawing.Size(55, 24);
            this.exOKButton.TabIndex = 0;
            this.exOKButton.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exOKButton.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.exOKButton.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exOKButton.Click += new System.EventHandler(this.exOKButton_Click);
            // 
            // exCancelButton
            // 
            this.exCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton.Caption = "Cancel";
            this.exCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.exCancelButton.Icon = null;
            this.exCancelButton.Location = new System.Drawing.Point(120, 0);
            this.exCancelButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.Name = "exCancelButton";
            this.exCancelButton.ShowFocus = true;
            this.exCancelButton.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton.TabIndex = 1;
            this.exCancelButton.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exCancelButton.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.exCancelButton.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exCancelButton.Click += new System.EventHandler(this.exCloseButton1_Click);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.panelCollaborators);
            this.backgroundPanel.Controls.Add(this.workspaceSimplePropertiesControl1);
            this.backgroundPanel.Location = new System.Drawing.Point(7, 9);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.backgroundPanel.Size = new System.Drawing.Size(274, 224);
            this.backgroundPanel.TabIndex = 0;
            this.backgroundPanel.Text = "backgroundPanel2";
            // 
            // panelCollaborators
            // 
            this.panelCollaborators.Controls.Add(this.labelCollaborators);
            this.panelCollaborators.Controls.Add(this.quickHelpRestricted);
            this.panelCollaborators.Controls.Add(this.linkLabelRestricted);
            this.panelCollaborators.Controls.Add(this.linkLabelEditMembers);
            this.panelCollaborators.Controls.Add(this.contactsListBox1);
            this.panelCollaborators.Controls.Add(this.checkBoxRestricted);
            this.panelCollaborators.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCollaborators.Location = new System.Drawing.Point(2, 87);
            this.panelCollaborators.Name = "panelCollaborators";
            this.panelCollaborators.Size = new System.Drawing.Size(270, 116);
            this.panelCollaborators.TabIndex = 27;
            // 
            // labelCollaborators
            // 
            this.labelCollaborators.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelCollaborators.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelCollaborators.Location = new System.Drawing.Point(3, 3);
            this.labelCollaborators.Name = "labelCollaborators";
            this.labelCollaborators.Size = new System.Drawing.Size(83, 13);
            this.labelCollaborators.TabIndex = 34;
            this.labelCollaborators.Text = "&Collaborators";
            // 
            // quickHelpRestricted
            // 
            this.quickHelpRestricted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.quickHelpRestricted.BackColor = System.Drawing.Color.Transparent;
            this.quickHelpRestricted.Location = new System.Drawing.Point(73, 97);
            this.quickHelpRestricted.Name = "quickHelpRestricted";
            this.quickHelpRestricted.ShowFocus = false;
            this.quickHelpRestricted.Size = new System.Drawing.Size(14, 14);
            this.quickHelpRestricted.TabIndex = 33;
            this.quickHelpRestricted.TabStop = false;
            this.quickHelpRestricted.ToolTip = "Help";
            this.quickHelpRestricted.Visible = false;
            // 
            // linkLabelRestricted
            // 
            this.linkLabelRestricted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelRestricted.AutoSize = true;
            this.linkLabelRestricted.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabelRestricted.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelRestricted.Location = new System.Drawing.Point(17, 97);
            this.linkLabelRestricted.Name = "linkLabelRestricted";
            this.linkLabelRestricted.Size = new System.Drawing.Size(56, 13);
            this.linkLabelRestricted.TabIndex = 32;
            this.linkLabelRestricted.TabStop = true;
            this.linkLabelRestricted.Text = "Restricted";
            this.linkLabelRestricted.Visible = false;
            this.linkLabelRestricted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRestricted_LinkClicked);
            // 
            // linkLabelEditMembers
            // 
            this.linkLabelEditMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelEditMembers.AutoSize = true;
            this.linkLabelEditMembers.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabelEditMembers.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelEditMembers.Location = new System.Drawing.Point(221, 98);
            this.linkLabelEditMembers.Name = "linkLabelEditMembers";
            this.linkLabelEditMembers.Size = new System.Drawing.Size(44, 13);
            this.linkLabelEditMembers.TabIndex = 30;
            this.linkLabelEditMembers.TabStop = true;
            this.linkLabelEditMembers.Text = "Edit List";
            this.linkLabelEditMembers.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEditMembers_LinkClicked);
            // 
            // contactsListBox1
            // 
            this.contactsListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            backgroundEmpty1.Enabled = true;
            backgroundEmpty1.HoldDispose = false;
            this.contactsListBox1.Background = backgroundEmpty1;
            this.contactsListBox1.Location = new System.Drawing.Point(4, 17);
            this.contactsListBox1.MultiSelect = true;
            this.contactsListBox1.Name = "contactsListBox1";
            this.contactsListBox1.RegisterControl = true;
            this.contactsListBox1.SelectedIndex = -1;
            this.contactsListBox1.ShowFilter = false;
            this.contactsListBox1.Size = new System.Drawing.Size(261, 78);
            this.contactsListBox1.TabIndex = 31;
            this.contactsListBox1.TabStop = false;
            this.contactsListBox1.TopIndex = 0;
            this.contactsListBox1.DoubleClickList += new System.EventHandler(this.contactsListBox1_DoubleClick);
            // 
            // checkBoxRestricted
            // 
            this.checkBoxRestricted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxRestricted.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxRestricted.Font = new System.Drawing.Font("Tahoma", 8F);
            this.checkBoxRestricted.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.checkBoxRestricted.Location = new System.Drawing.Point(4, 93);
            this.checkBoxRestricted.Name = "checkBoxRestricted";
            this.checkBoxRestricted.Size = new System.Drawing.Size(91, 22);
            this.checkBoxRestricted.TabIndex = 29;
            this.checkBoxRestricted.Text = "&Restricted";
            this.checkBoxRestricted.UseVisualStyleBackColor = true;
            this.checkBoxRestricted.Visible = false;
            // 
            // workspaceSimplePropertiesControl1
            // 
            this.workspaceSimplePropertiesControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.workspaceSimplePropertiesControl1.Location = new System.Drawing.Point(2, 2);
            this.workspaceSimplePropertiesControl1.Name = "workspaceSimplePropertiesControl1";
            this.workspaceSimplePropertiesControl1.NameField = "";
            this.workspaceSimplePropertiesControl1.NameFieldStandByText = "Click here to enter name.";
            this.workspaceSimplePropertiesControl1.Size = new System.Drawing.Size(270, 85);
            this.workspaceSimplePropertiesControl1.TabIndex = 1;
            this.workspaceSimplePropertiesControl1.NameFieldChanged += new System.EventHandler(this.workspaceSimplePropertiesControl1_NameFieldChanged);
            this.workspaceSimplePropertiesControl1.UpdateNofity += new System.EventHandler(this.workspaceSimplePropertiesControl1_UpdateNofity);
            // 
            // CreateWorkspaceDialog
            // 
            this.AcceptButton = this.exOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.exCancelButton;
            this.ClientSize = new System.Drawing.Size(290, 295);
            this.Name = "CreateWorkspaceDialog";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Workspace";
            this.Title = "Create Workspace";
            this.Load += new System.EventHandler(this.CreateWorkspaceDialog_Load);
            this.backgroundPanel1.ResumeLayout(false);
            this.ContentPane.ResumeLayout(false);
            this.windowButtonsPanel.ResumeLayout(false);
            this.backgroundPanel.ResumeLayout(false);
            this.panelCollaborators.ResumeLayout(false);
            this.panelCollaborators.PerformLayout();
            this.ResumeLayout(false);
        }

        #region IUseUIFacade Members
        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// Stores the facade that the dialog's UIFacade property exposes.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
        }
        #endregion

            public CreateWorkspaceDialog()
            {
                InitializeComponent();
                // The backgrounds are replaced after InitializeComponent, so the designer's
                // default background on these panels does not stay in effect.
                backgroundPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.White);
                windowButtonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;
            }

        private void CreateWorkspaceDialog_Load(object sender, EventArgs e)
        {
            if (_loaded) return;
            _loaded = true;
            // This only writes a debug message; loading continues either way.
            if (General.IsFormOpened(this))
            {
                System.Diagnostics.Debug.WriteLine(this.GetType().Name + " already opened", "Load");
            }
        }

        /// <summary>
        /// Copies the name, the selected category's ID (as ObjectID), the list items, and the
        /// keywords settings into the tag, then commits it. The result is cached, so a second call
        /// returns the same tag unchanged.
        /// </summary>
        public ITag GetItemResult()
        {
            if (itemResult != null) return itemResult;
            currentElement.Caption = workspaceSimplePropertiesControl1.NameField;
            currentElement.ObjectID = workspaceSimplePropertiesControl1.CategorySelected.ID;
            currentElement.ShareWith = contactsListBox1.Items;
            currentElement.UseKeywords = UseKeywords;
            currentElement.Keywords = Keywords;
            currentElement.CommitChanges();
            // Tagging runs only after CommitChanges and only when TagsList holds at least one tag;
            // the tag IDs are passed as an array.
            if (TagsList != null && TagsList.Count > 0)
            {
                QuariVia.Assistants.Tagging.Instance.Tag(currentElement.ID, TagsList.ConvertAll(tag => tag.ID).ToArray());
            }
            itemResult = currentElement;
            return itemResult;
        }

        public void LoadWorkspace(ITag workspace)
        {
            // A null argument creates a new unlocked TagClass, so the dialog can create a
            // workspace as well as edit one.
            currentElement = workspace ?? new QuariVia.Data.TagClass(0L, 3000L, string.Empty, false, false, true, 0, string.Empty) { Locked = false };
            selectedAdmins = null;
            lastCategorySelectedID = currentElement.ObjectID;
            workspaceSimplePropertiesControl1.LoadTag(currentElement);
            // This checks only for an empty caption; the duplicate-name check runs later, in the
            // change handlers.
            exOKButton.Enabled = !string.IsNullOrEmpty(currentElement.Caption);
            Keywords = currentElement.Keywords;
            UseKeywords = currentElement.UseKeywords;
            
            // The current user is added first, so SetTeamMode's entries follow after it.
            contactsListBox1.AddItemFirst(new ShareWithListBox.FormatTemplate().CreateInstance(Proxies.UIConfigurationProxy.Me));
            SetTeamMode();
        }

        /// <summary>
        /// For example, if "Plans" already exists in the selected category, OK is disabled;
        /// otherwise OK is enabled only when the name is non-empty.
        /// </summary>
        private void workspaceSimplePropertiesControl1_NameFieldChanged(object sender, EventArgs e)
        {
            if (QuariVia.Assistants.Tagging.Instance.TagExistsInCategory(workspaceSimplePropertiesControl1.CategorySelected.ID, workspaceSimplePropertiesControl1.NameField))
                exOKButton.Enabled = false;
            else if (!string.IsNullOrEmpty(workspaceSimplePropertiesControl1.NameField))
                exOKButton.Enabled = true;
            else
                exOKButton.Enabled = false;
        }

        /// <summary>
        /// Fires on any update but re-checks only when the category ID differs from the last one
        /// seen, updating that ID before the check.
        /// </summary>
        private void workspaceSimplePropertiesControl1_UpdateNofity(object sender, EventArgs e)
        {
            if (lastCategorySelectedID != workspaceSimplePropertiesControl1.CategorySelected.ID)
            {
                lastCategorySelectedID = workspaceSimplePropertiesControl1.CategorySelected.ID;
                if (QuariVia.Assistants.Tagging.Instance.TagExistsInCategory(workspaceSimplePropertiesControl1.CategorySelected.ID, workspaceSimplePropertiesControl1.NameField))
                    exOKButton.Enabled = false;
                else
                    exOKButton.Enabled = !string.IsNullOrEmpty(workspaceSimplePropertiesControl1.NameField);
            }
        }

        /// <summary>
        /// Appends each ShareWith entry of the current tag, wrapped for the list box; a null list
        /// leaves only what was already added. BeginUpdate and EndUpdate batch the additions.
        /// </summary>
        private void SetTeamMode()
        {
            List<QuariVia.Data.IShareWith> shareWith = currentElement.ShareWith;
            contactsListBox1.SuspendLayout();
            contactsListBox1.BeginUpdate();
            if (shareWith != null)
            {
                foreach (QuariVia.Data.IShareWith item in shareWith)
                {
                    contactsListBox1.AddItem(new Extra.MoreQuameLia.Lists.ListBoxElementItemWrapper<QuariVia.Data.IShareWith>(item));
                }
            }
            contactsListBox1.EndUpdate();
            contactsListBox1.ResumeLayout();
        }

        /// <summary>
        /// Both entry points open the members editor only while the Restricted check box is
        /// enabled.
        /// </summary>
        private void linkLabelEditMembers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (checkBoxRestricted.Enabled)
                ManageMembers();
        }

        private void contactsListBox1_DoubleClick(object sender, EventArgs e)
        {
            if (checkBoxRestricted.Enabled)
                ManageMembers();
        }

        /// <summary>
        /// The current user is removed, using IsItMe, from the list handed to the members dialog,
        /// which then reports its result to AfterManageMembers.
        /// </summary>
        private void ManageMembers()
        {
            List<IShareWith> sendToItems = contactsListBox1.Items;
            sendToItems.RemoveAll(Proxies.UIConfigurationProxy.IsItMe);
            DialogsAssistant.ManageMembersDialog(Handle, sendToItems, AfterManageMembers);
        }

        /// <summary>
        /// Replaces the list with the returned entries and sorts it A to Z. The current user is
        /// then put back at the top when missing from the result, so that user always appears
        /// first.
        /// </summary>
        private void AfterManageMembers(object sender, Extra.More.Generics.EventArgs<List<IShareWith>> e)
        {
            contactsListBox1.SuspendLayout();
            Windows.Parts.ShareWithListBox.FormatTemplate format = new Windows.Parts.ShareWithListBox.FormatTemplate();
            contactsListBox1.PopulateAllItemsList(e.Item, format);
            contactsListBox1.SortAtoZ();
            if (!e.Item.Exists(Proxies.UIConfigurationProxy.IsItMe))
                contactsListBox1.AddItemFirst(format.CreateInstance(Proxies.UIConfigurationProxy.Me));
            contactsListBox1.ResumeLayout();
        }

        /// <summary>
        /// A null or empty name is ignored; a non-empty name enables OK without the
        /// duplicate-category check.
        /// </summary>
        public void LoadName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                workspaceSimplePropertiesControl1.NameField = name;
                exOKButton.Enabled = true;
            }
        }

        /// <summary>
        /// A null list is ignored. Workspace entries are filtered out before the list is filled and
        /// sorted. The current user is added at the top unless present in the unfiltered input.
        /// </summary>
        public void LoadContacts(List<IShareWith> contactsAndTeams)
        {
            if (contactsAndTeams == null)
                return;

            Windows.Parts.ShareWithListBox.FormatTemplate format = new Windows.Parts.ShareWithListBox.FormatTemplate();
            contactsListBox1.PopulateAllItemsList(contactsAndTeams.FindAll(item => !item.IsWorkspace), format);
            contactsListBox1.SortAtoZ();
            if (!contactsAndTeams.Exists(Proxies.UIConfigurationProxy.IsItMe))
                contactsListBox1.AddItemFirst(format.CreateInstance(Proxies.UIConfigurationProxy.Me));
        }

        /// <summary>
        /// The first click copies the tag's owners into selectedAdmins; if that is still null, the
        /// current user alone is the admin. Only ContactClass entries from the list are offered as
        /// candidates.
        /// </summary>
        private void linkLabelRestricted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Controls.Tagging.Manage.TagAdminsSelection adminsSelection = new Controls.Tagging.Manage.TagAdminsSelection();
            if (currentElement != null && selectedAdmins == null) selectedAdmins = currentElement.Owners;
            List<ContactClass> listAdmins = selectedAdmins ?? new List<ContactClass> { Proxies.UIConfigurationProxy.Me };
            List<IShareWith> currentListContactsAdmins = listAdmins.ConvertAll(contact => (IShareWith)contact);
            List<IShareWith> restrictedList = contactsListBox1.Items.FindAll(contact => contact is ContactClass);
            adminsSelection.LoadData(currentListContactsAdmins, restrictedList, LockedAdminsPredicate);
            adminsSelection.Callback = OnSelectAdmins;
            DialogsAssistant.WrapControlFloat(adminsSelection, DialogsAssistant.CalcPosition(linkLabelRestricted, ContentAlignment.BottomLeft)).Show();
        }

        /// <summary>
        /// Returns true for the current user or the workspace's creator, and is passed to the admin
        /// picker as its locked-entry predicate.
        /// </summary>
        private bool LockedAdminsPredicate(IShareWith contact)
        {
            return Proxies.UIConfigurationProxy.IsItMe(contact.ID) || (currentElement != null && currentElement.Creator == contact.ID);
        }

        /// <summary>
        /// Entries that are not ContactClass become null through the as cast; any selection also
        /// checks the Restricted box.
        /// </summary>
        private void OnSelectAdmins(object sender, Extra.More.Generics.EventArgs<List<IShareWith>> e)
        {
            selectedAdmins = e.Item.ConvertAll(contact => contact as ContactClass);
            checkBoxRestricted.Checked = true;
        }

        /// <summary>
        /// Sets Cancel explicitly and closes the form.
        /// </summary>
        private void exCloseButton1_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Sets OK so the caller knows to call GetItemResult.
        /// </summary>
        private void exOKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close(); 
        }

        List<ITag> TagsList { get; set; }

        /// <summary>
        /// Copied from the tag in LoadWorkspace and written back in GetItemResult, together with
        /// UseKeywords.
        /// </summary>
        string Keywords { get; set; }

        bool UseKeywords { get; set; }

        /// <summary>
        /// A null category is ignored; categoryCanBeChanged is passed on to the properties control.
        /// </summary>
        internal void LoadCategory(CategoryClass category, bool categoryCanBeChanged = true)
        {
            if (category != null)
                workspaceSimplePropertiesControl1.SelectCategory(category, categoryCanBeChanged);
        }
    }
}
