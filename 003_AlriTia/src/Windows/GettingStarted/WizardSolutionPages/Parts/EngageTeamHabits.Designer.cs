namespace AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts
{
  partial class EngageTeamHabits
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.labelTitle = new System.Windows.Forms.Label();
      this.checkboxWindows = new System.Windows.Forms.CheckBox();
      this.checkboxOutlook = new System.Windows.Forms.CheckBox();
      this.checkboxSendWorkspaces = new System.Windows.Forms.CheckBox();
      this.checkboxGetWorkspaces = new System.Windows.Forms.CheckBox();
      this.linkLocationLocal = new System.Windows.Forms.LinkLabel();
      this.checkBoxWorkspacesTeam = new System.Windows.Forms.CheckBox();
      this.checkBoxWorkspacePublic = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
      this.labelTitle.AutoSize = true;
      this.labelTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.labelTitle.Location = new System.Drawing.Point(11, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(230, 13);
      this.labelTitle.TabIndex = 16;
      this.labelTitle.Text = "Step 1 : How do you keep your content?";
      this.labelTitle.UseMnemonic = false;
      // 
      // checkboxWindows
      // 
      this.checkboxWindows.AutoSize = true;
      this.checkboxWindows.Font = new System.Drawing.Font("Tahoma", 8F);
      this.checkboxWindows.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.checkboxWindows.Location = new System.Drawing.Point(36, 43);
      this.checkboxWindows.Name = "checkboxWindows";
      this.checkboxWindows.Size = new System.Drawing.Size(137, 17);
      this.checkboxWindows.TabIndex = 19;
      this.checkboxWindows.Text = "In my Windows Folders";
      this.checkboxWindows.UseVisualStyleBackColor = true;
      this.checkboxWindows.CheckedChanged += new System.EventHandler(this.checkboxes_CheckedChanged);
      // 
      // checkboxOutlook
      // 
      this.checkboxOutlook.AutoSize = true;
      this.checkboxOutlook.Font = new System.Drawing.Font("Tahoma", 8F);
      this.checkboxOutlook.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.checkboxOutlook.Location = new System.Drawing.Point(36, 20);
      this.checkboxOutlook.Name = "checkboxOutlook";
      this.checkboxOutlook.Size = new System.Drawing.Size(131, 17);
      this.checkboxOutlook.TabIndex = 18;
      this.checkboxOutlook.Text = "In my Outlook Folders";
      this.checkboxOutlook.UseVisualStyleBackColor = true;
      this.checkboxOutlook.CheckedChanged += new System.EventHandler(this.checkboxes_CheckedChanged);
      // 
      // checkboxSendWorkspaces
      // 
      this.checkboxSendWorkspaces.AutoSize = true;
      this.checkboxSendWorkspaces.Font = new System.Drawing.Font("Tahoma", 8F);
      this.checkboxSendWorkspaces.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.checkboxSendWorkspaces.Location = new System.Drawing.Point(36, 102);
      this.checkboxSendWorkspaces.Name = "checkboxSendWorkspaces";
      this.checkboxSendWorkspaces.Size = new System.Drawing.Size(213, 17);
      this.checkboxSendWorkspaces.TabIndex = 21;
      this.checkboxSendWorkspaces.Text = "I want others to receive my workspace";
      this.checkboxSendWorkspaces.UseVisualStyleBackColor = true;
      this.checkboxSendWorkspaces.CheckedChanged += new System.EventHandler(this.checkboxes_CheckedChanged);
      // 
      // checkboxGetWorkspaces
      // 
      this.checkboxGetWorkspaces.AutoSize = true;
      this.checkboxGetWorkspaces.Font = new System.Drawing.Font("Tahoma", 8F);
      this.checkboxGetWorkspaces.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.checkboxGetWorkspaces.Location = new System.Drawing.Point(36, 79);
      this.checkboxGetWorkspaces.Name = "checkboxGetWorkspaces";
      this.checkboxGetWorkspaces.Size = new System.Drawing.Size(221, 17);
      this.checkboxGetWorkspaces.TabIndex = 20;
      this.checkboxGetWorkspaces.Text = "I want to receive workspace from others";
      this.checkboxGetWorkspaces.UseVisualStyleBackColor = true;
      this.checkboxGetWorkspaces.CheckedChanged += new System.EventHandler(this.checkboxes_CheckedChanged);
      // 
      // linkLocationLocal
      // 
      this.linkLocationLocal.Enabled = false;
      this.linkLocationLocal.Font = new System.Drawing.Font("Tahoma", 8.25F);
      this.linkLocationLocal.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
      this.linkLocationLocal.Location = new System.Drawing.Point(55, 63);
      this.linkLocationLocal.Name = "linkLocationLocal";
      this.linkLocationLocal.Size = new System.Drawing.Size(336, 13);
      this.linkLocationLocal.TabIndex = 22;
      this.linkLocationLocal.TabStop = true;
      this.linkLocationLocal.Text = browseLocation;
      this.linkLocationLocal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLocationLocal_LinkClicked);
      // 
      // checkBoxWorkspacesTeam
      // 
      this.checkBoxWorkspacesTeam.AutoSize = true;
      this.checkBoxWorkspacesTeam.Font = new System.Drawing.Font("Tahoma", 8F);
      this.checkBoxWorkspacesTeam.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.checkBoxWorkspacesTeam.Location = new System.Drawing.Point(36, 148);
      this.checkBoxWorkspacesTeam.Name = "checkBoxWorkspacesTeam";
      this.checkBoxWorkspacesTeam.Size = new System.Drawing.Size(238, 17);
      this.checkBoxWorkspacesTeam.TabIndex = 23;
      this.checkBoxWorkspacesTeam.Text = "I want to share my workspace with my team";
      this.checkBoxWorkspacesTeam.UseVisualStyleBackColor = true;
      this.checkBoxWorkspacesTeam.CheckedChanged += new System.EventHandler(this.checkboxes_CheckedChanged);
      // 
      // checkBoxWorkspacePublic
      // 
      this.checkBoxWorkspacePublic.AutoSize = true;
      this.checkBoxWorkspacePublic.Enabled = false;
      this.checkBoxWorkspacePublic.Font = new System.Drawing.Font("Tahoma", 8F);
      this.checkBoxWorkspacePublic.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.checkBoxWorkspacePublic.Location = new System.Drawing.Point(58, 125);
      this.checkBoxWorkspacePublic.Name = "checkBoxWorkspacePublic";
      this.checkBoxWorkspacePublic.Size = new System.Drawing.Size(215, 17);
      this.checkBoxWorkspacePublic.TabIndex = 24;
      this.checkBoxWorkspacePublic.Text = "I want my workspaces public by default";
      this.checkBoxWorkspacePublic.UseVisualStyleBackColor = true;
      this.checkBoxWorkspacePublic.CheckedChanged += new System.EventHandler(this.checkboxes_CheckedChanged);
      // 
      // EngageTeamHabits
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.checkBoxWorkspacePublic);
      this.Controls.Add(this.checkBoxWorkspacesTeam);
      this.Controls.Add(this.linkLocationLocal);
      this.Controls.Add(this.checkboxSendWorkspaces);
      this.Controls.Add(this.checkboxGetWorkspaces);
      this.Controls.Add(this.checkboxWindows);
      this.Controls.Add(this.checkboxOutlook);
      this.Controls.Add(this.labelTitle);
      this.Name = "EngageMSTeamHabits";
      this.Size = new System.Drawing.Size(403, 171);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.CheckBox checkboxWindows;
    private System.Windows.Forms.CheckBox checkboxOutlook;
    private System.Windows.Forms.CheckBox checkboxSendWorkspaces;
    private System.Windows.Forms.CheckBox checkboxGetWorkspaces;
    private System.Windows.Forms.LinkLabel linkLocationLocal;
    private System.Windows.Forms.CheckBox checkBoxWorkspacesTeam;
    private System.Windows.Forms.CheckBox checkBoxWorkspacePublic;
  }
}
