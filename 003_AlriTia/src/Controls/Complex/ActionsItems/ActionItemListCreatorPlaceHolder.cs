/*
 * Shows a one-line prompt box that, when it is entered or clicked, swaps itself for an action item
 * editor holding a new item owned by the current user id from UIConfigurationProxy. When the
 * editor closes, a saved item is reported through ActionItemCreated and the control collapses back
 * to the prompt. The prompt panel starts hidden. The editor's Load handler shows it by collapsing
 * the control once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Proxies;
using QuariVia.Data;

namespace AlriTia.Controls.Complex.ActionsItems
{
    [ToolboxItem(false)]
    public class ActionItemListCreatorPlaceHolder : UserControl
    {
        /// <summary>
        /// Item loaded into the editor. OpenEditor replaces it with a fresh one, and the close
        /// handler reports this same instance when it was saved.
        /// </summary>
        private ActionItemClass newItem;

        private ActionsListItemEditor actionsListItemEditor1;
        private Panel panel1;
        private SimpleControls.ExTextBox exTextBox1;

        public ActionItemListCreatorPlaceHolder()
        {
            InitializeComponent();
            this.exTextBox1.TryStandBy();
            this.actionsListItemEditor1.LoadActionItem(this.newItem = new ActionItemClass() { Owner = UIConfigurationProxy.MyID });
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            OpenEditor();
        }

        private void OpenEditor()
        {
            // Enter, Click and MouseClick all call this, so one click can arrive several times.
            // Once the panel is hidden, the later calls return here, so the item being edited is
            // not replaced.
            if (!this.panel1.Visible) return;
            this.newItem = new ActionItemClass() { Owner = UIConfigurationProxy.MyID };
            this.actionsListItemEditor1.LoadActionItem(newItem);
            this.SuspendLayout();
            this.panel1.Visible = false;
            this.actionsListItemEditor1.Visible = true;
            this.ResumeLayout();
            this.actionsListItemEditor1.Focus();
            this.actionsListItemEditor1.FocusOnSubject();
        }

        private void actionsListItemEditor1_Close(object sender, EventArgs e)
        {
            // An unsaved close discards newItem and raises nothing.
            if (this.actionsListItemEditor1.Saved)
            {
                this.InvokeActionItemCreated(new ActionItemCreatedEventArgs() { ActionItemCreated = this.newItem });
            }
            this.Collapse();
        }

        public event EventHandler<ActionItemCreatedEventArgs> ActionItemCreated;

        private void InvokeActionItemCreated(ActionItemCreatedEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe that happens between the null check
            // and the call from invoking null.
            EventHandler<ActionItemCreatedEventArgs> handler = this.ActionItemCreated;
            if (handler != null) handler(this, e);
        }

        public class ActionItemCreatedEventArgs : EventArgs
        {
            public ActionItemClass ActionItemCreated { get; set; }
        }

        public void Collapse()
        {
            this.SuspendLayout();
            this.actionsListItemEditor1.Visible = false;
            // Shrinks the control to the prompt panel's height, 30 pixels as designed, so only the
            // prompt shows.
            this.Height = this.panel1.Height;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.BringToFront();
            this.panel1.Visible = true;
            this.ResumeLayout();
            this.exTextBox1.TryStandBy();
        }

        private void exTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            OpenEditor();
        }

        private void actionsListItemEditor1_Enter(object sender, EventArgs e)
        {
        }

        private bool _loadedEditor = false;

        private void actionsListItemEditor1_Load(object sender, EventArgs e)
        {
            if (this._loadedEditor) return;
            this._loadedEditor = true;
            this.Collapse();
        }

        public void _internal_RegisterTextBox()
        {
            this.actionsListItemEditor1._internal_RegisterTextBox();
        }

        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.exTextBox1 = new AlriTia.SimpleControls.ExTextBox();
            this.actionsListItemEditor1 = new ActionsListItemEditor();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(234, 243, 244);
            this.panel1.Controls.Add(this.exTextBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 233);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(646, 30);
            this.panel1.TabIndex = 1;
            this.panel1.Visible = false;
            // 
            // exTextBox1
            // 
            this.exTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exTextBox1.AutoStandBy = true;
            this.exTextBox1.BackColor = System.Drawing.Color.Transparent;
            this.exTextBox1.Location = new System.Drawing.Point(6, 4);
            this.exTextBox1.MinimumSize = new System.Drawing.Size(20, 20);
            this.exTextBox1.Multiline = false;
            this.exTextBox1.Name = "exTextBox1";
            this.exTextBox1.ReadOnly = false;
            this.exTextBox1.SelectedText = "";
            this.exTextBox1.SelectionLength = 0;
            this.exTextBox1.SelectionStart = 0;
            this.exTextBox1.Size = new System.Drawing.Size(634, 20);
            this.exTextBox1.StandByText = "What needs to be done?";
            this.exTextBox1.TabIndex = 0;
            this.exTextBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.exTextBox1.Click += new System.EventHandler(this.textBox1_Enter);
            this.exTextBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.exTextBox1_MouseClick);
            // 
            // actionsListItemEditor1
            // 
            this.actionsListItemEditor1.BackColor = System.Drawing.Color.FromArgb(240, 246, 253);
            this.actionsListItemEditor1.Dock = System.Windows.Forms.DockStyle.Top;
            this.actionsListItemEditor1.Location = new System.Drawing.Point(0, 0);
            this.actionsListItemEditor1.Name = "actionsListItemEditor1";
            this.actionsListItemEditor1.Size = new System.Drawing.Size(646, 65);
            this.actionsListItemEditor1.Subject = "";
            this.actionsListItemEditor1.TabIndex = 0;
            this.actionsListItemEditor1.Load += new System.EventHandler(this.actionsListItemEditor1_Load);
            this.actionsListItemEditor1.Enter += new System.EventHandler(this.actionsListItemEditor1_Enter);
            this.actionsListItemEditor1.Close += new System.EventHandler(this.actionsListItemEditor1_Close);
            // 
            // ActionItemListCreatorPlaceHolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.actionsListItemEditor1);
            this.MinimumSize = new System.Drawing.Size(0, 21);
            this.Name = "ActionItemListCreatorPlaceHolder";
            this.Size = new System.Drawing.Size(646, 263);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
