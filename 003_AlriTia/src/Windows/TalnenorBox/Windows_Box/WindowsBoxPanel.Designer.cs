namespace AlriTia.Windows.TalnenorBox.Windows_Box
{
    partial class WindowsBoxPanel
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
            this.linkLabelPath = new System.Windows.Forms.LinkLabel();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.chkWorkspaceToFolder = new System.Windows.Forms.CheckBox();
            this.chkFolderToWorkspace = new System.Windows.Forms.CheckBox();
            this.chkShareAutomatically = new System.Windows.Forms.CheckBox();
            this.chkAutomaticallyCreateFolderOnlyForFollowed = new System.Windows.Forms.CheckBox();
            this.chkTrackDocumentsInServerFolder = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // linkLabelPath
            // 
            this.linkLabelPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelPath.AutoEllipsis = true;
            this.linkLabelPath.Location = new System.Drawing.Point(16, 17);
            this.linkLabelPath.Name = "linkLabelPath";
            this.linkLabelPath.Size = new System.Drawing.Size(260, 13);
            this.linkLabelPath.TabIndex = 0;
            this.linkLabelPath.TabStop = true;
            this.linkLabelPath.Text = "linkLabel1";
            this.linkLabelPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(282, 12);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // chkWorkspaceToFolder
            // 
            this.chkWorkspaceToFolder.AutoSize = true;
            this.chkWorkspaceToFolder.Location = new System.Drawing.Point(19, 48);
            this.chkWorkspaceToFolder.Name = "chkWorkspaceToFolder";
            this.chkWorkspaceToFolder.Size = new System.Drawing.Size(286, 17);
            this.chkWorkspaceToFolder.TabIndex = 2;
            this.chkWorkspaceToFolder.Text = "Automatically create workspace for each folder created";
            this.chkWorkspaceToFolder.UseVisualStyleBackColor = true;
            // 
            // chkFolderToWorkspace
            // 
            this.chkFolderToWorkspace.AutoSize = true;
            this.chkFolderToWorkspace.Location = new System.Drawing.Point(19, 71);
            this.chkFolderToWorkspace.Name = "chkFolderToWorkspace";
            this.chkFolderToWorkspace.Size = new System.Drawing.Size(286, 17);
            this.chkFolderToWorkspace.TabIndex = 3;
            this.chkFolderToWorkspace.Text = "Automatically create folder for each workspace created";
            this.chkFolderToWorkspace.UseVisualStyleBackColor = true;
            this.chkFolderToWorkspace.CheckedChanged += new System.EventHandler(this.chkFolderToWorkspace_CheckedChanged);
            // 
            // chkShareAutomatically
            // 
            this.chkShareAutomatically.AutoSize = true;
            this.chkShareAutomatically.Location = new System.Drawing.Point(19, 117);
            this.chkShareAutomatically.Name = "chkShareAutomatically";
            this.chkShareAutomatically.Size = new System.Drawing.Size(213, 17);
            this.chkShareAutomatically.TabIndex = 29;
            this.chkShareAutomatically.Text = "Synch my folders with the [cloud name] ";
            this.chkShareAutomatically.UseVisualStyleBackColor = true;
            // 
            // chkAutomaticallyCreateFolderOnlyForFollowed
            // 
            this.chkAutomaticallyCreateFolderOnlyForFollowed.AutoSize = true;
            this.chkAutomaticallyCreateFolderOnlyForFollowed.Location = new System.Drawing.Point(19, 94);
            this.chkAutomaticallyCreateFolderOnlyForFollowed.Name = "chkAutomaticallyCreateFolderOnlyForFollowed";
            this.chkAutomaticallyCreateFolderOnlyForFollowed.Size = new System.Drawing.Size(289, 17);
            this.chkAutomaticallyCreateFolderOnlyForFollowed.TabIndex = 30;
            this.chkAutomaticallyCreateFolderOnlyForFollowed.Text = "Automatically create folder only for followed workspaces";
            this.chkAutomaticallyCreateFolderOnlyForFollowed.UseVisualStyleBackColor = true;
            // 
            // chkTrackDocumentsInServerFolder
            // 
            this.chkTrackDocumentsInServerFolder.AutoSize = true;
            this.chkTrackDocumentsInServerFolder.Location = new System.Drawing.Point(19, 140);
            this.chkTrackDocumentsInServerFolder.Name = "chkTrackDocumentsInServerFolder";
            this.chkTrackDocumentsInServerFolder.Size = new System.Drawing.Size(186, 17);
            this.chkTrackDocumentsInServerFolder.TabIndex = 31;
            this.chkTrackDocumentsInServerFolder.Text = "Track documents in server folders";
            this.chkTrackDocumentsInServerFolder.UseVisualStyleBackColor = true;
            // 
            // WindowsBoxPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkTrackDocumentsInServerFolder);
            this.Controls.Add(this.chkAutomaticallyCreateFolderOnlyForFollowed);
            this.Controls.Add(this.chkShareAutomatically);
            this.Controls.Add(this.chkFolderToWorkspace);
            this.Controls.Add(this.chkWorkspaceToFolder);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.linkLabelPath);
            this.Name = "WindowsBoxPanel";
            this.Size = new System.Drawing.Size(370, 170);
            this.Load += new System.EventHandler(this.WindowsBoxPanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkLabelPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.CheckBox chkWorkspaceToFolder;
        private System.Windows.Forms.CheckBox chkFolderToWorkspace;
        private System.Windows.Forms.CheckBox chkShareAutomatically;
        private System.Windows.Forms.CheckBox chkAutomaticallyCreateFolderOnlyForFollowed;
        private System.Windows.Forms.CheckBox chkTrackDocumentsInServerFolder;
    }
}
