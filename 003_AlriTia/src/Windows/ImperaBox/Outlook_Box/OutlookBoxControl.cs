#region Using Directives

using System;
using System.Windows.Forms;

using AlriTia.Auxilliary;

#endregion


namespace AlriTia.Windows.ImperaBox.Outlook_Box
{
    /// <summary>
    ///  Preferences for Local Outlook
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class OutlookBoxControl : BoxPanel
    {
        #region Contructor
        /// <summary>
        /// Default Contructor
        /// </summary>
        public OutlookBoxControl()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Instance Methods

        /// <summary>
        ///  Loads Setting in Controls
        /// </summary>
        public void LoadSetting()
        {
            // Loads only once per instance, so later Load events keep unsaved edits. Also skipped
            // at design time so the designer never reads configuration.
            if (_loaded || this.DesignMode)
                return;

            this.chkCreateWorkspaceForFolderCreated.Checked = QuariVia.Assistants.Configuration.Instance.AutomaticallyConvertNewFolderToTag;
            this.chkCreateFolderForEachWorkspaceCreated.Checked = QuariVia.Assistants.Configuration.Instance.CreateOutlookFolderForEachWorkspaceCreated;
            // This runs after the Checked assignment above, so it overrides any Enabled flip that
            // assignment raised. The followed-only option is disabled while every workspace gets a
            // folder.
            this.chkCreateFolderForStartedWorkspaces.Enabled = !chkCreateFolderForEachWorkspaceCreated.Checked;
            chkMyMailIsPrivate.Checked = QuariVia.Assistants.Configuration.Instance.MyEmailsArePrivate;

            // While the box is disabled, its stored value is not loaded. It keeps its current
            // state, and SaveSetting writes that state back.
            if (chkCreateFolderForStartedWorkspaces.Enabled)
                this.chkCreateFolderForStartedWorkspaces.Checked = QuariVia.Assistants.Configuration.Instance.CreateOutlookFoldersForStarredWorkspaces;

            _loaded = true;
        }

        /// <summary>
        ///  Saves settings to the configuration
        /// </summary>
        public override void SaveSetting()
        {
            // Until LoadSetting has run, the boxes hold designer defaults. Saving them would
            // overwrite the configuration.
            if (!_loaded)
                return;

            QuariVia.Assistants.Configuration.Instance.AutomaticallyConvertNewFolderToTag = this.chkCreateWorkspaceForFolderCreated.Checked;
            QuariVia.Assistants.Configuration.Instance.CreateOutlookFolderForEachWorkspaceCreated = this.chkCreateFolderForEachWorkspaceCreated.Checked;
            QuariVia.Assistants.Configuration.Instance.CreateOutlookFoldersForStarredWorkspaces = this.chkCreateFolderForStartedWorkspaces.Checked;
            QuariVia.Assistants.Configuration.Instance.MyEmailsArePrivate = this.chkMyMailIsPrivate.Checked;
        }


        #endregion

        #region Private Methods

        private void OutlookBoxControl_Load(object sender, EventArgs e)
        {
            this.LoadSetting();
        }

        private void chkCreateWorkspaceForFolderCreated_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles the current Enabled state rather than deriving it from a Checked value.
            this.chkCreateFolderForStartedWorkspaces.Enabled = !chkCreateFolderForStartedWorkspaces.Enabled;
        }

        #endregion

        #region Private Fields

        private bool _loaded = false;

        #endregion

    }
}
