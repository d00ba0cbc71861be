using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.Interop.Office;
using veltatra.Windows.Panes;
using veltatra.Windows.Sidbar;

namespace veltatra.Office.Outlook
{
    public delegate void ExplorersEx_Notify1(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper explorer);
    public delegate void ExplorersEx_Notify2(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper explorer, ref bool cancel);
    public delegate void ExplorersEx_BeforeFolderSwitch(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper explorer, object newFolder, ref bool cancel);
    public delegate void ExplorersEx_BeforeViewSwitch(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper explorer, object newView, ref bool cancel);
    public delegate void ExplorersEx_BeforeItemPaste(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper explorer, ref object clipboardContent, object target, ref bool cancel);
    public delegate void ExplorersEx_NewExplorer(OLExplorersAdviseSink sender, OLExplorer explorer);
    public delegate void IApplicationEvents_10_AdvancedSearchComplete(ApplicationEvents_10_SinkHelper sender, object SearchObject);

    [ComImport, Guid("0006304C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IApplicationEvents_10
    {
        [DispId(61442)] uint ItemSend(object Item, ref bool Cancel);
        [DispId(61443)] uint NewMail();
        [DispId(61444)] uint Reminder(object Item);
        [DispId(61445)] uint OptionsPagesAdd(object Pages);
        [DispId(61446)] uint Startup();
        [DispId(61447)] uint Quit();
        [DispId(64106)] void AdvancedSearchComplete(object SearchObject);
        [DispId(64107)] void AdvancedSearchStopped(object SearchObject);
        [DispId(64144)] void MAPILogonComplete();
    }

    /// <summary>Outlook's object classes (the Class property of its objects); only the values the code names.</summary>
    public enum OlObjectClass
    {
        olFolder = 2, olRecipient = 4, olAppointment = 26, olContact = 40, olDocument = 41, olJournal = 42, olMail = 43, olNote = 44,
        olPost = 45, olReport = 46, olRemote = 47, olTask = 48, olTaskRequest = 49, olTaskRequestUpdate = 50, olTaskRequestAccept = 51,
        olTaskRequestDecline = 52, olMeetingRequest = 53, olMeetingCancellation = 54, olMeetingResponseNegative = 55,
        olMeetingResponsePositive = 56, olMeetingResponseTentative = 57, olDistributionList = 69
    }

    /// <summary>
    /// Sink for an Outlook item's events; the item delegates name it as their sender. Send raises the module's
    /// send notice for the item (its Parent); the item's other events are not handled.
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(ItemEvents_10)), ClassInterface(ClassInterfaceType.None)]
    public sealed class ItemEvents_10_SinkHelper : ItemEvents_10
    {
        [ComVisible(false)] public OLItem Parent { get; set; }
        [DispId(0xF005)] public uint Send(ref bool fCancel) { E_ModuleControl.RaiseOLItemSendEvent(Parent); return 0; }
        public uint Open(ref bool fOpen) => 0;
        public uint CustomAction(object Action, object Responce, ref bool fCancel) => 0;
        public uint CustomPropertyChange(string Name) => 0;
        public uint Forward(object Forward, ref bool fCancel) => 0;
        public uint Close(ref bool fCancel) => 0;
        public uint PropertyChange(string Name) => 0;
        public uint Read() => 0;
        public uint Reply(object Reply, ref bool fCancel) => 0;
        public uint ReplyAll(object Reply, ref bool fCancel) => 0;
        public uint Write(ref bool fCancel) => 0;
        public uint BeforeCheckNames(ref bool fCancel) => 0;
        public uint AttachmentAdd(object Attachment) => 0;
        public uint AttachmentRead(object Attachment) => 0;
        public uint BeforeAttachmentSave(object Attachment, ref bool fCancel) => 0;
        public uint BeforeDelete(object Item, ref bool fCancel) => 0;
    }

