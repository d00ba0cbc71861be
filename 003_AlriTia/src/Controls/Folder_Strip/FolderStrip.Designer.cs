namespace AlriTia.Controls.Folder_Strip
{
    partial class FolderStrip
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
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lnkWebPage = new System.Windows.Forms.LinkLabel();
            this.lnkSharedWith = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelRelatedTags = new System.Windows.Forms.LinkLabel();
            this.exDelete1 = new AlriTia.SimpleControls.Buttons.ExDelete();
            this.tagsToolStrip1 = new AlriTia.Controls.Complex.Tags.TagsToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.NotConnected1;
            this.pictureBox1.Location = new System.Drawing.Point(1, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 30);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lnkWebPage
            // 
            this.lnkWebPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkWebPage.AutoSize = true;
            this.lnkWebPage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkWebPage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkWebPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkWebPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lnkWebPage.Location = new System.Drawing.Point(39, 0);
            this.lnkWebPage.Name = "lnkWebPage";
            this.lnkWebPage.Size = new System.Drawing.Size(130, 13);
            this.lnkWebPage.TabIndex = 5;
            this.lnkWebPage.TabStop = true;
            this.lnkWebPage.Text = "Add this folder to Allavel";
            this.toolTip1.SetToolTip(this.lnkWebPage, "Open the workspace");
            this.lnkWebPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebPage_LinkClicked);
            // 
            // lnkSharedWith
            // 
            this.lnkSharedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSharedWith.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lnkSharedWith.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkSharedWith.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSharedWith.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lnkSharedWith.Location = new System.Drawing.Point(39, 18);
            this.lnkSharedWith.Name = "lnkSharedWith";
            this.lnkSharedWith.Size = new System.Drawing.Size(120, 14);
            this.lnkSharedWith.TabIndex = 12;
            this.lnkSharedWith.TabStop = true;
            this.lnkSharedWith.Text = "Shared with X People";
            this.lnkSharedWith.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSharedWith_LinkClicked);
            // 
            // labelRelatedTags
            // 
            this.labelRelatedTags.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labelRelatedTags.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelRelatedTags.LinkArea = new System.Windows.Forms.LinkArea(21, 6);
            this.labelRelatedTags.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.labelRelatedTags.Location = new System.Drawing.Point(180, 1);
            this.labelRelatedTags.Name = "labelRelatedTags";
            this.labelRelatedTags.Size = new System.Drawing.Size(153, 13);
            this.labelRelatedTags.TabIndex = 15;
            this.labelRelatedTags.TabStop = true;
            this.labelRelatedTags.Text = "&Part of Workspaces (modify):";
            this.labelRelatedTags.UseCompatibleTextRendering = true;
            this.labelRelatedTags.Visible = false;
            this.labelRelatedTags.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelRelatedTags_LinkClicked);
            // 
            // exDelete1
            // 
            this.exDelete1.BackColor = System.Drawing.Color.Transparent;
            this.exDelete1.Location = new System.Drawing.Point(280, 1);
            this.exDelete1.MaximumSize = new System.Drawing.Size(17, 16);
            this.exDelete1.MinimumSize = new System.Drawing.Size(17, 16);
            this.exDelete1.Name = "exDelete1";
            this.exDelete1.ShowFocus = false;
            this.exDelete1.Size = new System.Drawing.Size(17, 16);
            this.exDelete1.TabIndex = 15;
            this.exDelete1.TabStop = false;
            this.exDelete1.Click += new System.EventHandler(this.exDelete1_Click);
            // 
            // tagsToolStrip1
            // 
            this.tagsToolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tagsToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.tagsToolStrip1.EmptyGroupLinkAction = null;
            this.tagsToolStrip1.EmptyTagCaption = "Click here to add to workspaces";
            this.tagsToolStrip1.EmptyTagLinkAction = null;
            this.tagsToolStrip1.FirstLineVisible = true;
            this.tagsToolStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tagsToolStrip1.Location = new System.Drawing.Point(180, 13);
            this.tagsToolStrip1.MinimumSize = new System.Drawing.Size(153, 24);
            this.tagsToolStrip1.Name = "tagsToolStrip1";
            this.tagsToolStrip1.Size = new System.Drawing.Size(210, 24);
            this.tagsToolStrip1.TabIndex = 16;
            this.tagsToolStrip1.Visible = false;
            // 
            // FolderStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.exDelete1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lnkWebPage);
            this.Controls.Add(this.lnkSharedWith);
            this.Controls.Add(this.tagsToolStrip1);
            this.Controls.Add(this.labelRelatedTags);
            this.Name = "FolderStrip";
            this.Size = new System.Drawing.Size(413, 32);
            this.Load += new System.EventHandler(this.FolderStrip_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel lnkWebPage;
        private System.Windows.Forms.LinkLabel lnkSharedWith;
        private System.Windows.Forms.ToolTip toolTip1;
        private AlriTia.SimpleControls.Buttons.ExDelete exDelete1;
        private System.Windows.Forms.LinkLabel labelRelatedTags;
        private AlriTia.Controls.Complex.Tags.TagsToolStrip tagsToolStrip1;
    }
}
