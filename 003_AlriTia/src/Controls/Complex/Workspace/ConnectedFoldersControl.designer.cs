using System.Drawing;
using System.Windows.Forms;
using AlriTia.SimpleControls;

namespace AlriTia.Controls.Complex.Workspace
{
	partial class ConnectedFoldersControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.LinkLabel linkLabelConnectedFolders;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.linkLabelConnectedFolders = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// linkLabelConnectedFolders
			// 
			this.linkLabelConnectedFolders.AutoEllipsis = true;
			this.linkLabelConnectedFolders.AutoSize = true;
			this.linkLabelConnectedFolders.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkLabelConnectedFolders.Location = new System.Drawing.Point(0, 0);
			this.linkLabelConnectedFolders.Name = "linkLabelConnectedFolders";
			this.linkLabelConnectedFolders.Size = new System.Drawing.Size(55, 13);
			this.linkLabelConnectedFolders.TabIndex = 0;
			this.linkLabelConnectedFolders.TabStop = true;
			this.linkLabelConnectedFolders.Text = "linkLabel1";
			this.linkLabelConnectedFolders.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			// 
			// ConnectedFoldersControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.linkLabelConnectedFolders);
			this.Name = "ConnectedFoldersControl";
			this.Size = new System.Drawing.Size(58, 13);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
	}
}