    /// <summary>
    /// One bound host object (Outlook object model) reached by late binding: the same calls serve a COM
    /// object (IDispatch) and a managed stand-in registered with CCOM.
    /// </summary>
    [ComVisible(false)]
    public class OLObject : IBind, IDisposable
    {
        public UCOMSINK m_COMSINK = new UCOMSINK();
        protected virtual Guid IID => IIDLIB.IID_IDispatch;
        public object Object => m_COMSINK.Object;
        public virtual bool BindToObject(object Unk) { var iid = IID; return m_COMSINK.BindToObject(Unk, ref iid); }
        public virtual bool BindToPtr(IntPtr pUnk) { var iid = IID; return m_COMSINK.BindToPtr(pUnk, ref iid); }
        public virtual void Release() => m_COMSINK.Release();
        public void Dispose() => Release();
        static object Late(object o, string name, BindingFlags f, object[] args)
            => o == null ? null : o.GetType().InvokeMember(name, f, null, o, args);
        public object Get(string name) => Late(Object, name, BindingFlags.GetProperty, null);
        public void Set(string name, object v) => Late(Object, name, BindingFlags.SetProperty, new[] { v });
        public object Call(string name, params object[] args) => Late(Object, name, BindingFlags.InvokeMethod, args);
        /// <summary>An object as an interface pointer (COM) or a stand-in handle (managed).</summary>
        public static IntPtr Ptr(object o) => o == null ? IntPtr.Zero : Marshal.IsComObject(o) ? Marshal.GetIUnknownForObject(o) : CCOM.Register(o);
        public static object Obj(IntPtr p) => p == IntPtr.Zero ? null : CCOM.GetObject(p) ?? Marshal.GetObjectForIUnknown(p);
        public IntPtr GetPtr(string name) { var o = Get(name); try { return Ptr(o); } finally { CCOM.ReleaseComObj(o); } }
    }

    public class OLApplicationSinkHelper : OLObject
    {
        public IntPtr LPSession => GetPtr("Session");
        public IntPtr LPExplorers => GetPtr("Explorers");
        public IntPtr LPInspectors => GetPtr("Inspectors");
        public IntPtr LPActiveWindow => GetPtr("ActiveWindow");
    }

    [ComVisible(false)]
    public class OLApplication : IDisposable
    {
        public readonly OLApplicationSinkHelper SinkHelper = new OLApplicationSinkHelper();
        public readonly ApplicationEvents_10_SinkHelper Events = new ApplicationEvents_10_SinkHelper();
        public readonly OLExplorersAdviseSink ExplorersAdviseSink = new OLExplorersAdviseSink();
        public readonly OLInspectorsAdviseSink InspectorsAdviseSink = new OLInspectorsAdviseSink();
        readonly OLExplorers explorers = new OLExplorers();
        readonly OLInspectors inspectors = new OLInspectors();
        public ICTPFactory CTPFactory { get; set; }

        public OLVersion Version
        {
            get
            {
                int major = 0;
                int.TryParse(Convert.ToString(SinkHelper.Get("Version"))?.Split('.')[0], out major);
                return major <= 9 ? OLVersion.v2000 : major == 10 ? OLVersion.v2002 : major == 11 ? OLVersion.v2003 : major == 12 ? OLVersion.v2007 : major == 14 ? OLVersion.v2010 : OLVersion.v2015;
            }
        }
        public static string GetDocumentWindowClass() => "rctrl_renwnd32";

