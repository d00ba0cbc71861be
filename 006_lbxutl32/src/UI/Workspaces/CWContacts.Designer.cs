namespace lbxutl32.UI.Workspaces
{
	using lbxutl32.Properties;

	partial class CWContacts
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
	        components = new System.ComponentModel.Container();
			Contacts = new lbxutl32.UI.Workspaces.CWContact(components);
			Tools = new System.Windows.Forms.ToolStrip();
			btnAdd = new System.Windows.Forms.ToolStripButton();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			btnRemove = new System.Windows.Forms.ToolStripButton();
	        Tools.SuspendLayout();
	        this.SuspendLayout();
			// 
	        // CWContact
	        // 
			Contacts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			Contacts.CheckBoxes = true;
	        Contacts.Dock = System.Windows.Forms.DockStyle.Fill;
			Contacts.FullRowSelect = true;
			Contacts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			Contacts.Location = new System.Drawing.Point(1, 26);
			Contacts.Name = "Contacts";
			Contacts.OwnerDraw = true;
			Contacts.Size = new System.Drawing.Size(252, 156);
			Contacts.TabIndex = 0;
			Contacts.UseCompatibleStateImageBehavior = false;
			Contacts.View = System.Windows.Forms.View.Details;
			Contacts.VirtualMode = true;
			Tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				btnAdd
				, toolStripSeparator1
				,btnRemove
			}
			);
			Tools.Location = new System.Drawing.Point(1, 1);
			Tools.Name = "Tools";
			Tools.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			Tools.Size = new System.Drawing.Size(252, 25);
			Tools.TabIndex = 1;
			btnAdd.Enabled = false;
			btnAdd.Image = Resources.contact;
			btnAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnAdd.Name = "btnAdd";
			btnAdd.Size = new System.Drawing.Size(53, 22);
			btnAdd.Text = "Share";
			btnAdd.Click += new System.EventHandler(btnAdd_Click);
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			btnRemove.Enabled = false;
			btnRemove.Image = Resources.ic_Remove;
			btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnRemove.Name = "btnRemove";
			btnRemove.Size = new System.Drawing.Size(70, 22);
			btnRemove.Text = "Remove";
			btnRemove.Click += new System.EventHandler(btnRemove_Click);
			// 
			// CWContacts
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(Contacts);
			this.Controls.Add(Tools);
	        this.Name = "CWContacts";
	        this.Padding = new System.Windows.Forms.Padding(1);
	        this.Size = new System.Drawing.Size(254, 183);
	        Tools.ResumeLayout(false);
	        Tools.PerformLayout();
	        this.ResumeLayout(false);
	        this.PerformLayout();
		}
	}
}
