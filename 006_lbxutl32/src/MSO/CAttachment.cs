using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using veltatra;
using veltatra.MAPI;
using lbxutl32.Db;

namespace lbxutl32.MSO
{
    /// <summary>An attachment of a message.</summary>
    public sealed class CAttachment : CMpiObj
    {
        public CAttachment(MAPIOBJECT obj, CMessage parent) : base(obj, true) { Parent = parent; }
        public CMessage Parent { get; private set; }
        public int PR_AttachNumber => Int(GetProp(PT.I4, PIDTAG.ATTACH_NUM));
        public int PR_AttachSize => Int(GetProp(PT.I4, PIDTAG.ATTACH_SIZE));
        /// <summary>Only files stored in the message (ATTACH_BY_VALUE), neither hidden nor a contact photo, are synchronized.</summary>
        public bool IsSynchronizable => 1 == Int(GetProp(PT.I4, PIDTAG.ATTACH_METHOD)) && !Bool(GetProp(PT.BOOLEAN, PIDTAG.ATTACHMENT_HIDDEN)) && !Bool(GetProp(PT.BOOLEAN, PIDTAG.ATTACHMENT_CONTACTPHOTO));
        public string piidNameUUID { get => GetNamed(34) as string; set => SetNamed(34, value); }
        /// <summary>Content hash of the attached file's data.</summary>
        public string Hash() => GetProp(PT.BINARY, PIDTAG.PR_ATTACH_DATA_BIN) is byte[] b ? QuariVia.StgEx.FileStgEx.ComputeHash(b, out int size) : null;
    }

    /// <summary>An attachment with its msoHub and Documents rows.</summary>
    public sealed class CAttachInfo : IDisposable
    {
        public CAttachInfo(CAttachment att) { Attachment = att; }
        public CAttachment Attachment { get; private set; }
        /// <summary>msoHub row of this attachment (parent message row and attachment number), 0 when none.</summary>
        public long ID
        {
            get
            {
                long parent;
                using (var m = new CMessageInfo(Attachment.Parent)) parent = m.ID;
                if (parent <= 0) return 0;
                DataRow r = Synchronizer.CHUB.SQlSelectRow("SELECT id FROM msoHub WHERE Parent = @p AND num = @n AND objt = @t", new[] { "@p", "@n", "@t" },
                    new[] { pelvevio.Impera.ImperaDb._GetSqliteType(DbType.Int64), pelvevio.Impera.ImperaDb._GetSqliteType(DbType.Int64), pelvevio.Impera.ImperaDb._GetSqliteType(DbType.Int64) },
                    new object[] { parent, (long)Attachment.PR_AttachNumber, (long)MAPI_OBJTYPE.MAPI_ATTACH });
                return null == r ? 0 : Convert.ToInt64(r["id"]);
            }
        }
        public long AppID { get { long id = ID; return id > 0 ? Convert.ToInt64(Synchronizer.ReadField(objtype.attachment, Synchronizer.SQL_FIELD_LONG("extid", id), "id")) : 0; } }
        public string TableName => sysinfo.GetTable(objtype.attachment);
        public string SQLHUBUPDATE => Synchronizer.SQL_FIELD_LONG("id", ID);
        public string SQLSYS => Synchronizer.SQL_FIELD_LONG("id", AppID);
        public string CalcFileName => (Attachment.GetProp(PT.UNICODE, PIDTAG.ATTACH_LONG_FILENAME) as string) ?? (Attachment.GetProp(PT.UNICODE, PIDTAG.ATTACH_FILENAME) as string) ?? Attachment.PR_DisplayName;
        public string CalcExtension => (Attachment.GetProp(PT.UNICODE, PIDTAG.ATTACH_EXTENSION) as string) ?? Path.GetExtension(CalcFileName ?? string.Empty);
        /// <summary>Root uid: the GUID part of the attachment's piidUUID.</summary>
        public string piidCLSID2UID => SyncUtil.piidUUID2ZGUID(Attachment.piidNameUUID);
        /// <summary>The piidUUID written inside the attached document (its custom properties), read from a temporary copy.</summary>
        public string piidSECTORID
        {
            get
            {
                string path = null;
                try { return MAPISUPPORT.Session.SaveAttach(Attachment.MAPIOBJECT, true, out path) ? Convert.ToString(UCOMIEX.ReadPidNameUUID(path)) : null; }
                catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex.Message); return null; }
                finally { if (!string.IsNullOrEmpty(path) && File.Exists(path)) File.Delete(path); }
            }
        }
        /// <summary>Before a hub row is created the attachment gets its piidUUID.</summary>
        public bool ValidateInfo(bool fCreate)
        {
            if (fCreate && string.IsNullOrEmpty(Attachment.piidNameUUID)) Attachment.piidNameUUID = SyncUtil.Generate_piidUUID(Attachment);
            return Attachment.Connected;
        }
        public void Dispose() { Attachment = null; }
    }

    /// <summary>The attachments of a message, opened one by one.</summary>
    public sealed class CAttachCollection : IEnumerable, IDisposable
    {
        readonly CMessage m_Parent;
        public CAttachCollection(CMessage parent) { m_Parent = parent; }
        public IEnumerator GetEnumerator()
        {
            if (null != m_Parent?.MAPIOBJECT?.INTERFACE)
                foreach (MAPIOBJECT a in MAPISUPPORT.Session.GetAttachments(m_Parent.MAPIOBJECT.INTERFACE))
                    using (var att = new CAttachment(a, m_Parent)) yield return att;
        }
        public void Dispose() { }
    }
}
