namespace AlriTia.Windows.Tagging
{
    partial class CreateTagControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
            this.buttonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exOKButton1 = new AlriTia.SimpleControls.Buttons.ExOKButton();
            this.tagExPropertiesControl1 = new AlriTia.Controls.Tagging.Manage.TagExPropertiesControl();
            this.backgroundPanel1.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.tagExPropertiesControl1);
            this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new System.Drawing.Size(272, 395);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonsPanel.Controls.Add(this.exOKButton1);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 395);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(272, 35);
            this.buttonsPanel.TabIndex = 2;
            this.buttonsPanel.Text = "backgroundPanel1";
            // 
            // exOKButton1
            // 
            this.exOKButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exOKButton1.BackColor = System.Drawing.Color.Transparent;
            this.exOKButton1.Caption = "OK";
            this.exOKButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exOKButton1.Location = new System.Drawing.Point(210, 5);
            this.exOKButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton1.Name = "exOKButton1";
            this.exOKButton1.ShowFocus = true;
            this.exOKButton1.Size = new System.Drawing.Size(55, 24);
            this.exOKButton1.TabIndex = 1;
            this.exOKButton1.Click += new System.EventHandler(this.exOKButton1_Click);
            // 
            // tagExPropertiesControl1
            // 
            this.tagExPropertiesControl1.AutoStandBy = false;
            this.tagExPropertiesControl1.CollaborationState = AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Me;
            this.tagExPropertiesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagExPropertiesControl1.Location = new System.Drawing.Point(0, 0);
            this.tagExPropertiesControl1.Name = "tagExPropertiesControl1";
            this.tagExPropertiesControl1.NameField = "";
            this.tagExPropertiesControl1.NameFieldStandByText = "Click here to enter name.";
            this.tagExPropertiesControl1.ShowCollaborationSelection = true;
            this.tagExPropertiesControl1.Size = new System.Drawing.Size(272, 395);
            this.tagExPropertiesControl1.TabIndex = 0;
            // 
            // CreateTagControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "CreateTagControl";
            this.Size = new System.Drawing.Size(272, 430);
            this.backgroundPanel1.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private AlriTia.SimpleControls.BackgroundPanel buttonsPanel;
        private AlriTia.SimpleControls.Buttons.ExOKButton exOKButton1;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private AlriTia.Controls.Tagging.Manage.TagExPropertiesControl tagExPropertiesControl1;
    }
}
