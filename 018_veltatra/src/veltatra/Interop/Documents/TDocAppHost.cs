using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.Interop.Office;
using veltatra.Interop.Office.Documents.PPT;
using veltatra.Interop.Office.Documents.Word;
using veltatra.Interop.Office.Documents.XLS;
using veltatra.Office.Outlook;
using veltatra.Windows.Panes;
using veltatra.Windows.Sidbar;

namespace veltatra.Interop.Documents
{
    /// <summary>The Word/PowerPoint/Excel application hosting the add-in in document mode.</summary>
    public class TDocAppHost : OLObject
    {
        /// <summary>The host bound in this process (none outside document mode).</summary>
        public static TDocAppHost Current { get; private set; }
        public readonly TDocHostApp<WdApplicationEvents> Word = new TDocHostApp<WdApplicationEvents>("Documents", "ActiveDocument", typeof(IApplicationEvents2).GUID);
        public readonly TDocHostApp<PPTApplicationEvents> PPT = new TDocHostApp<PPTApplicationEvents>("Presentations", "ActivePresentation", typeof(EApplication).GUID);
        public readonly TDocHostApp<XLSApplicationEvents> Excel = new TDocHostApp<XLSApplicationEvents>("Workbooks", "ActiveWorkbook", typeof(AppEvents).GUID);
        public readonly MSOCommandBarsSinkHelper CommandBars = new MSOCommandBarsSinkHelper();
        /// <summary>The views of the host's document windows, by window handle.</summary>
        readonly Dictionary<IntPtr, TOpusView> views = new Dictionary<IntPtr, TOpusView>();
        public MsoHostType HostType { get; private set; }
        public bool Startupcompleted { get; private set; }
        /// <summary>Raised once the host has finished starting (its documents are open).</summary>
        public event MethodInvoker E_Onstartupcompleteex;
        /// <summary>Raised after a document window has closed, with the view it held and that view's tag.</summary>
        public event e_TDocViewEvent E_Docwindowclosed;

        public TDocAppHost()
        {
            Word.Events.E_DocumentBeforeClose += OnDocumentClose;
            PPT.Events.E_PresentationClose += OnDocumentClose;
            Excel.Events.E_WorkbookBeforeClose += OnDocumentClose;
        }
        /// <summary>The object model of the bound host (its documents, active document, selection).</summary>
        public TDocAppSinkHelper Application => HostType == MsoHostType.PPT ? PPT.SinkHelper : HostType == MsoHostType.Excel ? Excel.SinkHelper : Word.SinkHelper;

        /// <summary>Binds the host application on the add-in's UI thread, where the module's invoker window is made.</summary>
        public override bool BindToObject(object app)
        {
            if (!base.BindToObject(app)) return false;
            Current = this;     // bound to a document host: document mode
            string name = Convert.ToString(Get("Name")) ?? string.Empty;
            HostType = name.IndexOf("Word", StringComparison.OrdinalIgnoreCase) >= 0 ? MsoHostType.Word :
                       name.IndexOf("PowerPoint", StringComparison.OrdinalIgnoreCase) >= 0 ? MsoHostType.PPT :
                       name.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0 ? MsoHostType.Excel : MsoHostType.Unknown;
            if (HostType == MsoHostType.Word) Word.BindToObject(app);
            else if (HostType == MsoHostType.PPT) PPT.BindToObject(app);
            else if (HostType == MsoHostType.Excel) Excel.BindToObject(app);
            CommandBars.BindToObject(Get("CommandBars"));
            CommandBars.Parent = this;
            veltatra.Interop.Office.E_ModuleControl.CreateControlHandle();
            return true;
        }
        /// <summary>The host application's version (from its Version, else from the host process).</summary>
        public OLVersion Version
        {
            get
            {
                int major;
                if (!int.TryParse(Application.Version?.Split('.')[0], out major)) return veltatra.Windows.Sidbar.OutlookInfo.GetVersion();
                return major <= 9 ? OLVersion.v2000 : major == 10 ? OLVersion.v2002 : major == 11 ? OLVersion.v2003 : major == 12 ? OLVersion.v2007 : major == 14 ? OLVersion.v2010 : OLVersion.v2015;
            }
        }