        /// <summary>Binds the host application on the add-in's UI thread, where the module's invoker window is made.</summary>
        public bool BindToObject(object obj)
        {
            if (!SinkHelper.BindToObject(obj)) return false;
            E_ModuleControl.CreateControlHandle();
            Events.Parent = this;
            var iid = IIDLIB.IID_IApplicationEvents_10;
            SinkHelper.m_COMSINK.Advise(Events, ref iid);
            return true;
        }
        public void ClientLogOnComplete() => E_MAPILogonCompleteEx();
        /// <summary>After logon the explorer and inspector lists are bound.</summary>
        public void E_MAPILogonCompleteEx()
        {
            if (explorers.BindToObject(this)) ExplorersAdviseSink.BindToObject(explorers);
            if (inspectors.BindToObject(this)) InspectorsAdviseSink.BindToObject(inspectors);
        }
        /// <summary>The topmost explorer (Outlook's ActiveExplorer), also while an inspector is the active window.</summary>
        public OLExplorer ActiveExplorerEx
        {
            get
            {
                object active = SinkHelper.Call("ActiveExplorer");
                try { foreach (var e in ExplorersAdviseSink) if (e.SinkHelper.Object != null && e.SinkHelper.Object.Equals(active)) return e; return null; }
                finally { CCOM.ReleaseComObj(active); }
            }
        }
        public OLInspector ActiveInspectorEx { get { foreach (var i in InspectorsAdviseSink) if (IsActive(i)) return i; return null; } }
        public bool IsActive(OLInspector i) => i != null && i.Handle != IntPtr.Zero && i.Handle == WinAPI.USER32.GetActiveWindow();
        public object this[IRibbonControl ctl]
        {
            get
            {
                object ctx = ctl?.Context;
                try
                {
                    foreach (var e in ExplorersAdviseSink) if (e.SinkHelper.Object != null && e.SinkHelper.Object.Equals(ctx)) return e;
                    foreach (var i in InspectorsAdviseSink) if (i.SinkHelper.Object != null && i.SinkHelper.Object.Equals(ctx)) return i;
                    return null;
                }
                finally { CCOM.ReleaseComObj(ctx); }
            }
        }
        /// <summary>The first selected item of an explorer.</summary>
        public OLItemSinkHelper GetSelectedItem(OLExplorer e)
        {
            if (e == null) return null;
            using (var s = new OLSelection())
                if (s.BindToPtr(e.SinkHelper.LPSelection) && s.Count > 0) { var it = new OLItemSinkHelper(e); if (it.BindToPtr(s.GetItem(1))) return it; }
            return null;
        }
        /// <summary>
        /// A stored item (key: its search key, msoId: its row in the local hub) opened through the session by its
        /// entry id; null where it has none or the session cannot open it (the caller then goes to the MAPI server).
        /// </summary>
        public OLItemSinkHelper GetSelectedItem(string eid, string key, string msoId)
        {
            using (var ns = new OLNamespace())
            {
                if (string.IsNullOrEmpty(eid) || !ns.BindToPtr(SinkHelper.LPSession)) return null;
                var it = new OLItemSinkHelper();
                try { return it.BindToObject(ns.Call("GetItemFromID", eid)) ? it : null; }
                catch (TargetInvocationException ex) { CCOM.TraceDebugInfo("GetItemFromID", ex); return null; }
            }
        }
        public void Release()
        {
            ExplorersAdviseSink.Release(); InspectorsAdviseSink.Release();
            explorers.Release(); inspectors.Release(); SinkHelper.Release();
        }
        public void Dispose() => Release();
    }

    public class OLExplorersSinkHelper : OLObject
    {
        protected override Guid IID => IIDLIB.IID_IDispatch;
        public int Count => Convert.ToInt32(Get("Count"));
        public object GetItem(int i) => Call("Item", i);
    }


    public class OLExplorerSinkHelper : OLObject
    {
        public IntPtr LPCurrentFolder { get => GetPtr("CurrentFolder"); set => Set("CurrentFolder", Obj(value)); }
        public IntPtr LPSelection => GetPtr("Selection");
        public object CurrentView => Get("CurrentView");
        public void Activate() => Call("Activate");
    }

    [ComVisible(false)]
    public class OLExplorer : IDisposable, IWin32Window
    {
        public readonly OLExplorerSinkHelper SinkHelper = new OLExplorerSinkHelper();
        public readonly ExplorerEvents_10_SinkHelper Events = new ExplorerEvents_10_SinkHelper();
        public readonly OLExplorersAdviseSink Explorers;
        public readonly TWindow Window = new TWindow();
        public readonly OLSidebar Sidebar;
        public readonly OLExplorerFilter Filter;
        public readonly MSOCommandBarsSinkHelper CommandBars = new MSOCommandBarsSinkHelper();
        public OLExplorer(OLExplorersAdviseSink explorers)
        {
            Explorers = explorers; Sidebar = new OLSidebar(this); Filter = OLExplorerFilter.Create(this); Events.Parent = this;
        }
        public IntPtr Handle => SinkHelper.m_COMSINK.Info.hFrame;
        public bool Active => Handle != IntPtr.Zero && Handle == WinAPI.USER32.GetActiveWindow();
        public bool BindToPtr(IntPtr p) => Bind(SinkHelper.BindToPtr(p));
        public bool BindToObject(object o) => Bind(SinkHelper.BindToObject(o));
        bool Bind(bool ok)
        {
            if (!ok) return false;
            var iid = IIDLIB.IID_IExplorerEvents_10;
            SinkHelper.m_COMSINK.Advise(Events, ref iid);
            CommandBars.BindToObject(SinkHelper.Get("CommandBars"));
            CommandBars.Parent = this;
            return true;
        }
        public void Release() { Filter.Release(); CommandBars.Release(); SinkHelper.Release(); }
        public void Dispose() { Sidebar.Dispose(); Window.Dispose(); CommandBars.Dispose(); }
    }

