/*
 * Displays an invite link with an info line and a close button. Clicking the link invites the
 * stored contact through Explore.Instance.Invite and then raises CloseRequest, the same event the
 * close button raises, so the host can remove the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Proxies;
using QuariVia.Assistants;
using QuariVia.Extentions;

namespace AlriTia.Controls
{
    [Updated("Alex", "4/2/2013")]
    public class InviteControl : UserControl
    {
        private LinkLabel linkInvite;
        private Label labelInfo;
        private SimpleControls.Buttons.ExDelete exCloseButton;
        private ToolTip toolTip1;

        public event EventHandler CloseRequest;
        /// <summary>
        /// Contact id sent as the single element of the array passed to Invite.
        /// </summary>
        private long _contactToInvite;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.linkInvite = new System.Windows.Forms.LinkLabel();
            this.labelInfo = new System.Windows.Forms.Label();
            this.exCloseButton = new AlriTia.SimpleControls.Buttons.ExDelete();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // linkInvite
            // 
            this.linkInvite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkInvite.AutoEllipsis = true;
            this.linkInvite.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInvite.Location = new System.Drawing.Point(3, 0);
            this.linkInvite.Name = "linkInvite";
            this.linkInvite.Size = new System.Drawing.Size(216, 17);
            this.linkInvite.TabIndex = 0;
            this.linkInvite.TabStop = true;
            this.linkInvite.Text = "Invite Sam to use QuameLia!";
            this.linkInvite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInvite_LinkClicked);
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInfo.AutoEllipsis = true;
            this.labelInfo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo.Location = new System.Drawing.Point(3, 19);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(230, 13);
            this.labelInfo.TabIndex = 2;
            this.labelInfo.Text = "You both share 10 documents.";
            // 
            // exCloseButton
            // 
            this.exCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exCloseButton.BackColor = System.Drawing.Color.Transparent;
            this.exCloseButton.Location = new System.Drawing.Point(219, 1);
            this.exCloseButton.MaximumSize = new System.Drawing.Size(17, 16);
            this.exCloseButton.MinimumSize = new System.Drawing.Size(17, 16);
            this.exCloseButton.Name = "exCloseButton";
            this.exCloseButton.ShowFocus = false;
            this.exCloseButton.Size = new System.Drawing.Size(17, 16);
            this.exCloseButton.TabIndex = 1;
            this.exCloseButton.TabStop = false;
            this.exCloseButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.exCloseButton_MouseClick);
            // 
            // InviteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.linkInvite);
            this.Controls.Add(this.exCloseButton);
            this.Name = "InviteControl";
            this.Size = new System.Drawing.Size(235, 37);
            this.ResumeLayout(false);

        }
        #endregion 

        public InviteControl()
        {
            InitializeComponent();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        [Updated("Alex", "4/2/2013")]
        public void OnCloseRequest()
        {
            // With no subscribers the request is silently dropped.
            if (this.CloseRequest != null) this.CloseRequest(this, EventArgs.Empty);
        }

        [Updated("Alex", "4/2/2013")]
        private void exCloseButton_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnCloseRequest();
        }

        [Updated("Alex", "4/2/2013")]
        private void linkInvite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            QuariVia.Assistants.Explore.Instance.Invite(new long[] { this._contactToInvite });

            // Asks to close right after inviting, so the host can dismiss the control once the
            // invite is sent.
            this.OnCloseRequest();
        }



        [Updated("Alex", "4/2/2013")]
        public bool LoadContactToInvite(long contactId, int documentsShared)
        {
            return false;
        }
    }
}
