/*
 * Lists the actions a real-time notification can report, covering tags, content items, members,
 * comments, documents and workspaces.
 */
namespace Talnenor.Server.API
{
    public enum RealTimeNotificationActionType
    {
        /// <summary>
        /// Nothing is the zero default value.
        /// </summary>
        Nothing,
        NewTag,
        ContentItemAdded,
        ContentItemRemoved,
        MemberAdd,
        MemberRemoved,
        NewComment,
        DocumentOpened,
        DocumentClosed,
        DocumentNewVersion,
        TagAdded,
        TagRemoved,
        WorkspaceMerge,
        WorkspaceModified,
        DocumentPublished,
        DocumentUnpublished,
        DocumentSent,
        DocumentReceived
    }
}
