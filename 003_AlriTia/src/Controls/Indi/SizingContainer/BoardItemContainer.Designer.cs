namespace AlriTia.Controls.Indi.SizingContainer
{
    partial class BoardItemContainer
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
            this.splitter = new AlriTia.Controls.Indi.SizingContainer.BoardItemSplitter();
            this.SuspendLayout();
            this.splitter.BackColor = System.Drawing.Color.Transparent;
            this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter.Location = new System.Drawing.Point(0, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(148, 3);
            this.splitter.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.splitter);
            this.Name = "BoardItemContainer";
            this.Size = new System.Drawing.Size(148, 148);
            this.ResumeLayout(false);

        }

        #endregion

        private BoardItemSplitter splitter;

        private bool _isTop;
        private System.Windows.Forms.Control controlAbove = new System.Windows.Forms.Control();
        public System.Windows.Forms.Control ControlAbove
        {
            get
            {
                return controlAbove;
            }
            set
            {
                controlAbove = value ?? new System.Windows.Forms.Control();
                IsTop = value == null;
                splitter.Visible = !IsTop;
            }
        }


    }
}
