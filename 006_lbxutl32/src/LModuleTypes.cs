using System;
using System.Collections.Generic;
using lbxutl32.MSO;

namespace lbxutl32
{
    // Handler signatures of the LModuleEvents events (the host add-in subscribes to them).
    public delegate void pnotify1();
    public delegate void pnotify2(IntPtr H);
    public delegate void pgetptr1(out IntPtr H);
    public delegate void pinvoke(Delegate p, object[] vaargs);
    public delegate void pgetmsg(string EId, string Key, long MsoId, out CMessage msg);
    public delegate void pnotify3(List<long> H);
    public delegate void phlink(string URL, string Text);
    public delegate void pstring1(string z);
    public delegate void pnotify5(bool fConnect, int H1, int H2);
    public delegate void pnotify6(IntPtr H, long Id);
    public delegate void pnotify7(long Id);
    public delegate void pnotify8(bool flag);

    /// <summary>Kinds of hosted controls; the value travels between processes as an int.</summary>
    public enum SysCtrlType
    {
        Sidebar, TagStrip, FolderStrip, FilterStrip, TagDropDown, FilterDropDown,
        MsoSearch_TagDropDown, MsoSearch_FolderDropDown, Pane, Tagbar, Toolbar
    }

    public enum BarViewType { olBarViewNone, dflt, index, preview }

    /// <summary>0 = not registered, 1 = registered (NeedRevission.getLogonState); MAPI_LOGON is the logged-on, registered state.</summary>
    public enum SysLogOnState { Registered = 1, MAPI_LOGON = Registered }

    /// <summary>1 = registered and indexed, 2 = registered and indexing pending (NeedRevission.getRunMode).</summary>
    public enum SysRunMode { Zombie = 0 }

    /// <summary>MAPI recipient types (MAPI_TO = 1, MAPI_CC = 2).</summary>
    public enum LBPRecipientTypes { MAPI_TO = 1, MAPI_CC = 2 }
}

namespace lbxutl32.Remote
{
    /// <summary>Shared property slots of the bus (LocalSpecs numbers), read and written by every process.</summary>
    public static class EventTokenColumnId
    {
        /// <summary>The value is the LocalSpecs slot number.</summary>
        public enum Property
        {
            E_FLAG_RUNMODE = LocalSpecs.IDI_REGSTATE, UserId = LocalSpecs.IDI_USERID, FLAG_E_DBSTATE = LocalSpecs.IDI_DBSTATE,
            FLAG_OLOBJNULL = LocalSpecs.IDI_OLKINSTANCE, FLAG_OPUSLOCK = LocalSpecs.IDI_DOCINSTANCE, MSOITEMID = LocalSpecs.IDI_MSOITEMID,
            USERMAIL = LocalSpecs.IDI_OLKACCOUNTSMTP, USERNAME = LocalSpecs.IDI_OLKACCOUNTNAME, FLAGBOOT = LocalSpecs.IDI_LBXBOOT,
            SELECTION = LocalSpecs.IDI_RPCTEXT1, VABSTRARR = LocalSpecs.IDI_RPCBSTRARR1, INSPECTORID = LocalSpecs.IDI_RPCINSPECTORID,
            ENABLEOPUSPASS = LocalSpecs.IDI_RPCENABLEOPUSPASS, OPUSPASS = LocalSpecs.IDI_RPCOPUSPASS, OPUSACCESSDENIED = LocalSpecs.IDI_RPCOPUSACCESSDENIED,
            OPUSARGS = LocalSpecs.IDI_OPUSFILENAME, SIDEBARBUSSY = LocalSpecs.IDI_SIDEBARMODE, VAOLKACC = LocalSpecs.IDI_OLKMAPACC,
            FLAGOLACC = LocalSpecs.IDI_FLAGOLKMAPACC, FLAGHADNOTIFY_OLACC = LocalSpecs.IDI_FLAGDISPLAYFORM
        }
    }

    public static class LocalModuleRemoteInvoke
    {
        /// <summary>Outgoing request codes: the LSEVENT codes the receiving module switches on.</summary>
        public enum EOutgoingRPC
        {
            OPT_LogonEx = LSEVENT.E_LOGONEX, OPT_AppLogonEx = LSEVENT.E_REGISTEREX, OPT_SyncFolder = LSEVENT.E_SYNCFOLDER,
            OPT_DoTag = LSEVENT.E_DOTAG, OPT_DoHyperlink = LSEVENT.E_ADDHYPERLINK, OPT_DoAttach = LSEVENT.E_ADDATTACHMENT,
            OPT_DoFilter = LSEVENT.E_FILTER, OPT_UCOM_FILTER = LSEVENT.E_FILTER, OPT_DocConnect = LSEVENT.E_DOCCONNECT,
            OPT_DocDisconnect = LSEVENT.E_DOCDISCONNECT, OPT_UCOM_MANAGE = LSEVENT.E_MANAGEWORKSPACES, OPT_UCOM_MAKETAG = LSEVENT.E_MAKETOPIC,
            OPT_UCOM_TAG = LSEVENT.E_OPENTAGGINGDIALOG, OPT_UCOM_ATTACH = LSEVENT.E_OPENATTACHMENTDIALOG, OPT_UCOM_TOPIC = LSEVENT.E_OPENTOPIC,
            OPT_UCOM_ABOUT = LSEVENT.E_ABOUT, OPT_UCOM_REGISTER = LSEVENT.E_REGISTER, OPT_UCOM_SYNCLIB = LSEVENT.E_SYNCLB,
            OPT_DocClosed = LSEVENT.E_DOCCLOSE, OPT_AppItemSynced = LSEVENT.E_ITEMSYNC, OPT_LogonData = LSEVENT.E_CLIENTLOGONCOMPLETE,
            OPT_MAPILogonComplete = LSEVENT.E_MAILOGONCOMPLETE, OPT_AppDbLink = LSEVENT.E_DBLINK, OPT_AppDbItemChanged = LSEVENT.E_DBCHANGED,
            OPT_AppDbContainer = LSEVENT.E_DBWORKSPACE, OPT_AppCmpDoc = LSEVENT.E_COMPARE, OPT_Pass = LSEVENT.E_PASS,
            OPT_DocSave = LSEVENT.E_SAVEDOC, OPT_Bookmark = LSEVENT.E_GETBOOKMARKINFO, OPT_SetBookmark = LSEVENT.E_SETBOOKMARK,
            OPT_RevertBookmark = LSEVENT.E_JUMP2BOOKMARK, OPT_Inspector = LSEVENT.E_INSPECTOR, OPT_ItemChanged = LSEVENT.E_SYSITEMCHANGE,
            OPT_DoMakeFinal = LSEVENT.E_FINAL
        }
    }
}

namespace lbxutl32.Components
{
    /// <summary>The value is the number in the button's resource names (btn80r.png ...).</summary>
    public enum ButtonType { b80 = 80, b95 = 95, b110 = 110, b190 = 190, b851 = 851, b852 = 852 }
    public enum ButtonState { regular, over, pushed, disabled }
}

namespace lbxutl32.MSO.Outlook
{
    /// <summary>Target of LocalServer32's alias O; nothing is read from it.</summary>
    public static class IEXOBJECTS { }
}

namespace lbxutl32.MSO.Exchange
{
    /// <summary>Target of LocalServer32's alias M; nothing is read from it.</summary>
    public static class OXOBJECTS { }
}
