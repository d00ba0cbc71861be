/*
 * A help panel control holding one button at a fixed position. InitializeComponent builds its
 * layout, and Dispose releases the components container before calling the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SideBar.Help
{
    public class SidebarHelpPanelEmail : UserControl
    {
        private Button button1;
        private System.ComponentModel.IContainer components = null;

        public SidebarHelpPanelEmail()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clean 
        /// </summary>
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
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(46, 107);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // SidebarHelpPanelEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Name = "SidebarHelpPanelEmail";
            this.ResumeLayout(false);
        }
    }
}
