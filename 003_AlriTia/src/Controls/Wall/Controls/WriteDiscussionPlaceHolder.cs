/*
 * Shows a prompt bar: a single-line text box with a stand-by prompt inside a tinted panel. Anyone
 * subscribed to Open is notified either when the text box is clicked or when ExternalOpen is
 * called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.SimpleControls;

namespace AlriTia.Controls.Wall.Controls
{
    [ToolboxItem(false)]
    public class WriteDiscussionPlaceHolder : UserControl
    {
        private Panel panel1;
        private ExTextBox exTextBox1;
        private IContainer components = null;

        public WriteDiscussionPlaceHolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each handler is attached to both the text box Click and the private event, so one
        /// subscription covers user clicks and code-driven opens; remove detaches it from both.
        /// </summary>
        public event EventHandler Open
        {
            add
            {
                exTextBox1.Click += value;
                ExternalOpenEvent += value;
            }
            remove
            {
                exTextBox1.Click -= value;
                ExternalOpenEvent -= value;
            }
        }

        private event EventHandler ExternalOpenEvent;

        public void ExternalOpen()
        {
            // With no subscribers nothing happens. Here the sender is this control, whereas a
            // click passes the text box as sender.
            if (ExternalOpenEvent != null) ExternalOpenEvent(this, System.EventArgs.Empty);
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
            this.panel1 = new Panel();
            this.exTextBox1 = new ExTextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(234, 243, 244);
            this.panel1.Controls.Add(this.exTextBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.MinimumSize = new Size(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(0, 0, 0, 2);
            this.panel1.Size = new Size(349, 28);
            this.panel1.TabIndex = 2;
            // 
            // exTextBox1
            // 
            this.exTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.exTextBox1.AutoStandBy = true;
            this.exTextBox1.BackColor = Color.White;
            this.exTextBox1.Location = new Point(6, 4);
            this.exTextBox1.MinimumSize = new Size(20, 20);
            this.exTextBox1.Multiline = false;
            this.exTextBox1.Name = "exTextBox1";
            this.exTextBox1.ReadOnly = false;
            this.exTextBox1.SelectedText = "";
            this.exTextBox1.SelectionLength = 0;
            this.exTextBox1.SelectionStart = 0;
            this.exTextBox1.Size = new Size(337, 20);
            this.exTextBox1.StandByText = "What are you working on?";
            this.exTextBox1.TabIndex = 0;
            // 
            // WriteDiscussionPlaceHolder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new Size(100, 30);
            this.Name = "WriteDiscussionPlaceHolder";
            this.Padding = new Padding(0, 0, 0, 2);
            this.Size = new Size(349, 30);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