        /// <summary>Called by the connect class when the host reports its start complete.</summary>
        public void OnStartupComplete()
        {
            Startupcompleted = true;
            E_Onstartupcompleteex?.Invoke();
        }

        /// <summary>
        /// The document (Word document, presentation or workbook) given as an object or interface pointer, or the
        /// active document for null; fRelease hands the passed object's reference over to this call.
        /// </summary>
        public ITDoc GetObject(object doc, bool fRelease)
        {
            TDocument d = HostType == MsoHostType.PPT ? new PPTPresentation() : HostType == MsoHostType.Excel ? new Workbook() : (TDocument)new WdDocument();
            bool ok;
            if (doc is IntPtr) ok = d.BindToPtr((IntPtr)doc);
            else if (doc != null) ok = d.BindToObject(doc);
            else { IntPtr p = Application.LPActiveDocument; ok = d.BindToPtr(p); CCOM.Release(p); }
            if (fRelease) CCOM.ReleaseComObj(doc);
            return ok ? d : null;
        }

        public TOpusDocWindow Window() => Window(null, false);

        /// <summary>The window of a document (see GetObject), with the view that stands in it (made on first sight).</summary>
        public TOpusDocWindow Window(object doc, bool fRelease)
        {
            var w = new TOpusDocWindow { Host = this };
            using (var d = GetObject(doc, fRelease) as TDocument)
            using (var wins = new OLObject())
                if (d == null || !wins.BindToObject(d.Get("Windows")) || !w.BindToObject(wins.Call("Item", 1))) return null;
            TOpusView v;
            if (views.TryGetValue(w.Handle, out v)) w.Release();
            else views[w.Handle] = v = new TOpusView(w);
            // raised until a handler takes the view (it marks it Handled)
            if (!v.Handled) E_ModuleControl.RaiseNewOpusView(v);
            return v.Parent;
        }

        public TOpusView GetActiveView() => Window()?.Parent;
        public TOpusView ActiveView => GetActiveView();
        /// <summary>The view whose Parameter (its item id) is the given one.</summary>
        public TOpusView this[string id] { get { foreach (var v in views.Values) if (v.Parameter == id) return v; return null; } }
        public TOpusView this[IntPtr h] { get { TOpusView v; return views.TryGetValue(h, out v) ? v : null; } }

        /// <summary>Saves the active document.</summary>
        public void Save()
        {
            using (var d = GetObject(null, false) as TDocument) d?.Save();
        }

        /// <summary>
        /// Before a document closes: once the close has gone through (posted), its window's view is dropped,
        /// E_Docwindowclosed raised and the frame told its window is gone.
        /// </summary>
        void OnDocumentClose(object doc)
        {
            TOpusDocWindow w = Window(doc, false);
            if (w == null) return;
            TOpusView v = w.Parent;
            E_ModuleControl.BeginInvoke(new MethodInvoker(() =>
            {
                if (!views.Remove(v.Handle)) return;
                E_Docwindowclosed?.Invoke(v, v.Sidebar.Tag);
                E_ModuleControl.Raise_DocWidnowClosed(v.FrameId);
                v.Close();
            }), null);
        }
    }

    /// <summary>One host's object model and its application events (only the bound host's events are raised).</summary>
    [ComVisible(false)]
    public sealed class TDocHostApp<T> where T : new()
    {
        public readonly TDocAppSinkHelper SinkHelper;
        public readonly T Events = new T();
        readonly Guid iid;
        internal TDocHostApp(string documents, string active, Guid events) { SinkHelper = new TDocAppSinkHelper(documents, active); iid = events; }
        internal bool BindToObject(object app)
        {
            if (!SinkHelper.BindToObject(app)) return false;
            var id = iid;
            return SinkHelper.m_COMSINK.Advise(Events, ref id);
        }
    }

