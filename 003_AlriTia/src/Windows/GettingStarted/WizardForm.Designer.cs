namespace AlriTia.Windows.GettingStarted
{
    partial class WizardForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel;
        private SimpleControls.BackgroundPanel windowButtonsPanel;
        private SimpleControls.BackgroundPanel panelPages;
        private System.Windows.Forms.PictureBox pictureBox1;
        private SimpleControls.Buttons.Abstracts.ExTextButton exFinishButton1;
        private SimpleControls.Buttons.Abstracts.ExTextButton exBackButton1;
        private SimpleControls.Buttons.Abstracts.ExTextButton exNextButton1;
        private bool _loaded = false;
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
            this.windowButtonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exBackButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exNextButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exFinishButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.panelPages = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ContentPane.SuspendLayout();
            this.windowButtonsPanel.SuspendLayout();
            this.backgroundPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.backgroundPanel);
            this.ContentPane.Controls.Add(this.windowButtonsPanel);
            this.ContentPane.Size = new System.Drawing.Size(582, 501);
            this.ContentPane.TabIndex = 0;
            // 
            // windowButtonsPanel
            // 
            this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.windowButtonsPanel.Controls.Add(this.exBackButton1);
            this.windowButtonsPanel.Controls.Add(this.exNextButton1);
            this.windowButtonsPanel.Controls.Add(this.exFinishButton1);
            this.windowButtonsPanel.Location = new System.Drawing.Point(345, 466);
            this.windowButtonsPanel.Name = "windowButtonsPanel";
            this.windowButtonsPanel.Size = new System.Drawing.Size(226, 24);
            this.windowButtonsPanel.TabIndex = 0;
            this.windowButtonsPanel.Text = "backgroundPanel2";
            // 
            // exBackButton1
            // 
            this.exBackButton1.BackColor = System.Drawing.Color.Transparent;
            this.exBackButton1.Caption = "Back";
            this.exBackButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exBackButton1.Enabled = false;
            this.exBackButton1.Location = new System.Drawing.Point(49, 0);
            this.exBackButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exBackButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exBackButton1.Name = "exBackButton1";
            this.exBackButton1.ShowFocus = true;
            this.exBackButton1.Size = new System.Drawing.Size(55, 24);
            this.exBackButton1.TabIndex = 2;
            this.exBackButton1.Click += new System.EventHandler(this.OnPrevClick);
            // 
            // exNextButton1
            // 
            this.exNextButton1.BackColor = System.Drawing.Color.Transparent;
            this.exNextButton1.Caption = "Next";
            this.exNextButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exNextButton1.Enabled = false;
            this.exNextButton1.Location = new System.Drawing.Point(110, 0);
            this.exNextButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exNextButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exNextButton1.Name = "exNextButton1";
            this.exNextButton1.ShowFocus = true;
            this.exNextButton1.Size = new System.Drawing.Size(55, 24);
            this.exNextButton1.TabIndex = 1;
            this.exNextButton1.Click += new System.EventHandler(this.OnNextClick);
            // 
            // exFinishButton1
            // 
            this.exFinishButton1.BackColor = System.Drawing.Color.Transparent;
            this.exFinishButton1.Caption = "Finish";
            this.exFinishButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exFinishButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exFinishButton1.Enabled = false;
            this.exFinishButton1.Location = new System.Drawing.Point(171, 0);
            this.exFinishButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exFinishButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exFinishButton1.Name = "exFinishButton1";
            this.exFinishButton1.ShowFocus = true;
            this.exFinishButton1.Size = new System.Drawing.Size(55, 24);
            this.exFinishButton1.TabIndex = 0;
            this.exFinishButton1.Click += new System.EventHandler(this.exFinishButton1_Click);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.panelPages);
            this.backgroundPanel.Controls.Add(this.pictureBox1);
            this.backgroundPanel.Location = new System.Drawing.Point(11, 9);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(560, 451);
            this.backgroundPanel.TabIndex = 1;
            this.backgroundPanel.Text = "backgroundPanel2";
            // 
            // panelPages
            // 
            this.panelPages.BackColor = System.Drawing.Color.Transparent;
            this.panelPages.Location = new System.Drawing.Point(157, 0);
            this.panelPages.Name = "panelPages";
            this.panelPages.Size = new System.Drawing.Size(403, 451);
            this.panelPages.TabIndex = 4;
            this.panelPages.Text = "panelPages";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.GettingStartedImage;
            this.pictureBox1.Location = new System.Drawing.Point(4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 444);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // WizardForm
            // 
            this.AcceptButton = this.exFinishButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = null;
            this.ClientSize = new System.Drawing.Size(584, 530);
            this.Name = "WizardForm";
            this.Text = "Getting Started";
            this.Title = "Getting Started";
            this.Load += new System.EventHandler(this.GettingStartedBase_Load);
            this.ContentPane.ResumeLayout(false);
            this.windowButtonsPanel.ResumeLayout(false);
            this.backgroundPanel.ResumeLayout(false);
            this.backgroundPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
