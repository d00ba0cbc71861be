namespace AlriTia.Controls.Tagging.Manage
{
    partial class TagExPropertiesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundWorkspace = new AlriTia.SimpleControls.BackgroundPanel();
            this.linkBoxesHelp = new System.Windows.Forms.LinkLabel();
            this.panelKeywords = new System.Windows.Forms.Panel();
            this.checkboxKeywords = new System.Windows.Forms.CheckBox();
            this.exTextBoxKeywords = new AlriTia.SimpleControls.ExTextBox();
            this.collaborationToolsStrip = new AlriTia.Controls.Complex.Tags.TagsToolStrip();
            this.labelWorkspaceInTeams = new System.Windows.Forms.Label();
            this.quickHelpRestricted = new AlriTia.Controls.Simple.Buttons.QuickHelp();
            this.linkLabelRestricted = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.descriptionFieldControl1 = new DescriptionFieldControl();
            this.checkboxShareContent = new System.Windows.Forms.CheckBox();
            this.linkLabelEditMembers = new System.Windows.Forms.LinkLabel();
            this.contactsListBox1 = new AlriTia.Windows.Parts.ShareWithListBox();
            this.checkBoxRestricted = new System.Windows.Forms.CheckBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelRedirect = new System.Windows.Forms.Panel();
            this.labelRedirectTo = new System.Windows.Forms.Label();
            this.linkRedirect = new System.Windows.Forms.LinkLabel();
            this.checkBoxRedirect = new System.Windows.Forms.CheckBox();
            this.comboBoxRedirect = new System.Windows.Forms.ComboBox();
            this.checkBoxHidden = new System.Windows.Forms.CheckBox();
            this.tagPropertiesControl1 = new TagPropertiesControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundWorkspace.SuspendLayout();
            this.panelKeywords.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelRedirect.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkspace
            // 
            this.backgroundWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.backgroundWorkspace.Controls.Add(this.linkBoxesHelp);
            this.backgroundWorkspace.Controls.Add(this.panelKeywords);
            this.backgroundWorkspace.Controls.Add(this.collaborationToolsStrip);
            this.backgroundWorkspace.Controls.Add(this.labelWorkspaceInTeams);
            this.backgroundWorkspace.Controls.Add(this.quickHelpRestricted);
            this.backgroundWorkspace.Controls.Add(this.linkLabelRestricted);
            this.backgroundWorkspace.Controls.Add(this.label2);
            this.backgroundWorkspace.Controls.Add(this.descriptionFieldControl1);
            this.backgroundWorkspace.Controls.Add(this.checkboxShareContent);
            this.backgroundWorkspace.Controls.Add(this.linkLabelEditMembers);
            this.backgroundWorkspace.Controls.Add(this.contactsListBox1);
            this.backgroundWorkspace.Controls.Add(this.checkBoxRestricted);
            this.backgroundWorkspace.Controls.Add(this.panelBottom);
            this.backgroundWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundWorkspace.Location = new System.Drawing.Point(0, 118);
            this.backgroundWorkspace.Name = "backgroundWorkspace";
            this.backgroundWorkspace.Size = new System.Drawing.Size(202, 275);
            this.backgroundWorkspace.TabIndex = 0;
            this.backgroundWorkspace.Text = "backgroundPanel1";
            // 
            // linkBoxesHelp
            // 
            this.linkBoxesHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkBoxesHelp.AutoSize = true;
            this.linkBoxesHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkBoxesHelp.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.linkBoxesHelp.Location = new System.Drawing.Point(131, 3);
            this.linkBoxesHelp.Name = "linkBoxesHelp";
            this.linkBoxesHelp.Size = new System.Drawing.Size(68, 13);
            this.linkBoxesHelp.TabIndex = 34;
            this.linkBoxesHelp.TabStop = true;
            this.linkBoxesHelp.Text = "(what's this?)";
            this.linkBoxesHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBoxesHelp_LinkClicked);
            // 
            // panelKeywords
            // 
            this.panelKeywords.Controls.Add(this.checkboxKeywords);
            this.panelKeywords.Controls.Add(this.exTextBoxKeywords);
            this.panelKeywords.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelKeywords.Location = new System.Drawing.Point(0, 140);
            this.panelKeywords.Name = "panelKeywords";
            this.panelKeywords.Size = new System.Drawing.Size(202, 44);
            this.panelKeywords.TabIndex = 23;
            // 
            // checkboxKeywords
            // 
            this.checkboxKeywords.AutoEllipsis = true;
            this.checkboxKeywords.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkboxKeywords.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.checkboxKeywords.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.checkboxKeywords.Location = new System.Drawing.Point(0, 0);
            this.checkboxKeywords.Name = "checkboxKeywords";
            this.checkboxKeywords.Padding = new System.Windows.Forms.Padding(5, 2, 5, 0);
            this.checkboxKeywords.Size = new System.Drawing.Size(202, 19);
            this.checkboxKeywords.TabIndex = 21;
            this.checkboxKeywords.Text = "Tag E-mails Containing Keywords:";
            // 
            // exTextBoxKeywords
            // 
            this.exTextBoxKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.exTextBoxKeywords.AutoStandBy = false;
            this.exTextBoxKeywords.BackColor = System.Drawing.Color.Transparent;
            this.exTextBoxKeywords.Location = new System.Drawing.Point(5, 19);
            this.exTextBoxKeywords.MinimumSize = new System.Drawing.Size(20, 20);
            this.exTextBoxKeywords.Multiline = false;
            this.exTextBoxKeywords.Name = "exTextBoxKeywords";
            this.exTextBoxKeywords.ReadOnly = false;
            this.exTextBoxKeywords.SelectedText = "";
            this.exTextBoxKeywords.SelectionLength = 0;
            this.exTextBoxKeywords.SelectionStart = 0;
            this.exTextBoxKeywords.Size = new System.Drawing.Size(192, 20);
            this.exTextBoxKeywords.StandByText = null;
            this.exTextBoxKeywords.TabIndex = 22;
            // 
            // collaborationToolsStrip
            // 
            this.collaborationToolsStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.collaborationToolsStrip.BackColor = System.Drawing.Color.Transparent;
            this.collaborationToolsStrip.EmptyGroupLinkAction = null;
            this.collaborationToolsStrip.EmptyTagCaption = "Click Here To Tag";
            this.collaborationToolsStrip.EmptyTagLinkAction = null;
            this.collaborationToolsStrip.FirstLineVisible = true;
            this.collaborationToolsStrip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.collaborationToolsStrip.Location = new System.Drawing.Point(0, 18);
            this.collaborationToolsStrip.Name = "collaborationToolsStrip";
            this.collaborationToolsStrip.Size = new System.Drawing.Size(202, 24);
            this.collaborationToolsStrip.TabIndex = 31;
            // 
            // labelWorkspaceInTeams
            // 
            this.labelWorkspaceInTeams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWorkspaceInTeams.AutoEllipsis = true;
            this.labelWorkspaceInTeams.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelWorkspaceInTeams.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelWorkspaceInTeams.Location = new System.Drawing.Point(12, 212);
            this.labelWorkspaceInTeams.Name = "labelWorkspaceInTeams";
            this.labelWorkspaceInTeams.Size = new System.Drawing.Size(190, 13);
            this.labelWorkspaceInTeams.TabIndex = 30;
            this.labelWorkspaceInTeams.Text = "In Teams:";
            this.labelWorkspaceInTeams.Visible = false;
            // 
            // quickHelpRestricted
            // 
            this.quickHelpRestricted.BackColor = System.Drawing.Color.Transparent;
            this.quickHelpRestricted.Location = new System.Drawing.Point(74, 123);
            this.quickHelpRestricted.Name = "quickHelpRestricted";
            this.quickHelpRestricted.ShowFocus = false;
            this.quickHelpRestricted.Size = new System.Drawing.Size(14, 14);
            this.quickHelpRestricted.TabIndex = 28;
            this.quickHelpRestricted.TabStop = false;
            this.quickHelpRestricted.ToolTip = "Help";
            this.quickHelpRestricted.Visible = false;
            // 
            // linkLabelRestricted
            // 
            this.linkLabelRestricted.AutoSize = true;
            this.linkLabelRestricted.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabelRestricted.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.linkLabelRestricted.Location = new System.Drawing.Point(20, 124);
            this.linkLabelRestricted.Name = "linkLabelRestricted";
            this.linkLabelRestricted.Size = new System.Drawing.Size(56, 13);
            this.linkLabelRestricted.TabIndex = 27;
            this.linkLabelRestricted.TabStop = true;
            this.linkLabelRestricted.Text = "Restricted";
            this.toolTip1.SetToolTip(this.linkLabelRestricted, "Click here to select the admins");
            this.linkLabelRestricted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRestricted_LinkClicked);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Connected &Boxes:";
            // 
            // descriptionFieldControl1
            // 
            this.descriptionFieldControl1.Description = "";
            this.descriptionFieldControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.descriptionFieldControl1.Location = new System.Drawing.Point(0, 184);
            this.descriptionFieldControl1.MinimumSize = new System.Drawing.Size(200, 60);
            this.descriptionFieldControl1.Name = "descriptionFieldControl1";
            this.descriptionFieldControl1.Size = new System.Drawing.Size(202, 60);
            this.descriptionFieldControl1.TabIndex = 25;
            // 
            // checkboxShareContent
            // 
            this.checkboxShareContent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkboxShareContent.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.checkboxShareContent.Location = new System.Drawing.Point(6, 40);
            this.checkboxShareContent.Name = "checkboxShareContent";
            this.checkboxShareContent.Size = new System.Drawing.Size(124, 18);
            this.checkboxShareContent.TabIndex = 22;
            this.checkboxShareContent.Text = "&Share Content With";
            this.checkboxShareContent.CheckedChanged += new System.EventHandler(this.checkboxShareContent_CheckedChanged);
            // 
            // linkLabelEditMembers
            // 
            this.linkLabelEditMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelEditMembers.AutoSize = true;
            this.linkLabelEditMembers.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabelEditMembers.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.linkLabelEditMembers.Location = new System.Drawing.Point(151, 124);
            this.linkLabelEditMembers.Name = "linkLabelEditMembers";
            this.linkLabelEditMembers.Size = new System.Drawing.Size(44, 13);
            this.linkLabelEditMembers.TabIndex = 24;
            this.linkLabelEditMembers.TabStop = true;
            this.linkLabelEditMembers.Text = "Edit List";
            this.linkLabelEditMembers.Click += new System.EventHandler(this.linkLabelEditMembers_Click);
            // 
            // contactsListBox1
            // 
            this.contactsListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.contactsListBox1.Location = new System.Drawing.Point(6, 59);
            this.contactsListBox1.MultiSelect = true;
            this.contactsListBox1.Name = "contactsListBox1";
            this.contactsListBox1.RegisterControl = true;
            this.contactsListBox1.SelectedIndex = -1;
            this.contactsListBox1.ShowFilter = false;
            this.contactsListBox1.Size = new System.Drawing.Size(190, 62);
            this.contactsListBox1.TabIndex = 26;
            this.contactsListBox1.TabStop = false;
            this.contactsListBox1.DoubleClickList += new System.EventHandler(this.contactsListBox1_DoubleClick);
            // 
            // checkBoxRestricted
            // 
            this.checkBoxRestricted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxRestricted.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxRestricted.Font = new System.Drawing.Font("Tahoma", 8F);
            this.checkBoxRestricted.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.checkBoxRestricted.Location = new System.Drawing.Point(6, 120);
            this.checkBoxRestricted.Name = "checkBoxRestricted";
            this.checkBoxRestricted.Size = new System.Drawing.Size(69, 22);
            this.checkBoxRestricted.TabIndex = 23;
            this.checkBoxRestricted.Text = "&Restricted";
            this.checkBoxRestricted.UseVisualStyleBackColor = true;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panelRedirect);
            this.panelBottom.Controls.Add(this.checkBoxHidden);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 244);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(202, 31);
            this.panelBottom.TabIndex = 33;
            // 
            // panelRedirect
            // 
            this.panelRedirect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRedirect.Controls.Add(this.labelRedirectTo);
            this.panelRedirect.Controls.Add(this.linkRedirect);
            this.panelRedirect.Controls.Add(this.checkBoxRedirect);
            this.panelRedirect.Controls.Add(this.comboBoxRedirect);
            this.panelRedirect.Location = new System.Drawing.Point(58, 0);
            this.panelRedirect.Name = "panelRedirect";
            this.panelRedirect.Size = new System.Drawing.Size(144, 31);
            this.panelRedirect.TabIndex = 25;
            // 
            // labelRedirectTo
            // 
            this.labelRedirectTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRedirectTo.AutoEllipsis = true;
            this.labelRedirectTo.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelRedirectTo.Location = new System.Drawing.Point(78, 8);
            this.labelRedirectTo.Name = "labelRedirectTo";
            this.labelRedirectTo.Size = new System.Drawing.Size(56, 13);
            this.labelRedirectTo.TabIndex = 29;
            this.labelRedirectTo.TabStop = true;
            this.labelRedirectTo.Text = "tag to";
            this.toolTip1.SetToolTip(this.labelRedirectTo, "Click here to select the admins");
            this.labelRedirectTo.Visible = false;
            // 
            // linkRedirect
            // 
            this.linkRedirect.AutoSize = true;
            this.linkRedirect.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkRedirect.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.linkRedirect.Location = new System.Drawing.Point(23, 8);
            this.linkRedirect.Name = "linkRedirect";
            this.linkRedirect.Size = new System.Drawing.Size(47, 13);
            this.linkRedirect.TabIndex = 28;
            this.linkRedirect.TabStop = true;
            this.linkRedirect.Text = "Redirect";
            this.toolTip1.SetToolTip(this.linkRedirect, "Click here to select the admins");
            this.linkRedirect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.linkRedirect_MouseUp);
            // 
            // checkBoxRedirect
            // 
            this.checkBoxRedirect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxRedirect.Font = new System.Drawing.Font("Tahoma", 8F);
            this.checkBoxRedirect.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.checkBoxRedirect.Location = new System.Drawing.Point(9, 4);
            this.checkBoxRedirect.Name = "checkBoxRedirect";
            this.checkBoxRedirect.Size = new System.Drawing.Size(63, 22);
            this.checkBoxRedirect.TabIndex = 25;
            this.checkBoxRedirect.Text = "&Redirect";
            this.checkBoxRedirect.UseVisualStyleBackColor = true;
            // 
            // comboBoxRedirect
            // 
            this.comboBoxRedirect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRedirect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRedirect.FormattingEnabled = true;
            this.comboBoxRedirect.Location = new System.Drawing.Point(9, 5);
            this.comboBoxRedirect.Name = "comboBoxRedirect";
            this.comboBoxRedirect.Size = new System.Drawing.Size(130, 21);
            this.comboBoxRedirect.TabIndex = 16;
            this.comboBoxRedirect.Visible = false;
            this.comboBoxRedirect.DropDownClosed += new System.EventHandler(this.comboBoxRedirect_DropDownClosed);
            // 
            // checkBoxHidden
            // 
            this.checkBoxHidden.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxHidden.Font = new System.Drawing.Font("Tahoma", 8F);
            this.checkBoxHidden.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.checkBoxHidden.Location = new System.Drawing.Point(6, 3);
            this.checkBoxHidden.Name = "checkBoxHidden";
            this.checkBoxHidden.Size = new System.Drawing.Size(61, 22);
            this.checkBoxHidden.TabIndex = 24;
            this.checkBoxHidden.Text = "&Hidden";
            this.checkBoxHidden.UseVisualStyleBackColor = true;
            // 
            // tagPropertiesControl1
            // 
            this.tagPropertiesControl1.AutoStandBy = false;
            this.tagPropertiesControl1.CollaborationState = AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Me;
            this.tagPropertiesControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tagPropertiesControl1.Location = new System.Drawing.Point(0, 0);
            this.tagPropertiesControl1.MinimumSize = new System.Drawing.Size(200, 81);
            this.tagPropertiesControl1.Name = "tagPropertiesControl1";
            this.tagPropertiesControl1.NameField = "";
            this.tagPropertiesControl1.NameFieldStandByText = "Click here to enter name.";
            this.tagPropertiesControl1.QuickHelpToolTip = "This tag is locked.";
            this.tagPropertiesControl1.Size = new System.Drawing.Size(202, 118);
            this.tagPropertiesControl1.TabIndex = 1;
            this.tagPropertiesControl1.UpdateNofity += new System.EventHandler(this.tagPropertiesControl1_UpdateNofity);
            // 
            // TagExPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundWorkspace);
            this.Controls.Add(this.tagPropertiesControl1);
            this.Name = "TagExPropertiesControl";
            this.Size = new System.Drawing.Size(202, 393);
            this.Load += new System.EventHandler(this.TagExPropertiesControl_Load);
            this.backgroundWorkspace.ResumeLayout(false);
            this.backgroundWorkspace.PerformLayout();
            this.panelKeywords.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelRedirect.ResumeLayout(false);
            this.panelRedirect.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private AlriTia.SimpleControls.BackgroundPanel backgroundWorkspace;
        private TagPropertiesControl tagPropertiesControl1;
        private System.Windows.Forms.Label label2;
        private DescriptionFieldControl descriptionFieldControl1;
        private System.Windows.Forms.CheckBox checkboxShareContent;
        private System.Windows.Forms.LinkLabel linkLabelEditMembers;
        private AlriTia.Windows.Parts.ShareWithListBox contactsListBox1;
        private System.Windows.Forms.CheckBox checkBoxRestricted;
        private System.Windows.Forms.LinkLabel linkLabelRestricted;
        private System.Windows.Forms.ToolTip toolTip1;
        private AlriTia.Controls.Simple.Buttons.QuickHelp quickHelpRestricted;
        private System.Windows.Forms.Label labelWorkspaceInTeams;
        private AlriTia.Controls.Complex.Tags.TagsToolStrip collaborationToolsStrip;
        private AlriTia.SimpleControls.ExTextBox exTextBoxKeywords;
        private System.Windows.Forms.CheckBox checkboxKeywords;
        private System.Windows.Forms.Panel panelKeywords;
        private System.Windows.Forms.Panel panelRedirect;
        private System.Windows.Forms.ComboBox comboBoxRedirect;
        public System.Windows.Forms.CheckBox checkBoxHidden;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.LinkLabel linkRedirect;
        private System.Windows.Forms.CheckBox checkBoxRedirect;
        private System.Windows.Forms.Label labelRedirectTo;
        private System.Windows.Forms.LinkLabel linkBoxesHelp;
    }
}
