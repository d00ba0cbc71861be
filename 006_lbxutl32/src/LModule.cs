/*
 * Connects host window events and commands to the add-in's shared state and UI frames. The RPC_E_
 * properties read and write one shared property bag, LModuleEvents.ESource32, and the handlers use
 * the user, mail and item values stored there. Handlers receive a window handle and use it to look
 * up that window's frame in Frames, then its sidebar, and drive view changes on it. Startup and
 * ServerRunning check whether the external server process is running. CreateControl builds the
 * control for each SysCtrlType from a frame's facade. The dropdown types depend on the strip
 * control already made for the same frame.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Reflection;

using AlriTia;
using AlriTia.Controls.Folder_Strip;
using AlriTia.Controls.Search;
using pelvevio;
using veltatra;
using veltatra.MAPI;
using veltatra.Windows.Remote;



using lbxutl32.Properties;
using lbxutl32.Remote;
using lbxutl32.MSO;
using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;
using lbxutl32.UI;
using lbxutl32.UI.Forms;


namespace lbxutl32
{
    public static class LModule
    {
        #region Module main
        /// <summary>
        /// A process-local flag behind FLAG_ADDIN_ACTIVATED. Unlike the RPC_E_ values, it is not
        /// kept in the shared property bag.
        /// </summary>
        static bool g_fActivateState = false;
        /// <summary>
        /// A process-local flag behind FLAG_INDEXING_MODE. Nothing in this class sets it except
        /// that property.
        /// </summary>
        static bool g_fLockIndexingState = false;
        /// <summary>
        /// Both state getters only forward to NeedRevission. They cache nothing here.
        /// </summary>
        public static SysLogOnState getLogonState { get => NeedRevission.getLogonState; }
        public static SysRunMode getRunMode { get => NeedRevission.getRunMode; }

        /// <summary>
        /// The one frame registry for the module. Handlers index it by window handle and then by
        /// SysCtrlType to reach a frame's controls.
        /// </summary>
        public static readonly CFrames Frames = new CFrames();

        #endregion
        #region Module properties
        /// <summary>
        /// Every RPC_E_ property is a typed view over one key in the ESource32 bag. Setting one
        /// changes what every reader of that key sees. The getters convert with Convert, so a
        /// missing boolean reads as false and a missing number reads as 0.
        /// </summary>
        public static Int64 RPC_E_LUSERID
        {
            get { return Convert.ToInt64(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.UserId)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.UserId, value); }
        }
        /// <summary>
        /// The key read here is E_FLAG_RUNMODE, not a key named for the registration state. Callers
        /// should go by the key.
        /// </summary>
        public static Boolean RPC_E_FLAG_REGSTATE
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.E_FLAG_RUNMODE)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.E_FLAG_RUNMODE, value); }
        }
        public static Boolean RPC_E_FLAG_DBSTATE
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.FLAG_E_DBSTATE)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.FLAG_E_DBSTATE, value); }
        }
        /// <summary>
        /// This property is backed by the FLAG_OLOBJNULL key.
        /// </summary>
        public static Boolean RPC_E_FLAG_OLKMODE
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.FLAG_OLOBJNULL)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.FLAG_OLOBJNULL, value); }
        }
        /// <summary>
        /// This property is backed by the FLAG_OPUSLOCK key.
        /// </summary>
        public static Boolean RPC_E_FLAG_OPUSMODE
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.FLAG_OPUSLOCK)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.FLAG_OPUSLOCK, value); }
        }
        /// <summary>
        /// getDropdownControl sets this to the current message's item id just before it creates a
        /// dropdown child.
        /// </summary>
        public static Int64 RPC_E_MSOITEMID
        {
            get { return Convert.ToInt64(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.MSOITEMID)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.MSOITEMID, value); }
        }
        public static String RPC_E_USERMAIL
        {
            get { return Convert.ToString(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.USERMAIL)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.USERMAIL, value); }
        }
        public static String RPC_E_USERNAME
        {
            get { return Convert.ToString(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.USERNAME)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.USERNAME, value); }
        }
        public static Int32 RPC_E_INSPECTORID
        {
            get { return Convert.ToInt32(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.INSPECTORID)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.INSPECTORID, value); }
        }
        /// <summary>
        /// If the stored value is absent or is not a string array, the getter returns a new
        /// one-element array holding an empty string, never null. Each such read gives a fresh
        /// array, so writing into it does not change the bag.
        /// </summary>
        public static String[] RPC_E_VABSTRARR
        {
            get { return (LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.VABSTRARR) as string[]) ?? new string[] {""}; }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.VABSTRARR, value); }
        }
        public static String RPC_E_SELECTION
        {
            get { return Convert.ToString(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.SELECTION)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.SELECTION, value); }
        }
        public static Boolean RPC_E_FLAGBOOT                
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.FLAGBOOT)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.FLAGBOOT, value); }
        }
        public static String RPC_E_OPUSPASS
        {
            get { return Convert.ToString(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.OPUSPASS)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.OPUSPASS, value); }
        }
        public static Boolean RPC_E_ENABLEOPUSPASS
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.ENABLEOPUSPASS)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.ENABLEOPUSPASS, value); }
        }
        public static Boolean RPC_E_OPUSACCESSDENIED
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.OPUSACCESSDENIED)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.OPUSACCESSDENIED, value); }
        }
        /// <summary>
        /// Unlike the string array properties, this getter returns null when the stored value is
        /// absent or is not an object array.
        /// </summary>
        public static Object[] RPC_E_OPUSARGS
        {
            get { return (LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.OPUSARGS)) as Object[]; }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.OPUSARGS, value); }
        }
        public static Boolean RPC_E_SIDEBARBUSSY
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.SIDEBARBUSSY)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.SIDEBARBUSSY, value); }
        }
        /// <summary>
        /// Like RPC_E_VABSTRARR, this falls back to a fresh array holding a single empty string.
        /// </summary>
        public static String [] RPC_E_VAOLKACC
        {
            get { return (LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.VAOLKACC) as String []) ?? new String[] {""}; }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.VAOLKACC, value); }
        }
        public static Boolean RPC_E_FLAGOLACC
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.FLAGOLACC)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.FLAGOLACC, value); }
        }
        /// <summary>
        /// The key read here is FLAGHADNOTIFY_OLACC.
        /// </summary>
        public static Boolean RPC_E_FLAGHADNOTIFY
        {
            get { return Convert.ToBoolean(LModuleEvents.ESource32.getProp(EventTokenColumnId.Property.FLAGHADNOTIFY_OLACC)); }
            set { LModuleEvents.ESource32.setProp(EventTokenColumnId.Property.FLAGHADNOTIFY_OLACC, value); }
        }
        public static Boolean FLAG_ADDIN_ACTIVATED
        {
            get { return g_fActivateState; }
            set { g_fActivateState = value; }
        }
        /// <summary>
        /// CHRNDB Service avaible or not
        /// </summary>
        internal static Boolean FLAG_CHRNDB_SERVER_AVAILABLE
        {
            // This is read-only. It reports the Connected state of the server connection on the
            // ImperaDb singleton at the moment of the call.
            get { return pelvevio.Impera.ImperaDb.Instance.Svr32.Connected; }
        }
        public static Boolean FLAG_INDEXING_MODE
        {
            get => g_fLockIndexingState;
            set => g_fLockIndexingState = value;
        }
        #endregion
        #region Module handlers
        /// <summary>
        /// The logon complete event
        /// </summary>
        /// <param name="H">H.</param>
        public static Boolean E_LogonComplete(IntPtr H,LSENVIRONMENT e)
        {
            // The local server is bound for every environment. Only the OUTLOOK environment also
            // sends a logon request, using the user name and mail currently in the bag, so those
            // must be set before this handler runs. The method returns true in every case.
            LocalServer32.BindLocalServer32(e);
            if(LSENVIRONMENT.OUTLOOK==e)LocalClient32.E_REQUEST_LogonEx(H, RPC_E_USERNAME,RPC_E_USERMAIL);
            return true;
        }
        /// <summary>
        /// The indexing complete event
        /// </summary>
        /// <param name="lParam">lParam.</param>
        /// <param name="fComplete">ffin.</param>

        public static void E_IndexingComplete(IntPtr lParam, Boolean fComplete)
        {
            // The handle is passed on to trigger client UI activation.
            LModuleEvents.NotifyClientUIActivate(lParam);
        }
        /// <summary>
        /// The active message changed event
        /// </summary>
        /// <param name="lParam">lParam.</param>
        /// <param name="msg">msg.</param>
        public static void E_SelectionChanged(IntPtr lParam, CMessage msg)
        {
            // The view type stays dflt unless the message is not connected and is also junk or
            // deleted, in which case it becomes preview. A connected message always gets dflt.
            BarViewType T = BarViewType.dflt;
            if (msg.Connected == false)
                if (msg.IsJunkOrDeleted == true) T = BarViewType.preview;
            // The view type is applied before the sidebar activates with the message, so
            // activation sees the new type. The sidebar entry must be a CBar, or the cast throws.
            E_SelectionChanged(lParam,T);
            ((CBar)(Frames[lParam][SysCtrlType.Sidebar])).OnUIActivate(msg);
        }
        /// <summary>
        /// This sets only the sidebar's view type. It does not reactivate the sidebar with any
        /// data.
        /// </summary>
        public static void E_SelectionChanged(IntPtr lParam, BarViewType T)
        {
            ((CBar)(Frames[lParam][SysCtrlType.Sidebar])).ViewType = T;
        }
        public static void E_ContextChanged(IntPtr lParam, CFolder Context)
        {
            // This forwards the folder context to the whole frame for the given handle, not only
            // to its sidebar.
            Frames[lParam].OnUIActivate(Context);
        }
        /// <summary>
        /// The command Info event
        /// </summary>
        /// <param name="H">H.</param>
        public static void E_MELDEVO_INF(IntPtr H)
        {
            // The about request goes through the local client with the calling window's handle.
            LocalClient32.E_REQUEST_MELDEVO_ABOUT(H);
        }
        /// <summary>
        /// The command Video of The day event
        /// </summary>
        /// <param name="H">H.</param>
        public static void E_MELDEVO_VOD(IntPtr H)
        {
            // The resource string is started as a process, so the shell opens it with its default
            // handler.
            Process.Start(lbxutl32.Properties.Resources.IDURL_VIDEO);
        }
        /// <summary>
        /// The command Help event
        /// </summary>
        /// <param name="H">H.</param>
        public static void E_MELDEVO_HELP(IntPtr H)
        {
            Process.Start(lbxutl32.Properties.Resources.IDURL_SUPPORT);
        }
        public static void E_MELDEVO_EXIT(IntPtr H)
        {
        }
        public static void E_MELDEVO_ONLNWSPC(IntPtr H)
        {
        }
        /// <summary>
        /// The command Indexing event
        /// </summary>
        /// <param name="H">H.</param>
        public static void E_MELDEVO_INDEX(IntPtr H)
        {
            // Returning here when the sidebar is already in index view means the registry is
            // cleared and the index panel is activated only when switching into that view.
            if (((CBar)(Frames[H][SysCtrlType.Sidebar])).ViewType == BarViewType.index) return;
            // The indexing registry is cleared before the view switches, so the index panel starts
            // from empty registry state when it activates.
            LModuleRegistry.ClearIndexingRegistry();
            E_SelectionChanged(H, BarViewType.index);
            ((CIndex)((CBar)Frames[H][SysCtrlType.Sidebar]).pIndex).OnUIActivate();
        }
        /// <summary>
        /// Synchronisierung
        /// </summary>
        public static void E_DoSync(IntPtr H1, IntPtr H2, Int64 extId, Int64 StateId, String Text, syncMeldevoType command)
        {
            // A failed Bind returns without showing the form. Only syncMeldevoType.meldevoRemove passes
            // false as the last Bind argument.
            frmSync f = new frmSync();
            if (f.Bind(H1, H2, extId, StateId, (command!=syncMeldevoType.meldevoRemove)) == false) return;
            // The caption comes from the caller and is set only after a successful Bind.
            f.Text = Text;
            // The form is shown modeless, with the window behind H1 as its owner.
            f.Show(new CWindow(H1));
        }
        /// <summary>
        /// Creates the dropdown control for the message
        /// </summary>
        /// <param name="ContentControl">Ctrl.</param>
        /// <param name="msg">Msg.</param>
        public static void getDropdownControl(Control ContentControl, CMessage msg, ref System.Windows.Forms.Control ctrl)
        {
            // The message info object exists only for this block. Only its ID is kept, both in the
            // shared bag and as the argument to CreateChild.
            using (CMessageInfo c = new CMessageInfo(msg))
            {
                LModule.RPC_E_MSOITEMID = c.ID;
                // ContentControl must be a TCHRNCtrl whose Tag is a CViewEx, which the CViewEx
                // constructor sets up. The new child goes back to the caller through the ref
                // parameter.
                ctrl = ((CViewEx)(((TCHRNCtrl)(ContentControl)).Tag)).CreateChild(c.ID);
            }
        }
        public static void Release(CMessage msg)
        {
            // A null message is ignored. Otherwise the message is disposed.
            if (null == msg) return;
            msg.Dispose();
            msg = null;
        }
        public static Boolean Startup()
        {
            String defaultdir = String.Empty;
            // The key is opened read-only under HKEY_LOCAL_MACHINE and closed when the block ends,
            // on every return path.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LModuleRegistry.RGKEYIMPERA))
            {
                // A missing key or an empty install root value makes Startup return false without
                // checking for the process.
                if (null == key) return false;
                if (String.IsNullOrEmpty(defaultdir = Convert.ToString(key.GetValue(lbxutl32.Properties.Resources.IDS_INSTALL_ROOT))))return false;
                // If any process with the server's name is already running, Startup returns true
                // and does not start another.
                if (Process.GetProcessesByName(lbxutl32.Properties.Resources.EX_PROCESS_NAME).Length > 0) return true;
                // The install root and the process name are joined with no separator, so the
                // registry value must already end with one. For example, a root "R\" and a name
                // "N" start "R\N". A null result from Process.Start counts as failure.
                if (Process.Start(String.Format("{0}{1}", defaultdir, lbxutl32.Properties.Resources.EX_PROCESS_NAME)) == null) return false;
                // After a successful start, the method waits two seconds and returns true without
                // checking the process again.
                Thread.Sleep(2000);
                return true;
            }
        }
        public static Boolean ServerRunning
        {
            get
            {
                    // Requires at least one process with this name, as Startup does.
                    return (Process.GetProcessesByName(lbxutl32.Properties.Resources.EX_PROCESS_NAME).Length > 0);
            }
        }
        public static System.Windows.Forms.Control CreateControlDebug()
        {
            // This is the fallback control that CreateControl returns for any type it does not
            // handle.
            return new CDebug();
        }
        internal static System.Windows.Forms.Control CreateControl(CFacadeAdapter obj, SysCtrlType T)
        {
            System.Windows.Forms.Control ctrl = null;
            // Debug.WriteLine is conditional, so this handle and type trace appears only in debug
            // builds.
            Debug.WriteLine(String.Format("{0}:{1}", obj.Handle.ToString(), T.ToString()));
            switch (T)
            {
                case SysCtrlType.FolderStrip:
                    // Only the folder strip is created here as a new control and then given the
                    // facade. The other strips come from the facade itself.
                    ctrl = new FolderStrip(); ((FolderStrip)ctrl).SetUIFacade(obj.Facade);
                    break;
                case SysCtrlType.FilterStrip:
                    ctrl = obj.Facade.CreateFilteringToolStrip();
                    // Search box strips have click-inside turned off. Other strip kinds from the
                    // facade are returned unchanged.
                    if (ctrl is AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip) ((AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip)ctrl).EnableClickInside = false;
                    break;
                case SysCtrlType.TagStrip:
                    ctrl = obj.Facade.CreateTaggingToolStrip();
                    if (ctrl is AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip) ((AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip)ctrl).EnableClickInside = false;
                    break;
                case SysCtrlType.Sidebar:
                    // The sidebar is the facade's existing SideBar instance, not a new control.
                    ctrl = obj.Facade.SideBar;
                    break;
                case SysCtrlType.FilterDropDown:
                    // Both dropdowns are built from the control already registered for the
                    // matching strip on the same adapter, so that strip must be created first.
                    ctrl = NeedRevission.getDropdownControl(obj[SysCtrlType.FilterStrip].Control);
                    break;
                case SysCtrlType.TagDropDown:
                    ctrl = NeedRevission.getDropdownControl(obj[SysCtrlType.TagStrip].Control);
                    break;
                default:
                    // Any type without a case, including the MsoSearch dropdown types, returns a
                    // new debug control.
                    return LModule.CreateControlDebug();
            }
            return ctrl;
        }
        #endregion
    }
}
