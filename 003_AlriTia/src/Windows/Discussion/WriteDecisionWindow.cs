/*
 * Dialog window whose content pane holds a single WriteDecisionControl that fills it, with
 * resizing enabled. LoadExternal passes the discussed item and the choice straight to that
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using QuariVia.Data;
using QuariVia.Assistants;
using AlriTia.Windows.Abstracts;
using AlriTia.Controls.Wall.Controls;
using System.Diagnostics;

namespace AlriTia.Windows.Discussion
{
    [NoNeedForUIFacade]
    public class WriteDecisionWindow : DialogBase
    {
        private WriteDecisionControl writeDecisionControl1;
        private IContainer components = null;

        public WriteDecisionWindow()
        {
            InitializeComponent();
            this.Load += WriteDecisionWindow_Load;
        }

        void WriteDecisionWindow_Load(object sender, EventArgs e)
        {
            // When General.IsFormOpened reports this form, only a debug line is written and
            // loading goes on.
            if (General.IsFormOpened(this))
            {
                Debug.WriteLine(GetType().Name + " already opened", "Load");
            }
        }

        /// <summary>
        /// This reaches the hosted control directly, so it works only once the constructor has run
        /// InitializeComponent.
        /// </summary>
        internal void LoadExternal(BaseContentClass item, string choice)
        {
            this.writeDecisionControl1.LoadDiscussedItem(item, choice);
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
            this.writeDecisionControl1 = new WriteDecisionControl();
            this.ContentPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.writeDecisionControl1);
            this.ContentPane.Size = new Size(394, 244);
            // 
            // writeDecisionControl1
            // 
            this.writeDecisionControl1.Dock = DockStyle.Fill;
            this.writeDecisionControl1.Location = new Point(6, 6);
            this.writeDecisionControl1.Name = "writeDecisionControl1";
            this.writeDecisionControl1.Size = new Size(382, 238);
            this.writeDecisionControl1.TabIndex = 0;
            // 
            // WriteDecisionWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(396, 273);
            this.Name = "WriteDecisionWindow";
            this.Resizable = true;
            this.ShowInTaskbar = true;
            this.Text = "Enter your response";
            this.Title = "Enter your response";
            this.ContentPane.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
