using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using veltatra;
using veltatra.MAPI;
using lbxutl32.Db;

namespace lbxutl32.MSO
{
    /// <summary>A recipient: a name and an address, from a message's table, an address-book entry or given.</summary>
    public sealed class CRecipient : CMpiObj
    {
        readonly string m_Name, m_Mail;
        public CRecipient(string name, string mail) : base(null, false) { m_Name = name; m_Mail = mail; }
        internal CRecipient(string name, string mail, MAPI_RECIPIENT_TYPE T) : this(name, mail) { RecipientType = T; }
        /// <summary>An address-book entry (mail user).</summary>
        public CRecipient(MAPIOBJECT obj, MAPI_RECIPIENT_TYPE T) : base(obj, true) { RecipientType = T; }
        public MAPI_RECIPIENT_TYPE RecipientType { get; private set; }
        public new string PR_DisplayName => Connected ? base.PR_DisplayName : m_Name;
        /// <summary>The SMTP address, or the e-mail address when it has none.</summary>
        public string SMTP => !Connected ? m_Mail : (GetProp(PT.UNICODE, PIDTAG.SMTP_ADDRESS_W) as string) ?? GetProp(PT.UNICODE, PIDTAG.EMAIL_ADDRESS) as string;
    }

    /// <summary>A recipient with its row in the People table.</summary>
    public sealed class CRecipientInfo : IDisposable
    {
        public CRecipientInfo(CRecipient r) { RECIPIENT = r?.PR_DisplayName; SMTP = r?.SMTP; }
        public string RECIPIENT { get; }
        public string SMTP { get; }
        /// <summary>A recipient counts as resolved once it has an address.</summary>
        public bool FLAG_RESOLVED => !string.IsNullOrEmpty(SMTP);
        public objtype TType => objtype.recipient;
        public string TableName => sysinfo.GetTable(TType);
        /// <summary>People row with this address, 0 when none.</summary>
        public long ID
        {
            get
            {
                if (!FLAG_RESOLVED) return 0;
                DataRow r = CMpiObj.Row("SELECT id FROM People WHERE email = @email", "@email", SMTP);
                return null == r ? 0 : Convert.ToInt64(r["id"]);
            }
        }
        public void Dispose() { }
    }

    /// <summary>The recipients of a message.</summary>
    public sealed class CRecipientCollection : IEnumerable, IDisposable
    {
        readonly List<CRecipient> m_Items = new List<CRecipient>();
        internal void Add(CRecipient r) => m_Items.Add(r);
        /// <summary>Reads the message's recipient table (name, addresses, type).</summary>
        internal static CRecipientCollection FromTable(IMAPIOBJECT msg)
        {
            var c = new CRecipientCollection();
            var sup = MAPISUPPORT.Session.Support;
            if (null == msg || null == sup || !CCOM.SUCCEEDED(sup.GetRecipientsTable(msg, out IMAPITABLE t)) || null == t) return c;
            t.SetColumns(new[] { PSETID.PROP_TAG(PT.UNICODE, PIDTAG.DISPLAY_NAME_W), PSETID.PROP_TAG(PT.UNICODE, PIDTAG.SMTP_ADDRESS_W),
                PSETID.PROP_TAG(PT.UNICODE, PIDTAG.EMAIL_ADDRESS), PSETID.PROP_TAG(PT.I4, PIDTAG.PidTagRecipientType) }, 0);
            // A row set is {rows}, a row {props}, a prop {value} (as frmSync reads them).
            while (CCOM.SUCCEEDED(t.QueryRows(1, 0, out object[] rows)) && null != rows && rows.Length > 0 && rows[0] is object[] set && set.Length > 0)
                if (set[0] is object[] r && r.Length >= 4)
                {
                    object V(int i) => r[i] is object[] p && p.Length > 0 ? p[0] : null;
                    c.Add(new CRecipient(V(0) as string, (V(1) as string) ?? V(2) as string, (MAPI_RECIPIENT_TYPE)CMpiObj.Int(V(3))));
                }
            CCOM.ReleaseComObj(t);
            return c;
        }
        /// <summary>Sys ids (People) of the recipients of one type.</summary>
        public List<long> getItems(MAPI_RECIPIENT_TYPE T)
        {
            var L = new List<long>();
            foreach (CRecipient r in m_Items)
                if (r.RecipientType == T) { long id = Synchronizer.Synchronize(r); if (id > 0) L.Add(id); }
            return L;
        }
        public IEnumerator GetEnumerator() => m_Items.GetEnumerator();
        public void Dispose() { foreach (var r in m_Items) r.Dispose(); m_Items.Clear(); }
    }
}
