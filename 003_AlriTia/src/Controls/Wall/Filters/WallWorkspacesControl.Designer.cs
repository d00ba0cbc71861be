namespace AlriTia.Controls.Wall.Filters
{
    partial class WallWorkspacesControl
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallWorkspacesControl));
            this.niceTree = new AlriTia.Controls.Complex.NiceTree4();
            this.linkClear = new System.Windows.Forms.LinkLabel();
            this.contentInnerPane.SuspendLayout();
            this.contentPane.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentInnerPane
            // 
            this.contentInnerPane.Controls.Add(this.niceTree);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkClear);
            this.panel1.Controls.SetChildIndex(this.linkClear, 0);
            // 
            // niceTree
            // 
            this.niceTree.BackColor = System.Drawing.Color.White;
            this.niceTree.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(124)))), ((int)(((byte)(174)))));
            this.niceTree.ChildIndent = 14;
            this.niceTree.CollapsedIcon = ((System.Drawing.Bitmap)(resources.GetObject("niceTree.CollapsedIcon")));
            this.niceTree.CustomDrawBackground = false;
            this.niceTree.CustomDrawSpaceBetweenItems = false;
            this.niceTree.CustomHotTracking = false;
            this.niceTree.DeselectOnItemClick = false;
            this.niceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.niceTree.ExpandedIcon = ((System.Drawing.Bitmap)(resources.GetObject("niceTree.ExpandedIcon")));
            this.niceTree.FirstVisibleItem = null;
            this.niceTree.GrayOnLock = false;
            this.niceTree.HotTracking = false;
            this.niceTree.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.niceTree.Location = new System.Drawing.Point(0, 0);
            this.niceTree.MultiSelectEnabled = false;
            this.niceTree.Name = "niceTree";
            this.niceTree.OnlyClickForMultiSelect = false;
            this.niceTree.ReleaseLockOnClick = false;
            this.niceTree.Size = new System.Drawing.Size(150, 112);
            this.niceTree.TabIndex = 1;
            this.niceTree.UseMonitor = false;
            // 
            // linkClear
            // 
            this.linkClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkClear.AutoSize = true;
            this.linkClear.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkClear.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkClear.LinkColor = System.Drawing.Color.Navy;
            this.linkClear.Location = new System.Drawing.Point(39, 0);
            this.linkClear.Name = "linkClear";
            this.linkClear.Size = new System.Drawing.Size(32, 13);
            this.linkClear.TabIndex = 0;
            this.linkClear.TabStop = true;
            this.linkClear.Text = "Clear";
            this.linkClear.Visible = false;
            this.linkClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // WallGroupsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ExecuteOnTextChanged = true;
            this.Name = "WallGroupsControl";
            this.Load += new System.EventHandler(this.WallGroupsControl_Load);
            this.SearchExecuteEvent += new System.EventHandler<AlriTia.Controls.Search.SearchHandler.SearchEventArgs>(this.WallGroupsControl_SearchExecuteEvent);
            this.contentInnerPane.ResumeLayout(false);
            this.contentPane.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
