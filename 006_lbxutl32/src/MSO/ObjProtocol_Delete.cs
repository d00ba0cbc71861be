/*
 * Receives object-deleted notifications from EMap and tests for a folder with a positive hub id.
 */
namespace lbxutl32.MSO
{
    using veltatra.MAPI;

    internal static class ObjProtocol_Delete
    {
        public static void Next(long Id, IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e)
        {
            if ((Id > 0L) && (e.ulObjectType == MAPI_OBJTYPE.MAPI_FOLDER))
            {
            }
        }
    }
}