    /// <summary>A host application (Word, PowerPoint or Excel) reached by late binding.</summary>
    public class TDocAppSinkHelper : OLObject, ITDocApp
    {
        readonly string documents, active;
        public TDocAppSinkHelper(string documents, string active) { this.documents = documents; this.active = active; }
        public IntPtr LPActiveDocument => GetPtr(active);
        public IntPtr LPCommandBars => GetPtr("CommandBars");
        public IntPtr LPSelection => GetPtr("Selection");
        public string Version => Convert.ToString(Get("Version"));
        public string Name => Convert.ToString(Get("Name"));
        public string Caption { get => Convert.ToString(Get("Caption")); set => Set("Caption", value); }
        public string Build => Convert.ToString(Get("Build"));
        /// <summary>The number of open documents.</summary>
        public int Count { get { using (var c = new OLObject()) return c.BindToObject(Get(documents)) ? Convert.ToInt32(c.Get("Count")) : 0; } }
        /// <summary>An open document by its index (from 1) or name.</summary>
        public object GetItem(object Index) { using (var c = new OLObject()) return c.BindToObject(Get(documents)) ? c.Call("Item", Index) : null; }
    }

    /// <summary>A document window of the host application.</summary>
    public class TOpusDocWindow : OLObject, IWin32Window
    {
        public TDocAppHost Host { get; internal set; }
        /// <summary>The view standing in this window.</summary>
        public TOpusView Parent { get; internal set; }
        public OLVersion Version => Host?.Version ?? veltatra.Windows.Sidbar.OutlookInfo.GetVersion();
        public IntPtr Handle => m_COMSINK.Info.hFrame;
        /// <summary>Binds a host window; its handle is the window's Hwnd where it has no IOleWindow (Office 2013 and later).</summary>
        public override bool BindToObject(object Unk)
        {
            if (!base.BindToObject(Unk)) return false;
            if (m_COMSINK.Info.hFrame == IntPtr.Zero)
                try { m_COMSINK.Info.hFrame = new IntPtr(Convert.ToInt64(Get("Hwnd"))); } catch (Exception ex) { CCOM.TraceDebugInfo("Hwnd", ex); }
            return true;
        }
    }

    /// <summary>The view of one document window where the panes and side-bar stand.</summary>
    public class TOpusView : IWin32Window
    {
        public TOpusDocWindow Parent { get; internal set; }
        public readonly TWindow Window = new TWindow();
        public readonly OLSidebar Sidebar;
        /// <summary>The item id of the view's document (set by the add-in).</summary>
        public string Parameter;
        /// <summary>Set by the handler that has fitted the view with its panes.</summary>
        public bool Handled;
        public object Tag;
        internal TOpusView(TOpusDocWindow w)
        {
            Parent = w; w.Parent = this; ValidView = true;
            Window.BindToObject(this);
            Window.Views.InitializeOnUISegmentation();
            Sidebar = new OLSidebar(this);
        }
        /// <summary>False once its window has closed.</summary>
        public bool ValidView { get; private set; }
        public TOpusDocWindow ActiveDocument => Parent;
        public IntPtr Handle => Parent?.Handle ?? IntPtr.Zero;
        public IntPtr FrameId => Handle;
        internal void Close() { ValidView = false; Sidebar.Dispose(); Window.Dispose(); Parent.Release(); }
    }

    /// <summary>Word's application events, raised to subscribers with the document (or window) Word passes.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public sealed class WdApplicationEvents : IApplicationEvents2
    {
        public event e_obj1 E_DocumentOpen, E_NewDocument, E_DocumentBeforeClose, E_DocumentBeforeSave;
        public event e_obj2 E_WindowActivate;
        public uint Startup() => 0;
        public uint Quit() => 0;
        public uint DocumentChange() => 0;
        public uint DocumentOpen(object Doc) { E_DocumentOpen?.Invoke(Doc); return 0; }
        public uint DocumentBeforeClose(object Doc, ref bool Cancel) { E_DocumentBeforeClose?.Invoke(Doc); return 0; }
        public uint DocumentBeforePrint(object Doc, ref bool Cancel) => 0;
        public uint DocumentBeforeSave(object Doc, ref bool SaveAsUI, ref bool Cancel) { E_DocumentBeforeSave?.Invoke(Doc); return 0; }
        public uint NewDocument(object Doc) { E_NewDocument?.Invoke(Doc); return 0; }
        public uint WindowActivate(object Doc, object Wn) { E_WindowActivate?.Invoke(Doc, Wn); return 0; }
        public uint WindowDeactivate(object Doc, object Wn) => 0;
        public uint WindowSelectionChange(object Sel) => 0;
        public uint WindowBeforeRightClick(object Sel, ref bool Cancel) => 0;
        public uint WindowBeforeDoubleClick(object Sel, ref bool Cancel) => 0;
    }

