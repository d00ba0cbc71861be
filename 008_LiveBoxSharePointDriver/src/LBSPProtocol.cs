using System.Linq;

namespace LiveBoxSharePointDriver
{
    /// <summary>
    /// share-/inbox.addin.data.AllaVel2Load53.IDataProtocol
    /// </summary>
    public static class LBSPProtocol
    {
        #region parameters
        
        /// <summary>
        /// Web property bag key holding the next version number for a shadow workspace.
        /// </summary>
        public const string ShadowWeb_SubUIDsCounter = "LBWorkspaceSubUIDsCounter";

        /// <summary>
        /// The shadow workspace template is looked up through the LiveBoxShadowWorkspace entry.
        /// </summary>
        public enum LBSiteTemplate { LiveBoxWorkspace, LBCommunityWorkspace, LiveBoxShadowWorkspace, LBFolder, LBSubFolder };

        public enum ListNames
        {
            Tasks,
            Calendar
        }

        // list names
        /// <summary>
        /// the name of the Folders list
        /// </summary>
        public const string FoldersListName = "FoldersList";
        public const string ShadowsListName = "ShadowsList";

        // NOTE: using this default name for the Shadow web instead of a dedicated default list
        /// <summary>
        /// the name of Shadows list
        /// </summary>
        public const string ShadowsWebName = "Shadows";

        // parent list titles
        public class ListTitles
        {
            /// <summary>
            /// the constant value of Shared Documents
            /// </summary>
            public const string SharedDocuments = "Shared Documents";
        }

        public class Fields
        {
            public const string LatestVersionUrl = "_lb_latestversionurl";
            public const string LatestVersionName = "_lb_latestversionname";
            public const string LatestVersionLiveBoxUID = "_lb_latestVersionLiveBoxUID";
            /// <summary>
            /// The pending fields are written before an upload, alongside the plain latest-version
            /// fields; the two sets use separate keys.
            /// </summary>
            public const string PendingLatestVersionUrl = "_lb_pendinglatestversionurl";
            public const string PendingLatestVersionName = "_lb_pendinglatestversionname";
            public const string PendingLatestVersionLiveBoxUID = "_lb_pendingLatestVersionLiveBoxUID";

            public class ShadowList
            {
                public const string FilePath = "FilePath";
                public const string ParentUID = "ParentUID";
                public const string ListTitle = "ListTitle";
                public const string Title = "Title";
                public const string URL = "URL";
                public const string Status = "Status";
            }
        }
        #endregion

        #region identifiers
        /// <summary>
        /// LiveBox UID field internal name
        /// </summary>
        public const string LiveBoxUID = "LiveBoxUID";
        /// <summary>
        /// shadow root LiveBox UID field internal name
        /// </summary>
        public const string RootUID = "ShadowUID";
        /// <summary>
        /// shadow LiveBox UID field internal name
        /// </summary>
        public const string ShadowUID = "ShadowUID";
        /// <summary>
        /// the parent UID field for shadow & repositories
        /// </summary>
        public const string ParentUID = "ParentUID";
        #endregion

        #region server strings
        /// <summary>
        /// status value to identify an update from the client           
        /// </summary>
        public const string ItemStatus_FromClient = "FromClient";
        #endregion

        #region site templates
        /// <summary>
        /// Declared as decimal, so it converts to int only by an explicit cast.
        /// </summary>
        public const decimal PersonalSiteObjectId = 3000;

        #endregion

        #region Folder list params

        // the title of the library
        public const string FoldersListFields_Title = "Title";
        // the title of the library
        public const string FoldersListFields_ListTitle = "ListTitle";
        // the parent Path (DOS sub) of the library
        public const string FoldersListFields_FolderPath = "FolderPath";        
        // the UID of the parent document
        public const string FoldersListFields_ParentUID = "ParentUID";
        // type of the parent (is it a library or a sub folder size)
        public const string FoldersListFields_ParentType = "ParentType";
        // url to the library
        public const string FoldersListFields_URL = "URL";
        // status of the record
        public const string FoldersListFields_Status = "Status";

        public enum ContainerType
	    {
            Workspace,
            Folder,
            SubFolder,
            CommunityWorkspace,
            NoContainer
	    }
        #endregion
    }
}
