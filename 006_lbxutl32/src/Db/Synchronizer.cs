/*
 * Mirrors mail items, folders, recipients, attachments and documents into sqlite, in two table
 * families: hub rows in "msoHub" that hold store and entry ids, and per-type sys rows that hold
 * the readable content. The public Synchronize overloads filter the input, then call GetSyncItemId
 * for the hub row and GetSysItemId for the sys row, in that order. Most of these helpers insert
 * when the object's stored id is not positive and update when it is positive and the message is
 * submitted or fClose is set. New ids come from NextId and go into the column dictionaries built
 * by the vaArgsCr* helpers. Helpers at the end read single fields, build WHERE fragments, and
 * remove a collaboration space found by its location.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using pelvevio;
using veltatra;

using LSM = lbxutl32.MSO;
/*
 * 'lbxutl' sqlite synchronization center.
 * Ring (lbxutl32.dll)
 * ===================
 */
namespace lbxutl32.Db
{
    /// <summary>
    /// A static class with no fields, so every lasting state lives in the database rows. The order
    /// of calls matters because later steps read the ids that earlier steps stored.
    /// </summary>
    public static class Synchronizer
    {
        #region public static properties
        /// <summary>
        /// CHUB and CAPP both return the Svr32 of ImperaDb.Instance, so hub and sys tables are
        /// written through the same server object. The two names only mark which table family a
        /// call is aimed at.
        /// </summary>
        public static pelvevio.sqlite32.CSQliteSvr32 CHUB
        {
            get { return pelvevio.Impera.ImperaDb.Instance.Svr32; }
        }
        public static pelvevio.sqlite32.CSQliteSvr32 CAPP
        {
            get { return pelvevio.Impera.ImperaDb.Instance.Svr32; }
        }
        #endregion
        #region public static synchronization methods
        /// <summary>
        /// Every new row id in this class comes from here. Each call asks
        /// ImperaDb.Instance.GenerateId(1) for a fresh Int64, and the callers store it in the args
        /// under "id" before the insert.
        /// </summary>
        public static Int64 NextId(bool fSysId)
        {
            return pelvevio.Impera.ImperaDb.Instance.GenerateId(1);
        }
        /// <summary>
        /// Update-only pass for a message that already has a positive hub ID. It rewrites the hub
        /// row with SQLHUBUPDATE, then the sys row with SQLSYS, passing false as the create flag,
        /// so no "id" key is added. Appointments and tasks that can save data then raise
        /// ObjectModified with the same sys dictionary.
        /// </summary>
        public static void Resynchronize(LSM.CMessage obj)
        {
            Int64 hid = 0;
            IDictionary<String, Object> vaArgs;
            // The nested ifs short-circuit, so a failed hub write skips the sys write and the
            // notification. The using block disposes the info object after the whole chain.
            using (LSM.CMessageInfo zmsginfo = new LSM.CMessageInfo(obj))
                if ((hid = zmsginfo.ID) > 0)
                    if (CHUB.SQlCreate("msoHub", zmsginfo.SQLHUBUPDATE, vaArgsCrH(zmsginfo, false), false))
                        if (CAPP.SQlCreate(zmsginfo.TableName, zmsginfo.SQLSYS, vaArgs = vaArgsCrS(zmsginfo, false), false))
                        {
                            // vaArgs was assigned inside the condition above, so the notification
                            // receives exactly the columns that were just written.
                            if (obj.CanSaveData)
                                if (LSM.objtype.appointment == zmsginfo.TType || LSM.objtype.task == zmsginfo.TType)
                                    DBNotify.OnNotify_ObjectModified(zmsginfo.AppID, vaArgs);
                        }
        }

