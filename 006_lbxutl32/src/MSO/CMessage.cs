using System;
using System.Collections;
using System.Collections.Generic;
using veltatra;
using veltatra.MAPI;
using veltatra.Office.Outlook;
using lbxutl32.Db;

namespace lbxutl32.MSO
{
    /// <summary>A message of the MAPI store (mail, task, appointment, contact ...).</summary>
    public sealed class CMessage : CMpiObj
    {
        readonly bool m_fReleaseItem;
        CFolder m_Parent;

        public CMessage(MAPIOBJECT obj) : this(obj, false) { }
        public CMessage(MAPIOBJECT obj, bool fRelease) : base(obj, fRelease) { }
        public CMessage(MAPIOBJECT obj, bool fRelease, bool fServerMode) : base(obj, fRelease) { servermode = fServerMode; }
        /// <summary>An Outlook item; the session opens the item's MAPI object (its MAPIOBJECT property).</summary>
        public CMessage(OLItemSinkHelper item, bool fRelease)
            : base(item?.LPMAPIOBJECT is object lp ? MAPISUPPORT.Session.GetObject(lp) : null, true)
        { Item = item; m_fReleaseItem = fRelease; }

        /// <summary>The Outlook item this message was made from, or null.</summary>
        public OLItemSinkHelper Item { get; private set; }
        public OLInspector Inspector => Item?.Parent as OLInspector;
        /// <summary>Built on the server side (task requests): attachments and notices are skipped.</summary>
        public bool servermode { get; private set; }
        /// <summary>Set by whoever knows the message was just submitted (sent-mail notification).</summary>
        public bool submittedex { get; set; }
        public bool Submitted => submittedex || 0 != (Int(GetProp(PT.I4, PIDTAG.PidTagMessageFlags)) & 0x4 /* MSGFLAG_SUBMIT */);
        /// <summary>The message is stored in a folder (it has an entry id) and is writable.</summary>
        public bool CanSaveData => !string.IsNullOrEmpty(PR_EntryId) && 0 != (Int(GetProp(PT.I4, PIDTAG.PidTagAccess)) & 0x2 /* MAPI_ACCESS_MODIFY */);
        public bool IsJunkOrDeleted => null != Parent && (Parent.Info.FLAG_JUNK || Parent.Info.FLAG_WASTEBASKET);

        /// <summary>The folder holding the message.</summary>
        public CFolder Parent => m_Parent ?? (m_Parent = Connected ? new CFolder(MAPISUPPORT.Session.GetObject(PR_StoreEntryId, PR_ParentEntryId), true) : null);
        public CRecipient Sender => new CRecipient(PR_SenderName, (GetProp(PT.UNICODE, PIDTAG.PidTagSenderSmtpAddress) as string) ?? PR_SenderEmailAddress);
        public CRecipientCollection Recipients => CRecipientCollection.FromTable(LP);
        /// <summary>The e-mail addresses of a contact (Email1 to Email3).</summary>
        public CRecipientCollection Addresses
        {
            get
            {
                var c = new CRecipientCollection();
                foreach (int i in new[] { 22, 24, 26 })
                    if (GetNamed(i) is string mail && mail.Length > 0) c.Add(new CRecipient(PR_DisplayName, mail));
                return c;
            }
        }
        public CAttachCollection Attachments => new CAttachCollection(this);

        /// <summary>Reads the header properties (PRPSPCMSG.IIDS) in one call.</summary>
        public void BindHeader() => BindProps(PRPSPCMSG.IIDS);

