namespace AlriTia.Controls.Tagging.Manage
{
    partial class TagPrivacyControl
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
            this.panelTagsMode = new System.Windows.Forms.Panel();
            this.linkLabelTeams = new System.Windows.Forms.LinkLabel();
            this.distributionTeamsRadio = new System.Windows.Forms.RadioButton();
            this.distributionEveryoneRadio = new System.Windows.Forms.RadioButton();
            this.distributionPrivateRadio = new System.Windows.Forms.RadioButton();
            this.labelVisibleTo = new System.Windows.Forms.Label();
            this.panelTagsMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTagsMode
            // 
            this.panelTagsMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTagsMode.Controls.Add(this.linkLabelTeams);
            this.panelTagsMode.Controls.Add(this.distributionTeamsRadio);
            this.panelTagsMode.Controls.Add(this.distributionEveryoneRadio);
            this.panelTagsMode.Controls.Add(this.distributionPrivateRadio);
            this.panelTagsMode.Location = new System.Drawing.Point(4, 16);
            this.panelTagsMode.Name = "panelTagsMode";
            this.panelTagsMode.Size = new System.Drawing.Size(190, 21);
            this.panelTagsMode.TabIndex = 14;
            // 
            // distributionTeamsRadio
            // 
            this.distributionTeamsRadio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.distributionTeamsRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.distributionTeamsRadio.Font = new System.Drawing.Font("Tahoma", 8F);
            this.distributionTeamsRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.distributionTeamsRadio.Location = new System.Drawing.Point(59, 2);
            this.distributionTeamsRadio.Name = "distributionTeamsRadio";
            this.distributionTeamsRadio.Size = new System.Drawing.Size(55, 17);
            this.distributionTeamsRadio.TabIndex = 1;
            this.distributionTeamsRadio.Text = "Teams";
            this.distributionTeamsRadio.UseVisualStyleBackColor = true;
            this.distributionTeamsRadio.CheckedChanged += new System.EventHandler(this.distributionPublicRadio_CheckedChanged);
            // 
            // distributionEveryoneRadio
            // 
            this.distributionEveryoneRadio.AutoSize = true;
            this.distributionEveryoneRadio.Dock = System.Windows.Forms.DockStyle.Right;
            this.distributionEveryoneRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.distributionEveryoneRadio.Font = new System.Drawing.Font("Tahoma", 8F);
            this.distributionEveryoneRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.distributionEveryoneRadio.Location = new System.Drawing.Point(139, 0);
            this.distributionEveryoneRadio.Name = "distributionEveryoneRadio";
            this.distributionEveryoneRadio.Size = new System.Drawing.Size(51, 21);
            this.distributionEveryoneRadio.TabIndex = 2;
            this.distributionEveryoneRadio.Text = "Public";
            this.distributionEveryoneRadio.UseVisualStyleBackColor = true;
            this.distributionEveryoneRadio.CheckedChanged += new System.EventHandler(this.distributionEveryoneRadio_CheckedChanged);
            // 
            // distributionPrivateRadio
            // 
            this.distributionPrivateRadio.AutoSize = true;
            this.distributionPrivateRadio.Checked = true;
            this.distributionPrivateRadio.Dock = System.Windows.Forms.DockStyle.Left;
            this.distributionPrivateRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.distributionPrivateRadio.Font = new System.Drawing.Font("Tahoma", 8F);
            this.distributionPrivateRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.distributionPrivateRadio.Location = new System.Drawing.Point(0, 0);
            this.distributionPrivateRadio.Name = "distributionPrivateRadio";
            this.distributionPrivateRadio.Size = new System.Drawing.Size(63, 21);
            this.distributionPrivateRadio.TabIndex = 0;
            this.distributionPrivateRadio.TabStop = true;
            this.distributionPrivateRadio.Text = "Discrete";
            this.distributionPrivateRadio.UseVisualStyleBackColor = true;
            this.distributionPrivateRadio.CheckedChanged += new System.EventHandler(this.distributionPrivateRadio_CheckedChanged);
            // 
            // labelVisibleTo
            // 
            this.labelVisibleTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVisibleTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelVisibleTo.Location = new System.Drawing.Point(3, 0);
            this.labelVisibleTo.Name = "labelVisibleTo";
            this.labelVisibleTo.Size = new System.Drawing.Size(98, 13);
            this.labelVisibleTo.TabIndex = 15;
            this.labelVisibleTo.Text = "Subject Privacy";
            // 
            // TagPrivacyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTagsMode);
            this.Controls.Add(this.labelVisibleTo);
            this.Name = "TagPrivacyControl";
            this.Size = new System.Drawing.Size(202, 37);
            this.panelTagsMode.ResumeLayout(false);
            this.panelTagsMode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTagsMode;
        private System.Windows.Forms.LinkLabel linkLabelTeams;
        public System.Windows.Forms.RadioButton distributionTeamsRadio;
        public System.Windows.Forms.RadioButton distributionEveryoneRadio;
        public System.Windows.Forms.RadioButton distributionPrivateRadio;
        private System.Windows.Forms.Label labelVisibleTo;
    }
}
