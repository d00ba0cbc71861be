using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using veltatra;
using veltatra.MAPI;
using lbxutl32.Db;

namespace lbxutl32.MSO
{
    /// <summary>
    /// Base of the MAPI item wrappers: one object of the MAPI session and its property reads and
    /// writes. Binary values (entry ids, keys) are given as hex strings, the form msoHub stores.
    /// </summary>
    public class CMpiObj : IDisposable
    {
        readonly bool m_fRelease;
        readonly Dictionary<uint, object> m_Header = new Dictionary<uint, object>();
        public MAPIOBJECT MAPIOBJECT { get; private set; }

        protected CMpiObj(MAPIOBJECT obj, bool fRelease) { MAPIOBJECT = obj; m_fRelease = fRelease; }

        /// <summary>True while a MAPI object is bound.</summary>
        public bool Connected => null != LP;
        protected IMAPIOBJECT LP => MAPIOBJECT?.INTERFACE;

        public string PR_StoreEntryId => Hex(GetProp(PT.BINARY, PIDTAG.STORE_ENTRYID));
        public string PR_ParentEntryId => Hex(GetProp(PT.BINARY, PIDTAG.PARENT_ENTRYID));
        public string PR_EntryId => Hex(GetProp(PT.BINARY, PIDTAG.ENTRYID));
        public string PR_SearchKey => Hex(GetProp(PT.BINARY, PIDTAG.SEARCH_KEY));
        public string PR_Key => Hex(GetProp(PT.BINARY, PIDTAG.RECORD_KEY));
        public int PR_ObjectType => Int(GetProp(PT.I4, PIDTAG.OBJECT_TYPE));
        public string PR_DisplayName => GetProp(PT.UNICODE, PIDTAG.DISPLAY_NAME_W) as string;

        /// <summary>Reads the tags in one call and keeps the values for the later reads.</summary>
        protected void BindProps(uint[] tags)
        {
            object[] v = GetProps(tags);
            for (int i = 0; null != v && i < v.Length && i < tags.Length; i++) m_Header[tags[i]] = v[i];
        }

        internal object GetProp(PT T, PIDTAG id) => GetProp(PSETID.PROP_TAG(T, id));
        protected object GetProp(uint tag)
        {
            if (m_Header.TryGetValue(tag, out object v)) return v;
            object[] r = GetProps(new[] { tag });
            return null != r && r.Length > 0 ? r[0] : null;
        }
        object[] GetProps(uint[] tags)
        {
            if (null == LP || !CCOM.SUCCEEDED(LP.GetProps(tags, out object[] v)) || null == v) return null;
            object[] r = v.Length > 0 && v[0] is object[] row ? row : v;
            // A property the object lacks comes back as a PT_ERROR value of its tag.
            for (int i = 0; i < r.Length && i < tags.Length; i++) if (r[i] is int && (tags[i] & 0xFFFF) != (uint)PT.PT_LONG && (tags[i] & 0xFFFF) != (uint)PT.PT_I2) r[i] = null;
            return r;
        }
        protected bool SetProp(PT T, PIDTAG id, object value)
        {
            uint tag = PSETID.PROP_TAG(T, id);
            m_Header.Remove(tag);
            return null != LP && CCOM.SUCCEEDED(LP.SetProps(new[] { tag }, new[] { value })) && Save();
        }
        protected bool Save() => CCOM.SUCCEEDED(LP.SaveChanges(MAPI_SAVE_FLAGS.KEEP_OPEN_READWRITE));

        /// <summary>Tag of a named property (its set and LID or name), with the given type.</summary>
        protected uint NamedTag(object set, object lid, PT T, bool fCreate)
        {
            if (null != LP && CCOM.SUCCEEDED(LP.GetIDsFromNames(1, new object[] { new object[] { set }, new object[] { lid } }, fCreate, out uint[] ids)) && null != ids && ids.Length == 1)
                return PSETID.CHANGE_PROP_TYPE(ids[0], T);
            return 0;
        }
        /// <summary>The named property at index i of PRPSPCMSG's tables.</summary>
        protected object GetNamed(int i) => GetNamed(i, PRPSPCMSG.LIDT[i]);
        protected object GetNamed(int i, PT T)
        {
            uint tag = NamedTag(PRPSPCMSG.LIDCLSID[i], PRPSPCMSG.LIDS[i], T, false);
            return 0 == (tag & 0xFFFF0000) ? null : GetProp(tag);
        }
        protected bool SetNamed(int i, object value)
        {
            uint tag = NamedTag(PRPSPCMSG.LIDCLSID[i], PRPSPCMSG.LIDS[i], PRPSPCMSG.LIDT[i], true);
            m_Header.Remove(tag);
            return 0 != (tag & 0xFFFF0000) && CCOM.SUCCEEDED(LP.SetProps(new[] { tag }, new[] { value })) && Save();
        }

        internal static string Hex(object v) => v is byte[] b ? MAPIDataUtils.EntryIdToString(b) : v as string;
        internal static int Int(object v) => v is int || v is short || v is long ? Convert.ToInt32(v) : 0;
        internal static DateTime? Date(object v) => v is DateTime d ? d : (DateTime?)null;
        internal static bool Bool(object v) => v is bool f && f;

        /// <summary>Hub id (msoHub.id) of the object with these ids, 0 when it has none.</summary>
        internal long HubId(string key, MAPI_OBJTYPE T) => SyncUtil.HubId(PR_StoreEntryId, PR_ParentEntryId, PR_EntryId, key, T, false);

        /// <summary>First row of a query whose values are given as parameters, or null.</summary>
        internal static DataRow Row(string zStmt, string zName, object value)
        {
            return Synchronizer.CAPP.SQlSelectRow(zStmt, new[] { zName }, new[] { pelvevio.Impera.ImperaDb._GetSqliteType(value is string ? DbType.String : DbType.Int64) }, new[] { value });
        }

        public void Release()
        {
            if (m_fRelease && null != MAPIOBJECT) MAPIOBJECT.Release();
            MAPIOBJECT = null;
        }
        public virtual void Dispose() => Release();
    }

    /// <summary>Any MAPI object: its hub id and display name.</summary>
    public sealed class CMpiObjInfo : CMpiObj
    {
        public CMpiObjInfo(MAPIOBJECT obj) : base(obj, false) { }
        public string DisplayName => PR_DisplayName;
        public long ID
        {
            get
            {
                var T = (MAPI_OBJTYPE)PR_ObjectType;
                return HubId(T == MAPI_OBJTYPE.MAPI_FOLDER ? PR_Key : PR_SearchKey, T);
            }
        }
    }

    /// <summary>A user of the People table.</summary>
    public sealed class CUserInfo : IDisposable
    {
        public long ID { get; }
        public string Name { get; }
        public string Email { get; }
        public CUserInfo(long Id)
        {
            DataRow r = CMpiObj.Row("SELECT id, name, email FROM People WHERE id = @id", "@id", Id);
            if (null == r) return;
            ID = Convert.ToInt64(r["id"]);
            Name = Convert.ToString(r["name"]);
            Email = Convert.ToString(r["email"]);
        }
        public void Dispose() { }
    }
}
