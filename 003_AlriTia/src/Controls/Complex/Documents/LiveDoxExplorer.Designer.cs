namespace AlriTia.Controls.Complex.Documents {
    partial class LiveDoxExplorer {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.documentsListEx1 = new DocumentsListExWithStrip();
            this.navigationTree1 = new NavigationTree();
            this.SuspendLayout();
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.Black;
            this.splitter2.Location = new System.Drawing.Point(173, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 355);
            this.splitter2.TabIndex = 9;
            this.splitter2.TabStop = false;
            this.splitter2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter2_Paint);
            // 
            // documentsListEx1
            // 
            this.documentsListEx1.CheckBoxes = true;
            this.documentsListEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsListEx1.FilterBoxVisible = false;
            this.documentsListEx1.GenerateMenu = null;
            this.documentsListEx1.Location = new System.Drawing.Point(176, 0);
            this.documentsListEx1.Name = "documentsListEx1";
            this.documentsListEx1.ShowFilterPanel = true;
            this.documentsListEx1.Size = new System.Drawing.Size(491, 355);
            this.documentsListEx1.TabIndex = 10;
            this.documentsListEx1.View = System.Windows.Forms.View.Details;
            this.documentsListEx1.CheckedChanged += new System.EventHandler(this.documentsListEx1_CheckedChanged);
            this.documentsListEx1.ItemDoubleClick += new System.Windows.Forms.MouseEventHandler(this.documentsListEx1_ItemDoubleClick);
            this.documentsListEx1.BoxFilterChanged += new System.EventHandler<System.ComponentModel.HandledEventArgs>(this.documentsListEx1_BoxFilterChanged);
            this.documentsListEx1.SearchExecuteEvent += new System.EventHandler<AlriTia.Controls.Search.SearchHandler.SearchEventArgs>(this.documentsListEx1_SearchExecuteEvent);
            // 
            // navigationTree1
            // 
            this.navigationTree1.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigationTree1.Location = new System.Drawing.Point(0, 0);
            this.navigationTree1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.navigationTree1.Name = "navigationTree1";
            this.navigationTree1.ShowSelectedNode = true;
            this.navigationTree1.Size = new System.Drawing.Size(173, 355);
            this.navigationTree1.TabIndex = 8;
            this.navigationTree1.TreeAllowDrop = true;
            this.navigationTree1.TreeDragOver += new System.Windows.Forms.DragEventHandler(this.navigationTree1_TreeDragOver);
            this.navigationTree1.TreeItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.navigationTree1_TreeItemDrag);
            this.navigationTree1.NodeSelected += new System.EventHandler<NavigationTree.FolderNodeEventArgs>(this.navigationTree1_NodeSelected);
            this.navigationTree1.TreeQueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.navigationTree1_TreeQueryContinueDrag);
            this.navigationTree1.TreeDragEnter += new System.Windows.Forms.DragEventHandler(this.navigationTree1_TreeDragEnter);
            this.navigationTree1.TreeDragDrop += new System.Windows.Forms.DragEventHandler(this.navigationTree1_TreeDragDrop);
            this.navigationTree1.TreeDragLeave += new System.EventHandler(this.navigationTree1_TreeDragLeave);
            // 
            // LiveDoxExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.documentsListEx1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.navigationTree1);
            this.Name = "LiveDoxExplorer";
            this.Size = new System.Drawing.Size(667, 355);
            this.ResumeLayout(false);
        }

        private DocumentsListExWithStrip documentsListEx1;
        private System.Windows.Forms.Splitter splitter2;
        private NavigationTree navigationTree1;
    }
}
