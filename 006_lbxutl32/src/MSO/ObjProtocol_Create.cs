/*
 * Handles created-object notifications for folders only. It opens the parent folder by store and
 * parent entry id. When that folder is the Inbox, it opens the created object and wraps it as a
 * message to read its Connected property. The parent folder is released afterwards.
 */
namespace lbxutl32.MSO
{
    using veltatra.MAPI;

    internal static class ObjProtocol_Create
    {
        public static void Next(IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e)
        {
            if (e.ulObjectType == MAPI_OBJTYPE.MAPI_FOLDER)
            {
                CFolder folder = new CFolder(MAPISUPPORT.Session.GetObject(e.SEntryId, e.PEntryId), true);
                if (((folder.Info != null) && folder.Info.IsInbox))
                {
                    using (MAPIOBJECT msg = MAPISUPPORT.Session.GetObject(e.SEntryId, e.PEntryId, e.EntryId))
                    {
                        if (null != msg)
                        {
                            using (CMessage message = new CMessage(msg, false))
                            {
                                bool connected = message.Connected;
                            }
                        }
                    }
                }
                folder.Release();
            }
        }
    }
}
