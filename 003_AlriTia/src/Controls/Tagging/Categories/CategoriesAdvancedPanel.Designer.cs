namespace AlriTia.Controls.Tagging.Categories
{
	using System;

    public partial class CategoriesAdvancedPanel
    {
		private global::System.ComponentModel.IContainer components = null;

		#region IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion IDispose
		#region Code
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.radioSimple = new System.Windows.Forms.RadioButton();
			this.radioActionItems = new System.Windows.Forms.RadioButton();
			this.radioSingle = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// radioSimple
			// 
			this.radioSimple.AutoSize = true;
			this.radioSimple.Checked = true;
			this.radioSimple.Font = new System.Drawing.Font("Tahoma", 8F);
			this.radioSimple.Location = new System.Drawing.Point(5, 16);
			this.radioSimple.Name = "radioSimple";
			this.radioSimple.Size = new System.Drawing.Size(155, 17);
			this.radioSimple.TabIndex = 0;
			this.radioSimple.TabStop = true;
			this.radioSimple.Text = "Simple workspace category";
			this.radioSimple.UseVisualStyleBackColor = true;
			this.radioSimple.CheckedChanged += new System.EventHandler(this.radioSimple_CheckedChanged);
			// 
			// radioActionItems
			// 
			this.radioActionItems.AutoSize = true;
			this.radioActionItems.Font = new System.Drawing.Font("Tahoma", 8F);
			this.radioActionItems.Location = new System.Drawing.Point(5, 39);
			this.radioActionItems.Name = "radioActionItems";
			this.radioActionItems.Size = new System.Drawing.Size(258, 17);
			this.radioActionItems.TabIndex = 1;
			this.radioActionItems.Text = "The workspaces in this category are action items";
			this.radioActionItems.UseVisualStyleBackColor = true;
			this.radioActionItems.CheckedChanged += new System.EventHandler(this.radioSimple_CheckedChanged);
			// 
			// radioSingle
			// 
			this.radioSingle.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioSingle.Font = new System.Drawing.Font("Tahoma", 8F);
			this.radioSingle.Location = new System.Drawing.Point(5, 62);
			this.radioSingle.Name = "radioSingle";
			this.radioSingle.Size = new System.Drawing.Size(255, 30);
			this.radioSingle.TabIndex = 2;
			this.radioSingle.Text = "Content can be added only to one workspace in this category";
			this.radioSingle.UseVisualStyleBackColor = true;
			this.radioSingle.CheckedChanged += new System.EventHandler(this.radioSimple_CheckedChanged);
			// 
			// CategoriesAdvancedPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioSingle);
			this.Controls.Add(this.radioActionItems);
			this.Controls.Add(this.radioSimple);
			this.Name = "CategoriesAdvancedPanel";
			this.Size = new System.Drawing.Size(270, 103);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        private System.Windows.Forms.RadioButton radioSimple;
		private System.Windows.Forms.RadioButton radioActionItems;
		private System.Windows.Forms.RadioButton radioSingle;

		#endregion Code
    }
}