        public string PR_Subject => GetProp(PT.UNICODE, PIDTAG.SUBJECT_W) as string;
        public string PR_Comment => GetProp(PT.UNICODE, PIDTAG.COMMENT) as string;
        public string PR_SenderName => GetProp(PT.UNICODE, PIDTAG.SENDER_NAME) as string;
        public string PR_SenderEmailAddress => GetProp(PT.UNICODE, PIDTAG.SENDER_EMAIL_ADDRESS) as string;
        public string PR_ConversationIndex => Hex(GetProp(PT.BINARY, PIDTAG.CONVERSATION_INDEX));
        public bool PR_HasAttachments => Bool(GetProp(PT.BOOLEAN, PIDTAG.PIDTAG_HASATTACH));
        public int PR_FlagStatus => Int(GetProp(PT.I4, PIDTAG.FLAG_STATUS));
        public DateTime? PR_MessageDeliveryTime => Date(GetProp(PT.SYSTIME, PIDTAG.MESSAGE_DELIVERY_TIME));
        public string PR_MessageClass { get => GetProp(PT.UNICODE, PIDTAG.MESSAGE_CLASS) as string; set => SetProp(PT.UNICODE, PIDTAG.MESSAGE_CLASS, value); }
        public string PR_OriginalMessageClass { get => GetProp(PT.UNICODE, PIDTAG.ORIG_MESSAGE_CLASS) as string; set => SetProp(PT.UNICODE, PIDTAG.ORIG_MESSAGE_CLASS, value); }
        public int PR_IconIndex { get => Int(GetProp(PT.I4, PIDTAG.ICON_INDEX)); set => SetProp(PT.I4, PIDTAG.ICON_INDEX, value); }
        public SENSITIVITY PR_Sensitivity { get => (SENSITIVITY)Int(GetProp(PT.I4, PIDTAG.PIDTAG_SENSITIVITY)); set => SetProp(PT.I4, PIDTAG.PIDTAG_SENSITIVITY, (int)value); }

        // Named properties, by their index in PRPSPCMSG's tables.
        public DateTime? piidStartDate => Date(GetNamed(0));
        public DateTime? piidEndDate => Date(GetNamed(1));
        public string piidLocation => GetNamed(4) as string;
        public DateTime? piidTaskDueDate => Date(GetNamed(7));
        /// <summary>PidLidTaskComplete is a boolean (the table lists it as a date).</summary>
        public bool piidTaskComplete => Bool(GetNamed(10, PT.BOOLEAN));
        public int piidTaskStatus => Int(GetNamed(11));
        public string piidTaskGlobalId => Hex(GetNamed(20));
        public string piidGlobalObjectId => Hex(GetNamed(30));
        public string piidNameUUID { get => GetNamed(34) as string; set => SetNamed(34, value); }
        /// <summary>The item's category ids, joined by CStringSplt.ch, kept in a multi-valued property.</summary>
        public string PidNameIdWorks { set => SetNamed(35, (value ?? string.Empty).Split(CStringSplt.ch)); }

        public string ReadBody(bool fHTML)
        {
            object body = null;
            if (Connected && null != MAPISUPPORT.Session.Support) MAPISUPPORT.Session.Support.ReadBody(LP, fHTML, out body);
            return body as string;
        }
        public string HTML => ReadBody(true);

        /// <summary>The item is being sent: it is synchronized as submitted.</summary>
        public void Send()
        {
            submittedex = true;
            Synchronizer.Synchronize(this);
        }
        /// <summary>The item's window closes: its rows are brought up to date.</summary>
        public void Close() => Synchronizer.Resynchronize(this);

        public override void Dispose()
        {
            m_Parent?.Release();
            m_Parent = null;
            if (m_fReleaseItem) Item?.Release();
            Item = null;
            base.Dispose();
        }
    }

    /// <summary>A message with its msoHub and system-table rows.</summary>
    public sealed class CMessageInfo : IDisposable
    {
        public CMessageInfo(CMessage msg) { Message = msg; }
        public CMessage Message { get; private set; }
        public MAPI_OBJTYPE TTypeEx => (MAPI_OBJTYPE)Message.PR_ObjectType;
        public objtype TType => sysinfo.GetObjType(Message);
        /// <summary>msoHub id, 0 when the message has no row yet.</summary>
        public long ID => Message.HubId(Message.PR_SearchKey, TTypeEx);
        /// <summary>Id of the row in the system table of its kind, 0 when none.</summary>
        public long AppID { get { long id = ID; return id > 0 ? Convert.ToInt64(Synchronizer.ReadField(TType, Synchronizer.SQL_FIELD_LONG("extid", id), "id")) : 0; } }
        public string TableName => sysinfo.GetTable(TType);
        public string SQLHUBUPDATE => Synchronizer.SQL_FIELD_LONG("id", ID);
        public string SQLSYS => Synchronizer.SQL_FIELD_LONG("id", AppID);
        /// <summary>Before a hub row is created the message gets its piidUUID; it needs its entry ids.</summary>
        public bool ValidateInfo(bool fCreate)
        {
            if (fCreate && string.IsNullOrEmpty(Message.piidNameUUID)) Message.piidNameUUID = SyncUtil.Generate_piidUUID(Message);
            return !string.IsNullOrEmpty(Message.PR_EntryId) && !string.IsNullOrEmpty(Message.PR_StoreEntryId);
        }
        public void Dispose() { Message = null; }
    }
}
