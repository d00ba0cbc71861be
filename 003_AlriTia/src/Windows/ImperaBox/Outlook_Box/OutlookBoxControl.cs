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
            // The followed-only option also follows ticks of the each-workspace option.
            chkCreateFolderForEachWorkspaceCreated.CheckedChanged += chkCreateWorkspaceForFolderCreated_CheckedChanged;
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

            // The stored value is loaded even while the box is disabled, so SaveSetting writes
            // that value back.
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
            // Derives the Enabled state from the each-workspace option's Checked value.
            this.chkCreateFolderForStartedWorkspaces.Enabled = !chkCreateFolderForEachWorkspaceCreated.Checked;
        }

        #endregion

        #region Private Fields

        private bool _loaded = false;

        #endregion

    }
}