    public class OLInspectorsSinkHelper : OLObject { }

    [ComVisible(false)]
    public class OLInspectors
    {
        public readonly OLInspectorsSinkHelper SinkHelper = new OLInspectorsSinkHelper();
        public readonly InspectorsEvents_SinkHelper Events = new InspectorsEvents_SinkHelper();
        public OLApplication Application { get; private set; }
        public bool BindToObject(OLApplication app)
        {
            if (app == null || !SinkHelper.BindToPtr(app.SinkHelper.LPInspectors)) return false;
            Application = app; Events.Parent = this;
            var iid = typeof(InspectorsEvents).GUID;
            return SinkHelper.m_COMSINK.Advise(Events, ref iid);
        }
        public void Release() => SinkHelper.Release();
    }

    public class OLInspectorSinkHelper : OLObject
    {
        IntPtr handle;
        public IntPtr Handle { get => handle != IntPtr.Zero ? handle : m_COMSINK.Info.hFrame; set => handle = value; }
        /// <summary>True when the inspector edits with Word (Outlook 2003 and older WordMail).</summary>
        public bool IsWordMail => Convert.ToBoolean(Call("IsWordMail") ?? false);
    }

    [ComVisible(false)]
    public class OLInspector : IDisposable, IWin32Window
    {
        public readonly OLInspectorSinkHelper SinkHelper = new OLInspectorSinkHelper();
        public readonly InspectorEvents_10_SinkHelper Events = new InspectorEvents_10_SinkHelper();
        public readonly TWindow Window = new TWindow();
        public readonly MSOCommandBarsSinkHelper CommandBars = new MSOCommandBarsSinkHelper();
        public string Key;
        public string Parameter;
        public OLInspector() { Events.Parent = this; }
        public IntPtr Handle => SinkHelper.Handle;
        public OLItem CurrentItem { get { var it = new OLItem(this); return it.SinkHelper.BindToObject(SinkHelper.Get("CurrentItem")) ? it : null; } }
        /// <summary>The item shown, bound while the inspector is: its Send event reaches the module.</summary>
        public OLItem Item { get; private set; }
        public dynamic Document => SinkHelper.Get("WordEditor");
        public bool BindToPtr(IntPtr p) => Bind(SinkHelper.BindToPtr(p));
        public bool BindToObject(object o) => Bind(SinkHelper.BindToObject(o));
        bool Bind(bool ok)
        {
            if (!ok) return false;
            var iid = IIDLIB.IID_InspectorEvents_10;
            SinkHelper.m_COMSINK.Advise(Events, ref iid);
            CommandBars.BindToObject(SinkHelper.Get("CommandBars"));
            CommandBars.Parent = this;
            if (null != (Item = CurrentItem)) { iid = typeof(ItemEvents_10).GUID; Item.SinkHelper.m_COMSINK.Advise(Item.Events, ref iid); }
            return true;
        }
        public void Release() { Item?.Dispose(); CommandBars.Release(); SinkHelper.Release(); }
        public void Dispose() { Window.Dispose(); Events.Dispose(); CommandBars.Dispose(); }
    }

    public class OLItemSinkHelper : OLObject
    {
        public readonly object Parent;
        public OLItemSinkHelper(object parent) { Parent = parent; }
        public OLItemSinkHelper() { }
        public bool IsInspector => Parent is OLInspector;
        public OlObjectClass ObjectClass => (OlObjectClass)Convert.ToInt32(Get("Class"));
        public IntPtr LPAttachments => GetPtr("Attachments");
        public string EntryID => Convert.ToString(Get("EntryID"));
        /// <summary>The item's MAPI object (IUnknown of its message).</summary>
        public object LPMAPIOBJECT => Get("MAPIOBJECT");
        /// <summary>PR_ENTRYID and PR_SEARCH_KEY in hex, read through the item's property accessor.</summary>
        public string MAPIEntryID => BinProp("0x0FFF0102");
        public string MAPISearchKey => BinProp("0x300B0102");
        string BinProp(string tag)
        {
            object pa = Get("PropertyAccessor");
            try { return pa == null ? null : MAPI.MAPIDataUtils.EntryIdToString(pa.GetType().InvokeMember("GetProperty", BindingFlags.InvokeMethod, null, pa, new object[] { "http://schemas.microsoft.com/mapi/proptag/" + tag }) as byte[]); }
            finally { CCOM.ReleaseComObj(pa); }
        }
    }