        /// <summary>
        /// Returns the hub id of an email, or 0 when the item is a mail user, a distribution list,
        /// not an email, or junk or deleted. An item that already has a hub ID and is not submitted
        /// returns that ID with no writes.
        /// </summary>
        public static Int64 Synchronize(LSM.CMessage obj)
        {
            Int64 hid = 0;
            using (LSM.CMessageInfo zmsginfo = new LSM.CMessageInfo(obj))
            {
                if (veltatra.MAPI.MAPI_OBJTYPE.MAPI_MAILUSER == zmsginfo.TTypeEx) return 0;
                if (veltatra.MAPI.MAPI_OBJTYPE.MAPI_DISTLIST == zmsginfo.TTypeEx) return 0;
                if (LSM.objtype.email != zmsginfo.TType) return 0;

                if (obj.IsJunkOrDeleted) return 0;

                // A submitted message goes through this block even when it already has an ID, so
                // its hub and sys rows are rewritten after sending.
                if ((hid = zmsginfo.ID) <= 0 || obj.Submitted)
                    #region hub create
                    if ((hid = GetSyncItemId(zmsginfo)) > 0)
                    {
                        // The sender and recipients are synchronized before the message's sys row.
                        // This lets vaArgsCrS read the sender's stored ID for the "sender" column.
                        Synchronize(zmsginfo.Message.Sender);
                        Synchronize(zmsginfo.Message.Recipients);


                        switch (zmsginfo.TType)
                        {
                            case LSM.objtype.dstlst:
                                return 0;
                            case LSM.objtype.recipient:
                                return zmsginfo.AppID;
                            default:
                                break;
                        }
                        //
                        //create object in sys
                        //
                        if (GetSysItemId(zmsginfo) > 0)
                        {
                            // Attachments use the message's hub id as their parent. They run only
                            // after GetSysItemId has succeeded, because vaArgsCrS for attachments
                            // reads the parent message's AppID as "parentid".
                            if (!obj.servermode)
                                Synchronize(zmsginfo.Message.Attachments, hid);
                            // && binds tighter than ||, so this reads (!servermode && CanSaveData)
                            // || (submittedex && !servermode). No notification is sent in server
                            // mode.
                            if (!obj.servermode && obj.CanSaveData || obj.submittedex && !obj.servermode)
                                Remote.LocalClient32.E_NOTIFY_ItemSync(obj);
                        }
                    }
                    #endregion
            }
            // The value returned is the hub id, not the sys id.
            return hid;
        }
        /// <summary>
        /// A folder only gets a hub row. A positive existing ID is returned as is, and nothing is
        /// updated.
        /// </summary>
        public static Int64 Synchronize(LSM.CFolder obj)
        {
            Int64 hid = 0;
            using (LSM.CFolderInfo zmsginfo = new LSM.CFolderInfo(obj))
                if ((hid = zmsginfo.ID) <= 0)
                    //
                    //hub create
                    //
                    hid = GetSyncItemId(zmsginfo);
            return hid;
        }
        /// <summary>
        /// Recipients have no hub row. Only resolved recipients get a sys row, and unresolved ones
        /// return 0 here.
        /// </summary>
        public static Int64 Synchronize(LSM.CRecipient obj)
        {
            using (LSM.CRecipientInfo zinfo = new LSM.CRecipientInfo(obj))
                if (zinfo.FLAG_RESOLVED) return GetSysItemId(zinfo);
            return 0;
        }

        /// <summary>
        /// A document needs to be non-null, saved and carry a non-empty piidUUID. Its sys row goes
        /// to "Documents", and only when that gives a positive id is the collaboration space row
        /// made and its id written back into obj.CollaborationSpaceId.
        /// </summary>
        public static Int64 Synchronize(LSM.ITDocInfo obj, Boolean fClose)
        {
            if (null == obj) return 0;
            if (!obj.Saved) return 0;
            if (string.IsNullOrEmpty(obj.piidUUID)) return 0;
            //
            //sys create
            //
            Int64 id = 0;
            if ((id = GetSysItemId(obj, fClose)) > 0)
            {
                //
                //conspace create
                //
                obj.CollaborationSpaceId = GetConItemId(obj, fClose);
            }
            return id;
        }
        #endregion
        #region private static synchronization methods
        /// <summary>
        /// Returns how many recipients got a positive sys id. It is a count, not an id.
        /// </summary>
        private static Int64 Synchronize(LSM.CRecipientCollection obj)
        {
            Int64 count = 0;
            String sql = String.Empty;
            foreach (LSM.CRecipient r in obj)
                if (Synchronize(r) > 0) count++;
            return count;
        }

