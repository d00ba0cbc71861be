/*
 * Turns database change events into notifications for LocalClient32. Link creation and link
 * updates both go to E_NOTIFY_DbLink, and a sync-state change sends its state id to
 * E_NOTIFY_DbContainer. An item change sends its id to E_NOTIFY_DbItemChanged, and a workspace
 * change goes to E_NOTIFY_DbObjectChanged. Each sending handler checks FLAG_DISABLE_NOTIFICATIONS
 * first and passes on only ids and flags.
 */
namespace lbxutl32.Db
{
    using lbxutl32.Db.SyncObjects;
    using lbxutl32.Remote;
    using System.Collections.Generic;

    public static class DBNotify
    {
        /// <summary>
        /// Always false, so every guard below passes and each call reaches LocalClient32.
        /// </summary>
        public static bool FLAG_DISABLE_NOTIFICATIONS
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sends false as the deleted flag, so a new link is reported the same way as a link whose
        /// deleted flag was cleared.
        /// </summary>
        public static void OnNotify_LinkCreated(bool fComposed, long Id, long FromObjId, long FromId, long ToObjId, long ToId)
        {
            if (!FLAG_DISABLE_NOTIFICATIONS)
            {
                LocalClient32.E_NOTIFY_DbLink(Id, false);
            }
        }

        public static void OnNotify_LinkDeleted(long Id, bool fDeleted)
        {
            if (!FLAG_DISABLE_NOTIFICATIONS)
            {
                LocalClient32.E_NOTIFY_DbLink(Id, fDeleted);
            }
        }

        public static void OnNotify_ObjectDeleted(long ItemObjectId, long ItemId, bool fDeleted)
        {
        }

        public static void OnNotify_ObjectModified(MsoItemInfo e, string Field, object Value)
        {
        }

        public static void OnNotify_ObjectModified(syncstate T, long StateId)
        {
            if (!FLAG_DISABLE_NOTIFICATIONS)
            {
                LocalClient32.E_NOTIFY_DbContainer(StateId);
            }
        }

        public static void OnNotify_ObjectModified(long Id, IDictionary<string, object> args)
        {
            if (!FLAG_DISABLE_NOTIFICATIONS)
            {
                LocalClient32.E_NOTIFY_DbItemChanged(Id);
            }
        }

        public static void OnNotify_ItemPostSent(long ItemId)
        {
        }

        public static void OnNotify_WorkspaceChanged(long Id, bool fWorkspace)
        {
            if (!FLAG_DISABLE_NOTIFICATIONS)
            {
                LocalClient32.E_NOTIFY_DbObjectChanged(Id, fWorkspace);
            }
        }
    }
}
