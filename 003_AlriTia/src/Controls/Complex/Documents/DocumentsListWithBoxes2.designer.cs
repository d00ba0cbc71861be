namespace AlriTia.Controls.Complex.Documents
{
	partial class DocumentsListWithBoxes2
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.documentsListControl = new AlriTia.Controls.Complex.Documents.DocumentsListExWithStrip();
			this.panel1 = new AlriTia.SimpleControls.BackgroundPanel();
			this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
			this.boxesPanel1 = new AlriTia.Controls.Complex.Documents.BoxesPanel();
			this.backgroundPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// documentsListControl
			// 
			this.documentsListControl.CheckBoxes = true;
			this.documentsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentsListControl.FilterBoxVisible = true;
			this.documentsListControl.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.documentsListControl.GenerateMenu = null;
			this.documentsListControl.Location = new System.Drawing.Point(0, 66);
			this.documentsListControl.Name = "documentsListControl";
			this.documentsListControl.ShowFilterPanel = true;
			this.documentsListControl.Size = new System.Drawing.Size(609, 290);
			this.documentsListControl.TabIndex = 0;
			this.documentsListControl.View = System.Windows.Forms.View.Details;
			this.documentsListControl.ItemDoubleClick += new System.Windows.Forms.MouseEventHandler(this.documentsListControl_ItemDoubleClick);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 39);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(609, 27);
			this.panel1.TabIndex = 1;
			this.panel1.Visible = false;
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel1.Controls.Add(this.boxesPanel1);
			this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel1.Name = "backgroundPanel1";
			this.backgroundPanel1.Size = new System.Drawing.Size(609, 39);
			this.backgroundPanel1.TabIndex = 2;
			this.backgroundPanel1.Text = "backgroundPanel1";
			// 
			// boxesPanel1
			// 
			this.boxesPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.boxesPanel1.Location = new System.Drawing.Point(0, 0);
			this.boxesPanel1.Name = "boxesPanel1";
			this.boxesPanel1.Size = new System.Drawing.Size(609, 39);
			this.boxesPanel1.TabIndex = 0;
			this.boxesPanel1.CollectionUpdated += new System.EventHandler(this.boxesPanel1_CollectionUpdated);
			// 
			// DocumentsListWithBoxes2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.documentsListControl);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.backgroundPanel1);
			this.Name = "DocumentsListWithBoxes2";
			this.Size = new System.Drawing.Size(609, 356);
			this.backgroundPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private AlriTia.SimpleControls.BackgroundPanel panel1;
		private DocumentsListExWithStrip documentsListControl;
		private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
		private BoxesPanel boxesPanel1;
	}
}