        /// <summary>
        /// Counts the attachments that received both a hub row and a sys row. Null and
        /// non-synchronizable attachments are skipped, and hid here is a tally, not an id.
        /// </summary>
        private static Int64 Synchronize(LSM.CAttachCollection obj, Int64 hparentid)
        {
            Int64 hid = 0;
            //
            //this code pane creates records in the attachment syncronization table.
            //
            String sql = String.Empty;
            foreach (LSM.CAttachment r in obj) if (r!=null && r.IsSynchronizable) 
                using (LSM.CAttachInfo zinfo = new LSM.CAttachInfo(r))
                //
                //ONLY synchronizable attachments will need this treatment.
                //
                    if (GetSyncItemId(zinfo, hparentid) > 0)
                        if (GetSysItemId(zinfo) > 0)
                            hid++;
            return hid;
        }
        #endregion synchronization.
        #region HUB Sync item IDs
        /// <summary>
        /// Folders are insert-only. When ID is not positive, a new id is placed in the args, the
        /// two-argument SQlCreate inserts the row, and the id is read back from vaArgs["id"].
        /// </summary>
        private static Int64 GetSyncItemId(LSM.CFolderInfo obj)
        {
            //
            //entry id config.
            //
            Int64 hid = obj.ID;
            IDictionary<String, Object> vaArgs = null;
            if (hid <= 0)
                if (CHUB.SQlCreate("msoHub", vaArgs = vaArgsCrH(obj, (hid <= 0))))
                    hid = (Int64)vaArgs["id"];
            return hid;
        }
        /// <summary>
        /// One flag, hid &lt;= 0, picks the mode in three places: ValidateInfo, whether vaArgsCrH
        /// adds an "id", and the create argument of SQlCreate. Example: ID 0 means NextId puts a
        /// new value in args, the insert succeeds, and that value is returned. ID 42 on a submitted
        /// message adds no "id", updates the row, and returns 42.
        /// </summary>
        private static Int64 GetSyncItemId(LSM.CMessageInfo obj)
        {
            #region internal vars
            Int64 hid = obj.ID;
            IDictionary<String, Object> vaArgs = null;
            #endregion
            #region hub config
            if (hid <= 0 || obj.Message.Submitted)
                if (obj.ValidateInfo((hid <= 0)))
                    if (CHUB.SQlCreate("msoHub", obj.SQLHUBUPDATE, vaArgs = vaArgsCrH(obj, (hid <= 0)), (hid <= 0)))
                        if (hid <= 0) hid = (Int64)vaArgs["id"];
            #endregion
            return hid;
        }

        /// <summary>
        /// Follows the same pattern as the message version. The submitted state comes from the
        /// parent message, and hparentid is stored as the "Parent" column.
        /// </summary>
        private static Int64 GetSyncItemId(LSM.CAttachInfo obj, Int64 hparentid)
        {
            Int64 hid = obj.ID;
            IDictionary<String, Object> vaArgs = null;
            if (hid <= 0 || obj.Attachment.Parent.Submitted)
                if (obj.ValidateInfo((hid <= 0)))
                    if (CHUB.SQlCreate("msoHub", obj.SQLHUBUPDATE, vaArgs = vaArgsCrH(obj, hparentid, (hid <= 0)), (hid <= 0)))
                        if (hid <= 0) hid = (Int64)vaArgs["id"];
            return hid;
        }
        #endregion
        #region SYS sync item IDs

        /// <summary>
        /// Sys rows are keyed on AppID, not the hub ID. The table is obj.TableName, and SQLSYS
        /// drives the update when the message is submitted.
        /// </summary>
        private static Int64 GetSysItemId(LSM.CMessageInfo obj)
        {
            IDictionary<String, Object> vaArgs = null;
            Int64 zid = obj.AppID;
            if (zid <= 0 || obj.Message.Submitted)
                if (CAPP.SQlCreate(obj.TableName, obj.SQLSYS, vaArgs = vaArgsCrS(obj, (zid <= 0)), (zid <= 0)))
                    if (zid <= 0) zid = (Int64)vaArgs["id"];
            return zid;
        }

        private static Int64 GetSysItemId(LSM.CAttachInfo obj)
        {
            IDictionary<String, Object> vaArgs = null;
            Int64 zid = obj.AppID;
            if (zid <= 0 || obj.Attachment.Parent.Submitted)
                if (CAPP.SQlCreate(obj.TableName, obj.SQLSYS, vaArgs = vaArgsCrS(obj, (zid <= 0)), (zid <= 0)))
                    if (zid <= 0) zid = (Int64)vaArgs["id"];
            return zid;
        }

