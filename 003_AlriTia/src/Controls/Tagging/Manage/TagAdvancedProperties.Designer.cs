namespace AlriTia.Controls.Tagging.Manage
{
    partial class TagAdvancedProperties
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
            UIInfrastructure.Strategies.BackgroundEmpty backgroundEmpty1 = new UIInfrastructure.Strategies.BackgroundEmpty();
            this.label3 = new System.Windows.Forms.Label();
            this.distributionRestrictedRadio = new System.Windows.Forms.RadioButton();
            this.distributionEveryoneRadio = new System.Windows.Forms.RadioButton();
            this.linkLabelEditMembers = new System.Windows.Forms.LinkLabel();
            this.listboxOwners = new AlriTia.Windows.Parts.ShareWithListBox();
            this.checkboxKeywords = new System.Windows.Forms.CheckBox();
            this.exTextBoxKeywords = new AlriTia.SimpleControls.ExTextBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.label3.Location = new System.Drawing.Point(5, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(179, 13);
            this.label3.TabIndex = 33;
            this.label3.Text = "Administrators";
            // 
            // distributionRestrictedRadio
            // 
            this.distributionRestrictedRadio.AutoSize = true;
            this.distributionRestrictedRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.distributionRestrictedRadio.Font = new System.Drawing.Font("Tahoma", 8F);
            this.distributionRestrictedRadio.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.distributionRestrictedRadio.Location = new System.Drawing.Point(92, 16);
            this.distributionRestrictedRadio.Name = "distributionRestrictedRadio";
            this.distributionRestrictedRadio.Size = new System.Drawing.Size(92, 17);
            this.distributionRestrictedRadio.TabIndex = 35;
            this.distributionRestrictedRadio.Text = "Restricted To:";
            this.distributionRestrictedRadio.UseVisualStyleBackColor = true;
            this.distributionRestrictedRadio.CheckedChanged += new System.EventHandler(this.distributionRestrictedRadio_CheckedChanged);
            // 
            // distributionEveryoneRadio
            // 
            this.distributionEveryoneRadio.AutoSize = true;
            this.distributionEveryoneRadio.Checked = true;
            this.distributionEveryoneRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.distributionEveryoneRadio.Font = new System.Drawing.Font("Tahoma", 8F);
            this.distributionEveryoneRadio.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.distributionEveryoneRadio.Location = new System.Drawing.Point(6, 16);
            this.distributionEveryoneRadio.Name = "distributionEveryoneRadio";
            this.distributionEveryoneRadio.Size = new System.Drawing.Size(35, 17);
            this.distributionEveryoneRadio.TabIndex = 34;
            this.distributionEveryoneRadio.TabStop = true;
            this.distributionEveryoneRadio.Text = "All";
            this.distributionEveryoneRadio.UseVisualStyleBackColor = true;
            this.distributionEveryoneRadio.CheckedChanged += new System.EventHandler(this.distributionRestrictedRadio_CheckedChanged);
            // 
            // linkLabelEditMembers
            // 
            this.linkLabelEditMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelEditMembers.AutoSize = true;
            this.linkLabelEditMembers.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabelEditMembers.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.linkLabelEditMembers.Location = new System.Drawing.Point(169, 122);
            this.linkLabelEditMembers.Name = "linkLabelEditMembers";
            this.linkLabelEditMembers.Size = new System.Drawing.Size(44, 13);
            this.linkLabelEditMembers.TabIndex = 36;
            this.linkLabelEditMembers.TabStop = true;
            this.linkLabelEditMembers.Text = "Edit List";
            this.linkLabelEditMembers.Click += new System.EventHandler(this.linkLabelEditMembers_Click);
            // 
            // listboxOwners
            // 
            this.listboxOwners.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            backgroundEmpty1.Enabled = true;
            backgroundEmpty1.HoldDispose = false;
            this.listboxOwners.Background = backgroundEmpty1;
            this.listboxOwners.Location = new System.Drawing.Point(5, 39);
            this.listboxOwners.MultiSelect = true;
            this.listboxOwners.Name = "listboxOwners";
            this.listboxOwners.RegisterControl = true;
            this.listboxOwners.SelectedIndex = -1;
            this.listboxOwners.ShowFilter = false;
            this.listboxOwners.Size = new System.Drawing.Size(208, 80);
            this.listboxOwners.TabIndex = 37;
            this.listboxOwners.TabStop = false;
            this.listboxOwners.TopIndex = 0;
            this.listboxOwners.DoubleClickList += new System.EventHandler(this.listboxOwners_DoubleClick);
            // 
            // checkboxKeywords
            // 
            this.checkboxKeywords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkboxKeywords.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.checkboxKeywords.Location = new System.Drawing.Point(5, 138);
            this.checkboxKeywords.Name = "checkboxKeywords";
            this.checkboxKeywords.Size = new System.Drawing.Size(208, 18);
            this.checkboxKeywords.TabIndex = 38;
            this.checkboxKeywords.Text = "Add to workspace emails containing:";
            // 
            // exTextBoxKeywords
            // 
            this.exTextBoxKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exTextBoxKeywords.AutoStandBy = false;
            this.exTextBoxKeywords.BackColor = System.Drawing.Color.Transparent;
            this.exTextBoxKeywords.Location = new System.Drawing.Point(5, 159);
            this.exTextBoxKeywords.MinimumSize = new System.Drawing.Size(20, 20);
            this.exTextBoxKeywords.Multiline = false;
            this.exTextBoxKeywords.Name = "exTextBoxKeywords";
            this.exTextBoxKeywords.ReadOnly = false;
            this.exTextBoxKeywords.SelectedText = "";
            this.exTextBoxKeywords.SelectionLength = 0;
            this.exTextBoxKeywords.SelectionStart = 0;
            this.exTextBoxKeywords.Size = new System.Drawing.Size(208, 20);
            this.exTextBoxKeywords.StandByText = null;
            this.exTextBoxKeywords.TabIndex = 39;
            this.exTextBoxKeywords.TextChangedEvent += new System.EventHandler(this.exTextBoxKeywords_TextChangedEvent);
            // 
            // TagAdvancedProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exTextBoxKeywords);
            this.Controls.Add(this.checkboxKeywords);
            this.Controls.Add(this.linkLabelEditMembers);
            this.Controls.Add(this.listboxOwners);
            this.Controls.Add(this.distributionRestrictedRadio);
            this.Controls.Add(this.distributionEveryoneRadio);
            this.Controls.Add(this.label3);
            this.Name = "TagAdvancedProperties";
            this.Size = new System.Drawing.Size(219, 182);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton distributionRestrictedRadio;
        public System.Windows.Forms.RadioButton distributionEveryoneRadio;
        private System.Windows.Forms.LinkLabel linkLabelEditMembers;
        private AlriTia.Windows.Parts.ShareWithListBox listboxOwners;
        private System.Windows.Forms.CheckBox checkboxKeywords;
        private AlriTia.SimpleControls.ExTextBox exTextBoxKeywords;
    }
}
