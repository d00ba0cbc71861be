using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;
using QuariVia.Data;

namespace QuariVia.Drivers
{
    public class FolderContentWatcherEventArgs : EventArgs
    {
        public FolderContentWatcherEventArgs(FolderContentWatcherEventAction action, string path, long collaborationSpaceID)
        {
            Action = action;
            Path = path;
            CollaborationSpaceID = collaborationSpaceID;
        }

        public FolderContentWatcherEventAction Action { get; private set; }
        public string Path { get; private set; }
        public long CollaborationSpaceID { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ShellCommunicationEventArgs : EventArgs
    {
        public ShellCommunicationEventArgs(ShellEventType command, long space, bool isFile, IntPtr parent)
        {
            Command = command;
            Space = space;
            IsFile = isFile;
            Parent = parent;
        }

        public ShellEventType Command { get; private set; }
        public long Space { get; private set; }
        public bool IsFile { get; private set; }
        public IntPtr Parent { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Local folders and files connected to workspaces and documents (table CollaborationSpaces:
    /// id, ImperaID, ImperaType 2 = workspace / else document, Location).
    /// </summary>
    public sealed class LocalDriversEngine
    {
        public static readonly LocalDriversEngine Instance = new LocalDriversEngine();

        public delegate void SendBalloonCommunicationDelegate(string message);

        public static event EventHandler<FolderContentWatcherEventArgs> Catching;
        public static event SendBalloonCommunicationDelegate SendBalloonCommunication;

        private readonly Dictionary<long, FileSystemWatcher> watchers = new Dictionary<long, FileSystemWatcher>();

        private LocalDriversEngine() { }

        private static Dictionary<string, object> P(string n, object v) { return new Dictionary<string, object> { { n, v } }; }

        private static void Balloon(string message)
        {
            var h = SendBalloonCommunication;
            if (h != null) h(message);
        }

        #region Spaces
        public long GetCollaborationSpaceIDByURL(string location)
        {
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM CollaborationSpaces WHERE Location = @l LIMIT 1", P("@l", location ?? ""));
        }

        /// <summary>The workspace or document a space stands for.</summary>
        public long GetSpaceID(long collaborationSpaceID)
        {
            return DataEngine.Instance.ExecuteScalar<long>("SELECT ImperaID FROM CollaborationSpaces WHERE id = " + collaborationSpaceID + " LIMIT 1");
        }

        /// <summary>Adds a CollaborationSpaces row for a local folder or file and returns its id.</summary>
        public long CreateCollaborationSpace(string location, long imperaID, int imperaType)
        {
            long id = DataEngine.Instance.GenerateID();
            DataEngine.Instance.CreateRow("CollaborationSpaces", new Dictionary<string, object> { { "id", id }, { "ImperaID", imperaID }, { "ImperaType", imperaType }, { "Location", location ?? "" } });
            return id;
        }

        /// <summary>Watches every connected local folder; changes are raised through Catching.</summary>
        public void InitializeLiveBox()
        {
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT id, Location FROM CollaborationSpaces WHERE ImperaType = 2"))
                foreach (DataRow r in dt.Rows)
                    Watch(DataEngine.ConvertValue<long>(r["id"]), DataEngine.ConvertValue<string>(r["Location"]));
        }

        private void Watch(long spaceID, string folder)
        {
            if (watchers.ContainsKey(spaceID) || string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return;
            var w = new FileSystemWatcher(folder) { IncludeSubdirectories = false };
            w.Created += (s, e) => Raise(FolderContentWatcherEventAction.Added, e.FullPath, spaceID);
            w.Deleted += (s, e) => Raise(FolderContentWatcherEventAction.Removed, e.FullPath, spaceID);
            w.Changed += (s, e) => Raise(FolderContentWatcherEventAction.Changed, e.FullPath, spaceID);
            w.EnableRaisingEvents = true;
            watchers[spaceID] = w;
        }

        private static void Raise(FolderContentWatcherEventAction action, string path, long spaceID)
        {
            var h = Catching;
            if (h != null) h(Instance, new FolderContentWatcherEventArgs(action, path, spaceID));
        }

        /// <summary>Handles a queued folder event: new files become documents of the folder's workspace.</summary>
        public void OnWatcherCatch(FolderContentWatcherEventArgs e)
        {
            if (e == null || e.Cancel) return;
            long workspaceID = GetSpaceID(e.CollaborationSpaceID);
            switch (e.Action)
            {
                case FolderContentWatcherEventAction.Added:
                    if (File.Exists(e.Path) && Explore.Instance.GetDocumentExploredID(e.Path) == 0)
                        FilesManager.Instance.AddLocalFile(e.Path, workspaceID);
                    break;
                case FolderContentWatcherEventAction.Removed:
                    long doc = Explore.Instance.GetDocumentExploredID(e.Path);
                    if (doc > 0) OnDeletingDocument(doc);
                    break;
                case FolderContentWatcherEventAction.Changed:
                    long changed = Explore.Instance.GetDocumentExploredID(e.Path);
                    if (changed > 0) NerveCenter.Instance.FireElementUpdated((long)SystemObjects.Documents, changed, DataUpdateType.DataChanged);
                    break;
            }
        }

        /// <summary>A local folder was added through the shell: connect it to the workspace and watch it.</summary>
        public void OnAddingLocalFolderToLiveDox(string location, long workspaceID, long collaborationSpaceID)
        {
            Watch(collaborationSpaceID, location);
            if (Directory.Exists(location))
                foreach (var f in Directory.GetFiles(location))
                    if (Explore.Instance.GetDocumentExploredID(f) == 0)
                        FilesManager.Instance.AddLocalFile(f, workspaceID);
            Balloon("Folder '" + Path.GetFileName((location ?? "").TrimEnd(Path.DirectorySeparatorChar)) + "' is connected to workspace '" + Tagging.Instance.GetTagName(workspaceID) + "'.");
        }

        public void OnRenameFolder(long collaborationSpaceID) { OnSpaceMoved(collaborationSpaceID); }
        public void OnRenameFile(long collaborationSpaceID) { OnSpaceMoved(collaborationSpaceID); }

        private void OnSpaceMoved(long collaborationSpaceID)
        {
            long id = GetSpaceID(collaborationSpaceID);
            int type = DataEngine.Instance.ExecuteScalar<int>("SELECT ImperaType FROM CollaborationSpaces WHERE id = " + collaborationSpaceID + " LIMIT 1");
            NerveCenter.Instance.FireElementUpdated(type == 2 ? Tagging.Instance.GetTagObjectID(id) : (long)SystemObjects.Documents, id, DataUpdateType.Move);
        }

        public void HandleDocumentChanged(long collaborationSpaceID)
        {
            NerveCenter.Instance.FireElementUpdated((long)SystemObjects.Documents, GetSpaceID(collaborationSpaceID), DataUpdateType.DataChanged);
        }

        public void OnContentItemChanged(long itemID)
        {
            NerveCenter.Instance.FireElementUpdated(DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM contentitems WHERE id = " + itemID + " LIMIT 1"), itemID, DataUpdateType.DataChanged);
        }

        public void OnDeletingDocument(long documentID)
        {
            DataEngine.Instance.ExecuteSQL("DELETE FROM CollaborationSpaces WHERE ImperaType <> 2 AND ImperaID = " + documentID);
            General.Instance.DeleteItem((long)SystemObjects.Documents, documentID);
        }
        #endregion

        #region Workspaces
        /// <summary>Asks for the workspace to be created on the server: marks it for the next sync (under its parent).</summary>
        public void CreateWorkspace_Call(long categoryID, long workspaceID, string name, string uid, long parentID)
        {
            var values = new Dictionary<string, object> { { "synched", 0 }, { "isworkspace", 1 } };
            if (parentID > 0) values.Add("selfparent", parentID);
            DataEngine.Instance.ModifyRow("tags", values, "[id]=" + workspaceID);
            NerveCenter.Instance.FireElementUpdated(categoryID, workspaceID, DataUpdateType.Existence);
            ServiceCommunication.Instance.SynchronizeCollaboration();
        }

        public void ModifyWorkspace_Call(long workspaceID) { NerveCenter.Instance.FireElementUpdated(Tagging.Instance.GetTagObjectID(workspaceID), workspaceID, DataUpdateType.DataChanged); }
        public void ModifyWorkspaceMembers_Call(long workspaceID) { ModifyWorkspace_Call(workspaceID); }
        /// <summary>A workspace (tag) or category the manage dialog renamed, moved or deleted goes with the next sync; a
        /// deleted category takes its deleted tags along.</summary>
        public void WorkspaceChangedByManage(long workspaceID, bool isWorkspace)
        {
            var id = new Dictionary<string, object> { { "@id", workspaceID } };
            if (isWorkspace) DataEngine.Instance.ExecuteSQL("UPDATE tags SET synched = 0 WHERE id = @id", id);
            else if (DataEngine.Instance.ExecuteSQL("UPDATE tagstypes SET synched = 0 WHERE id = @id", id))
                DataEngine.Instance.ExecuteSQL("UPDATE tags SET synched = 0 WHERE objectid = @id AND deleted = 1 AND (SELECT deleted FROM tagstypes WHERE id = @id) = 1", id);
            ModifyWorkspace_Call(workspaceID);
        }
        public void OnManageClosed() { Tagging.Instance.OnTagChanged(null); }

        public string GetWorkspaceURL(long workspaceID) { return workspaceID <= 0 ? "" : Tagging.Instance.GetWorkspaceDocumentsUrl(workspaceID); }
        public string GetDocumentURL(string uid) { return string.IsNullOrEmpty(uid) ? "" : Configuration.Instance.PortalURL() + "portalpage.aspx?qry=doc" + Uri.EscapeDataString(uid); }
        public string GetContactURL(long contactID) { return Configuration.Instance.PortalURL() + "portalpage.aspx?qry=usr" + contactID; }

        public void OpenWorkspacePage(long workspaceID) { ProcessAssistant.Instance.Start(GetWorkspaceURL(workspaceID)); }
        public void OpenWorkspacePageByWorkspaceID(long workspaceID) { OpenWorkspacePage(workspaceID); }
        public void OpenShadowWorkspacePage(long itemID)
        {
            long shadow = DataEngine.Instance.ExecuteScalar<long>("SELECT shadowof FROM contentitems WHERE id = " + itemID + " LIMIT 1");
            OpenWorkspacePage(shadow > 0 ? shadow : itemID);
        }
        /// <summary>Opens the page of the item's shadow workspace (documents get one when missing).</summary>
        public void OpenShadowWorkspacePage(long objectID, long itemID)
        {
            if (General.Instance.IsBaseDocument(objectID)) OpenDocumentShadowWorkspacePage(itemID);
            else OpenShadowWorkspacePage(itemID);
        }

        public void OpenDocumentShadowWorkspacePage(long documentID) { OpenWorkspacePage(ActionItems.Instance.VerifyDocumentShadow(documentID)); }
        public void OpenContactPage(long contactID) { ProcessAssistant.Instance.Start(GetContactURL(contactID)); }
        public void BrowseOnline(ThinDocumentClass document) { if (document != null) ProcessAssistant.Instance.Start(GetDocumentURL(document.UID)); }
        public void BrowseOnline(IData document) { var d = document as BaseDocumentClass; if (d != null) ProcessAssistant.Instance.Start(GetDocumentURL(d.UID)); }

        /// <summary>Latest workspace changes: the newest items linked into each workspace.</summary>
        public List<WorkspaceFeedItemClass> GetRecentNotifications()
        {
            var list = new List<WorkspaceFeedItemClass>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT contentitems.id, contentitems.objectid, contentitems.caption, contentitems.recieved, contentitems.sender, contentitems.uid, tags.id AS wsid, tags.caption AS wsname FROM links INNER JOIN contentitems ON links.from_item_id = contentitems.id INNER JOIN tags ON links.to_item_id = tags.id WHERE tags.isworkspace = 1 AND (links.deleted IS NULL OR links.deleted = 0) ORDER BY contentitems.recieved DESC LIMIT 50"))
                foreach (DataRow r in dt.Rows)
                    list.Add(new WorkspaceFeedItemClass
                    {
                        ItemID = DataEngine.ConvertValue<long>(r["id"]), ObjectID = DataEngine.ConvertValue<long>(r["objectid"]), News = DataEngine.ConvertValue<string>(r["caption"]),
                        Time = DataEngine.ConvertValue<DateTime>(r["recieved"]), SenderID = DataEngine.ConvertValue<long>(r["sender"]), UID = DataEngine.ConvertValue<string>(r["uid"]),
                        WorkspaceID = DataEngine.ConvertValue<long>(r["wsid"]), WorkspaceName = DataEngine.ConvertValue<string>(r["wsname"])
                    });
            return list;
        }
        #endregion

        #region SharePoint
        public void IsSharePointInitialized(out bool initialized) { initialized = !string.IsNullOrEmpty(Configuration.Instance.SharePointHost); }
        public void IsSharePointAvailable(out bool available) { bool i; IsSharePointInitialized(out i); available = i && !Configuration.Instance.DisableServer; }
        public string GenerateSharePointMySiteURL() { return Configuration.Instance.SharePointHost.TrimEnd('/') + "/" + Configuration.Instance.SharePointMySiteRelativeURL.TrimStart('/'); }
        public string GenerateSharePointCommunitiesSiteURL() { return Configuration.Instance.SharePointHost.TrimEnd('/') + "/" + Configuration.Instance.sharePoint_CommunitiesSiteRelativeURL.TrimStart('/'); }
        /// <summary>Self check used by the test form: true when the local tables answer.</summary>
        public bool Test() { return DataEngine.Instance.TableCount("CollaborationSpaces") >= 0; }
        #endregion
    }

    /// <summary>Files of connected folders: adding, removing and refreshing documents.</summary>
    public sealed class FilesManager
    {
        public static readonly FilesManager Instance = new FilesManager();

        private FilesManager() { }

        /// <summary>Stores a local file as a document and adds it to the workspace (if any); returns its id.</summary>
        public long AddLocalFile(string path, long workspaceID)
        {
            long id = DataEngine.Instance.GenerateID();
            string uid = General.Instance.GenerateRootUID();
            DataEngine.Instance.CreateRow("documents", new Dictionary<string, object>
            {
                { "id", id }, { "objectid", (long)SystemObjects.Documents }, { "uid", uid }, { "rootuid", uid }, { "name", Path.GetFileName(path) },
                { "extension", Path.GetExtension(path).TrimStart('.') }, { "LocalNetworkLocation", path }, { "creator", General.Instance.MyUserID }, { "crdate", DateTime.Now }, { "deleted", 0 }, { "synched", 0 }
            });
            if (workspaceID > 0)
                Tagging.Instance.Tag((long)SystemObjects.Documents, id, Tagging.Instance.GetTag(workspaceID));
            return id;
        }

        /// <summary>The space's file becomes a stored document (the space then points at it).</summary>
        public void AddFileToLiveBox_Call(long collaborationSpaceID)
        {
            string location = ShellFilesManager.Instance.GetURL(collaborationSpaceID);
            long doc = LocalDriversEngine.Instance.GetSpaceID(collaborationSpaceID);
            if (doc <= 0 && File.Exists(location))
            {
                doc = Explore.Instance.GetDocumentExploredID(location);
                if (doc <= 0) doc = AddLocalFile(location, 0);
                DataEngine.Instance.ModifyRow("CollaborationSpaces", new Dictionary<string, object> { { "ImperaID", doc } }, "[id]=" + collaborationSpaceID);
            }
        }

        public void AddFileToWorkspace_Call(long documentID, long collaborationSpaceID, long workspaceID)
        {
            if (documentID <= 0) { AddFileToLiveBox_Call(collaborationSpaceID); documentID = LocalDriversEngine.Instance.GetSpaceID(collaborationSpaceID); }
            if (documentID > 0 && workspaceID > 0)
                Tagging.Instance.Tag((long)SystemObjects.Documents, documentID, Tagging.Instance.GetTag(workspaceID));
        }

        public void OnRemoveDocument(long collaborationSpaceID)
        {
            long doc = LocalDriversEngine.Instance.GetSpaceID(collaborationSpaceID);
            if (doc > 0)
                General.Instance.DeleteItem((long)SystemObjects.Documents, doc);
        }

        /// <summary>Tells the views that the file or folder at the location changed.</summary>
        public void Refresh(string location)
        {
            long doc = Explore.Instance.GetDocumentExploredID(location);
            if (doc > 0)
                NerveCenter.Instance.FireElementUpdated((long)SystemObjects.Documents, doc, DataUpdateType.DataChanged);
        }
    }
}
