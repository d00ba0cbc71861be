namespace AlriTia.Controls.Complex.Workspace
{
    partial class SharedWithControl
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
            this.linkLabelSharedWith = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabelSharedWith
            // 
            this.linkLabelSharedWith.AutoSize = true;
            this.linkLabelSharedWith.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelSharedWith.Location = new System.Drawing.Point(0, 0);
            this.linkLabelSharedWith.Name = "linkLabelSharedWith";
            this.linkLabelSharedWith.Size = new System.Drawing.Size(55, 13);
            this.linkLabelSharedWith.TabIndex = 0;
            this.linkLabelSharedWith.TabStop = true;
            this.linkLabelSharedWith.Text = "linkLabel1";
            this.linkLabelSharedWith.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelSharedWith.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSharedWith_LinkClicked);
            // 
            // SharedWithControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.linkLabelSharedWith);
            this.Name = "SharedWithControl";
            this.Size = new System.Drawing.Size(58, 13);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkLabelSharedWith;
    }
}
