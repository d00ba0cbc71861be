namespace AlriTia.SimpleControls
{
    partial class ExTextBox
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( )
        {
            this.backgroundPanel3 = new AlriTia.SimpleControls.BackgroundPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.backgroundPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel3
            // 
            this.backgroundPanel3.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel3.Controls.Add(this.textBox1);
            this.backgroundPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel3.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel3.Name = "backgroundPanel3";
            this.backgroundPanel3.Padding = new System.Windows.Forms.Padding(6, 3, 6, 5);
            this.backgroundPanel3.Size = new System.Drawing.Size(232, 20);
            this.backgroundPanel3.TabIndex = 2;
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(6, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(220, 13);
            this.textBox1.TabIndex = 0;
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            // 
            // ExTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.backgroundPanel3);
            this.MinimumSize = new System.Drawing.Size(20, 20);
            this.Name = "ExTextBox";
            this.Size = new System.Drawing.Size(232, 20);
            this.backgroundPanel3.ResumeLayout(false);
            this.backgroundPanel3.PerformLayout();
            this.Load += new System.EventHandler(this.ExTextBox_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBox1;
        private BackgroundPanel backgroundPanel3;
    }
}