    /// <summary>PowerPoint's application events, raised to subscribers with the presentation (or window) passed.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public sealed class PPTApplicationEvents : EApplication
    {
        public event e_obj1 E_PresentationClose, E_PresentationSave, E_PresentationOpen, E_NewPresentation;
        public event e_obj2 E_WindowActivate;
        public uint WindowSelectionChange(object Sel) => 0;
        public uint WindowBeforeRightClick(object Sel, ref bool Cancel) => 0;
        public uint WindowBeforeDoubleClick(object Sel, ref bool Cancel) => 0;
        public uint PresentationClose(object Pres) { E_PresentationClose?.Invoke(Pres); return 0; }
        public uint PresentationSave(object Pres) { E_PresentationSave?.Invoke(Pres); return 0; }
        public uint PresentationOpen(object Pres) { E_PresentationOpen?.Invoke(Pres); return 0; }
        public uint NewPresentation(object Pres) { E_NewPresentation?.Invoke(Pres); return 0; }
        public uint PresentationNewSlide(object Sld) => 0;
        public uint WindowActivate(object Pres, object Wn) { E_WindowActivate?.Invoke(Pres, Wn); return 0; }
        public uint WindowDeactivate(object Pres, object Wn) => 0;
        public uint SlideShowBegin(object Wn) => 0;
        public uint SlideShowNextBuild(object Wn) => 0;
        public uint SlideShowNextSlide(object Wn) => 0;
        public uint SlideShowEnd(object Pres) => 0;
        public uint PresentationPrint(object Pres) => 0;
        public uint SlideSelectionChanged(object SldRange) => 0;
        public uint ColorSchemeChanged(object SldRange) => 0;
        public uint PresentationBeforeSave(object Pres, ref bool Cancel) => 0;
        public uint SlideShowNextClick(object Wn, object nEffect) => 0;
        public uint AfterNewPresentation(object Pres) => 0;
        public uint AfterPresentationOpen(object Pres) => 0;
        public uint PresentationSync(object Pres, int SyncEventType) => 0;
    }

    /// <summary>
    /// Excel's application events (AppEvents): only the members handled here are declared; Excel calls them
    /// through IDispatch by their ids, so the others are simply not found.
    /// </summary>
    [ComImport, Guid("00024413-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AppEvents
    {
        [DispId(0x61d)] void NewWorkbook([MarshalAs(UnmanagedType.IDispatch)] object Wb);
        [DispId(0x61f)] void WorkbookOpen([MarshalAs(UnmanagedType.IDispatch)] object Wb);
        [DispId(0x620)] void WorkbookActivate([MarshalAs(UnmanagedType.IDispatch)] object Wb);
        [DispId(0x622)] void WorkbookBeforeClose([MarshalAs(UnmanagedType.IDispatch)] object Wb, ref bool Cancel);
        [DispId(0x623)] void WorkbookBeforeSave([MarshalAs(UnmanagedType.IDispatch)] object Wb, bool SaveAsUI, ref bool Cancel);
    }

    /// <summary>Excel's application events, raised to subscribers with the workbook Excel passes.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public sealed class XLSApplicationEvents : AppEvents
    {
        public event e_obj1 E_NewWorkbook, E_WorkbookOpen, E_WorkbookActivate, E_WorkbookBeforeClose, E_WorkbookBeforeSave;
        public void NewWorkbook(object Wb) => E_NewWorkbook?.Invoke(Wb);
        public void WorkbookOpen(object Wb) => E_WorkbookOpen?.Invoke(Wb);
        public void WorkbookActivate(object Wb) => E_WorkbookActivate?.Invoke(Wb);
        public void WorkbookBeforeClose(object Wb, ref bool Cancel) => E_WorkbookBeforeClose?.Invoke(Wb);
        public void WorkbookBeforeSave(object Wb, bool SaveAsUI, ref bool Cancel) => E_WorkbookBeforeSave?.Invoke(Wb);
    }
}

namespace veltatra.Interop.Office.Documents.XLS
{
    public class Workbook : veltatra.Interop.Documents.TDocument { public Workbook() { } public Workbook(IntPtr p) : base(p) { } }
}
