namespace AlriTia.Controls.Wall.Controls
{
	partial class CommentSimpleCreatorControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
			this.linkLabelDetach = new System.Windows.Forms.LinkLabel();
			this.cancelButton = new System.Windows.Forms.LinkLabel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.flowLayoutAttachments = new System.Windows.Forms.FlowLayoutPanel();
			this.sendButton = new System.Windows.Forms.LinkLabel();
			this.commentFieldBorder = new AlriTia.SimpleControls.BackgroundPanel();
			this.rtfTextEditor1 = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.backgroundPanel1.SuspendLayout();
			this.commentFieldBorder.SuspendLayout();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "All Files(*.*)|*.*";
			this.openFileDialog1.Multiselect = true;
			this.openFileDialog1.ShowReadOnly = true;
			this.openFileDialog1.SupportMultiDottedExtensions = true;
			this.openFileDialog1.Title = "Select File To Attach";
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel1.Controls.Add(this.linkLabelDetach);
			this.backgroundPanel1.Controls.Add(this.cancelButton);
			this.backgroundPanel1.Controls.Add(this.linkLabel1);
			this.backgroundPanel1.Controls.Add(this.flowLayoutAttachments);
			this.backgroundPanel1.Controls.Add(this.sendButton);
			this.backgroundPanel1.Controls.Add(this.commentFieldBorder);
			this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel1.Name = "backgroundPanel1";
			this.backgroundPanel1.Size = new System.Drawing.Size(621, 94);
			this.backgroundPanel1.TabIndex = 0;
			this.backgroundPanel1.Text = "backgroundPanel1";
			// 
			// linkLabelDetach
			// 
			this.linkLabelDetach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.linkLabelDetach.Font = new System.Drawing.Font("Tahoma", 7F);
			this.linkLabelDetach.Image = global::AlriTia.Properties.Resources.DetachIcon;
			this.linkLabelDetach.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelDetach.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelDetach.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
			this.linkLabelDetach.Location = new System.Drawing.Point(42, 79);
			this.linkLabelDetach.Name = "linkLabelDetach";
			this.linkLabelDetach.Size = new System.Drawing.Size(50, 14);
			this.linkLabelDetach.TabIndex = 28;
			this.linkLabelDetach.TabStop = true;
			this.linkLabelDetach.Text = "Detach";
			this.linkLabelDetach.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.linkLabelDetach.Visible = false;
			this.linkLabelDetach.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetach_LinkClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelButton.Font = new System.Drawing.Font("Tahoma", 7F);
			this.cancelButton.Image = global::AlriTia.Properties.Resources.search2_close;
			this.cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cancelButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.cancelButton.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
			this.cancelButton.Location = new System.Drawing.Point(3, 79);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(38, 14);
			this.cancelButton.TabIndex = 24;
			this.cancelButton.TabStop = true;
			this.cancelButton.Text = "Close";
			this.cancelButton.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(516, 76);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(54, 13);
			this.linkLabel1.TabIndex = 22;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Attach file";
			this.linkLabel1.Visible = false;
			this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			// 
			// flowLayoutAttachments
			// 
			this.flowLayoutAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutAttachments.Location = new System.Drawing.Point(89, 74);
			this.flowLayoutAttachments.Name = "flowLayoutAttachments";
			this.flowLayoutAttachments.Size = new System.Drawing.Size(421, 18);
			this.flowLayoutAttachments.TabIndex = 23;
			this.flowLayoutAttachments.Visible = false;
			// 
			// sendButton
			// 
			this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.sendButton.BackColor = System.Drawing.Color.FromArgb(60, 95, 142);
			this.sendButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.sendButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.sendButton.LinkColor = System.Drawing.Color.White;
			this.sendButton.Location = new System.Drawing.Point(574, 74);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(43, 17);
			this.sendButton.TabIndex = 14;
			this.sendButton.TabStop = true;
			this.sendButton.Text = "Send";
			this.sendButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
			// 
			// commentFieldBorder
			// 
			this.commentFieldBorder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.commentFieldBorder.BackColor = System.Drawing.Color.White;
			this.commentFieldBorder.Controls.Add(this.rtfTextEditor1);
			this.commentFieldBorder.Location = new System.Drawing.Point(3, 3);
			this.commentFieldBorder.Name = "commentFieldBorder";
			this.commentFieldBorder.Padding = new System.Windows.Forms.Padding(2, 3, 2, 2);
			this.commentFieldBorder.Size = new System.Drawing.Size(615, 69);
			this.commentFieldBorder.TabIndex = 8;
			this.commentFieldBorder.Text = "commentFieldBorder";
			// 
			// rtfTextEditor1
			// 
			this.rtfTextEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtfTextEditor1.Multiline = true;
			this.rtfTextEditor1.Location = new System.Drawing.Point(2, 3);
			this.rtfTextEditor1.Name = "rtfTextEditor1";
			this.rtfTextEditor1.Size = new System.Drawing.Size(611, 64);
			this.rtfTextEditor1.TabIndex = 1;
			this.rtfTextEditor1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WriteCommentControl_KeyUp);
			// 
			// CommentSimpleCreatorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.backgroundPanel1);
			this.Name = "CommentSimpleCreatorControl";
			this.Size = new System.Drawing.Size(621, 94);
			this.Load += new System.EventHandler(this.WriteCommentControl_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WriteCommentControl_KeyUp);
			this.backgroundPanel1.ResumeLayout(false);
			this.backgroundPanel1.PerformLayout();
			this.commentFieldBorder.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
		private AlriTia.SimpleControls.BackgroundPanel commentFieldBorder;
		private System.Windows.Forms.LinkLabel sendButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutAttachments;
		private System.Windows.Forms.LinkLabel cancelButton;
		private System.Windows.Forms.TextBox rtfTextEditor1;
		private System.Windows.Forms.LinkLabel linkLabelDetach;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
