namespace AlriTia.Controls.Wall.Controls
{
    partial class TaskTypeSelectionCombo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskTypeSelectionCombo));
            this.taskTypeField = new System.Windows.Forms.ToolStrip();
            this.viewDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.label1 = new System.Windows.Forms.Label();
            this.taskTypeField.SuspendLayout();
            this.SuspendLayout();
            // 
            // taskTypeField
            // 
            this.taskTypeField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskTypeField.AutoSize = false;
            this.taskTypeField.Dock = System.Windows.Forms.DockStyle.None;
            this.taskTypeField.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.taskTypeField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewDropDown});
            this.taskTypeField.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.taskTypeField.Location = new System.Drawing.Point(1, -1);
            this.taskTypeField.Name = "taskTypeField";
            this.taskTypeField.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.taskTypeField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.taskTypeField.Size = new System.Drawing.Size(73, 15);
            this.taskTypeField.TabIndex = 2;
            this.taskTypeField.Text = "toolStrip2";
            this.taskTypeField.SizeChanged += new System.EventHandler(this.taskTypeField_SizeChanged);
            // 
            // viewDropDown
            // 
            this.viewDropDown.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.viewDropDown.AutoSize = false;
            this.viewDropDown.BackColor = System.Drawing.Color.White;
            this.viewDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.viewDropDown.ForeColor = System.Drawing.Color.White;
            this.viewDropDown.Image = ((System.Drawing.Image)(resources.GetObject("viewDropDown.Image")));
            this.viewDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewDropDown.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.viewDropDown.Name = "viewDropDown";
            this.viewDropDown.Size = new System.Drawing.Size(50, 19);
            this.viewDropDown.Text = "view1";
            this.viewDropDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.viewDropDown.TextChanged += new System.EventHandler(this.viewDropDown_TextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label1.Location = new System.Drawing.Point(-1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // TaskTypeSelectionCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.taskTypeField);
            this.MaximumSize = new System.Drawing.Size(300, 16);
            this.MinimumSize = new System.Drawing.Size(20, 16);
            this.Name = "TaskTypeSelectionCombo";
            this.Size = new System.Drawing.Size(73, 16);
            this.Load += new System.EventHandler(this.TaskTypeSelectionCombo_Load);
            this.SizeChanged += new System.EventHandler(this.TaskTypeSelectionCombo_SizeChanged);
            this.taskTypeField.ResumeLayout(false);
            this.taskTypeField.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStrip taskTypeField;
        private System.Windows.Forms.ToolStripDropDownButton viewDropDown;
        private System.Windows.Forms.Label label1;
    }
}
