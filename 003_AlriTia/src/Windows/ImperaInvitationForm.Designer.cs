using UIInfrastructure.Strategies;

namespace AlriTia.Windows
{
    partial class ImperaInvitationForm
    {
        /// <summary>
        /// Dispose of the resources (other than memory) used by the <see cref="ImperaInvitationForm"/> instance.
        /// </summary>
        /// <param name="disposing">Whether the resources should be disposed or not.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private Fields

        private System.ComponentModel.IContainer components = null;

        private int invitesTotalNumber = 10;

        #endregion // Private Fields

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.windowButtonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exSendInvitationsButton1 = new AlriTia.Controls.Simple.Buttons.ExSendInvitationsButton();
            this.exCloseButton1 = new AlriTia.SimpleControls.Buttons.ExCloseButton();
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelInvitesLeft = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.shareFieldBorder = new AlriTia.SimpleControls.BackgroundPanel();
            this.shareWithField = new AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip();
            this.exTextBox1 = new AlriTia.SimpleControls.ExTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelInvitesTotal = new System.Windows.Forms.Label();
            this.ContentPane.SuspendLayout();
            this.windowButtonsPanel.SuspendLayout();
            this.backgroundPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.shareFieldBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPane
            // 
            this.ContentPane.Controls.Add(this.backgroundPanel);
            this.ContentPane.Controls.Add(this.windowButtonsPanel);
            this.ContentPane.Size = new System.Drawing.Size(543, 321);
            this.ContentPane.TabIndex = 0;
            // 
            // windowButtonsPanel
            // 
            this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.windowButtonsPanel.Controls.Add(this.exSendInvitationsButton1);
            this.windowButtonsPanel.Controls.Add(this.exCloseButton1);
            this.windowButtonsPanel.Location = new System.Drawing.Point(360, 290);
            this.windowButtonsPanel.Name = "windowButtonsPanel";
            this.windowButtonsPanel.Size = new System.Drawing.Size(175, 24);
            this.windowButtonsPanel.TabIndex = 0;
            this.windowButtonsPanel.Text = "backgroundPanel2";
            // 
            // exSendInvitationsButton1
            // 
            this.exSendInvitationsButton1.BackColor = System.Drawing.Color.Transparent;
            this.exSendInvitationsButton1.Caption = "Send Invitations";
            this.exSendInvitationsButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exSendInvitationsButton1.Location = new System.Drawing.Point(19, 0);
            this.exSendInvitationsButton1.MaximumSize = new System.Drawing.Size(95, 24);
            this.exSendInvitationsButton1.MinimumSize = new System.Drawing.Size(95, 24);
            this.exSendInvitationsButton1.Name = "exSendInvitationsButton1";
            this.exSendInvitationsButton1.ShowFocus = true;
            this.exSendInvitationsButton1.Size = new System.Drawing.Size(95, 24);
            this.exSendInvitationsButton1.TabIndex = 1;
            this.exSendInvitationsButton1.Click += new System.EventHandler(this.exSendInvitationsButton1_Click);
            // 
            // exCloseButton1
            // 
            this.exCloseButton1.BackColor = System.Drawing.Color.Transparent;
            this.exCloseButton1.Caption = "Close";
            this.exCloseButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCloseButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exCloseButton1.Location = new System.Drawing.Point(120, 0);
            this.exCloseButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCloseButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCloseButton1.Name = "exCloseButton1";
            this.exCloseButton1.ShowFocus = true;
            this.exCloseButton1.Size = new System.Drawing.Size(55, 24);
            this.exCloseButton1.TabIndex = 0;
            this.exCloseButton1.Click += new System.EventHandler(this.exCloseButton1_Click);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.panel1);
            this.backgroundPanel.Controls.Add(this.label1);
            this.backgroundPanel.Controls.Add(this.pictureBox2);
            this.backgroundPanel.Controls.Add(this.labelInvitesTotal);
            this.backgroundPanel.Location = new System.Drawing.Point(11, 9);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(524, 275);
            this.backgroundPanel.TabIndex = 1;
            this.backgroundPanel.Text = "backgroundPanel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelInvitesLeft);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.shareFieldBorder);
            this.panel1.Controls.Add(this.exTextBox1);
            this.panel1.Location = new System.Drawing.Point(12, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(498, 176);
            this.panel1.TabIndex = 13;
            // 
            // labelInvitesLeft
            // 
            this.labelInvitesLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInvitesLeft.AutoSize = true;
            this.labelInvitesLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelInvitesLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelInvitesLeft.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelInvitesLeft.Location = new System.Drawing.Point(67, 34);
            this.labelInvitesLeft.Name = "labelInvitesLeft";
            this.labelInvitesLeft.Size = new System.Drawing.Size(149, 13);
            this.labelInvitesLeft.TabIndex = 15;
            this.labelInvitesLeft.Text = "You can invite X more people.";
            this.labelInvitesLeft.UseMnemonic = false;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label3.Location = new System.Drawing.Point(3, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Message";
            this.label3.UseMnemonic = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label2.Location = new System.Drawing.Point(3, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "To";
            this.label2.UseMnemonic = false;
            // 
            // shareFieldBorder
            // 
            this.shareFieldBorder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.shareFieldBorder.BackColor = System.Drawing.Color.Transparent;
            this.shareFieldBorder.Controls.Add(this.shareWithField);
            this.shareFieldBorder.Location = new System.Drawing.Point(69, 9);
            this.shareFieldBorder.Name = "shareFieldBorder";
            this.shareFieldBorder.Padding = new System.Windows.Forms.Padding(1);
            this.shareFieldBorder.Size = new System.Drawing.Size(418, 20);
            this.shareFieldBorder.TabIndex = 11;
            this.shareFieldBorder.Text = "backgroundPanel2";
            // 
            // shareWithField
            // 
            this.shareWithField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shareWithField.DropDownButtonVisible = true;
            this.shareWithField.DropDownItemsLimit = 10;
            this.shareWithField.ExecuteButtonEnabled = true;
            this.shareWithField.ExecuteButtonVisible = true;
            this.shareWithField.InsideText = "";
            this.shareWithField.Location = new System.Drawing.Point(1, 1);
            this.shareWithField.MaximumNumberOfItems = 10;
            this.shareWithField.Name = "shareWithField";
            this.shareWithField.SearchConstraint = AlriTia.Proxies.SearchProxy.SearchConstraints.All;
            this.shareWithField.SearchMode = AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip.SearchModes.CreateNewTags;
            this.shareWithField.Size = new System.Drawing.Size(416, 18);
            this.shareWithField.TabIndex = 1;
            this.shareWithField.TextBoxStandByText = null;
            // 
            // exTextBox1
            // 
            this.exTextBox1.AutoStandBy = false;
            this.exTextBox1.BackColor = System.Drawing.Color.Transparent;
            this.exTextBox1.Location = new System.Drawing.Point(69, 53);
            this.exTextBox1.MinimumSize = new System.Drawing.Size(20, 20);
            this.exTextBox1.Multiline = true;
            this.exTextBox1.Name = "exTextBox1";
            this.exTextBox1.ReadOnly = false;
            this.exTextBox1.SelectedText = "";
            this.exTextBox1.SelectionLength = 0;
            this.exTextBox1.SelectionStart = 0;
            this.exTextBox1.Size = new System.Drawing.Size(418, 112);
            this.exTextBox1.StandByText = null;
            this.exTextBox1.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label1.Location = new System.Drawing.Point(107, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(387, 39);
            this.label1.TabIndex = 10;
            this.label1.Text = "Invite your friends and peers";
            this.label1.UseMnemonic = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AlriTia.Properties.Resources.GardaRiaLogo;
            this.pictureBox2.Location = new System.Drawing.Point(18, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(61, 58);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 9;
            this.pictureBox2.TabStop = false;
            // 
            // labelInvitesTotal
            // 
            this.labelInvitesTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInvitesTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelInvitesTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelInvitesTotal.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelInvitesTotal.Location = new System.Drawing.Point(111, 51);
            this.labelInvitesTotal.Name = "labelInvitesTotal";
            this.labelInvitesTotal.Size = new System.Drawing.Size(383, 32);
            this.labelInvitesTotal.TabIndex = 8;
            this.labelInvitesTotal.Text = "You can invite X people.";
            this.labelInvitesTotal.UseMnemonic = false;
            // 
            // ImperaInvitationForm
            // 
            this.AcceptButton = this.exSendInvitationsButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.exCloseButton1;
            this.ClientSize = new System.Drawing.Size(545, 350);
            this.Name = "ImperaInvitationForm";
            this.Text = "Invite";
            this.Title = "Invite";
            this.ContentPane.ResumeLayout(false);
            this.windowButtonsPanel.ResumeLayout(false);
            this.backgroundPanel.ResumeLayout(false);
            this.backgroundPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.shareFieldBorder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        
        private SimpleControls.BackgroundPanel backgroundPanel;
        private SimpleControls.BackgroundPanel windowButtonsPanel;
        private SimpleControls.Buttons.ExCloseButton exCloseButton1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label labelInvitesTotal;
        private System.Windows.Forms.Label label1;
        private SimpleControls.BackgroundPanel shareFieldBorder;
        private AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip shareWithField;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private SimpleControls.ExTextBox exTextBox1;
        private AlriTia.Controls.Simple.Buttons.ExSendInvitationsButton exSendInvitationsButton1;
        private System.Windows.Forms.Label labelInvitesLeft;
    }
}
