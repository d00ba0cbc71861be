/*
 * Routes MAPI notifications into the sync layer. An object notification first resolves the item's
 * hub id, then goes by event type to the move, delete or create handler. Other event types are
 * dropped, and the create handler gets no id. A table notification with a valid row opens the
 * object named by the row's first three columns and synchronizes it as a message.
 */
namespace lbxutl32.MSO
{
    using veltatra;
    using veltatra.MAPI;

    public static class EMap
    {
        public static void Next(IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e)
        {
            long id = lbxutl32.Db.SyncUtil.HubId(e.SEntryId, e.ParentIdEx, e.EntryIdEx, string.Empty, e.ulObjectType, false);
            switch (e.ulEventType)
            {
                case MAPI_fnev.fnevObjectMoved:
                    ObjProtocol_Move.Next(id, pMdb, e);
                    return;

                case MAPI_fnev.fnevObjectDeleted:
                    ObjProtocol_Delete.Next(id, pMdb, e);
                    return;

                case MAPI_fnev.fnevObjectCreated:
                    ObjProtocol_Create.Next(pMdb, e);
                    return;
            }
        }

        public static void Next(IMAPITABLE pTbl, TABLE_NOTIFICATION e)
        {
            if (e.row.Valid)
            {
                IMAPIOBJECT ppvObj;
                if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetObject(new object[] { e.row[0].NativeValue, e.row[1].NativeValue, e.row[2].NativeValue }, out ppvObj)))
                {
                    using (MAPIOBJECT msg = new MAPIOBJECT(ppvObj))
                    {
                        using (CMessage message = new CMessage(msg, false))
                        {
                            // The message is marked as submitted and its header is bound before
                            // Synchronize reads it.
                            message.submittedex = true;
                            message.BindHeader();
                            lbxutl32.Db.Synchronizer.Synchronize(message);
                        }
                    }
                }
            }
        }
    }
}
