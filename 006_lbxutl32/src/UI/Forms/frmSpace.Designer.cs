namespace lbxutl32.UI.Forms
{
	partial class frmSpace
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
			this.cwTree1 = new lbxutl32.UI.Workspaces.CWTree(this.components);
			this.ctrlButton4 = new lbxutl32.Components.CtrlButton();
			this.txtNode = new System.Windows.Forms.TextBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnCategory = new System.Windows.Forms.ToolStripButton();
			this.btnWorkspace = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnDelete = new System.Windows.Forms.ToolStripButton();
			this.tSubobject1 = new lbxutl32.UI.Workspaces.TSubobject();
			this.label1 = new System.Windows.Forms.Label();
			this.Links = new lbxutl32.UI.Workspaces.CWContacts();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cwTree1
			// 
			this.cwTree1.AllowDrop = true;
			this.cwTree1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			this.cwTree1.ItemHeight = 21;
			this.cwTree1.Location = new System.Drawing.Point(21, 93);
			this.cwTree1.Name = "cwTree1";
			this.cwTree1.Size = new System.Drawing.Size(228, 395);
			this.cwTree1.TabIndex = 0;
			this.cwTree1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.cwTree1_NodeMouseClick);
			// 
			// ctrlButton4
			// 
			this.ctrlButton4.ButtonType = lbxutl32.Components.ButtonType.b110;
			this.ctrlButton4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ctrlButton4.Location = new System.Drawing.Point(410, 499);
			this.ctrlButton4.Name = "ctrlButton4";
			this.ctrlButton4.Size = new System.Drawing.Size(111, 25);
			this.ctrlButton4.TabIndex = 4;
			this.ctrlButton4.Text = "OK";
			this.ctrlButton4.Click += new System.EventHandler(this.ctrlButton4_Click);
			// 
			// txtNode
			// 
			this.txtNode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNode.Location = new System.Drawing.Point(259, 94);
			this.txtNode.Name = "txtNode";
			this.txtNode.Size = new System.Drawing.Size(254, 22);
			this.txtNode.TabIndex = 5;
			this.txtNode.TextChanged += new System.EventHandler(this.txtNode_TextChanged);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnCategory,
			this.btnWorkspace,
			this.toolStripSeparator1,
			this.btnDelete});
			this.toolStrip1.Location = new System.Drawing.Point(21, 37);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip1.Size = new System.Drawing.Size(284, 25);
			this.toolStrip1.TabIndex = 6;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnCategory
			// 
			this.btnCategory.Image = global::lbxutl32.Properties.Resources.ic_category;
			this.btnCategory.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCategory.Name = "btnCategory";
			this.btnCategory.Size = new System.Drawing.Size(98, 22);
			this.btnCategory.Text = "Add category";
			this.btnCategory.Click += new System.EventHandler(this.btnCategory_Click);
			// 
			// btnWorkspace
			// 
			this.btnWorkspace.Image = global::lbxutl32.Properties.Resources.ic_space;
			this.btnWorkspace.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnWorkspace.Name = "btnWorkspace";
			this.btnWorkspace.Size = new System.Drawing.Size(108, 22);
			this.btnWorkspace.Text = "Add workspace";
			this.btnWorkspace.Click += new System.EventHandler(this.btnWorkspace_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = global::lbxutl32.Properties.Resources.ic_Remove;
			this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(60, 22);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// tSubobject1
			// 
			this.tSubobject1.BackColor = System.Drawing.Color.Transparent;
			this.tSubobject1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tSubobject1.Location = new System.Drawing.Point(259, 295);
			this.tSubobject1.Name = "tSubobject1";
			this.tSubobject1.Padding = new System.Windows.Forms.Padding(1);
			this.tSubobject1.Size = new System.Drawing.Size(255, 193);
			this.tSubobject1.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
			this.label1.Location = new System.Drawing.Point(21, 66);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(491, 23);
			this.label1.TabIndex = 8;
			this.label1.Text = "Drag && Drop categories and workspaces to define connections.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Links
			// 
			this.Links.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Links.Location = new System.Drawing.Point(259, 122);
			this.Links.Name = "Links";
			this.Links.Padding = new System.Windows.Forms.Padding(1);
			this.Links.Size = new System.Drawing.Size(254, 161);
			this.Links.TabIndex = 9;
			// 
			// frmSpace
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(533, 535);
			this.Controls.Add(this.Links);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tSubobject1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.txtNode);
			this.Controls.Add(this.ctrlButton4);
			this.Controls.Add(this.cwTree1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "frmSpace";
			this.Text = "Manage Workspaces";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSpace_FormClosing);
			this.Load += new System.EventHandler(this.frmSpace_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private lbxutl32.UI.Workspaces.CWTree cwTree1;
		private lbxutl32.Components.CtrlButton ctrlButton4;
		private System.Windows.Forms.TextBox txtNode;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnCategory;
		private System.Windows.Forms.ToolStripButton btnWorkspace;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private lbxutl32.UI.Workspaces.TSubobject tSubobject1;
		private System.Windows.Forms.Label label1;
		private lbxutl32.UI.Workspaces.CWContacts Links;
	}
}
