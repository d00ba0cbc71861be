/*
 * Shows how one folder is linked to a workspace: an icon, a link that either offers to add the
 * folder or opens the workspace, a "shared with" link, a delete button and a tags strip. The
 * InitWorkspace, InitWindowsFolder and InitOutlookFolder entry points all end in Refresh, which
 * clears the cached workspace tag, URL and share count, resolves and checks the ids, and picks one
 * of three layouts. User actions change data through the assistant singletons and then call
 * RefreshMe, which reruns Refresh with the stored ids and H1/H2. SetUIFacade has to be called
 * before dialogs or tag actions are used, because they dereference UIFacade.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using QuariVia.Data;
using AlriTia;
using AlriTia.Windows;
using QuariVia.Extentions;
using static AlriTia.Extra.More.Generics;
using Diagnostic;

namespace AlriTia.Controls.Folder_Strip
{
    [Auxilliary.UIFacadeAssigned(false)]
    [Auxilliary.UsingUIFacade(true)]
    public partial class FolderStrip : UserControl, IUseUIFacade
    {
        /// <summary>
        /// Stays null until SetUIFacade is called.
        /// </summary>
        UIFacade _uiFacade = null;
        public UIFacade UIFacade
        {
            get
            {
                return _uiFacade;
            }
            private set
            {
                _uiFacade = value;
            }
        }
        /// <summary>
        /// The facade is also passed to the tags strip, so its quick actions use the same facade as
        /// this control.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
            if (tagsToolStrip1 != null) tagsToolStrip1.SetUIFacade(facade);
        }

        string m_WorkspaceURL = null;
        string folderLocation = null;

        /// <summary>
        /// -1 means "not counted yet". SharedWithCount fills it on demand, and Refresh sets it back
        /// to -1.
        /// </summary>
        int m_SharedWithCount = -1;

        public FolderStrip()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, true);
        }

        /// <summary>
        /// Passes the current facade to the tags strip, which is still null if SetUIFacade has not
        /// been called yet.
        /// </summary>
        private void FolderStrip_Load(object sender, EventArgs e)
        {
            if (tagsToolStrip1 != null) tagsToolStrip1.SetUIFacade(this.UIFacade);
        }

        long ObjectID
        {
            get;
            set;
        }

        long WorkspaceID
        {
            get;
            set;
        }

        ITag m_Workspace;
        /// <summary>
        /// Built from WorkspaceID on the first read and cached in m_Workspace. Refresh, VerifySpace
        /// and the delete handlers set the field to null, so the next read builds it again. Callers
        /// here treat a null result as "no workspace".
        /// </summary>
        ITag Workspace
        {
            get
            {
                if (m_Workspace == null)
                {
                    m_Workspace = QuariVia.Assistants.ElementsFactory.Instance.GenerateTag(WorkspaceID);
                }
                return m_Workspace;
            }
        }

        public long OutlookID
        {
            get;
            private set;
        }

        bool ConnectedWorkspace// Whether or not the folder is connected to a workspace id
        {
            get;
            set;
        }

        /// <summary>
        /// Null means "not loaded". The getter then fetches the discussions URL for the current
        /// WorkspaceID, so assigning null forces a reload.
        /// </summary>
        string WorkspaceURL
        {
            get
            {
                if (m_WorkspaceURL == null)
                    m_WorkspaceURL =
                        QuariVia.Assistants.Tagging.Instance.GetWorkspaceDiscussionsUrl(WorkspaceID);
                return m_WorkspaceURL;
            }
            set
            {
                m_WorkspaceURL = value;
            }
        }

        /// <summary>
        /// Setting the object as a representor of the workspace with which it is connected
        /// </summary>
        void SetTemplate()
        {
            // The share link is hidden first and shown again only when Workspace resolves. In the
            // else branch SetConnectedWorkspace sets the link text to the caption, and
            // SetWorkspaceIcon then overwrites it with "Open … online". The later call's text is
            // the one that stays.
            lnkSharedWith.Visible = false;
            if (Workspace == null)
            {
                SetNoWorkspaceUI();
            }
            else
            {
                WorkspaceURL =
                    QuariVia.Assistants.Tagging.Instance.GetWorkspaceDiscussionsUrl(WorkspaceID);
                lnkSharedWith.Visible = true;
                SetConnectedWorkspace();
                SetWorkspaceIcon();
            }
        }

        /// <summary>
        /// Zero routes template and removal calls to the Outlook-style branches. InitWindowsFolder
        /// fills it from the folder path and, when that lookup finds nothing, stores a newly
        /// generated ID afterwards.
        /// </summary>
        long MyCollaborationSpaceID
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps the current H1/H2 and passes OutlookID 0, so Refresh uses the given workspace id
        /// unchanged.
        /// </summary>
        public void InitWorkspace(long _ObjectID, long _WorkspaceID)
        {
            Refresh(H1, H2, _ObjectID, _WorkspaceID, 0);

        }

        public void InitWindowsFolder(string FolderLocation)
        {
            folderLocation = FolderLocation; 

            // A result of 0 means no collaboration space is registered for this path.
            MyCollaborationSpaceID = QuariVia.Drivers.LocalDriversEngine.Instance.GetCollaborationSpaceIDByURL(FolderLocation);
            if (MyCollaborationSpaceID == 0)
            {
                // Zero ids produce the no-workspace layout. The ID is generated only after this
                // Refresh, which does not read it.
                Refresh(H1, H2, 0, 0, 0);
                MyCollaborationSpaceID = QuariVia.DataEngine.Instance.GenerateID();
            }
            else
            {
                // For a known space, the space id is resolved first, then that space's tag object
                // id, and both are passed to Refresh.
                long spaceID = QuariVia.Drivers.LocalDriversEngine.Instance.GetSpaceID(MyCollaborationSpaceID);
                long objectID = QuariVia.Assistants.Tagging.Instance.GetTagObjectID(spaceID);
                Refresh(H1, H2, objectID, spaceID, 0);
            }
        }

        string GetFolderName()
        {
            // Returns the last path segment, for example "C:\Docs\Reports" gives "Reports", and ""
            // when no location was set.
            if (string.IsNullOrEmpty(folderLocation)) return "";
            else return System.IO.Path.GetFileName(folderLocation);
        }

        public void InitOutlookFolder(string OutlookFolderName, long CategoryID)
        {
            // The tag id is looked up by category and folder name, and CategoryID is then passed
            // on as the ObjectID.
            long workspaceID = QuariVia.Assistants.Tagging.Instance.GetTagID(CategoryID, OutlookFolderName);
            InitWorkspace(CategoryID, workspaceID);
        }


        void SetNoWorkspaceUI()
        {
            lnkWebPage.Text = "Add this folder to Allavel";
            lnkWebPage.Visible = true;
            // Trace with the designer values: link at X 39, width 130, puts the delete button at
            // 209; the tags label moves from 180 by 153+40 to 373. PlaceModify then moves both
            // again.
            exDelete1.Location = new System.Drawing.Point(lnkWebPage.Location.X + lnkWebPage.Width + 40, exDelete1.Location.Y);
            labelRelatedTags.Location = new System.Drawing.Point(labelRelatedTags.Location.X + labelRelatedTags.Width + 40, labelRelatedTags.Location.Y);
            PlaceModify();

            // Layout is suspended while the delete button, the connected-only links and the tags
            // strip are hidden and the icon is reset.
            this.SuspendLayout();
            exDelete1.Visible = false;
            
            pictureBox1.Image = global::AlriTia.Properties.Resources.NotConnected1;
            
            lnkSharedWith.Visible = false;
            labelRelatedTags.Visible = false;
            tagsToolStrip1.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// Counts rows in the links table that are not deleted (Deleted 0 or NULL), have
        /// linktype_id 2 and point to WorkspaceID. The count is only taken once m_Workspace is
        /// loaded; before that the getter returns -1 without caching. In Refresh, SetTemplate reads
        /// Workspace before this property is read.
        /// </summary>
        int SharedWithCount
        {
            get
            {
                if (m_SharedWithCount == -1 && m_Workspace != null)
                {
                    m_SharedWithCount =
                        QuariVia.DataEngine.Instance.TableCount("links",
                        "(Deleted = 0 OR Deleted IS NULL) AND linktype_id = 2 AND to_item_id = " + WorkspaceID);
                }
                return m_SharedWithCount;
            }
        }

        void SetWorkspaceIcon()
        {

            if (Workspace == null)
            {
                lnkWebPage.Text = "Add this folder to Allavel";
                // The delete button goes 10px after the link and the tags label 10px after the
                // button. Example: link X 39, width 130 gives the button X 179; its fixed width 17
                // gives the label X 206.
                exDelete1.Location = new System.Drawing.Point(lnkWebPage.Location.X + lnkWebPage.Width + 10, exDelete1.Location.Y);
                labelRelatedTags.Location = new System.Drawing.Point(exDelete1.Location.X + exDelete1.Width + 10, labelRelatedTags.Location.Y);
            }
            else
            {

                lnkWebPage.Text = "Open " + this.Workspace.Caption + " online";
                exDelete1.Visible = true;
                exDelete1.Location = new System.Drawing.Point(lnkWebPage.Location.X + lnkWebPage.Width + 10, exDelete1.Location.Y);
                labelRelatedTags.Location = new System.Drawing.Point(exDelete1.Location.X + exDelete1.Width + 10, labelRelatedTags.Location.Y);
                pictureBox1.Image = global::AlriTia.Properties.Resources.FolderWorkspace32;

                toolTip1.SetToolTip(pictureBox1, "Workspace");
            }
        }

        /// <summary>
        /// True only when, after checks, ObjectID is 0 while WorkspaceID is positive.
        /// </summary>
        bool CategoryMode
        {
            get;
            set;
        }

        /// <summary>
        /// With ObjectID 0, WorkspaceID is checked as a category; otherwise it is checked as a tag.
        /// Either failure sets WorkspaceID to 0 (and ObjectID in the tag case), so Refresh then
        /// shows the no-workspace layout.
        /// </summary>
        private void VerifySpace()
        {

            if (ObjectID == 0)
            {
                if (!QuariVia.Assistants.Tagging.Instance.CategoryExists(WorkspaceID))
                {
                    m_Workspace = null;
                    WorkspaceID = 0;
                }
            }
            else
            {
                if (!QuariVia.Assistants.Tagging.Instance.TagExists(WorkspaceID, true))
                {
                    WorkspaceID = 0;
                    ObjectID = 0;
                }
            }
        }

        /// <summary>
        /// H1 and H2 are not read by this control; they are only handed back to
        /// SetWorkspaceTemplate, RemoveConnectedWorkspace and later Refresh calls.
        /// </summary>
        int H1
        {
            get;
            set;
        }

        int H2
        {
            get;
            set;
        }

        public void Refresh(int _H1, int _H2, long _ObjectID, long _WorkspaceID, long _OutlookID)
        {
            // Returns early on a disposing or disposed control, because the child controls below
            // would then be touched after disposal.
            if (Disposing || IsDisposed) return;
            H1 = _H1;
            H2 = _H2;

            BoxesSpacesDic.Clear();

            System.Diagnostics.Debug.WriteLine("ObjectID=" + _ObjectID + " Workspace=" + _WorkspaceID + " OutlookID=" + _OutlookID);

            OutlookID = _OutlookID;
            // With an OutlookID the workspace id argument is replaced by the stateid that syncobj
            // holds for it (extid match); with OutlookID 0 the caller's own id is kept.
            long id = _OutlookID != 0 ? GetWorkspaceId : _WorkspaceID;
            _WorkspaceID = id;
            // Clears every cache so the properties reload from the new ids.
            m_SharedWithCount = -1;
            m_Workspace = null;
            lnkSharedWith.Visible = false;

            OutlookID = _OutlookID;
            WorkspaceURL = null;
            m_Workspace = null;
            ObjectID = _ObjectID;
            WorkspaceID = _WorkspaceID;
            // When no object id was given, it is taken from the workspace tag. If it stays 0 while
            // WorkspaceID is valid, the category layout below is used.
            if (ObjectID == 0) ObjectID = QuariVia.Assistants.Tagging.Instance.GetTagObjectID(WorkspaceID);
            VerifySpace();

            ConnectedWorkspace = WorkspaceID > 0;

             CategoryMode = false;
            // Three layouts: category (ObjectID 0, WorkspaceID > 0) hides both links and shows the
            // not-connected icon; no workspace calls SetNoWorkspaceUI; connected calls SetTemplate
            // and then shows the share text and the tags.
            if (ObjectID == 0 && WorkspaceID > 0)
            {
                pictureBox1.Image = global::AlriTia.Properties.Resources.NotConnected1;
                CategoryMode = true;
                lnkSharedWith.Visible = false;

                lnkWebPage.Visible = false;
            }
            else
            {

                if (!ConnectedWorkspace)
                {

                    SetNoWorkspaceUI();
                    lnkSharedWith.Visible = false;
                }
                else
                {
                    SetTemplate();
                    // Example: a count of 3 gives "Shared with 3 people"; a count of 0 or -1 gives
                    // "Share folder content".
                    if (SharedWithCount > 0)
                        lnkSharedWith.Text = "Shared with " + SharedWithCount + " people";
                    else
                        lnkSharedWith.Text = "Share folder content";
                    lnkSharedWith.Visible = true;
                    labelRelatedTags.Visible = true;
                    tagsToolStrip1.Visible = true;

                    // Fills the tags strip from the workspace's own tags; a null list hides that
                    // line.
                    if (Workspace != null) UpdateTagsLine(Workspace, Workspace.Tags);
                }
            }
        }

        private void lnkWebPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Set on every left click, before the branch.
                QuariVia.Assistants.Configuration.Instance.Step2Done = true;

                if (this.WorkspaceID == 0)
                {
                    // ConnectedWorkspace is set from WorkspaceID in Refresh, which an unlink runs
                    // too.
                    if (this.ConnectedWorkspace)
                        AlriTia.Proxies.OutlookProxy.CheckAndAlertWorkspaceDegrading(this.WorkspaceID);
                    // Only strips without a collaboration space create a template here; for other
                    // strips this click does nothing more.
                    if (this.MyCollaborationSpaceID == 0)
                        QuariVia.Assistants.General.Instance.SetWorkspaceTemplate(this.OutlookID, H1, H2, !this.ConnectedWorkspace);
                }
                else
                {
                    OpenWebPage();
                }

            }
            else if (e.Button == MouseButtons.Right)
            {
                if (Workspace != null)
                {
                    // The menu is built from Workspace through UIFacade, so the facade must
                    // already be set.
                    AlriTia.Proxies.ContextMenusManager.OpenMenu(Cursor.Position, Proxies.ElementMenusVisitorManager.Convert(Workspace, this.UIFacade),"FolderStrip");
                }
            }
        }

        /// <summary>
        /// Removal must run while WorkspaceID still holds the old id; the callers zero it
        /// afterwards.
        /// </summary>
        private void RemoveWorkspace()
        {
            if (MyCollaborationSpaceID == 0)
                QuariVia.Assistants.General.Instance.RemoveConnectedWorkspace(this.OutlookID, H1, H2, this.WorkspaceID);
            else
            {
                QuariVia.Assistants.General.Instance.RemoveOutlookConnectedWorkspace(WorkspaceID);
            }
        }

        /// <summary>
        /// Same work as the left-click branch of lnkWebPage when no workspace is set.
        /// </summary>
        private void discreteWorkspaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ConnectedWorkspace)
                AlriTia.Proxies.OutlookProxy.CheckAndAlertWorkspaceDegrading(this.WorkspaceID);
            if (this.MyCollaborationSpaceID == 0)
                QuariVia.Assistants.General.Instance.SetWorkspaceTemplate(this.OutlookID, H1, H2, !this.ConnectedWorkspace);
        }

        private void RefreshMe()
        {
            // When OutlookID is nonzero, Refresh replaces the stored WorkspaceID with the syncobj
            // value, so zeroing WorkspaceID before this call has no effect in that case.
            Refresh(H1, H2, this.ObjectID, this.WorkspaceID, this.OutlookID);
        }

        /// <summary>
        /// Same steps, in the same order, as exDelete1_Click.
        /// </summary>
        private void noWorkspaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveWorkspace();
            WorkspaceID = 0;
            m_WorkspaceURL = null;
            m_Workspace = null;
            RefreshMe();
        }
        
        private void SetConnectedWorkspace()
        {
            // Dereferences Workspace, so this may only be called when it is non-null, as
            // SetTemplate ensures.
            string typeName =
                QuariVia.Assistants.Tagging.Instance.GetCategoryName(Workspace.ObjectID);
            lnkWebPage.Visible = true;
            lnkWebPage.Text = Workspace.Caption;
           PlaceModify();
        }

        /// <summary>
        /// Maps menu items to space ids. It is created on first use and cleared at the start of
        /// every Refresh.
        /// </summary>
        Dictionary<ToolStripMenuItem, long> m_BoxesSpacesDic = null;

        private Dictionary<ToolStripMenuItem, long> BoxesSpacesDic
        {
            get
            {
                if (m_BoxesSpacesDic == null)
                    m_BoxesSpacesDic = new Dictionary<ToolStripMenuItem, long>();
                return m_BoxesSpacesDic;
            }
        }

        private void PlaceModify()
        {
            // Places the delete button 10px after the link and 2px higher. The tags label is
            // shifted right by its own width plus 40 from wherever it currently is.
            exDelete1.Location = new Point(lnkWebPage.Location.X + lnkWebPage.Width + 10,
                lnkWebPage.Location.Y - 2);

            labelRelatedTags.Location = new System.Drawing.Point(labelRelatedTags.Location.X + labelRelatedTags.Width + 40, labelRelatedTags.Location.Y);
        }

        private void connectToExistingWorkspaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConnectToExistingWorkspace();
        }

        private void lnkSharedWith_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenShareWith();
        }


        void OpenWebPage()
        {
            QuariVia.Drivers.LocalDriversEngine.Instance.OpenWorkspacePage(WorkspaceID);
        }

        /// <summary>
        /// Opens the members dialog for Workspace; the result comes back through _SysOnShareFolder.
        /// </summary>
        private void OpenShareWith()
        {
            DialogsAssistant.ManageMembersDialog(this.Handle,
                Workspace, _SysOnShareFolder);
        }

        private void _SysOnShareFolder(object sender, EventArgs<List<IShareWith>> e)
        {
            QuariVia.Assistants.Tagging.Instance.ModifyMembers(e.Item, Workspace);
            // RefreshMe builds a new Workspace instance, so the Workspace.ID passed to the driver
            // below comes from the reloaded tag.
            RefreshMe();
            QuariVia.Drivers.LocalDriversEngine.Instance.ModifyWorkspaceMembers_Call(Workspace.ID);
            
        }

        /// <summary>
        /// Shows a single-selection workspace picker in a non-modal window owned by this control;
        /// the choice arrives in OnTagSelected. Any exception is passed to Errors.OnError and not
        /// rethrown.
        /// </summary>
        [Updated("Dana", "3/1/2013", Comment = "Added choise between SelectWorkspacesControl and SelectWorkspacesAndFoldersControl in case of document")]
        void ConnectToExistingWorkspace()
        {
            try
            {
                var connect = this.UIFacade.Dialogs.SelectWorkspacesControl(280, null, false, false,null ,OnTagSelected);
                connect.Tree.MultiSelectEnabled = false;
                connect.Dock = DockStyle.Fill;
                var win = DialogsAssistant.GetWindow<AlriTia.Windows.Abstracts.DialogBase>(
                    DialogsAssistant.PutOnBackground(connect,
                    AlriTia.Extra.MoreQuameLia.Theme.Backgrounds.DialogBackground),
                    FormStartPosition.CenterScreen, new System.Drawing.Size(300, 310));
                win.Title = "Select Workspace to Connect";
                win.Show(new DialogsAssistant.DialogParent(this.Handle));
            }
            catch (Exception exp)
            {
                Errors.OnError(this, exp);
            }
        }

        public long GetWorkspaceId
        {
            get
            {
                // Takes the stateid of the first syncobj row whose extid equals OutlookID.
                return QuariVia.DataEngine.Instance.ExecuteScalar<long>("Select stateid from syncobj where extid = " + OutlookID + " LIMIT 1");
            }
        }
        private void ValidateSyncObj()
        {
            try
            {
                // Control.Invoke runs RefreshMe on the UI thread. Its failures, such as the
                // control's handle not being created yet, end up in the catch.
                this.Invoke(new MethodInvoker(RefreshMe));
            }
            catch (Exception exp)
            {
                Errors.OnError(this, exp);
            }
        }

        private void OnTagSelected(object sender, EventArgs<List<ITag>> e)
        {
            // Only the first selected tag is used; an empty list or an id of 0 or less does
            // nothing.
            if (e.Item.Count == 0) return;
            long id = e.Item[0].ID;
            if (id > 0)
            {
                if (WorkspaceID == 0)
                { 
                    // When there is no workspace yet, a template is created first and its id is
                    // read back from syncobj for OutlookID. If that still gives 0, nothing is
                    // tagged.
                    QuariVia.Assistants.General.Instance.SetWorkspaceTemplate(this.OutlookID, H1, H2, !this.ConnectedWorkspace);
                    WorkspaceID = QuariVia.DataEngine.Instance.ExecuteScalar<long>("Select stateid from syncobj where extid = " + OutlookID);
                }
                if (WorkspaceID > 0)
                {
                    QuariVia.Assistants.Tagging.Instance.Tag((long)QuariVia.Assistants.SystemObjects.Folders, WorkspaceID, id);
                    // The control is not refreshed here; it stays as it is until another call to
                    // Refresh.
                    QuariVia.Drivers.LocalDriversEngine.Instance.ModifyWorkspace_Call(WorkspaceID);
                    
                }
            }
        }

        private void ShareWorkspace()
        {
            
            // When not connected, strips without a collaboration space create a template; others
            // open the member dialog and refresh.
            if (!ConnectedWorkspace)
            {
                if (this.MyCollaborationSpaceID == 0)
                    QuariVia.Assistants.General.Instance.SetWorkspaceTemplate(this.OutlookID, H1, H2, ConnectedWorkspace == false);
                else
                {
                    OpenShareWith();
                    RefreshMe();
                }
            }
            else
            {
                OpenShareWith();
            }
        }

        private void OnWorkspaceModified(object sender, DialogsAssistant.DialogResultEventArgs e)
        {
            RefreshMe();
        }

        private void exEdit1_Click(object sender, EventArgs e)
        {
            // Workspace must be a TagClass instance; otherwise the cast throws
            // InvalidCastException.
            this.UIFacade.ManageFacade.ModifyWorkspaceDialog(IntPtr.Zero, true, (QuariVia.Data.TagClass)Workspace, OnWorkspaceModified);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no workspace this opens the picker; otherwise it starts sharing.
            if (Workspace == null) ConnectToExistingWorkspace();
            else ShareWorkspace();
        }

        private void exDelete1_Click(object sender, EventArgs e)
        {
            // Removes first, because RemoveWorkspace reads the current WorkspaceID, then clears
            // the ids and caches and redraws.
            RemoveWorkspace();
            WorkspaceID = 0;
            m_WorkspaceURL = null;
            m_Workspace = null;
            RefreshMe();
        }

        public void UpdateTagsLine(IData header, List<QuariVia.Data.ITag> line)
        {
            ToolStripItem addBox;
            if (line != null)
            { 
                // The quick-action item (width 320, filter matching header.ID) is built only when
                // there is a header. Its PerformClick becomes EmptyTagLinkAction, which
                // labelRelatedTags and the strip's empty caption invoke. With a null header the
                // earlier action stays in place.
                addBox = header != null ?
                    UIFacade.FactoryQuickActions.TagActionInstance(Handle, header, 320, w => w.ID == header.ID, true, OnUserSelectedTags) : null;
                if (addBox != null)
                { tagsToolStrip1.EmptyTagLinkAction =
                        new Action(addBox.PerformClick);
                }

                tagsToolStrip1.ReloadFirstLine(addBox, line, header);
                tagsToolStrip1.FirstLineVisible = true;
            }
            else
            {
                tagsToolStrip1.FirstLineVisible = false;
            }
        }

        private void OnUserSelectedTags(object sender, EventArgs<List<QuariVia.Data.ITag>> e)
        {
            if (Disposing || IsDisposed) return;
            // Replaces the in-memory tags, saves them, redraws the line and notifies the driver. A
            // null selection clears the tags, and UpdateTagsLine then hides the line.
            Workspace.Tags.Clear();
            if (e.Item != null)
            {
                Workspace.Tags.AddRange(e.Item);
            }
            QuariVia.Assistants.Tagging.Instance.SetElementTags(Workspace.ObjectID, Workspace.ID, e.Item); 
            UpdateTagsLine(Workspace, e.Item);
            QuariVia.Drivers.LocalDriversEngine.Instance.ModifyWorkspace_Call(WorkspaceID);
        }


        private void labelRelatedTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Nothing happens until UpdateTagsLine has stored an action.
            if (tagsToolStrip1.EmptyTagLinkAction != null) tagsToolStrip1.EmptyTagLinkAction.Invoke();
        }
    }
}
