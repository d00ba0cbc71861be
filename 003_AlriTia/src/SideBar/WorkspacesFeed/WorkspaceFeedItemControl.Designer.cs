namespace AlriTia.SideBar.WorkspacesFeed
{
    partial class WorkspaceFeedItemControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.linkCaption = new System.Windows.Forms.LinkLabel();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // linkCaption
            // 
            this.linkCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkCaption.AutoEllipsis = true;
            this.linkCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkCaption.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkCaption.Location = new System.Drawing.Point(31, 0);
            this.linkCaption.Name = "linkCaption";
            this.linkCaption.Size = new System.Drawing.Size(122, 14);
            this.linkCaption.TabIndex = 31;
            this.linkCaption.TabStop = true;
            this.linkCaption.Text = "Workspace 1";
            this.linkCaption.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCaption_LinkClicked);
            this.linkCaption.Visible = false;
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelInfo.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.labelInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelInfo.Location = new System.Drawing.Point(33, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(191, 36);
            this.labelInfo.TabIndex = 32;
            this.labelInfo.Text = "3 new conversation,\r\n4 documents added";
            this.labelInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.control_MouseDoubleClick);
            // 
            // labelDate
            // 
            this.labelDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDate.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labelDate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelDate.Location = new System.Drawing.Point(159, 2);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(65, 13);
            this.labelDate.TabIndex = 33;
            this.labelDate.Text = "12/07/yyyy";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBox
            // 
            this.pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 38);
            this.pictureBox.TabIndex = 30;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.control_MouseDoubleClick);
            // 
            // WorkspaceFeedItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.linkCaption);
            this.Name = "WorkspaceFeedItemControl";
            this.Size = new System.Drawing.Size(224, 38);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.WorkspaceFeedItemControl_MouseDoubleClick);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.LinkLabel linkCaption;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
