/*
 * Updates stored records when a moved object is reported with folder type and a positive hub id.
 * It opens the new parent, skips the outbox and sent items, and synchronizes both the new and old
 * parents. Only when both return positive ids does it rewrite the hub row's entry ids and parent,
 * update the content item and its documents, and move folder links from the old parent to the new
 * one. Both folders are released after use.
 */
namespace lbxutl32.MSO
{
    using lbxutl32.Db;
    using System;
    using System.Collections.Generic;
    using veltatra.MAPI;

    internal static class ObjProtocol_Move
    {
        public static void Next(long Id, IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e)
        {
            if ((Id > 0L) && (e.ulObjectType == MAPI_OBJTYPE.MAPI_FOLDER))
            {
                long newParentId;
                CFolder folder = new CFolder(MAPISUPPORT.Session.GetObject(e.SEntryId, e.PEntryId), true);
                if ((folder.Info != null) && !(folder.Info.FLAG_OUTBOX || folder.Info.IsSentItems))
                {
                    CFolder oldParentFolder = new CFolder(MAPISUPPORT.Session.GetObject(e.SEntryId, e.OldParentId), true);
                    // Both parents must sync to a positive id; newParentId, the new parent's id, becomes
                    // the hub's Parent field.
                    if (((newParentId = Synchronizer.Synchronize(folder)) > 0L) && (Synchronizer.Synchronize(oldParentFolder) > 0L))
                    {
                        // EntryId is preferred, and EntryIdEx is used when EntryId is null or
                        // empty.
                        ModifyHubInfo(Id, e.SEntryId, e.PEntryId, !string.IsNullOrEmpty(e.EntryId) ? e.EntryId : e.EntryIdEx, newParentId);
                        ModifySysInfo(Id, folder, oldParentFolder);
                        // The old link is marked deleted before the new one is written; each call
                        // does nothing for a folder that is not user-defined.
                        bool oldLinksChanged = LinkDb.Move(Id, oldParentFolder, true);
                        bool newLinksChanged = LinkDb.Move(Id, folder, false);
                        if (oldLinksChanged || newLinksChanged)
                        {
                            UCOMIEX.WritePidNameIdWorks(Id);
                        }
                    }
                    oldParentFolder.Release();
                }
                folder.Release();
            }
        }

        /// <summary>
        /// Attachment hub rows get the new entry ids only after the message row update succeeds,
        /// and they do not get the Parent field.
        /// </summary>
        private static void ModifyHubInfo(long MsoId, string SEID, string PEID, string EID, long ParentId)
        {
            if (Synchronizer.CHUB.SQlUpdate("msoHub", Synchronizer.SQL_FIELD_LONG("id", MsoId), getHubArgsMsg(SEID, PEID, EID, ParentId)))
            {
                Synchronizer.CHUB.SQlUpdate("msoHub", SyncUtil.HubAttachmentSql(MsoId), getHubArgsAtt(SEID, PEID, EID));
            }
        }

        /// <summary>
        /// Nothing is written when the hub id maps to no positive sys id. Documents rows under that
        /// id change only after the ContentItems row updates.
        /// </summary>
        private static void ModifySysInfo(long MsoId, CFolder prnt, CFolder src)
        {
            IDictionary<string, object> args = getSysArgs(prnt);
            long sysId = SyncUtil.HubId2SysId(MsoId);
            if (sysId > 0L)
            {
                if (Synchronizer.CAPP.SQlUpdate("ContentItems", Synchronizer.SQL_FIELD_LONG("id", sysId), args))
                {
                    Synchronizer.CAPP.SQlUpdate("Documents", Synchronizer.SQL_FIELD_LONG("parentid", sysId), args);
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

        private static IDictionary<string, object> getHubArgsMsg(string SEID, string PEID, string EID, long ParentId)
        {
            return new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase) { { 
            "SEntryID", SEID }, { 
            "PEntryID", PEID }, { 
            "EntryID", EID }, { 
            "Parent", ParentId } };
        }

        /// <summary>
        /// Keys are case-insensitive. deleted and sent come from the new parent's wastebasket and
        /// sent-items flags, and its display name fills both OutlookFolder and location.
        /// </summary>
        private static IDictionary<string, object> getSysArgs(CFolder obj)
        {
            return new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase) { { 
            "deleted", obj.Info.FLAG_WASTEBASKET }, { 
            "sent", obj.Info.FLAG_SENTITEMS }, { 
            "OutlookFolder", obj.PR_DisplayName }, { 
            "location", obj.PR_DisplayName } };
        }
    }
}
