namespace AlriTia.Controls.Wall.Filters {
    partial class CollapsablePanel {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.contentPane = new AlriTia.SimpleControls.BackgroundPanel();
            this.backgroundPanel2 = new AlriTia.SimpleControls.BackgroundPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.exCollapseExpand1 = new AlriTia.Controls.Simple.Buttons.ExCollapseExpand();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.contentPane.SuspendLayout();
            this.backgroundPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPane
            // 
            this.contentPane.BackColor = System.Drawing.Color.Transparent;
            this.contentPane.Controls.Add(this.backgroundPanel2);
            this.contentPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPane.Location = new System.Drawing.Point(0, 0);
            this.contentPane.Name = "contentPane";
            this.contentPane.Size = new System.Drawing.Size(150, 150);
            this.contentPane.TabIndex = 0;
            this.contentPane.Text = "backgroundPanel1";
            // 
            // backgroundPanel2
            // 
            this.backgroundPanel2.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel2.Controls.Add(this.panel1);
            this.backgroundPanel2.Controls.Add(this.panel2);
            this.backgroundPanel2.Controls.Add(this.label1);
            this.backgroundPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.backgroundPanel2.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel2.Name = "backgroundPanel2";
            this.backgroundPanel2.Size = new System.Drawing.Size(150, 16);
            this.backgroundPanel2.TabIndex = 0;
            this.backgroundPanel2.Text = "backgroundPanel2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.label1.Size = new System.Drawing.Size(37, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // 
            // exCollapseExpand1
            // 
            this.exCollapseExpand1.BackColor = System.Drawing.Color.Transparent;
            this.exCollapseExpand1.Location = new System.Drawing.Point(3, 3);
            this.exCollapseExpand1.Name = "exCollapseExpand1";
            this.exCollapseExpand1.ShowFocus = false;
            this.exCollapseExpand1.Size = new System.Drawing.Size(12, 11);
            this.exCollapseExpand1.TabIndex = 0;
            this.exCollapseExpand1.Click += new System.EventHandler(this.exCollapseExpand1_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(37, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(96, 16);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.exCollapseExpand1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(133, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(17, 16);
            this.panel2.TabIndex = 1;
            // 
            // CollapsablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentPane);
            this.MinimumSize = new System.Drawing.Size(50, 16);
            this.Name = "CollapsablePanel";
            this.contentPane.ResumeLayout(false);
            this.backgroundPanel2.ResumeLayout(false);
            this.backgroundPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel2;
        private AlriTia.Controls.Simple.Buttons.ExCollapseExpand exCollapseExpand1;
        protected AlriTia.SimpleControls.BackgroundPanel contentPane;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
