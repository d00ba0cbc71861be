namespace AlriTia.Controls.Wall.Filters
{
    partial class CollapsableWithSearchPanel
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
            this.exWidgetSearchButton1 = new AlriTia.Controls.Simple.Buttons.ExWidgetSearchButton();
            this.contentFilterPane = new System.Windows.Forms.Panel();
            this.exClear1 = new AlriTia.SimpleControls.Buttons.ExClear();
            this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.contentInnerPane = new System.Windows.Forms.Panel();
            this.contentPane.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contentFilterPane.SuspendLayout();
            this.backgroundPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPane
            // 
            this.contentPane.Controls.Add(this.contentInnerPane);
            this.contentPane.Controls.Add(this.contentFilterPane);
            this.contentPane.Controls.SetChildIndex(this.contentFilterPane, 0);
            this.contentPane.Controls.SetChildIndex(this.contentInnerPane, 0);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.exWidgetSearchButton1);
            // 
            // exWidgetSearchButton1
            // 
            this.exWidgetSearchButton1.BackColor = System.Drawing.Color.Transparent;
            this.exWidgetSearchButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exWidgetSearchButton1.Location = new System.Drawing.Point(77, 0);
            this.exWidgetSearchButton1.Name = "exWidgetSearchButton1";
            this.exWidgetSearchButton1.ShowFocus = false;
            this.exWidgetSearchButton1.Size = new System.Drawing.Size(19, 16);
            this.exWidgetSearchButton1.TabIndex = 1;
            this.exWidgetSearchButton1.Click += new System.EventHandler(this.exWidgetSearchButton1_Click);
            // 
            // contentFilterPane
            // 
            this.contentFilterPane.Controls.Add(this.exClear1);
            this.contentFilterPane.Controls.Add(this.backgroundPanel1);
            this.contentFilterPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.contentFilterPane.Location = new System.Drawing.Point(0, 16);
            this.contentFilterPane.Name = "contentFilterPane";
            this.contentFilterPane.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.contentFilterPane.Size = new System.Drawing.Size(150, 22);
            this.contentFilterPane.TabIndex = 1;
            this.contentFilterPane.Visible = false;
            // 
            // exClear1
            // 
            this.exClear1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exClear1.BackColor = System.Drawing.Color.Transparent;
            this.exClear1.Location = new System.Drawing.Point(139, 6);
            this.exClear1.Name = "exClear1";
            this.exClear1.ShowFocus = false;
            this.exClear1.Size = new System.Drawing.Size(9, 9);
            this.exClear1.TabIndex = 1;
            this.exClear1.TabStop = false;
            this.exClear1.Click += new System.EventHandler(this.exClear1_Click);
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.backgroundPanel1.BackColor = System.Drawing.Color.White;
            this.backgroundPanel1.Controls.Add(this.textBox1);
            this.backgroundPanel1.Location = new System.Drawing.Point(3, 2);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Padding = new System.Windows.Forms.Padding(3, 1, 3, 2);
            this.backgroundPanel1.Size = new System.Drawing.Size(131, 18);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 1);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(125, 13);
            this.textBox1.TabIndex = 0;
            // 
            // contentInnerPane
            // 
            this.contentInnerPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentInnerPane.Location = new System.Drawing.Point(0, 38);
            this.contentInnerPane.Name = "contentInnerPane";
            this.contentInnerPane.Size = new System.Drawing.Size(150, 112);
            this.contentInnerPane.TabIndex = 2;
            // 
            // CollapsableWithSearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CollapsableWithSearchPanel";
            this.CollapseExpand += new System.EventHandler(this.CollapsableWithSearchPanel_CollapseExpand);
            this.contentPane.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.contentFilterPane.ResumeLayout(false);
            this.backgroundPanel1.ResumeLayout(false);
            this.backgroundPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private AlriTia.Controls.Simple.Buttons.ExWidgetSearchButton exWidgetSearchButton1;
        protected System.Windows.Forms.Panel contentInnerPane;
        private System.Windows.Forms.Panel contentFilterPane;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private System.Windows.Forms.TextBox textBox1;
        private AlriTia.SimpleControls.Buttons.ExClear exClear1;
    }
}
