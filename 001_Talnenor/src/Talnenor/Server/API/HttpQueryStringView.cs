namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists all possible WebCenter query string views.
    /// </summary>
    public enum HttpQueryStringView
    {
        /// <summary>
        /// WebCenter/WorkCenter: Workspace/Forum
        /// </summary>
        WorkspaceDiscussions = 2,

        /// <summary>
        /// WebCenter/WorkCenter: Workspace/DocBase
        /// </summary>
        WorkspaceDocuments = 3,

        /// <summary>
        /// WorkCenter: Workspace/ActionBase
        /// </summary>
        WorkspaceActions = 6,

        /// <summary>
        /// WebCenter/WorkCenter: Workspace/TopicBase
        /// </summary>
        WorkspaceTopics = 4,

        /// <summary>
        /// WorkCenter: Workspace/Calendar
        /// </summary>
        WorkspaceMeetings = 15,

        /// <summary>
        /// WebCenter: Mywall/Conference
        /// </summary>
        WallConversations = 9,

        /// <summary>
        /// WebCenter: Mywall/DocBase
        /// </summary>
        WallDocuments = 10,

        /// <summary>
        /// WorkCenter: Mywall/ActionBase
        /// </summary>
        WallTasks = 11,

        /// <summary>
        /// WorkCenter: Mywall/Calendar
        /// </summary>
        WallMeetings = 16,

        /// <summary>
        /// WebCenter/WorkCenter: Mywall/TopicBase
        /// </summary>
        WallTopics = 8,

        /// <summary>
        /// WebCenter: Workspace/Directory
        /// </summary>
        WorkspaceFolders = 18
    }
}