        /// <summary>
        /// Returns -1 for an unresolved recipient. It is insert-only on ID and uses the
        /// two-argument SQlCreate, with no update path.
        /// </summary>
        private static Int64 GetSysItemId(LSM.CRecipientInfo obj)
        {
            IDictionary<String, Object> vaArgs = null;
            if (!obj.FLAG_RESOLVED) return -1;
            Int64 zid = obj.ID;
            if (zid <= 0)
                if (CAPP.SQlCreate(obj.TableName, vaArgs = vaArgsCrS(obj, (zid <= 0))))
                    zid = (Int64)vaArgs["id"];
            return zid;
        }

        /// <summary>
        /// Repeats the UUID check so callers other than Synchronize cannot insert a document
        /// without one. fClose forces an update of an existing row.
        /// </summary>
        private static Int64 GetSysItemId(LSM.ITDocInfo obj, Boolean fClose)
        {
            IDictionary<String, Object> vaArgs = null;
            Int64 zid = obj.ID;
            if (string.IsNullOrEmpty(obj.piidUUID))
            {
                Debug.WriteLine("invalid uuid");
                return 0;
            }
            if (zid <= 0 || fClose)
                if (CAPP.SQlCreate("Documents", obj.SQL_CONNECTION, vaArgs = vaArgsCrS(obj, (zid <= 0)), (zid <= 0)))
                    if (zid <= 0) zid = (Int64)vaArgs["id"];
            return zid;
        }

