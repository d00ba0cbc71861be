namespace AlriTia.Controls.ContentView
{
    partial class ImperaProfileDocumentsView
    {
		#region Values - instance
		
		private System.ComponentModel.IContainer components = null;
		private AlriTia.Controls.Complex.Documents.DocumentsListWithBoxes2 documentsListControl;
		private AlriTia.SideBar.FrontBoard.DragAndDropPanel dragAndDropPanel1;
		
		#endregion Values - instance
		#region IDisposable

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion IDisposable
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.documentsListControl = new AlriTia.Controls.Complex.Documents.DocumentsListWithBoxes2();
			this.dragAndDropPanel1 = new AlriTia.SideBar.FrontBoard.DragAndDropPanel();
			this.SuspendLayout();
			// 
			// documentsListControl
			// 
			this.documentsListControl.CheckBoxes = false;
			this.documentsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentsListControl.Location = new System.Drawing.Point(0, 20);
			this.documentsListControl.Name = "documentsListControl";
			this.documentsListControl.Size = new System.Drawing.Size(446, 283);
			this.documentsListControl.TabIndex = 1;
			this.documentsListControl.ItemMainSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.documentsListControl_ItemSelectionChanged);
			this.documentsListControl.ItemRelatedSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.documentsListControl_ItemSelectionChanged);
			this.documentsListControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
			// 
			// dragAndDropPanel1
			// 
			this.dragAndDropPanel1.AllowDrop = true;
			this.dragAndDropPanel1.BackColor = System.Drawing.SystemColors.Window;
			this.dragAndDropPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dragAndDropPanel1.Location = new System.Drawing.Point(0, 303);
			this.dragAndDropPanel1.Name = "dragAndDropPanel1";
			this.dragAndDropPanel1.Padding = new System.Windows.Forms.Padding(10, 8, 10, 34);
			this.dragAndDropPanel1.Size = new System.Drawing.Size(446, 91);
			this.dragAndDropPanel1.TabIndex = 3;
			this.dragAndDropPanel1.Visible = false;
			this.dragAndDropPanel1.DropDownAction += new System.EventHandler<AlriTia.Extra.MoreQuameLia.EventArgsTypes.BaseDataEventArgs>(this.DropDownAction);
			// 
			// ImperaProfileDocumentsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.documentsListControl);
			this.Controls.Add(this.dragAndDropPanel1);
			this.Name = "ImperaProfileDocumentsView";
			this.Size = new System.Drawing.Size(446, 394);
			this.Load += new System.EventHandler(this.ImperaProfileDocumentsView_Load);
			this.ResumeLayout(false);

		}

		#endregion Component Designer generated code
    }
}
