using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Simple.Buttons;
using AlriTia.Controls.Tagging.Manage;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;

namespace AlriTia.Windows.Tagging
{
    partial class CreateSimpleTagControl
    {
        private System.ComponentModel.IContainer components = null;

        private BackgroundPanel buttonsPanel;
        private ExOKButton exOKButton1;
        private BackgroundPanel backgroundPanel1;
        private TagSimplePropertiesControl tagExPropertiesControl1;
        private ExCancelButton exCancelButton1;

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
            this.backgroundPanel1 = new BackgroundPanel();
            this.tagExPropertiesControl1 = new TagSimplePropertiesControl();
            this.buttonsPanel = new BackgroundPanel();
            this.exOKButton1 = new ExOKButton();
            this.exCancelButton1 = new ExCancelButton();
            this.backgroundPanel1.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.tagExPropertiesControl1);
            this.backgroundPanel1.Dock = DockStyle.Fill;
            this.backgroundPanel1.Location = new Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new Size(272, 395);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // tagExPropertiesControl1
            // 
            this.tagExPropertiesControl1.AutoStandBy = false;
            this.tagExPropertiesControl1.Dock = DockStyle.Fill;
            this.tagExPropertiesControl1.Location = new Point(0, 0);
            this.tagExPropertiesControl1.Name = "tagExPropertiesControl1";
            this.tagExPropertiesControl1.NameField = "";
            this.tagExPropertiesControl1.NameFieldStandByText = "Click here to enter name.";
            this.tagExPropertiesControl1.Size = new Size(272, 395);
            this.tagExPropertiesControl1.SuspendUpdate = false;
            this.tagExPropertiesControl1.TabIndex = 0;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = Color.Transparent;
            this.buttonsPanel.Controls.Add(this.exCancelButton1);
            this.buttonsPanel.Controls.Add(this.exOKButton1);
            this.buttonsPanel.Dock = DockStyle.Bottom;
            this.buttonsPanel.Location = new Point(0, 395);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new Size(272, 35);
            this.buttonsPanel.TabIndex = 2;
            this.buttonsPanel.Text = "backgroundPanel1";
            // 
            // exOKButton1
            // 
            this.exOKButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.exOKButton1.BackColor = Color.Transparent;
            this.exOKButton1.Caption = "OK";
            this.exOKButton1.DialogResult = DialogResult.OK;
            this.exOKButton1.Location = new Point(150, 6);
            this.exOKButton1.MaximumSize = new Size(55, 24);
            this.exOKButton1.MinimumSize = new Size(55, 24);
            this.exOKButton1.Name = "exOKButton1";
            this.exOKButton1.ShowFocus = true;
            this.exOKButton1.Size = new Size(55, 24);
            this.exOKButton1.TabIndex = 1;
            this.exOKButton1.Click += new System.EventHandler(this.exOKButton1_Click);
            // 
            // exCancelButton1
            // 
            this.exCancelButton1.BackColor = Color.Transparent;
            this.exCancelButton1.Caption = "Cancel";
            this.exCancelButton1.DialogResult = DialogResult.Cancel;
            this.exCancelButton1.Location = new Point(211, 6);
            this.exCancelButton1.MaximumSize = new Size(55, 24);
            this.exCancelButton1.MinimumSize = new Size(55, 24);
            this.exCancelButton1.Name = "exCancelButton1";
            this.exCancelButton1.ShowFocus = true;
            this.exCancelButton1.Size = new Size(55, 24);
            this.exCancelButton1.TabIndex = 2;
            this.exCancelButton1.Click += new System.EventHandler(this.exCancelButton1_Click);
            // 
            // CreateSimpleTagControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "CreateSimpleTagControl";
            this.Size = new Size(272, 430);
            this.backgroundPanel1.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
