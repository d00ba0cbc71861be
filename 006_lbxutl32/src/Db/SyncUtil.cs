/*
 * Maps mail items, attachments and documents between the msoHub table reached through
 * Synchronizer.CHUB and the system tables reached through Synchronizer.CAPP and
 * ImperaDb.Instance.Svr32. It builds SQL WHERE clauses by string formatting and reads single
 * fields or rows through those connections. Item identifiers are a GUID prefix plus an eight-digit
 * version; GenerateZGUID takes the prefix from the first usable property of the item and falls
 * back to a fresh GUID. Hub rows and system rows are tied through the extid column, which
 * HubId2SysId, SysId2HubId and IdToCMessage follow in either direction. Category data is read from
 * Links rows and resolved to folder rows, and DeleteObjectInfo removes an item's rows from both
 * sides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using veltatra;
using System.Runtime.InteropServices;
using QuariVia.StgEx;
using QuariVia.Assistants;
using lbxutl32.MSO;
using lbxutl32.Db;
using lbxutl32.UI;
using veltatra.UI.MAPI;
using lbxutl32.Db.SyncObjects;
using veltatra.MAPI;
using pelvevio;
using pelvevio.Impera;
namespace lbxutl32.Db
{
    public static class SyncUtil
    {
        /// <summary>
        /// SQL_HUB_ITEM1 compares two text columns inside quotes and one numeric column without
        /// quotes, so text values are passed through SqlText before formatting. SQL_HUB_ITEM2
        /// compares two numeric columns and SQL_HUB_ITEM0 one text column.
        /// </summary>
        public static readonly string SQL_HUB_ITEM1 = "[{0}]='{1}' AND [{2}]='{3}' AND [{4}]={5}";
        public static readonly string SQL_HUB_ITEM2 = "[{0}]={1} AND [{2}]={3}";
        public static readonly string SQL_HUB_ITEM0 = "[{0}]='{1}'";
        /// <summary>
        /// Six placeholders: the source item id, the deleted column twice (zero or null counts as
        /// not deleted), a link type that must differ from 2, and a target id that must be
        /// positive.
        /// </summary>
        public static readonly string SQL_SYS_CTG = "([{0}]={1}) AND ([{2}] = 0 OR [{3}] IS NULL) AND ([{4}] <> 2) AND ([{5}] > 0)";

        /// <summary>
        /// SqlText
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        static string SqlText(string v)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // it's becomes it''s; null is passed through as null.
            return v == null ? null : v.Replace("'", "''");
        }
#region GUID ROUTINES

        /// <summary>
        /// GenerateVersion increments the counter before its first lookup, so the first candidate
        /// version is 1.
        /// </summary>
        public const int DEFAULT_VERSION_VAL = 0;
        /// <summary>
        /// GenerateGroupKey keeps at most this many leading characters.
        /// </summary>
        public const int GROUPKEY_LENGTH = 10;

        public static readonly string PIID_NULL_CLSID = "00000000-0000-0000-0000-000000000000";
        public static readonly string PIID_NULL_VERSION = "00000000";

        /// <summary>
        /// CLSIDFromString
        /// </summary>
        /// <param name="lpsz"></param>
        /// <param name="pclsid"></param>
        /// <returns></returns>
        [DllImport("ole32.dll")]
        static extern uint CLSIDFromString([MarshalAs(UnmanagedType.LPWStr)] string lpsz, ref Guid pclsid);
        /// <summary>
        /// Generate_piidUUID
        /// </summary>
        /// <returns></returns>
        public static string Generate_piidUUID()
        {
            // A fresh GUID normally has no hub row yet, so the msoHub probe in GenerateVersion
            // stops at once and the suffix is 00000001.
            string zguid = SyncUtil.GenerateGUID();
            return string.Format("{0}-{1}", zguid, GenerateVersion(zguid));
        }
        /// <summary>
        /// CMessage
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string Generate_piidUUID(CMessage msg)
        {
            // Messages get a version probed against msoHub, so a prefix that already has hub rows
            // yields the next free version instead of a duplicate piidUUID.
            string zguid = GenerateZGUID(msg);
            return string.Format("{0}-{1}", zguid, GenerateVersion(zguid));
        }
        /// <summary>
        /// Generate_piidUUID
        /// </summary>
        /// <param name="att"></param>
        /// <returns></returns>
        public static string Generate_piidUUID(CAttachment att)
        {
            // Attachments take the fixed first version from GenerateVersionEx without checking
            // msoHub, so the same prefix gives the same piidUUID every time.
            string zguid = GenerateZGUID(att);
            return string.Format("{0}-{1}", zguid, GenerateVersionEx(zguid));
        }
        /// <summary>
        /// ITDocInfo
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string Generate_piidUUID(ITDocInfo e)
        {
            // Same scheme as the attachment overload; the prefix may come from a stored document
            // with identical content, see piidUUID2ZGUIDHASH.
            string zguid = GenerateZGUID(e);
            return string.Format("{0}-{1}", zguid, GenerateVersionEx(zguid));
        }

        /// <summary>
        /// CMessage
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string GenerateZGUID(CMessage msg)
        {
            // Sources are tried in order and the first non-empty one wins: the GUID prefix of the
            // named UUID, the task id and global object id taken whole when GUID-sized, the prefix
            // of PR_Comment, then the search key. A new GUID is made only when all are empty, so a
            // message keeps its prefix across calls while one of these properties is set.
            string zguid = string.Empty;
            if (string.IsNullOrEmpty(zguid)) zguid = piidUUID2ZGUID(msg.piidNameUUID);
            if (string.IsNullOrEmpty(zguid)) zguid = MsoKey2UID(msg.piidTaskGlobalId);
            if (string.IsNullOrEmpty(zguid)) zguid = MsoKey2UID(msg.piidGlobalObjectId);
            if (string.IsNullOrEmpty(zguid)) zguid = piidUUID2ZGUID(msg.PR_Comment);
            if (string.IsNullOrEmpty(zguid)) zguid = MsoKey2UID(msg.PR_SearchKey);
            if (string.IsNullOrEmpty(zguid)) zguid = GenerateGUID();
            return zguid;
        }

        /// <summary>
        /// CAttachment
        /// </summary>
        /// <param name="att"></param>
        /// <returns></returns>
        public static string GenerateZGUID(CAttachment att)
        {
            // The sector id from the attachment's info takes priority over the attachment's named
            // UUID; ati is disposed when the block ends, after both reads.
            string zguid = string.Empty;
            using (CAttachInfo ati = new CAttachInfo(att))
            {
                if (string.IsNullOrEmpty(zguid)) zguid = piidUUID2ZGUID(ati.piidSECTORID);
                if (string.IsNullOrEmpty(zguid)) zguid = piidUUID2ZGUID(att.piidNameUUID);
                if (string.IsNullOrEmpty(zguid)) zguid = GenerateGUID();
            }
            return zguid;
        }

        /// <summary>
        /// ITDocInfo
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static string GenerateZGUID(ITDocInfo doc)
        {
            // A document whose blob hashes like an already stored document reuses that document's
            // rootuid, so copies of the same content share one prefix; the document's own piidUUID
            // is only the second choice.
            string zguid = string.Empty;
            if (string.IsNullOrEmpty(zguid)) zguid = piidUUID2ZGUIDHASH(doc.Blob as byte[]);
            if (string.IsNullOrEmpty(zguid)) zguid = piidUUID2ZGUID(doc.piidUUID);
            if (string.IsNullOrEmpty(zguid)) zguid = GenerateGUID();
            return zguid;
        }
        /// <summary>
        /// GenerateGUID
        /// </summary>
        /// <returns></returns>
        public static string GenerateGUID()
        {
            // Lower-case hyphenated "D" format, the shape piidUUID2ZGUID accepts back.
            return System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// piidUUID2ZGUIDHASH
        /// </summary>
        /// <param name="va"></param>
        /// <returns></returns>
        public static string piidUUID2ZGUIDHASH(byte[] va)
        {
            int Size;
            string zguid = string.Empty;
            // Null or empty content returns empty without a database read, so the caller moves on
            // to its next source.
            if (va == null || va.Length == 0) return string.Empty;
            string hash2 = FileStgEx.ComputeHash(va, out Size);
            // Looks up a Documents row with the same hash2 and returns its rootuid; when the read
            // returns null, Convert.ToString makes it an empty string and the caller again falls
            // through.
            if (!string.IsNullOrEmpty(hash2)) zguid = Convert.ToString(Synchronizer.CAPP.SQlReadField("Documents", "rootuid", Synchronizer.SQL_FIELD_STRING("hash2", hash2)));
            return zguid;
        }
        /// <summary>
        /// piidUUID2ZGUID
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public static string piidUUID2ZGUID(string z)
        {
            string zguid = string.Empty;
            Guid cg = new Guid();
            // The input must be strictly longer than PIID_NULL_CLSID, so a bare GUID with no
            // version suffix gives an empty result; for "<guid>-00000003" the leading GUID part is
            // kept and the suffix dropped.
            if (!string.IsNullOrEmpty(z) && z.Length > PIID_NULL_CLSID.Length) zguid = z.Substring(0, PIID_NULL_CLSID.Length);
            // A prefix that is not a valid GUID is dropped (parsed as ole32's CLSIDFromString would).
            if (!string.IsNullOrEmpty(zguid) && !Guid.TryParseExact(zguid, "D", out cg)) zguid = string.Empty;
            return zguid;
        }

        /// <summary>
        /// GenerateVersion
        /// </summary>
        /// <param name="zguid"></param>
        /// <returns></returns>
        public static string GenerateVersion(string zguid)
        {
            // Probes "<zguid>-00000001", "<zguid>-00000002" and so on in msoHub and returns the
            // first version whose id reads as zero or less. Example: if versions 1 and 2 exist,
            // three queries run and "00000003" is returned; each existing version costs one more
            // query.
            int nVer = DEFAULT_VERSION_VAL;
            long id;
            string strVersion = ""; 
            do
            {
                nVer++;
                strVersion = Convert.ToString(nVer).PadLeft(8, '0');
                // The whole piidUUID is escaped, so a quote inside zguid cannot end the literal
                // early.
                string sql_clause = string.Format("[{0}]='{1}'", "piidUUID", SqlText(string.Format("{0}-{1}", zguid, strVersion)));
                id = Convert.ToInt64(Synchronizer.CHUB.SQlReadField("msoHub", "id", sql_clause));
            }
            while (id > 0);
            return strVersion;
        }
        /// <summary>
        /// GenerateVersionEx
        /// </summary>
        /// <param name="zguid"></param>
        /// <returns></returns>
        public static string GenerateVersionEx(string zguid)
        {
            // Returns "00000001" without consulting the database.
            return "1".PadLeft(8, '0');
        }
        /// <summary>
        /// GenerateGroupKey
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public static string GenerateGroupKey(string z)
        {
            // Null, empty or short keys come back unchanged; "abcdefghijklm" becomes "abcdefghij".
            if (!string.IsNullOrEmpty(z) && z.Length > GROUPKEY_LENGTH) z = z.Substring(0, GROUPKEY_LENGTH);
            return z;
        }
        /// <summary>
        /// MsoKey2UID
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public static string MsoKey2UID(string z)
        {
            // Unlike piidUUID2ZGUID, this accepts a value only when its length equals
            // PIID_NULL_CLSID exactly and returns it whole without parsing; any other length
            // yields empty so GenerateZGUID tries its next source.
            if (string.IsNullOrEmpty(z)) return string.Empty;
            if (z.Length == PIID_NULL_CLSID.Length) return z;
            return string.Empty;
        }
#endregion

#region msoId Conversions
        /// <summary>
        /// HubIdEx
        /// </summary>
        /// <param name="SEID"></param>
        /// <param name="EID"></param>
        /// <param name="Key"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        public static long HubIdEx(string SEID, string EID, string Key, MAPI_OBJTYPE T)
        {
            // Matches on Key alone, across all parents and object types; an empty Key returns 0
            // without a query.
            string sql_clause = string.Format(SQL_HUB_ITEM0, "Key", SqlText(Key));
            long id = 0;
            if (id <= 0 && !string.IsNullOrEmpty(Key)) id = Convert.ToInt64(Synchronizer.CHUB.SQlReadField("msoHub", "id", sql_clause));
            return id;
        }
        /// <summary>
        /// HubId
        /// </summary>
        /// <param name="SEID"></param>
        /// <param name="PEID"></param>
        /// <param name="EID"></param>
        /// <param name="Key"></param>
        /// <param name="T"></param>
        /// <param name="fUseKey"></param>
        /// <returns></returns>
        public static long HubId(string SEID, string PEID, string EID, string Key, MAPI_OBJTYPE T,bool fUseKey = false)
        {
            long id = 0;
            // Both clauses are built up front: clause1 matches Key within a parent entry id and
            // object type, clause2 matches store id, entry id and object type.
            string sql_clause1 = string.Format(SQL_HUB_ITEM1, "Key", SqlText(Key), "PEntryID", SqlText(PEID), "objt", (int)T);
            string sql_clause2 = string.Format(SQL_HUB_ITEM1, "SEntryID", SqlText(SEID), "EntryID", SqlText(EID), "objt", (int)T);
            // The branches exclude each other: with fUseKey only the Key lookup of HubIdEx runs;
            // otherwise a non-empty Key selects clause1, and an empty Key with a non-empty EID
            // selects clause2. If none applies, 0 is returned.
            if (id <= 0 && !string.IsNullOrEmpty(Key)&& !fUseKey) id = Convert.ToInt64(Synchronizer.CHUB.SQlReadField("msoHub", "id", sql_clause1));
            if (id <= 0 && string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(EID) && !fUseKey) id = Convert.ToInt64(Synchronizer.CHUB.SQlReadField("msoHub", "id", sql_clause2));
            if (id <= 0 && fUseKey) id = HubIdEx(SEID, EID, Key,T);
            return id;
        }

        /// <summary>
        /// HubId2Sys
        /// </summary>
        /// <param name="msoId"></param>
        /// <returns></returns>
        public static long HubId2SysId(long msoId)
        {
            long Id = 0;
            // The objt column of the hub row selects the system table, where the row whose extid
            // equals msoId is looked up; folders go through their sync state instead, and any
            // other type leaves 0.
            switch ((MAPI_OBJTYPE)Convert.ToInt32(Synchronizer.ReadField(msoId, "objt")))
            {
                case MAPI_OBJTYPE.MAPI_MESSAGE: Id = Convert.ToInt64(Synchronizer.ReadField(objtype.email, (Synchronizer.SQL_FIELD_LONG("extid", msoId)), "id")); break;
                case MAPI_OBJTYPE.MAPI_MAILUSER: Id = Convert.ToInt64(Synchronizer.ReadField(objtype.recipient, (Synchronizer.SQL_FIELD_LONG("extid", msoId)), "id")); break;
                case MAPI_OBJTYPE.MAPI_DISTLIST: Id = Convert.ToInt64(Synchronizer.ReadField(objtype.dstlst, (Synchronizer.SQL_FIELD_LONG("extid", msoId)), "id")); break;
                case MAPI_OBJTYPE.MAPI_ATTACH: Id = Convert.ToInt64(Synchronizer.ReadField(objtype.attachment, (Synchronizer.SQL_FIELD_LONG("extid", msoId)), "id")); break;
                case MAPI_OBJTYPE.MAPI_FOLDER: Id = SyncObjUtl.GetSyncStateID(sncobjtype.folder, msoId); break;
            }
            return Id;
        }
        public static long SysId2HubId(long ObjectId, long Id)
        {
            // Reverse of HubId2SysId: the object id picks the system table, and the extid of the
            // row with that id is the hub id.
            return Convert.ToInt64(Synchronizer.ReadField(sysinfo.GetObjType(ObjectId), Synchronizer.SQL_FIELD_LONG("id", Id), "extid"));
        }
        /// <summary>
        /// GetTagIdFromIID
        /// </summary>
        /// <param name="iid"></param>
        /// <returns></returns>
        public static long GetTagIdFromIID(long iid)
        {
            long tagId = 0;
            // Reads back the id of the folder row with that id, so the result is iid when such a
            // folder exists, which makes this an existence check; non-positive input returns 0
            // without a query.
            if (iid > 0) tagId = Convert.ToInt64(Synchronizer.ReadField(objtype.folder, (Synchronizer.SQL_FIELD_LONG("id", iid)), "id"));
            return tagId;
        }
        /// <summary>
        /// ReadObjectId
        /// </summary>
        /// <param name="T"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static long ReadObjectId(objtype T,long ID)
        {
            return 
        Convert.ToInt64(Synchronizer.ReadField(T, ID, "objectid"));
        }
        /// <summary>
        /// HubAttachmentSql
        /// </summary>
        /// <param name="msoId"></param>
        /// <returns></returns>
        public static string HubAttachmentSql(long msoId)
        {
            // Example: msoId 57 gives "[Parent]=57 AND [objt]=" followed by the attachment type
            // value, selecting the hub rows of that item's attachments.
            return string.Format(SQL_HUB_ITEM2, "Parent", msoId, "objt", (int)MAPI_OBJTYPE.MAPI_ATTACH);
        }
        /// <summary>
        /// getCategories2List
        /// </summary>
        /// <param name="msoId"></param>
        /// <returns></returns>
        public static string getCategories2List(long msoId)
        {
            // The hub id is mapped to a system id first because category links belong to system
            // items; each group's folder ids are added to the splitter, and its ToString is the
            // result.
            Dictionary<long, List<long>> categoryLinks = SyncUtil.getSysCategoriesLinkIdsEx(SyncUtil.HubId2SysId(msoId));
            using (CStringSplt rs = new CStringSplt())
            {
                foreach (long oid in categoryLinks.Keys) rs.Add(categoryLinks[oid]);
                return rs.ToString();
            }
        }
        /// <summary>
        /// getCategoriesSql
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static string getCategoriesSql(long Id)
        {
            // Example for Id 42: "([from_item_id]=42) AND ([deleted] = 0 OR [deleted] IS NULL) AND
            // ([linktype_id] <> 2) AND ([to_item_id] > 0)".
            string sql_clause = string.Format(SQL_SYS_CTG, "from_item_id", Id,
                "deleted", "deleted",
                "linktype_id",
                "to_item_id");
            string sql_ignored = string.Empty;
            // IGNORED_CATEGORIES_IDS holds four fixed entries, so the NOT (...) group is never
            // empty; each entry adds one target_object_id comparison joined by OR.
            foreach (long ign in IGNORED_CATEGORIES_IDS)
            {
                if (sql_ignored.Length > 0) sql_ignored += " OR ";
                sql_ignored += string.Format("[{0}]={1}", "target_object_id", ign);
            }
            return string.Format("{0} AND NOT ({1})", sql_clause, sql_ignored);
        }

        /// <summary>
        /// getHubAttachmentIds
        /// </summary>
        /// <param name="msoId"></param>
        /// <returns></returns>
        public static List<long> getHubAttachmentIds(long msoId)
        {

            List<long> l = new List<long>();
            // A non-positive msoId returns an empty list without a query.
            if (msoId > 0)
            {
                using (DataTable dt = Synchronizer.CHUB.SQlSelectTable("msoHub", "id", HubAttachmentSql(msoId), -1))
                {
                    // The direct cast needs the id column to arrive as a 64-bit integer; null rows
                    // are skipped.
                    if (null != dt) { foreach (DataRow r in dt.Rows) { if (null != r) l.Add((long)r[0]); } }
                }
            }
            return l;
        }
        /// <summary>
        /// getSysAttachmentIds
        /// </summary>
        /// <param name="msoId"></param>
        /// <returns></returns>
        public static List<long> getSysAttachmentIds(long msoId)
        {
            List<long> l = new List<long>();
            // Each hub attachment id is mapped to the system attachment row whose extid equals it,
            // in the order the hub query returned them.
            foreach (long id in getHubAttachmentIds(msoId))
                l.Add(Convert.ToInt64(Synchronizer.ReadField(objtype.attachment, string.Format(Synchronizer.SQL_FIELD_LONG("extid", id), id), "id")));
            return l;
        }



        /// <summary>
        /// Target object types left out of category results, both in getCategoriesSql and in
        /// getSysCategoriesLinkIdsEx.
        /// </summary>
        static readonly List<long> IGNORED_CATEGORIES_IDS = new List<long>(new long[] { (long)SystemObjects.Topics, (long)SystemObjects.MeetingsWorkspaces, (long)SystemObjects.TasksWorkspaces, (long)SystemObjects.DocumentsWorkspaces });
        /// <summary>
        /// getSysCategoriesLinkIds
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static List<long> getSysCategoriesLinkIds(long Id)
        {

            List<long> l = new List<long>();
            // Same filter as getCategoriesSql but without the ignored types;
            // getSysCategoriesLinkIdsEx drops those afterwards.
            string sql_clause = string.Format(SQL_SYS_CTG, "from_item_id", Id, "deleted", "deleted",
                "linktype_id",
                "to_item_id");
            using (DataTable dt = Synchronizer.CAPP.SQlSelectTable("Links", "id", sql_clause, -1))
            {
                if (null != dt) { foreach (DataRow r in dt.Rows) { if (null != r) l.Add((long)r[0]); } }
            }
            return l;
        }


        /// <summary>
        /// getSysCategoriesLinkIdsEx
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static Dictionary<long, List<long>> getSysCategoriesLinkIdsEx(long Id)
        {
            // Maps each link's target object id to the distinct folder ids it points at. Example:
            // links (A,10), (A,10), (B,11) with folders 10 and 11 existing give {A:[10], B:[11]}.
            Dictionary<long, List<long>> l = new Dictionary<long, List<long>>();
            string fld_names = string.Format("[{0}],[{1}]", "target_object_id", "to_item_id");
            foreach (long id_link in getSysCategoriesLinkIds(Id))
            {
                List<object> rf;
                // A link counts only when both fields come back; ignored target types and targets
                // that are not existing folders are skipped.
                if ((rf = Synchronizer.CAPP.SQlReadFields(sysinfo.GetTable(objtype.link), fld_names, string.Format(Synchronizer.SQL_FIELD_LONG("id", id_link), id_link))).Count == 2)
                {
                    long cid;
                    if (!IGNORED_CATEGORIES_IDS.Contains(cid = Convert.ToInt64(rf[0])))
                    {
                        long nToid;
                        if ((nToid = GetTagIdFromIID(Convert.ToInt64(rf[1]))) > 0)
                        {
                            if (!l.ContainsKey(cid)) l.Add(cid, new List<long>());
                            if (!l[cid].Contains(nToid)) l[cid].Add(nToid);
                        }
                    }
                }
            }
            return l;
        }
        public static void DeleteObjectInfo(long msoId)
        {

            // Attachment ids and the system id are read before any delete because both lookups go
            // through msoHub rows, by Parent and objt, that the following deletes remove.
            List<long> attachmentIds = SyncUtil.getSysAttachmentIds(msoId);
            long sysId;
            // With no system item the method returns before deleting anything, leaving the hub
            // rows in place.
            if ((sysId = SyncUtil.HubId2SysId(msoId)) <= 0) return;
            // Child hub rows go first, then the item's own row; on the system side its documents,
            // content item and links are removed, followed by the links of each attachment's
            // system id.
            Synchronizer.CHUB.SQlDelete("msoHub", string.Format(Synchronizer.SQL_FIELD_LONG("Parent", msoId), msoId));
            Synchronizer.CHUB.SQlDelete("msoHub", string.Format(Synchronizer.SQL_FIELD_LONG("id", msoId), msoId));
            Synchronizer.CAPP.SQlDelete("Documents", Synchronizer.SQL_FIELD_LONG("parentid", sysId));
            Synchronizer.CAPP.SQlDelete("ContentItems", Synchronizer.SQL_FIELD_LONG("id", sysId));
            Synchronizer.CAPP.SQlDelete("Links", Synchronizer.SQL_LINK(sysId));
            foreach (long id in attachmentIds)
                Synchronizer.CAPP.SQlDelete("Links", Synchronizer.SQL_LINK(id));
        }
        /// <summary>
        /// Ids2Id
        /// </summary>
        /// <param name="e"></param>
        /// <param name="fObjectId"></param>
        /// <returns></returns>
        public static long Ids2Id(Dictionary<long, List<long>> e, bool fObjectId)
        {
            // Only the first key enumerated is examined: with fObjectId the key itself is
            // returned, otherwise the first entry of its list, or 0 when that list is null or
            // empty. Null or empty input also gives 0.
            if (e != null && e.Count > 0)
            {
                foreach (long oid in e.Keys)
                {
                    if (fObjectId) return oid;
                    if (null != e[oid])
                    {
                        List<long> l = e[oid];
                        if (l.Count > 0) return l[0];
                        break;
                    }
                    else return 0;
                }
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// IdToCMessage
        /// </summary>
        /// <param name="ObjectId"></param>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static List<CMessage> IdToCMessage(long ObjectId, long Id)
        {
            List<CMessage> Ls = new List<CMessage>();
            CMessage msg;
            // The system row's extid gives the hub id; the list holds the resolved message, or
            // stays empty when no hub row matches (piidID differs) or getItemFromId returns null.
            long mso_id = Convert.ToInt64(Synchronizer.ReadField(sysinfo.GetObjType(ObjectId), Id, "extid"));
            if (mso_id > 0)
            {
                using (MsoItemInfo e = new MsoItemInfo(mso_id))
                {
                    if (e.piidID == mso_id)
                        if (null != (msg = LModuleEvents.getItemFromId(e.piidSEntryID, e.piidPEntryID, e.piidEntryID, e.piidKey, mso_id)))
                            Ls.Add(msg);
                }
            }
            return Ls;
        }
        public static CMessage HubIdToCMessage(long MsoId)
        {
            // Same resolution as IdToCMessage but starting from a hub id and returning the message
            // or null; non-positive ids return null without a read.
            if (MsoId > 0)
            {
                CMessage msg;
                using (MsoItemInfo e = new MsoItemInfo(MsoId))
                {
                    if (e.piidID == MsoId)
                    {
                        string strEID = string.IsNullOrEmpty(e.piidEntryID) ? e.piidKey : e.piidEntryID;
                        {
                            if (null != (msg = LModuleEvents.getItemFromId(e.piidSEntryID, e.piidPEntryID, e.piidEntryID, e.piidKey, MsoId)))
                                return msg;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// CMessageToIds
        /// </summary>
        /// <param name="L"></param>
        /// <param name="fRelease"></param>
        /// <returns></returns>
        public static Dictionary<long, List<long>> CMessageToIds(IList<CMessage> L, bool fRelease)
        {
            // Groups the system ids of connected messages by system object id, without duplicates
            // per group. Only connected messages are looked up, but with fRelease every non-null
            // message is released and the caller's list is cleared, so the caller must not use
            // those messages afterwards.
            Dictionary<long, List<long>> Os = new Dictionary<long, List<long>>();
            if (null != L)
            {
                long nId, nObjectId;
                foreach (CMessage msg in L) { if (null != msg)
                {
                    if (msg.Connected)
                    {
                        using (CMessageInfo e = new CMessageInfo(msg))
                        {
                            using (MsoItemInfo o = new MsoItemInfo(e.ID))
                            {
                                nObjectId = o.SysObjectId;
                                nId = o.SysId;
                                if (nObjectId > 0 && nId > 0)
                                {
                                    if (!Os.ContainsKey(nObjectId)) Os.Add(nObjectId, new List<long>());
                                    if (!Os[nObjectId].Contains(nId)) Os[nObjectId].Add(nId);
                                }
                            }
                        }
                    }
                    // Runs whether or not the message was connected or mapped.
                    if (fRelease) LModule.Release(msg);
                }
                }
                // Empties the caller's list so it no longer holds released messages.
                if (fRelease) L.Clear();
            }
            return Os;
        }
        /// <summary>
        /// CMessageToIds
        /// </summary>
        /// <param name="prm"></param>
        /// <returns></returns>
        public static Dictionary<long, List<long>> CMessageToIds(string prm)
        {
            Dictionary<long, List<long>> Os = new Dictionary<long, List<long>>();
            long nId;
            // Example: "15" with a Documents row 15 gives {attachment object id: [15]}; a number
            // with no Documents row is filed under the email object id; text that does not parse
            // gives an empty dictionary.
            if (long.TryParse(prm, out nId))
                Os.Add(sysinfo.GetObjectId(IsDocument(nId)?objtype.attachment:objtype.email), new List<long>() { nId });
            return Os;
        }


        /// <summary>
        /// getSysCategories
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static List<TCategory> getSysCategories(long Id)
        {
            List<TCategory> Ls = new List<TCategory>();
            Dictionary<long, List<long>> Lc = SyncUtil.getSysCategoriesLinkIdsEx(Id);
            foreach (long oid in Lc.Keys)
            {
                foreach(long nId in Lc[oid])
                {
                    TCategory o;
                    // TagId2Category returns a TCategory even when the folder row is missing, so
                    // each folder id adds one entry, in the order of the dictionary from
                    // getSysCategoriesLinkIdsEx.
                    o = SyncUtil.TagId2Category(nId, null);
                    if (null != o) Ls.Add(o); 

                }
            }


            return Ls;
        }
        /// <summary>
        /// IsDirty
        /// </summary>
        /// <param name="DocumentId"></param>
        /// <param name="Path"></param>
        /// <param name="nullchrn"></param>
        /// <returns></returns>
        public static bool IsDirty(long DocumentId,string Path,out bool nullchrn)
        {
            // The stored stamp is chrnt of the collaboration space whose ImperaID is DocumentId;
            // nullchrn reports a zero stamp, and the result is true whenever the file's current
            // stamp differs from the stored one.
            long chrnt = Convert.ToInt64(Synchronizer.CAPP.SQlReadField("CollaborationSpaces", "chrnt", Synchronizer.SQL_FIELD_LONG("ImperaID", DocumentId)));
            nullchrn = chrnt == 0;
            return CCOM.GetFileStamp(Path,false) != chrnt;
        }
        /// <summary>
        /// Untag
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool Untag(CMessage msg, TCategory e)
        {
            // The category id is wrapped in a one-element list and handed to LinkDb.Link with the
            // fixed arguments 1L and true; the result is what Link returns.
            return LinkDb.Link(msg, new List<long>(new long[] { e.ID }), 1L, true);

        }

        

        /// <summary>
        /// TagId2Category
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public static TCategory TagId2Category(long ID, object Tag)
        {
            TCategory res = new TCategory();
            List<object> f = Synchronizer.CAPP.SQlReadFields(sysinfo.GetTable(objtype.folder),
                string.Format("[{0}],[{1}],[{2}],[{3}],[{4}],[{5}],[{6}]", 
                "id",
                "objectid", 
                "caption", 
                "priority", 
                "starred", 
                "ispublic", 
                "IsWorkSpace"),
                Synchronizer.SQL_FIELD_LONG("id", ID));
            // Fields are filled only when the first returned column equals ID, so a missing folder
            // leaves a default TCategory; caption becomes the text and objectid chooses color and
            // icon.
            if (f.Count > 0 && ID == Convert.ToInt64(f[0]))
            {
                res.ID = ID;
                res.Text = Convert.ToString(f[2]);
                // The folder object id (3699) chooses color type 2 and the Folder icon. Any other value
                // chooses type 3 and the TALNENOR16 icon.
                res.ColorType = SyncObjUtl.FOLDER_OBJECT_ID == Convert.ToInt64(f[1]) ? (TCategoryColor)2 : (TCategoryColor)3;
                res.Icon = SyncObjUtl.FOLDER_OBJECT_ID == Convert.ToInt64(f[1]) ? Properties.Resources.Folder : Properties.Resources.TALNENOR16;
            }
            return res;

        }

        /// <summary>
        /// JoinList
        /// </summary>
        /// <param name="L"></param>
        /// <returns></returns>
        public static object JoinList(List<long> L)
        {
            List<string> l = new List<string>();
            // Example: [3, 7] gives "3,7"; null or an empty list gives null rather than an empty
            // string.
            if (L != null && L.Count > 0)
            {
                foreach (long Id in L) l.Add(Id.ToString());
                return string.Join(",", l.ToArray());
            }
            else  return null;
        }
        /// <summary>
        /// IsCategorized
        /// </summary>
        /// <param name="msoId"></param>
        /// <returns></returns>
        public static bool IsCategorized(long msoId)
        {
            // The hub id is mapped to a system id first, since category links belong to system
            // items.
            return IsCategorizedEx(SyncUtil.HubId2SysId(msoId));

        }

        /// <summary>
        /// IsCategorizedEx
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static bool IsCategorizedEx(long Id)
        {
            // Counts Links rows that match the category filter, so links to ignored target types
            // do not make an item categorized.
            int n = Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM LINKS WHERE " + getCategoriesSql(Id));
            return n > 0;

        }


        /// <summary>
        /// IsDocument
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool IsDocument(long ID)
        {
            // True only when exactly one Documents row has that id.
            int n = Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM DOCUMENTS WHERE ID = " + ID.ToString());
            return n == 1;

        }
        /// <summary>
        /// UUID2DocId
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static long UUID2DocId(string uuid)
        {
            long l = 0;
            // Empty input returns 0 without a query; otherwise the id of the attachment row whose
            // piidUUID matches.
            if (!string.IsNullOrEmpty(uuid))
                l = Convert.ToInt64(Synchronizer.ReadField(objtype.attachment, Synchronizer.SQL_FIELD_STRING("piidUUID", uuid), "id"));
            return l;

        }
        /// <summary>
        /// UUID2DocId
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static long UUID2DocId(long uuid)
        {
            // Existence check: returns uuid when an attachment row with that id exists, otherwise
            // 0; non-positive input returns 0 without a query.
            if (uuid <= 0) return 0;
            long l = Convert.ToInt64(Synchronizer.ReadField(objtype.attachment, Synchronizer.SQL_FIELD_LONG("id", uuid), "id"));
            if (l == uuid) return l;
            return 0;
        }

        /// <summary>
        /// CMsgToRecipientId
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static long CMsgToRecipientId(CMessage msg)
        {
            long id = 0;
            // Only recipient-type messages are processed: each address is synchronized into the
            // system and, for a positive id, that People row's extid is set to the message's hub
            // id. The last id whose update succeeded is returned; example: ids 5, 0, 9 with both
            // updates succeeding give 9.
            if (sysinfo.GetObjType(msg) == objtype.recipient)
            {
                long Id;
                using (CMessageInfo m = new CMessageInfo(msg))
                {
                    using (CRecipientCollection R = msg.Addresses)
                    {
                        foreach (CRecipient r in R)
                        {
                            if ((Id = Synchronizer.Synchronize(r)) <= 0) continue;
                            if (Synchronizer.CAPP.SQlUpdate("People", "extid",
                                Synchronizer.SQL_FIELD_LONG("id", Id), m.ID))
                                if (Id > 0) id = Id;
                        }
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// DocIdGetId
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static long DocIdGetId(long Id, string uid)
        {
            // Non-positive Id or empty uid returns 0; a read that does not yield three columns
            // returns Id unchanged.
            if (Id <= 0 || string.IsNullOrEmpty(uid)) return 0;
            string sql = string.Format("[{0}]={1}", "id", Id);
            List<object> _lst = Synchronizer.CAPP.SQlReadFields("Documents", string.Format("[{0}],[{1}],[{2}]", "rootuid", "uid", "piidUUID"), sql);
            if (_lst.Count!=3) return Id;
            string rootuid = Convert.ToString(_lst[0]);
            string _uid = Convert.ToString(_lst[1]);
            string piiduuid = Convert.ToString(_lst[2]);
            // Only empty columns are filled: piidUUID and uid take uid, rootuid takes a new value
            // from DocIdGetId(string). Existing values are kept, no update runs when none are
            // empty, and Id is returned either way.
            Dictionary<string, object> _dict = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            if (string.IsNullOrEmpty(piiduuid)) _dict.Add("piidUUID", uid);
            if (string.IsNullOrEmpty(_uid)) _dict.Add("uid", uid);
            if (string.IsNullOrEmpty(rootuid)) _dict.Add("rootuid", DocIdGetId(uid));
            if(_dict.Count>0) ImperaDb.Instance.Svr32.SQlUpdate("Documents", sql, _dict);
            return Id;
        }
        /// <summary>
        /// DocIdGetId
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public static string DocIdGetId(string z)
        {
            // Example: "<guid>-00000001" gives "<guid>-" plus the first eight characters of a new
            // GUID; input without a valid GUID prefix gives a result that starts with "-".
            return string.Format("{0}-{1}", piidUUID2ZGUID(z), System.Guid.NewGuid().ToString().Substring(0, 8));
        }

        public static object GetThreadId(string ruid, string gkey, long extid)
        {
            if (string.IsNullOrEmpty(ruid) || string.IsNullOrEmpty(gkey)) return null;
            const string CLS = "([groupkey]='{0}' OR [rootuid]='{1}') AND ([extid] <> {2})";
            const string UPD = "([groupkey]='{0}' OR [rootuid]='{1}') AND ([threadid] IS NULL OR [threadid]=0) AND ([id] <> {2}) AND ([extid] <> {3}) ";
            // Finds one ContentItems row that shares the group key or root uid and whose extid
            // differs, then writes its id as threadid on related rows that have none, excluding
            // that row and extid. The id is returned only when the update reports success,
            // otherwise null, hence the object return type.
            long id = Convert.ToInt64(ImperaDb.Instance.Svr32.SQlReadField("ContentItems", "id", string.Format(CLS, SqlText(gkey), SqlText(ruid), extid)));
            if (id > 0 && ImperaDb.Instance.Svr32.SQlUpdate("ContentItems", "threadid", string.Format(UPD, SqlText(gkey), SqlText(ruid), id, extid), id)) return id;
            return null;
        }
#endregion
    }
}
