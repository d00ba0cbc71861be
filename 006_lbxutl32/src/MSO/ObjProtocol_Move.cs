namespace lbxutl32.MSO
{
    using lbxutl32.Db;
    using System;
    using System.Collections.Generic;
    using veltatra.MAPI;

    /// <summary>
    /// Handles folder moves: resyncs both the new and the old parent, then rewrites hub, content
    /// and tag links.
    /// </summary>
    internal static class ObjProtocol_Move
    {
        public static void Next(long Id, IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e)
        {
            // Only folders already known to the hub (id above zero) are handled; other object
            // types are ignored.
            if ((Id > 0L) && (e.ulObjectType == MAPI_OBJTYPE.MAPI_FOLDER))
            {
                long num;
                CFolder folder = new CFolder(MAPISUPPORT.Session.GetObject(e.SEntryId, e.PEntryId), true);
                // Moves into the outbox or sent items are skipped entirely.
                if ((folder.Info != null) && !(folder.Info.FLAG_OUTBOX || folder.Info.IsSentItems))
                {
                    CFolder folder2 = new CFolder(MAPISUPPORT.Session.GetObject(e.SEntryId, e.OldParentId), true);
                    // Both parents must sync to a positive id; num, the new parent's id, becomes
                    // the hub's Parent field.
                    if (((num = Synchronizer.Synchronize(folder)) > 0L) && (Synchronizer.Synchronize(folder2) > 0L))
                    {
                        // EntryId is preferred, with EntryIdEx as the fallback when it is null or
                        // empty.
                        ModifyHubInfo(Id, e.SEntryId, e.PEntryId, !string.IsNullOrEmpty(e.EntryId) ? e.EntryId : e.EntryIdEx, num);
                        ModifySysInfo(Id, folder, folder2);
                        // The old parent's tag links are removed first, then the new parent's are
                        // added; either change triggers a category rewrite.
                        bool flag = LinkDb.Move(Id, folder2, true);
                        bool flag2 = LinkDb.Move(Id, folder, false);
                        if (flag || flag2)
                        {
                            UCOMIEX.WritePidNameIdWorks(Id);
                        }
                    }
                    // Each folder is released on every path once it has been opened, whether or
                    // not the sync succeeded.
                    folder2.Release();
                }
                folder.Release();
            }
        }

        private static void ModifyHubInfo(long MsoId, string SEID, string PEID, string EID, long PanentId)
        {
            // Attachment rows are updated only if the message row update succeeded.
            if (Synchronizer.CHUB.SQlUpdate("msoHub", Synchronizer.SQL_FIELD_LONG("id", MsoId), getHubArgsMsg(SEID, PEID, EID, PanentId)))
            {
                Synchronizer.CHUB.SQlUpdate("msoHub", SyncUtil.HubAttachmentSql(MsoId), getHubArgsAtt(SEID, PEID, EID));
            }
        }

        private static void ModifySysInfo(long MsoId, CFolder prnt, CFolder src)
        {
            IDictionary<string, object> args = getSysArgs(prnt);
            long num = SyncUtil.HubId2SysId(MsoId);
            if (num > 0L)
            {
                // Documents under the content item are updated only after the item itself was
                // updated.
                if (Synchronizer.CAPP.SQlUpdate("ContentItems", Synchronizer.SQL_FIELD_LONG("id", num), args))
                {
                    Synchronizer.CAPP.SQlUpdate("Documents", Synchronizer.SQL_FIELD_LONG("parentid", num), args);
                }
            }
        }

        private static IDictionary<string, object> getHubArgsAtt(string SEID, string PEID, string EID)
        {
            return new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase) { { 
            "SEntryID", SEID }, { 
            "PEntryID", PEID }, { 
            "EntryID", EID } };
        }

        private static IDictionary<string, object> getHubArgsMsg(string SEID, string PEID, string EID, long PanentId)
        {
            return new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase) { { 
            "SEntryID", SEID }, { 
            "PEntryID", PEID }, { 
            "EntryID", EID }, { 
            "Parent", PanentId } };
        }

        private static IDictionary<string, object> getSysArgs(CFolder obj)
        {
            // Both OutlookFolder and location get the display name of the new parent.
            return new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase) { { 
            "deleted", obj.Info.FLAG_WASTEBASKET }, { 
            "sent", obj.Info.FLAG_SENTITEMS }, { 
            "OutlookFolder", obj.PR_DisplayName }, { 
            "location", obj.PR_DisplayName } };
        }
    }
}