    [ComVisible(false)]
    public class OLItem : IDisposable
    {
        public readonly OLItemSinkHelper SinkHelper;
        public readonly ItemEvents_10_SinkHelper Events = new ItemEvents_10_SinkHelper();
        public OLItem(object parent = null) { SinkHelper = new OLItemSinkHelper(parent); Events.Parent = this; }
        public object Parent => SinkHelper.Parent;
        public bool Submitted => Convert.ToBoolean(SinkHelper.Get("Submitted") ?? false);
        /// <summary>
        /// The item's own step before the module synchronises it on send (called from the module's send handler,
        /// which the item's Send event raised, so it must not raise the send notice again); none is needed.
        /// </summary>
        public void wnchtn32Preprocess() { }
        public void Dispose() => SinkHelper.Release();
    }

    public class OLMAPIFolder : OLObject
    {
        public string EntryID => Convert.ToString(Get("EntryID"));
        public string StoreID => Convert.ToString(Get("StoreID"));
        public object LPMAPIOBJECT => Get("MAPIOBJECT");
        /// <summary>The folder's PR_FOLDER_TYPE, read through its property accessor (generic where it has none).</summary>
        public MAPI.MAPI_FOLDER_TYPE MAPI_TYPE
        {
            get
            {
                object pa = Get("PropertyAccessor");
                try { return (MAPI.MAPI_FOLDER_TYPE)Convert.ToInt32(pa == null ? (int)MAPI.MAPI_FOLDER_TYPE.FOLDER_GENERIC : pa.GetType().InvokeMember("GetProperty", BindingFlags.InvokeMethod, null, pa, new object[] { "http://schemas.microsoft.com/mapi/proptag/0x36010003" })); }
                finally { CCOM.ReleaseComObj(pa); }
            }
        }
        public bool WebViewOn => Convert.ToBoolean(Get("WebViewOn") ?? false);
    }

    public class OLSelection : OLObject
    {
        public int Count => Convert.ToInt32(Get("Count"));
        public IntPtr GetItem(int i) => Ptr(Call("Item", i));
        /// <summary>The entry id (hex) of a selected item.</summary>
        public string CalcEID(IntPtr item, bool fRelease)
        {
            using (var it = new OLItemSinkHelper())
                try { return it.BindToPtr(item) ? it.EntryID : null; }
                finally { if (fRelease) CCOM.Release(item); }
        }
        /// <summary>
        /// Property values of a selected item read through the MAPI server, as the server gives them
        /// ({values, sizes, types}); null when the item or the server cannot be reached.
        /// </summary>
        public object[] GetProps(IntPtr item, uint[] tags, bool fRelease)
        {
            using (var it = new OLItemSinkHelper())
                try
                {
                    if (!it.BindToPtr(item)) return null;
                    object unk = it.LPMAPIOBJECT;
                    using (var mo = unk == null ? null : MAPI.MAPISUPPORT.Session.GetObject(unk))
                    {
                        CCOM.ReleaseComObj(unk);
                        return mo?.INTERFACE != null && CCOM.SUCCEEDED(mo.INTERFACE.GetProps(tags, out object[] v)) ? v : null;
                    }
                }
                finally { if (fRelease) CCOM.Release(item); }
        }
    }

    public class OLNamespace : OLObject
    {
        public IntPtr GetFolderFromID(string entryID, string storeID) => Ptr(Call("GetFolderFromID", entryID, storeID));
        public IntPtr LPAccounts => GetPtr("Accounts");
    }

    public class OLAccounts : OLObject
    {
        public int Count => Convert.ToInt32(Get("Count"));
        public IntPtr GetItem(int i) => Ptr(Call("Item", i));
    }

    public class OLAccount : OLObject
    {
        public string SmtpAddress => Convert.ToString(Get("SmtpAddress"));
        public string UserName => Convert.ToString(Get("UserName"));
    }

    public class OLAttachments : OLObject
    {
        public IntPtr Add(object source, object type, object position, object displayName) => Ptr(Call("Add", source, type, position, displayName));
    }

    public enum OLViewType { olTableView = 0, olCardView = 1, olCalendarView = 2, olIconView = 3, olTimelineView = 4, olIcons = olIconView }

    public class OLView : OLObject
    {
        public OLViewType ViewType => (OLViewType)Convert.ToInt32(Get("ViewType"));
    }
}
