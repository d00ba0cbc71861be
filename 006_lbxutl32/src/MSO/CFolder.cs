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
    /// <summary>A folder of the MAPI store.</summary>
    public sealed class CFolder : CMpiObj
    {
        CFolderInfo m_Info;
        public CFolder(MAPIOBJECT obj, bool fRelease) : base(obj, fRelease) { }
        /// <summary>The folder's role flags (inbox, sent items, junk ...) and hub id.</summary>
        public CFolderInfo Info => m_Info ?? (m_Info = new CFolderInfo(this));
        public bool IsUserDefined => Info.Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.IsUserDefined(out o));
        public int PR_ContentCount => Int(GetProp(PT.I4, PIDTAG.CONTENT_COUNT));
        public MAPI_FOLDER_TYPE PR_FolderType => (MAPI_FOLDER_TYPE)Int(GetProp(PT.I4, PIDTAG.FOLDER_TYPE));
    }

    /// <summary>A folder with its msoHub row and its descriptor flags.</summary>
    public sealed class CFolderInfo : IDisposable
    {
        internal delegate uint FlagCall(IMAPIFOLDERDESCRIPTOR d, out object o);
        public CFolderInfo(CFolder folder) { Folder = folder; }
        /// <summary>The folder holding the message.</summary>
        public CFolderInfo(CMessage msg) { Folder = msg.Parent; }
        public CFolder Folder { get; private set; }
        public long ID => null == Folder ? 0 : Folder.HubId(Folder.PR_Key, MAPI_OBJTYPE.MAPI_FOLDER);

        public bool FLAG_INBOX => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.FLAG_INBOX(out o));
        public bool FLAG_OUTBOX => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.FLAG_OUTBOX(out o));
        public bool FLAG_SENTITEMS => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.FLAG_SENTITEMS(out o));
        public bool FLAG_WASTEBASKET => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.FLAG_WASTEBASKET(out o));
        public bool FLAG_DRAFT => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.FLAG_DRAFT(out o));
        public bool FLAG_JUNK => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.FLAG_JUNK(out o));
        public bool IsInbox => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.IsInbox(out o));
        public bool IsSentItems => Flag((IMAPIFOLDERDESCRIPTOR d, out object o) => d.IsSentItems(out o));

        /// <summary>Asks the folder's descriptor one flag; false when the folder has none.</summary>
        internal bool Flag(FlagCall ask)
        {
            IMAPIFOLDERDESCRIPTOR d = null;
            IMAPIOBJECT lp = Folder?.MAPIOBJECT?.INTERFACE;
            if (null == lp || !CCOM.SUCCEEDED(lp.GetContainerDescriptor(out d)) || null == d) return false;
            try { return CCOM.SUCCEEDED(ask(d, out object o)) && Convert.ToBoolean(o); }
            finally { CCOM.ReleaseComObj(d); }
        }
        public void Dispose() { Folder = null; }
    }
}
