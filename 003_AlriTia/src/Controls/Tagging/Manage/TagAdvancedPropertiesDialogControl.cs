/*
 * Hosts a TagAdvancedProperties editor filling the control above a bottom-docked strip holding a
 * Done button; clicking Done sets the parent form's DialogResult to OK and closes that form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons.Abstracts;
using QuariVia.Data;

namespace AlriTia.Controls.Tagging.Manage
{
    public class TagAdvancedPropertiesDialogControl : UserControl
    {
        private BackgroundPanel buttonsPanel;
        private BackgroundPanel backgroundPanel1;
        private TagAdvancedProperties tagAdvancedProperties1;
        private ExTextButton exButtonDone;
        private IContainer components = null;

        public TagAdvancedPropertiesDialogControl()
        {
            InitializeComponent();
            // Backgrounds are assigned after InitializeComponent because the panels exist only
            // once it has run; the button strip gets none and the editor area a white bounded box.
            buttonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;
            backgroundPanel1.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.White);
        }

        public void LoadTag(ITag tag)
        {
        }

      

      



        /// <summary>
        /// The button's own DialogResult is None, so this handler closes the form itself; when the
        /// control sits on no form, the click does nothing.
        /// </summary>
        private void exButtonDone_Click(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
                ParentForm.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            buttonsPanel = new BackgroundPanel();
            backgroundPanel1 = new BackgroundPanel();
            tagAdvancedProperties1 = new TagAdvancedProperties();
            exButtonDone = new ExTextButton();
            buttonsPanel.SuspendLayout();
            backgroundPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonsPanel
            // 
            buttonsPanel.BackColor = Color.Transparent;
            buttonsPanel.Controls.Add(exButtonDone);
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.Location = new Point(0, 197);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new Size(234, 36);
            buttonsPanel.TabIndex = 3;
            buttonsPanel.Text = "backgroundPanel1";
            // 
            // backgroundPanel1
            // 
            backgroundPanel1.BackColor = Color.Transparent;
            backgroundPanel1.Controls.Add(tagAdvancedProperties1);
            backgroundPanel1.Dock = DockStyle.Fill;
            backgroundPanel1.Location = new Point(0, 0);
            backgroundPanel1.Name = "backgroundPanel1";
            backgroundPanel1.Size = new Size(234, 197);
            backgroundPanel1.TabIndex = 2;
            backgroundPanel1.Text = "backgroundPanel1";
            // 
            // tagAdvancedProperties1
            // 
            tagAdvancedProperties1.Dock = DockStyle.Fill;
            tagAdvancedProperties1.Location = new Point(0, 0);
            tagAdvancedProperties1.Name = "tagAdvancedProperties1";
            tagAdvancedProperties1.Size = new Size(234, 197);
            tagAdvancedProperties1.TabIndex = 0;
            // 
            // exButtonDone
            // 
            exButtonDone.BackColor = Color.Transparent;
            exButtonDone.Caption = "Done";
            exButtonDone.DialogResult = DialogResult.None;
            exButtonDone.Location = new Point(173, 6);
            exButtonDone.Name = "exButtonDone";
            exButtonDone.ShowFocus = false;
            exButtonDone.Size = new Size(54, 24);
            exButtonDone.TabIndex = 0;
            exButtonDone.TextColorDown = Color.FromArgb(56, 56, 56);
            exButtonDone.TextColorNormal = Color.FromArgb(21, 66, 139);
            exButtonDone.TextColorOver = Color.FromArgb(56, 56, 56);
            exButtonDone.Click += new EventHandler(exButtonDone_Click);
            // 
            // TagAdvancedPropertiesDialogControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(backgroundPanel1);
            this.Controls.Add(buttonsPanel);
            this.Name = "TagAdvancedPropertiesDialogControl";
            this.Size = new Size(234, 233);
            buttonsPanel.ResumeLayout(false);
            backgroundPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
