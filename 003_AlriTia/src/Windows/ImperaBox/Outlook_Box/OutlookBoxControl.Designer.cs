namespace AlriTia.Windows.ImperaBox.Outlook_Box
{
    partial class OutlookBoxControl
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
            this.chkCreateWorkspaceForFolderCreated = new System.Windows.Forms.CheckBox();
            this.chkCreateFolderForEachWorkspaceCreated = new System.Windows.Forms.CheckBox();
            this.chkCreateFolderForStartedWorkspaces = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkMyMailIsPrivate = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkCreateWorkspaceForFolderCreated
            // 
            this.chkCreateWorkspaceForFolderCreated.AutoSize = true;
            this.chkCreateWorkspaceForFolderCreated.Location = new System.Drawing.Point(13, 15);
            this.chkCreateWorkspaceForFolderCreated.Name = "chkCreateWorkspaceForFolderCreated";
            this.chkCreateWorkspaceForFolderCreated.Size = new System.Drawing.Size(326, 17);
            this.chkCreateWorkspaceForFolderCreated.TabIndex = 0;
            this.chkCreateWorkspaceForFolderCreated.Text = "Automatically create workspace for each Outlook folder created";
            this.chkCreateWorkspaceForFolderCreated.UseVisualStyleBackColor = true;
            this.chkCreateWorkspaceForFolderCreated.CheckedChanged += new System.EventHandler(this.chkCreateWorkspaceForFolderCreated_CheckedChanged);
            // 
            // chkCreateFolderForEachWorkspaceCreated
            // 
            this.chkCreateFolderForEachWorkspaceCreated.AutoSize = true;
            this.chkCreateFolderForEachWorkspaceCreated.Location = new System.Drawing.Point(13, 38);
            this.chkCreateFolderForEachWorkspaceCreated.Name = "chkCreateFolderForEachWorkspaceCreated";
            this.chkCreateFolderForEachWorkspaceCreated.Size = new System.Drawing.Size(326, 17);
            this.chkCreateFolderForEachWorkspaceCreated.TabIndex = 1;
            this.chkCreateFolderForEachWorkspaceCreated.Text = "Automatically create Outlook folder for each workspace created";
            this.chkCreateFolderForEachWorkspaceCreated.UseVisualStyleBackColor = true;
            // 
            // chkCreateFolderForStartedWorkspaces
            // 
            this.chkCreateFolderForStartedWorkspaces.AutoSize = true;
            this.chkCreateFolderForStartedWorkspaces.Location = new System.Drawing.Point(13, 61);
            this.chkCreateFolderForStartedWorkspaces.Name = "chkCreateFolderForStartedWorkspaces";
            this.chkCreateFolderForStartedWorkspaces.Size = new System.Drawing.Size(329, 17);
            this.chkCreateFolderForStartedWorkspaces.TabIndex = 3;
            this.chkCreateFolderForStartedWorkspaces.Text = "Automatically create Outlook folder only for followed workspaces";
            this.chkCreateFolderForStartedWorkspaces.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(30, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(391, 57);
            this.label1.TabIndex = 2;
            this.label1.Text = "Keep using your Outlook folders. Any content in your folders will be added automa" +
                "tically to the workspaces.";
            // 
            // chkMyMailIsPrivate
            // 
            this.chkMyMailIsPrivate.AutoSize = true;
            this.chkMyMailIsPrivate.Location = new System.Drawing.Point(13, 84);
            this.chkMyMailIsPrivate.Name = "chkMyMailIsPrivate";
            this.chkMyMailIsPrivate.Size = new System.Drawing.Size(198, 17);
            this.chkMyMailIsPrivate.TabIndex = 4;
            this.chkMyMailIsPrivate.Text = "Make all my emails private as default";
            this.chkMyMailIsPrivate.UseVisualStyleBackColor = true;
            // 
            // OutlookBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkMyMailIsPrivate);
            this.Controls.Add(this.chkCreateFolderForStartedWorkspaces);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkCreateFolderForEachWorkspaceCreated);
            this.Controls.Add(this.chkCreateWorkspaceForFolderCreated);
            this.Name = "OutlookBoxControl";
            this.Size = new System.Drawing.Size(400, 138);
            this.Load += new System.EventHandler(this.OutlookBoxControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkCreateWorkspaceForFolderCreated;
        private System.Windows.Forms.CheckBox chkCreateFolderForEachWorkspaceCreated;
        private System.Windows.Forms.CheckBox chkCreateFolderForStartedWorkspaces;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkMyMailIsPrivate;
    }
}
