/*
 * Settings panel for Windows folder syncing: on Load it copies five configuration flags into its
 * checkboxes once, and SaveSetting writes them back only after that load has happened. The path in
 * the link label is set by browsing and opened by clicking.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Windows.ImperaBox;

namespace AlriTia.Windows.TalnenorBox.Windows_Box
{
    [ToolboxItem(false)]
    public partial class WindowsBoxPanel : BoxPanel
    {
        /// <summary>
        /// Set only after a real load; SaveSetting checks it so unloaded checkbox defaults never
        /// overwrite the configuration.
        /// </summary>
        private bool _loaded = false;

        public WindowsBoxPanel()
        {
            InitializeComponent();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the path only when it names an existing directory; otherwise the click does
            // nothing.
            if (System.IO.Directory.Exists(linkLabelPath.Text))
                QuariVia.Assistants.ProcessAssistant.Instance.Start(linkLabelPath.Text);
        }

        private void WindowsBoxPanel_Load(object sender, EventArgs e)
        {
            LoadSetting();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            var fbDialog = new System.Windows.Forms.FolderBrowserDialog { ShowNewFolderButton = true};
            DialogResult result = fbDialog.ShowDialog();
            // Cancelling leaves the current path unchanged.
            if (DialogResult.OK != result) return;
            linkLabelPath.Text = fbDialog.SelectedPath;
        }

        public void LoadSetting()
        {
            if (_loaded) return;
            // In the designer, returns before loading, leaving _loaded false so SaveSetting writes
            // nothing.
            if (DesignMode) return;
            
            this.chkFolderToWorkspace.Checked = QuariVia.Assistants.Configuration.Instance.CreateWindowsFoldersForMyWorkspaces;
            this.chkWorkspaceToFolder.Checked = QuariVia.Assistants.Configuration.Instance.CreateWorkspaceForWindowsFoldersCreated;
            this.chkAutomaticallyCreateFolderOnlyForFollowed.Checked = QuariVia.Assistants.Configuration.Instance.CreateWindowsFoldersForMyWorkspacesOnlyFollowed;
            this.chkShareAutomatically.Checked = QuariVia.Assistants.Configuration.Instance.AutomateTalnenorBoxWebFolders;
            this.chkTrackDocumentsInServerFolder.Checked = QuariVia.Assistants.Configuration.Instance.AddPackagesToWindowsFoldersContent;

            // Fills the placeholder in the designer text once, since the _loaded guard stops a
            // second replace.
            this.chkShareAutomatically.Text = this.chkShareAutomatically.Text.Replace("[cloud name]", "LiveDox");
            
            _loaded = true;
        }

        public override void SaveSetting()
        {
            if (!_loaded) return;
            
            QuariVia.Assistants.Configuration.Instance.CreateWindowsFoldersForMyWorkspaces = this.chkFolderToWorkspace.Checked;
            QuariVia.Assistants.Configuration.Instance.CreateWorkspaceForWindowsFoldersCreated = this.chkWorkspaceToFolder.Checked;
            QuariVia.Assistants.Configuration.Instance.AutomateTalnenorBoxWebFolders = this.chkShareAutomatically.Checked;
            QuariVia.Assistants.Configuration.Instance.CreateWindowsFoldersForMyWorkspacesOnlyFollowed = this.chkAutomaticallyCreateFolderOnlyForFollowed.Checked;
            QuariVia.Assistants.Configuration.Instance.AddPackagesToWindowsFoldersContent = this.chkTrackDocumentsInServerFolder.Checked;
        }

        private void chkFolderToWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            // The 'only followed' option is enabled only while folder creation for every workspace
            // is unchecked; LoadSetting's assignment also raises this when the value changes.
            this.chkAutomaticallyCreateFolderOnlyForFollowed.Enabled = !this.chkFolderToWorkspace.Checked;
        }
    }
}
