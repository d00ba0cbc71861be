namespace AlriTia.Controls.Complex
{
    partial class SmartSelectionControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private NiceTree4 niceTree;
        private System.Windows.Forms.TextBox textBox1;
        private AlriTia.Controls.Search.HyperSearch.ExSearchToolBarButton exTaggingToolBarExecutionButton1;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private System.Windows.Forms.Panel panel2;
        private AlriTia.Controls.Search.SuperSearchBox.ExToolbarDropDownButton exToolbarDropDownButton1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_selectedItemsGroupIcon != null) _selectedItemsGroupIcon.Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartSelectionControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.exTaggingToolBarExecutionButton1 = new AlriTia.Controls.Search.HyperSearch.ExSearchToolBarButton();
            this.exToolbarDropDownButton1 = new AlriTia.Controls.Search.SuperSearchBox.ExToolbarDropDownButton();
            this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
            this.niceTree = new NiceTree4();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.backgroundPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.exTaggingToolBarExecutionButton1);
            this.panel1.Controls.Add(this.exToolbarDropDownButton1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 19);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(204, 19);
            this.panel2.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(198, 13);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // exTaggingToolBarExecutionButton1
            // 
            this.exTaggingToolBarExecutionButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exTaggingToolBarExecutionButton1.Location = new System.Drawing.Point(204, 0);
            this.exTaggingToolBarExecutionButton1.Name = "exTaggingToolBarExecutionButton1";
            this.exTaggingToolBarExecutionButton1.Size = new System.Drawing.Size(17, 19);
            this.exTaggingToolBarExecutionButton1.TabIndex = 1;
            this.exTaggingToolBarExecutionButton1.TabStop = false;
            this.exTaggingToolBarExecutionButton1.Text = "exTaggingToolBarExecutionButton1";
            this.exTaggingToolBarExecutionButton1.Click += new System.EventHandler(this.exTaggingToolBarExecutionButton1_Click);
            // 
            // exToolbarDropDownButton1
            // 
            this.exToolbarDropDownButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exToolbarDropDownButton1.Location = new System.Drawing.Point(221, 0);
            this.exToolbarDropDownButton1.Name = "exToolbarDropDownButton1";
            this.exToolbarDropDownButton1.Size = new System.Drawing.Size(13, 19);
            this.exToolbarDropDownButton1.TabIndex = 2;
            this.exToolbarDropDownButton1.TabStop = false;
            this.exToolbarDropDownButton1.Text = "exToolbarDropDownButton1";
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.niceTree);
            this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel1.Location = new System.Drawing.Point(0, 19);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.backgroundPanel1.Size = new System.Drawing.Size(234, 203);
            this.backgroundPanel1.TabIndex = 2;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // niceTree
            // 
            this.niceTree.BorderColor = System.Drawing.Color.FromArgb(87, 124, 174);
            this.niceTree.ChildIndent = 14;
            this.niceTree.CollapsedIcon = (System.Drawing.Bitmap)resources.GetObject("niceTree.CollapsedIcon");
            this.niceTree.CustomDrawBackground = false;
            this.niceTree.CustomDrawSpaceBetweenItems = false;
            this.niceTree.CustomHotTracking = false;
            this.niceTree.DeselectOnItemClick = true;
            this.niceTree.CheckOnSelection = true;
            this.niceTree.CheckChildrenOnClick = false;
            this.niceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.niceTree.ExpandedIcon = (System.Drawing.Bitmap)resources.GetObject("niceTree.ExpandedIcon");
            this.niceTree.FirstVisibleItem = null;
            this.niceTree.GrayOnLock = false;
            this.niceTree.HotTracking = false;
            this.niceTree.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.niceTree.Indent = 2;
            this.niceTree.Location = new System.Drawing.Point(1, 1);
            this.niceTree.MultiSelectEnabled = true;
            this.niceTree.Name = "niceTree";
            this.niceTree.OnlyClickForMultiSelect = false;
            this.niceTree.ReleaseLockOnClick = false;
            this.niceTree.Size = new System.Drawing.Size(232, 201);
            this.niceTree.SpaceBetweenItems = 0;
            this.niceTree.TabIndex = 0;
            this.niceTree.TreeEnabled = true;
            this.niceTree.UseMonitor = false;
            this.niceTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.niceTree_MouseDown);
            this.niceTree.ItemSelectionChanged += new System.EventHandler<NiceTree4.NiceTreeItemsEventArgs>(this.niceTree_ItemSelectionChanged);
            this.niceTree.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.niceTree_KeyDown);
            // 
            // SmartSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Controls.Add(this.panel1);
            this.Name = "SmartSelectionControl";
            this.Size = new System.Drawing.Size(234, 222);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.backgroundPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