        /// <summary>
        /// The collaboration space row is keyed on ConnectionId and written to
        /// "CollaborationSpaces". Like the document row, fClose forces a rewrite.
        /// </summary>
        private static Int64 GetConItemId(LSM.ITDocInfo obj, Boolean fClose)
        {
            IDictionary<String, Object> vaArgs = null;
            Int64 zid = obj.ConnectionId;
            if (zid <= 0 || fClose)
                if (CAPP.SQlCreate("CollaborationSpaces", obj.SQL_CONNECTION, vaArgs = vaArgsCrC(obj, (zid <= 0)), (zid <= 0)))
                    if (zid <= 0) zid = (Int64)vaArgs["id"];
            return zid;
        }
        #endregion
        #region micro methods
        /// <summary>
        /// Building these args can itself write to the database. GetSyncItemId on the message's
        /// folder inserts the folder's hub row when it has none, so "Parent" is always a folder hub
        /// id or the folder's failed value.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrH(LSM.CMessageInfo obj, Boolean fCreateId)
        {
            LSM.CFolderInfo zmsginfo = new LSM.CFolderInfo(obj.Message);
            // The dictionaries are case-insensitive, so adding a key that differs from an existing
            // one only by case throws ArgumentException.
            Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "SEntryID", obj.Message.PR_StoreEntryId },{ "PEntryID", obj.Message.PR_ParentEntryId },{ "EntryID", obj.Message.PR_EntryId },
				{ "Key", obj.Message.PR_SearchKey },
				{ "code", obj.Message.PR_IconIndex },
				{ "piidUUID", obj.Message.piidNameUUID },
				{ "Parent", GetSyncItemId(zmsginfo) }, { "objt", (Int32)obj.TTypeEx }
			};
            if (fCreateId) args.Add("id", NextId(false));
            zmsginfo.Dispose();
            return args;
        }
        /// <summary>
        /// Folder hub rows use PR_Key as "Key" and have no "Parent" column.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrH(LSM.CFolderInfo obj, Boolean fCreateId)
        {
            Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "SEntryID", obj.Folder.PR_StoreEntryId },
				{ "PEntryID", obj.Folder.PR_ParentEntryId },
                { "EntryID", obj.Folder.PR_EntryId },
				{ "Key", obj.Folder.PR_Key },
				{ "objt", obj.Folder.PR_ObjectType }
			};
            if (fCreateId) args.Add("id", NextId(false));
            return args;
        }

        private static IDictionary<String, Object> vaArgsCrH(LSM.CRecipientInfo obj, Boolean fCreateId)
        {
            Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "email", obj.SMTP },
				{ "name", obj.RECIPIENT },
			};
            if (fCreateId) args.Add("id", NextId(false));
            return args;
        }

        /// <summary>
        /// The store id comes from the attachment, but entry id, parent entry id and search key
        /// come from the parent message. An attachment row is therefore told apart from its
        /// siblings by "num" and "Parent".
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrH(LSM.CAttachInfo obj, Int64 hparentid, Boolean fCreateId)
        {
            Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "SEntryID", obj.Attachment.PR_StoreEntryId },
				{ "PEntryID", obj.Attachment.Parent.PR_ParentEntryId },
                { "EntryID", obj.Attachment.Parent.PR_EntryId },
				{ "Key", obj.Attachment.Parent.PR_SearchKey },
				{ "objt", obj.Attachment.PR_ObjectType },
				{ "num", obj.Attachment.PR_AttachNumber },
                { "piidUUID", obj.Attachment.piidNameUUID },
				{ "Parent", hparentid }
			};
            if (fCreateId) args.Add("id", NextId(false));
            return args;
        }
        #endregion
        #region SYS data definitions
        /// <summary>
        /// Recipient sys rows hold the object id for the recipient type, the display name, and the
        /// SMTP address.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrS(LSM.CRecipientInfo obj, Boolean fCreateId)
        {
            Dictionary<String, Object> v = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "objectid", sysinfo.GetObjectId(obj.TType) }
			,	{ "name", obj.RECIPIENT }
			,	{ "email", obj.SMTP }

			};
            if (fCreateId) v.Add("id", NextId(true));
            return v;
        }
        /// <summary>
        /// In server mode the body, HTML, recipient lists and group key are stored as null, and
        /// "sender" and "sent" as 0. The remaining columns come straight from MAPI properties.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrS(LSM.CMessageInfo obj, Boolean fCreateId)
        {
            LSM.CRecipientInfo zsinfo = new LSM.CRecipientInfo(obj.Message.Sender);
            String uuid = SyncUtil.piidUUID2ZGUID(obj.Message.piidNameUUID);
            string key = SyncUtil.GenerateGroupKey(obj.Message.PR_ConversationIndex);
            object threadid = null;
            object details = null;
            Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase){
					{ "caption", obj.Message.PR_Subject }
					,{ "startdate" , obj.Message.piidStartDate }
					,{ "enddate" , obj.Message.piidEndDate }
					,{ "duedate" , obj.Message.piidTaskDueDate }
					,{ "sendername", obj.Message.PR_SenderName }
					,{ "senderemail", obj.Message.PR_SenderEmailAddress }
					,{ "hasattachments" , obj.Message.PR_HasAttachments }
					,{ "status", obj.Message.piidTaskStatus }
					,{ "location" , obj.Message.piidLocation }
					,{ "groupkey" , obj.Message.servermode ? null : key }
					,{ "to" , obj.Message.servermode ? null : SyncUtil.JoinList(obj.Message.Recipients.getItems(veltatra.MAPI.MAPI_RECIPIENT_TYPE.MAPI_TO))}
					,{ "cc" , obj.Message.servermode ? null : SyncUtil.JoinList(obj.Message.Recipients.getItems(veltatra.MAPI.MAPI_RECIPIENT_TYPE.MAPI_CC))}
					,{ "sender", obj.Message.servermode ? 0 : zsinfo.ID }
					,{ "followup", obj.Message.PR_FlagStatus == 2 }
					,{ "Completed", obj.Message.piidTaskStatus == 2 ||
						obj.Message.piidTaskComplete || obj.Message.PR_FlagStatus == 1 }
					,{ "originalmessage"	
						,details	= obj.Message.servermode ? null : obj.Message.ReadBody(false)}
					,{ "details" , details }
					,{ "originalmessagehtml" , obj.Message.servermode ? null : obj.Message.HTML }
					,{ "confidential" , obj.Message.PR_Sensitivity == veltatra.MAPI.SENSITIVITY.SENSITIVITY_TYPE_CONFIDENTIAL }
					,{ "OutlookFolder", obj.Message.Parent.PR_DisplayName }
                    ,{ "sent" , obj.Message.servermode ? 0 : obj.Message.Parent.Info.FLAG_SENTITEMS ? 1:0 }
		};
            // These columns are set only on insert. "extid" links the sys row back to the hub ID,
            // and "rootuid" is the converted piidNameUUID.
            if (fCreateId)
            {
                args.Add("creator", LModule.RPC_E_LUSERID);
                args.Add("crdate", DateTime.Now);
                args.Add("scanned", 0);
                args.Add("synchid", 0);
                args.Add("starred", null);
                args.Add("deleted", 0);
                args.Add("objectid", sysinfo.GetObjectId(obj.TType));
                args.Add("extid", obj.ID);
                args.Add("piidUUID", obj.Message.piidNameUUID);
                args.Add("rootuid", uuid);
                args.Add("recieved", obj.Message.PR_MessageDeliveryTime);
                args.Add("IsEmail", true);
                args.Add("id", NextId(true));
            }
            // Unlike the notify test in Synchronize, submittedex alone is enough here, even in
            // server mode. The thread id is added on updates too, and a null lookup is stored as
            // 0L.
            if (!obj.Message.servermode && obj.Message.CanSaveData || obj.Message.submittedex)
                if ((threadid = SyncUtil.GetThreadId(uuid, key, obj.ID)) != null) args.Add("threadid", threadid);
                else args.Add("threadid", 0L);
            zsinfo.Dispose();
            return args;
        }
        /// <summary>
        /// "parentid" is read from a fresh CMessageInfo of the parent message, so it is the
        /// message's sys AppID. The hash, uid and delivery time are written only when the row is
        /// created.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrS(LSM.CAttachInfo obj, Boolean fCreateId)
        {
            LSM.CMessageInfo zminfo = new LSM.CMessageInfo(obj.Attachment.Parent);
            Dictionary<String, Object> v = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "extension", obj.CalcExtension }
			,	{ "name", obj.CalcFileName }
			,	{ "extid", obj.ID }
			,	{ "parentid", zminfo.AppID }
			,	{ "size", obj.Attachment.PR_AttachSize }
            ,   { "piidUUID", obj.Attachment.piidNameUUID }
            , { "objectid", sysinfo.GetObjectId(LSM.objtype.attachment) }
            , { "groupkey", SyncUtil.GenerateGroupKey(obj.Attachment.Parent.PR_ConversationIndex) }
            , { "rootuid", obj.piidCLSID2UID }
            ,{ "location", obj.Attachment.Parent.Parent.PR_DisplayName }
			};
            if (fCreateId)
            {
                v.Add("modifydate", obj.Attachment.Parent.PR_MessageDeliveryTime);
                v.Add("hash", obj.Attachment.Hash());
                v.Add("starred", null);
                v.Add("scanned", false);
                v.Add("deleted", false);
                v.Add("synchid", 0);
                v.Add("creator", LModule.RPC_E_LUSERID);
                v.Add("crdate", DateTime.Now);
                v.Add("uid", SyncUtil.DocIdGetId(obj.Attachment.piidNameUUID));
                v.Add("id", NextId(true));
            }
            zminfo.Dispose();
            return v;
        }

        /// <summary>
        /// "hash2", "size" and the UTC modify date are recomputed on every call. "chrn" is set only
        /// on insert, while "chrnt" is refreshed each time.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrS(LSM.ITDocInfo obj, Boolean fCreateId)
        {
            Dictionary<String, Object> v = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "name", obj.Name }
			,	{ "extension", obj.Extension }
			,	{ "location", obj.FullName }
			,	{ "chrnt", obj.StampSecondary }
			,	{ "deleted", false }
			,	{ "size", obj.Size }
            ,   { "hash2", obj.ComputeHashContent() }
			,	{ "modifydate", obj.Mfdate.ToUniversalTime() }
			};
            if (fCreateId)
            {
                v.Add("chrn", obj.StampPrimary);
                v.Add("extid", -1);
                v.Add("starred", null);
                v.Add("scanned", false);
                v.Add("synchid", 0);
                v.Add("creator", LModule.RPC_E_LUSERID);
                v.Add("crdate", Convert.ToDateTime(DateTime.Now));
                v.Add("objectid", sysinfo.GetObjectId(LSM.objtype.attachment));
                v.Add("id", NextId(true));
                v.Add("rootuid", SyncUtil.piidUUID2ZGUID(obj.piidUUID));
                v.Add("piidUUID", obj.piidUUID);
                v.Add("uid", obj.piidUUID);
            }
            return v;
        }

        /// <summary>
        /// On insert the space is tied to the document through "ImperaID", which takes obj.ID, and
        /// it gets the same rootuid conversion of piidUUID as the document row.
        /// </summary>
        private static IDictionary<String, Object> vaArgsCrC(LSM.ITDocInfo obj, Boolean fCreateId)
        {
            Dictionary<String, Object> v = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "name", obj.Name }
			,	{ "location", obj.FullName }
			,	{ "deleted", false }
			,	{ "chrnt", obj.StampSecondary }
			};
            if (fCreateId)
            {
                v.Add("ImperaID", obj.ID);
                v.Add("ImperaType", 3);
                v.Add("CollaborationTool", 998);
                v.Add("creator", LModule.RPC_E_LUSERID );
                v.Add("crdate", obj.Crdate );
                v.Add("chrn", obj.StampPrimary);
                v.Add("dirty", false);
                v.Add("id", NextId(true));
                v.Add("rootuid", SyncUtil.piidUUID2ZGUID(obj.piidUUID));
                v.Add("piidUUID", obj.piidUUID);
            }
            return v;
        }
        #endregion
        #region private sql functions.
        /// <summary>
        /// Convert.ToInt64 turns a null field into 0, so a missing row reads as object id 0.
        /// </summary>
        public static Int64 ReadObjectId(LSM.objtype T, long ID)
        {
            return Convert.ToInt64(ReadField(T, ID, "objectid"));
        }
        /// <summary>
        /// The table is chosen by sysinfo.GetTable(T), and zSql is used as the WHERE fragment.
        /// </summary>
        public static Object ReadField(LSM.objtype T, string zSql, string Index)
        {
            return CAPP.SQlReadField(sysinfo.GetTable(T), Index, zSql);
        }
        public static Object ReadField(LSM.objtype T, long ID, string Index)
        {
            return ReadField(T, SQL_FIELD_LONG("id", ID), Index);
        }
        /// <summary>
        /// Same lookup, but against the hub table "msoHub".
        /// </summary>
        public static Object ReadField(string zSql, string Index)
        {
            return CHUB.SQlReadField("msoHub", Index, zSql);
        }
        /// <summary>
        /// An ID of 0 or less returns null without querying. For ID 7 the fragment is "[id]=7".
        /// </summary>
        public static Object ReadField(long ID, string Index)
        {
            return ID > 0 ? ReadField(String.Format("[{0}]={1}", "id", ID), Index) : null;
        }

        /// <summary>
        /// SQL_LINK(3, 9) gives "[from_item_id]=3 AND [to_item_id]=9". The one-argument form uses
        /// OR to match links in either direction.
        /// </summary>
        public static String SQL_LINK(long FromId, long ToId)
        {
            return String.Format("[{0}]={1} AND [{2}]={3}", "from_item_id", FromId, "to_item_id", ToId);
        }
        public static String SQL_LINK(long Id)
        {
            return String.Format("[{0}]={1} OR [{2}]={3}", "from_item_id", Id, "to_item_id", Id);
        }
        public static String SQL_FIELD_LONG(String Index, long Id)
        {
            return String.Format("[{0}]={1}", Index, Id);
        }
        /// <summary>
        /// Single quotes are doubled and null becomes an empty string, so it's turns into 'it''s'.
        /// </summary>
        public static String SQL_FIELD_STRING(String Index, String Value)
        {
            return String.Format("[{0}]='{1}'", Index, (Value ?? String.Empty).Replace("'", "''"));
        }
        #endregion
        #region de-synchronization
        /// <summary>
        /// Looks up a collaboration space id by its location path, quoting the value the same way
        /// as SQL_FIELD_STRING. A missing row converts to 0, and then nothing is deleted.
        /// </summary>
        public static void Desynchronize(string z)
        {
            Int64 id = Convert.ToInt64(CAPP.SQlReadField("CollaborationSpaces", "id", string.Format("[{0}]='{1}'", "location", (z ?? String.Empty).Replace("'", "''"))));
            if (id > 0) {
                QuariVia.Drivers.LocalDriversEngine.Instance.OnDeletingDocument(id);
            }
        }
        /// <summary>
        /// Passes straight through to ImperaDb.Instance.Revoke and returns its result.
        /// </summary>
        public static bool Revoke()
        {
            return pelvevio.Impera.ImperaDb.Instance.Revoke();
        }
        #endregion
    }
}
