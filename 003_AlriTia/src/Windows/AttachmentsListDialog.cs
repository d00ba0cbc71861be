/*
 * A dialog showing an "Attachments:" label inside a white bounded panel, with OK and Close
 * buttons. The constructor runs the designer code first, then sets the panel backgrounds and hooks
 * Load. On load it only writes a debug line if the form is already open. OK sets DialogResult to
 * OK and closes, Close just closes, and Return in the key-up handler goes through the OK path.
 */
using QuariVia.Assistants;
using static AlriTia.Extra.More.Generics;
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace AlriTia.Windows
{
    public class AttachmentsListDialog : AlriTia.Windows.Abstracts.DialogBase
    {
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel;
        private AlriTia.SimpleControls.BackgroundPanel windowButtonsPanel;
        private AlriTia.Controls.Simple.Buttons.ExCancelButton exCancelButton;
        private System.Windows.Forms.Label labelDescription;
        private AlriTia.SimpleControls.Buttons.ExOKButton exOKButton;
        private System.ComponentModel.IContainer components = null;

        public AttachmentsListDialog()
        {
            InitializeComponent();
            // The backgrounds are set after InitializeComponent, because the panels exist only
            // once it has run.
            backgroundPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
            windowButtonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;
            this.Load += AttachmentsListDialog_Load;
        }

        private void AttachmentsListDialog_Load(object sender, EventArgs e)
        {
            // A duplicate open is only logged; loading carries on.
            if (General.IsFormOpened(this))
            {
                Debug.WriteLine(this.GetType().Name + " already opened", "Load");
            }
        }

        private void exCloseButton1_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void nameField_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Return triggers OK; every other key is ignored.
            if (e.KeyCode == Keys.Return) exOKButton_Click(sender, e);
        }
        private void exOKButton_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so a caller using ShowDialog receives OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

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
            this.windowButtonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exOKButton = new AlriTia.SimpleControls.Buttons.ExOKButton();
            this.exCancelButton = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.backgroundPanel1.SuspendLayout();
            this.ContentPane.SuspendLayout();
            this.windowButtonsPanel.SuspendLayout();
            this.backgroundPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.Size = new System.Drawing.Size(298, 218);
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.backgroundPanel);
            this.ContentPane.Controls.Add(this.windowButtonsPanel);
            this.ContentPane.Size = new System.Drawing.Size(296, 189);
            this.ContentPane.TabIndex = 0;
            // 
            // windowButtonsPanel
            // 
            this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.windowButtonsPanel.Controls.Add(this.exOKButton);
            this.windowButtonsPanel.Controls.Add(this.exCancelButton);
            this.windowButtonsPanel.Location = new System.Drawing.Point(118, 162);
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
            this.exOKButton.Location = new System.Drawing.Point(59, 0);
            this.exOKButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.Name = "exOKButton";
            this.exOKButton.ShowFocus = true;
            this.exOKButton.Size = new System.Drawing.Size(55, 24);
            this.exOKButton.TabIndex = 0;
            this.exOKButton.Click += new System.EventHandler(this.exOKButton_Click);
            // 
            // exCancelButton
            // 
            this.exCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton.Caption = "Close";
            this.exCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.exCancelButton.Location = new System.Drawing.Point(120, 0);
            this.exCancelButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.Name = "exCancelButton";
            this.exCancelButton.ShowFocus = true;
            this.exCancelButton.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton.TabIndex = 1;
            this.exCancelButton.Click += new System.EventHandler(this.exCloseButton1_Click);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.labelDescription);
            this.backgroundPanel.Location = new System.Drawing.Point(11, 9);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(276, 147);
            this.backgroundPanel.TabIndex = 0;
            this.backgroundPanel.Text = "backgroundPanel2";
            // 
            // labelDescription
            // 
            this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDescription.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelDescription.Location = new System.Drawing.Point(14, 10);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(245, 13);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Attachments:";
            // 
            // AttachmentsListDialog
            // 
            this.AcceptButton = this.exOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.exCancelButton;
            this.ClientSize = new System.Drawing.Size(298, 218);
            this.Name = "AttachmentsListDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Text";
            this.Title = "Text";
            this.backgroundPanel1.ResumeLayout(false);
            this.ContentPane.ResumeLayout(false);
            this.windowButtonsPanel.ResumeLayout(false);
            this.backgroundPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
