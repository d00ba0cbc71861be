/*
 * Connects an Office add-in to its host and reacts to the host's events. In Outlook it follows
 * explorers, inspectors, selection, folder switches and item sends. In a document host (any
 * process whose name does not start with "outlook") it follows Word, PPT and Excel open, save,
 * close and activate events. LoadModule adds or removes every handler in one pass, and each
 * handler first checks the shared static gates built from the add-in state, the MAPI logon and
 * indexing. Handlers wrap mail items as CMessage and documents as ITDoc, and release each wrapper
 * once done. Quit and the MAPI reload sequence unsubscribe and release the shared objects; reload
 * then rebuilds OlApplication and subscribes again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MsProcess = System.Diagnostics.Process;
using MsThread = System.Threading.Thread;
using veltatra;
using veltatra.Interop.Documents;
using veltatra.Interop.Office;
using veltatra.Interop.Office.Documents.Word;
using veltatra.MAPI;
using veltatra.OLE32;
using veltatra.Office.Outlook;
using veltatra.Panes;
using veltatra.UI.MAPI;
using veltatra.WinAPI;
using veltatra.Windows.Panes;
using veltatra.Windows.Remote;
using veltatra.Windows.Sidbar;
using veltatra.Windows.Splt;
using lbxutl32;
using lbxutl32.Db;
using lbxutl32.MSO;
using lbxutl32.Remote;
using lbxutl32.UI;
using olkchrn32.Code;

namespace olkchrn32
{
	/// <summary>
	/// All state lives in static fields, so each add-in process holds one copy, shared by every
	/// handler below.
	/// </summary>
	[ComVisible(false)]
	static class Module
	{
		private delegate void _pviewex(ITDoc doc, TOpusView v);
		/// <summary>
		/// Backing field for FLAG_EXPLORER_LOCK_STATE, which E_Explorer_Handle_SelectionChange14
		/// rewrites on every selection change.
		/// </summary>
		private static bool fExplorerLockState;
		private delegate void _tbool(bool f);

		//** TDocAppHost
		public static readonly TDocAppHost TDApplication = new TDocAppHost();

		//** class variables
		private static bool FLAG_APPLICATIONLOGGEDIN = false;

		private delegate void _tbstr(string z);
		private delegate void _tsbar(OLSidebar e);
		/// <summary>
		/// Rebuilt in E_ModuleControl_E_MAPIReload_, so other code must read this field each time
		/// and keep no earlier instance.
		/// </summary>
		public static OLApplication OlApplication = new OLApplication();
		private static bool fCommit;
		public static bool FLAG_EXPLORER_LOCK_STATE { get { return fExplorerLockState; } set { fExplorerLockState = value; } }
		/// <summary>
		/// Raised by Save only for the length of its own save, so Events_E_DocumentBeforeSave can
		/// ignore saves the module makes itself.
		/// </summary>
		private static bool FLAG_COMMIT { get { return fCommit; } set { fCommit = value; } }
		private static bool fDocChanged;
		private static bool FLAG_DOCCHANGED { get { return fDocChanged; } set { fDocChanged = value; } }
		private static bool fSuspendChange;
		private static bool FLAG_SUSPEND_CHANGE { get { return fSuspendChange; } set { fSuspendChange = value; } }
		private static bool fDisableActivation;
		/// <summary>
		/// Set from the result of OXAPPUTIL.OnConnection at MAPI logon. While true, every explorer
		/// and inspector handler returns at once.
		/// </summary>
		public static bool FLAG_DISABLE_ACTIVATION { get { return fDisableActivation; } set { fDisableActivation = value; } }
		private static bool fLoadMenubar;
		/// <summary>
		/// Set to true by SetSpecs(OLExplorer) each time it runs.
		/// </summary>
		private static bool LOADFLAG_MENUBAR { get { return fLoadMenubar; } set { fLoadMenubar = value; } }

		/// <summary>
		/// True, so document and sidebar handlers do nothing, when the add-in is not activated,
		/// when the module is unavailable, or while shutdown is under way. In document mode it also
		/// stays true until TDApplication reports that startup has completed.
		/// </summary>
		private static bool FLAG_DISABLE_MODULE_CONTROL
		{
			get
			{
				return !(FLAG_ADDIN_ACTIVATED && E_ModuleControl.FLAG_MODULE_AVAILABLE && !E_ModuleControl.FLAG_SHUTDOWN) ||
					(FLAG_DOC_MODE && !TDApplication.Startupcompleted);
			}
		}

		public static bool FLAG_ADDIN_ACTIVATED
		{
			// Shutdown overrides the stored flag: once E_ModuleControl.FLAG_SHUTDOWN is set, this
			// reads false whatever LModule holds. The setter only writes through to LModule.
			get { return !E_ModuleControl.FLAG_SHUTDOWN && LModule.FLAG_ADDIN_ACTIVATED; }
			set { LModule.FLAG_ADDIN_ACTIVATED = value; }
		}

		public static bool FLAG_ENABLE_SYNCHRONIZATION
		{
			get
			{
				// Needs all three of: add-in activated, MAPI logon state, and indexing completed.
				// Most Outlook handlers and getItemFromId return early without it.
				return FLAG_ADDIN_ACTIVATED &&
					LModule.getLogonState == SysLogOnState.MAPI_LOGON &&
					LModuleRegistry.INDEXING_COMPLETED;
			}
		}

		public static bool FLAG_ENABLE_OPERATION
		{
			// Same as FLAG_ENABLE_SYNCHRONIZATION minus the indexing check. SetSpecsOLSidebar_
			// uses it to choose between starting indexing and deactivating the frame.
			get { return FLAG_ADDIN_ACTIVATED && LModule.getLogonState == SysLogOnState.MAPI_LOGON; }
		}

		/// <summary>
		/// Read once at type initialization. Example: a process named "OUTLOOK" gives IndexOf 0, so
		/// this is false (Outlook mode); a process named "WINWORD" gives -1, so this is true.
		/// </summary>
		public static readonly bool FLAG_DOC_MODE = (MsProcess.GetCurrentProcess().ProcessName.IndexOf("outlook", StringComparison.InvariantCultureIgnoreCase) == 0 ? false : true);
		/// <summary>
		/// True only when "edding" appears in the start arguments after their first character,
		/// since a match at index 0 fails the &gt; 0 test.
		/// </summary>
		public static readonly bool FLAG_EMBEDDED_ACTIVATION = (MsProcess.GetCurrentProcess().StartInfo.Arguments.IndexOf("edding", StringComparison.InvariantCultureIgnoreCase) > 0);
		/// <summary>
		/// Holds the frmNotify form shown when activation is disabled at logon.
		/// </summary>
		private static Form notify;
		/// <summary>
		/// Stays null until set from outside this file; every use here checks for null first.
		/// </summary>
		public static veltatra.Interop.Office.IRibbonUI pRibbon;
		/// <summary>
		/// A non-null value means the add-in is connected. Events_E_Quit releases it and sets it
		/// back to null, and E_ModuleControl_E_DocWidnowClose ignores calls while it is null.
		/// </summary>
		public static object addinInstance;
		public static object appObject;
		/// <summary>
		/// Handed to the new OLApplication in E_ModuleControl_E_MAPIReload_ so the rebuilt wrapper
		/// can create its task panes again.
		/// </summary>
		public static ICTPFactory factoryObj;

		#region EXPORTS

		/// <summary>
		/// Used only by Reset, which tells the shell that a document's folder and attributes
		/// changed.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHChangeNotify", CharSet = CharSet.Unicode)]
		[Obfuscation(Exclude = false, Feature = "renaming")]
		private static extern void SHChangeNotify([In, MarshalAs(UnmanagedType.I4)] int wId, uint uFlags, [In, MarshalAs(UnmanagedType.LPWStr)] string z, IntPtr dwItem2);
		/// <summary>
		/// This overload passes a window class name and no title; _wUninstallServer uses it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
		[Obfuscation(Exclude = false, Feature = "renaming")]
		private static extern IntPtr FindWindow([In, MarshalAs(UnmanagedType.LPStr)] string z1, IntPtr z);
		/// <summary>
		/// This overload passes a window title and no class name; _wLocalShutdown uses it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
		[Obfuscation(Exclude = false, Feature = "renaming")]
		private static extern IntPtr FindWindow(IntPtr z, [In, MarshalAs(UnmanagedType.LPStr)] string z2);
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
		[Obfuscation(Exclude = false, Feature = "renaming")]
		private static extern int SendMessage(IntPtr hWnd, uint umsg, int wParam, int lParam);
		/// <summary>
		/// The returned process handle is declared as int, and _wRefresh uses it only when it is
		/// positive.
		/// </summary>
		[DllImport("Kernel32.dll")]
		[Obfuscation(Exclude = false, Feature = "renaming")]
		private static extern int OpenProcess(int dwa, bool finherit, int id);
		[DllImport("Kernel32.dll")]
		[Obfuscation(Exclude = false, Feature = "renaming")]
		private static extern bool TerminateProcess(int h, int u);

		#endregion

		#region MODULE LOADING

		/// <summary>
		/// Runs the same teardown as the host's quit event, with no sender.
		/// </summary>
		public static void Quit()
		{
			Events_E_Quit(null);
		}

		/// <summary>
		/// Visual styles are enabled before any control is created. The six groups then follow in a
		/// fixed order; with fLoad false the same handlers are removed again.
		/// E_ModuleControl_E_MAPIReload_ pairs a false call with a later true call.
		/// </summary>
		public static void LoadModule(bool fLoad)
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			LoadE_ModuleControl(fLoad);
			LoadE_Application(fLoad);
			LoadE_Explorers(fLoad);
			LoadE_Inspectors(fLoad);
			LoadE_LModuleEvents(fLoad);
			LoadE_DDocEvents(fLoad);
		}

		private static void LoadE_Application(bool fLoad)
		{
			if (fLoad)
			{
				// Logon drives activation, item send is checked against synchronization, and quit
				// runs the teardown.
				OlApplication.Events.E_MAPILogonComplete += new IApplicationEvents_10_MAPILogonComplete(Events_E_MAPILogonComplete);
				OlApplication.Events.E_ItemSend += new IApplicationEvents_10_ItemSend(Events_E_ItemSend);
				OlApplication.Events.E_Quit += new IApplicationEvents_10_Quit(Events_E_Quit);
			}
			else
			{
				OlApplication.Events.E_MAPILogonComplete -= new IApplicationEvents_10_MAPILogonComplete(Events_E_MAPILogonComplete);
				OlApplication.Events.E_ItemSend -= new IApplicationEvents_10_ItemSend(Events_E_ItemSend);
				OlApplication.Events.E_Quit -= new IApplicationEvents_10_Quit(Events_E_Quit);
			}
		}

		private static void LoadE_Explorers(bool fLoad)
		{
			if (fLoad)
			{
				// Covers new explorer, folder switch (before and after), selection change and
				// close. The removal branch must list the same handler for each event so that
				// unloading removes it.
				OlApplication.ExplorersAdviseSink.E_Explorers_NewExplorer += new ExplorersEx_NewExplorer(ExplorersAdviseSink_E_Explorers_NewExplorer);
				OlApplication.ExplorersAdviseSink.E_Explorer_BeforeFolderSwitch += new ExplorersEx_BeforeFolderSwitch(ExplorersAdviseSink_E_Explorer_BeforeFolderSwitch);
				OlApplication.ExplorersAdviseSink.E_Explorer_FolderSwitch += new ExplorersEx_Notify1(ExplorersAdviseSink_E_Explorer_FolderSwitch);
				OlApplication.ExplorersAdviseSink.E_Explorer_SelectionChange += new ExplorersEx_Notify1(ExplorersAdviseSink_E_Explorer_SelectionChange);
				OlApplication.ExplorersAdviseSink.E_Explorer_Close += new ExplorersEx_Notify1(ExplorersAdviseSink_E_Explorer_Close);
			}
			else
			{
				OlApplication.ExplorersAdviseSink.E_Explorers_NewExplorer -= new ExplorersEx_NewExplorer(ExplorersAdviseSink_E_Explorers_NewExplorer);
				OlApplication.ExplorersAdviseSink.E_Explorer_BeforeFolderSwitch -= new ExplorersEx_BeforeFolderSwitch(ExplorersAdviseSink_E_Explorer_BeforeFolderSwitch);
				OlApplication.ExplorersAdviseSink.E_Explorer_FolderSwitch -= new ExplorersEx_Notify1(ExplorersAdviseSink_E_Explorer_FolderSwitch);
				OlApplication.ExplorersAdviseSink.E_Explorer_SelectionChange -= new ExplorersEx_Notify1(ExplorersAdviseSink_E_Explorer_SelectionChange);
				OlApplication.ExplorersAdviseSink.E_Explorer_Close -= new ExplorersEx_Notify1(ExplorersAdviseSink_E_Explorer_Close);
			}
		}

		private static void LoadE_Inspectors(bool fLoad)
		{
			if (fLoad)
			{
				// Only new-inspector and close are followed. Sending is handled through
				// E_ModuleControl.E_OLItemSend instead.
				OlApplication.InspectorsAdviseSink.E_Inspectors_NewInspector += new OLInspectorsAdviseSink_NewInspector(InspectorsAdviseSink_E_Inspectors_NewInspector);
				OlApplication.InspectorsAdviseSink.E_Inspector_Close += new OLInspectorsEx_10_Notify1(InspectorsAdviseSink_E_Inspector_Close);
			}
			else
			{
				OlApplication.InspectorsAdviseSink.E_Inspectors_NewInspector -= new OLInspectorsAdviseSink_NewInspector(InspectorsAdviseSink_E_Inspectors_NewInspector);
				OlApplication.InspectorsAdviseSink.E_Inspector_Close -= new OLInspectorsEx_10_Notify1(InspectorsAdviseSink_E_Inspector_Close);
			}
		}

		private static void LoadE_ModuleControl(bool fLoad)
		{
			if (fLoad)
			{
				// Both the get and the before-close events for dropdowns share the
				// CtrlEvent_GetDropdownControl signature; the second one disposes the control the
				// first created.
				E_ModuleControl.E_GetDropdownControl += new CtrlEvent_GetDropdownControl(E_ModuleControl_E_GetDropdownControl);
				E_ModuleControl.E_BeforeDropdownClose += new CtrlEvent_GetDropdownControl(E_ModuleControl_E_BeforeDropdownDestroy);
				E_ModuleControl.E_Ondocpreprocess += new E_filepreprocess(E_ModuleControl_E_Ondocpreprocess);
				E_ModuleControl.E_GetUserControl += new CtrlEvent_GetControl(E_ModuleControl_E_GetUserControl);
				E_ModuleControl.E_GetSidebarControl += new CtrlEvent_OLSidebar(E_ModuleControl_E_GetSidebarControl);
				E_ModuleControl.E_BarCtrlEvent_Click += new ICommandBarButtonEvents_Click(E_ModuleControl_E_BarCtrlEvent_Click);
				E_ModuleControl.E_SidebarStateChanged += new CtrlEvent_OLSidebar(E_ModuleControl_E_SidebarStateChanged);
				E_ModuleControl.E_CategoryClick += new TCategoryClickEvent(E_ModuleControl_E_CategoryClick);
				E_ModuleControl.E_OLItemSend += new OLEvent_ItemSend(E_ModuleControl_E_OLItemSend);
				E_ModuleControl.E_NewOpusView += new TOpusPane(E_ModuleControl_E_NewOpusView);
				E_ModuleControl.E_DocWidnowClose += new TFrame(E_ModuleControl_E_DocWidnowClose);
				E_ModuleControl.E_MAPIReload += new MethodInvoker(E_ModuleControl_E_MAPIReload);
			}
			else
			{
				E_ModuleControl.E_GetDropdownControl -= new CtrlEvent_GetDropdownControl(E_ModuleControl_E_GetDropdownControl);
				E_ModuleControl.E_BeforeDropdownClose -= new CtrlEvent_GetDropdownControl(E_ModuleControl_E_BeforeDropdownDestroy);
				E_ModuleControl.E_Ondocpreprocess -= new E_filepreprocess(E_ModuleControl_E_Ondocpreprocess);
				E_ModuleControl.E_GetUserControl -= new CtrlEvent_GetControl(E_ModuleControl_E_GetUserControl);
				E_ModuleControl.E_GetSidebarControl -= new CtrlEvent_OLSidebar(E_ModuleControl_E_GetSidebarControl);
				E_ModuleControl.E_BarCtrlEvent_Click -= new ICommandBarButtonEvents_Click(E_ModuleControl_E_BarCtrlEvent_Click);
				E_ModuleControl.E_SidebarStateChanged -= new CtrlEvent_OLSidebar(E_ModuleControl_E_SidebarStateChanged);
				E_ModuleControl.E_CategoryClick -= new TCategoryClickEvent(E_ModuleControl_E_CategoryClick);
				E_ModuleControl.E_OLItemSend -= new OLEvent_ItemSend(E_ModuleControl_E_OLItemSend);
				E_ModuleControl.E_NewOpusView -= new TOpusPane(E_ModuleControl_E_NewOpusView);
				E_ModuleControl.E_DocWidnowClose -= new TFrame(E_ModuleControl_E_DocWidnowClose);
				E_ModuleControl.E_MAPIReload -= new MethodInvoker(E_ModuleControl_E_MAPIReload);
			}
		}

		private static void LoadE_LModuleEvents(bool fLoad)
		{
			if (fLoad)
			{
				// Requests coming from the LModule side (frame id, logon, async calls, items,
				// bookmarks, document state) are answered by the handlers below.
				// e_NotifyInspector, e_NotifySysitemchange and e_Connectuid go to the
				// TE_/E_onxdoconct document handlers.
				LModuleEvents.e_getActiveModuleFrameId += new pgetptr1(LModuleEvents_e_getActiveModuleFrameId);
				LModuleEvents.e_putOnClientLogonComplete += new pnotify1(LModuleEvents_e_putOnClientLogonComplete);
				LModuleEvents.e_putMethodAsync += new pinvoke(LModuleEvents_e_putMethodAsync);
				LModuleEvents.e_getItemFromId += new pgetmsg(LModuleEvents_e_getItemFromId);
				LModuleEvents.e_putOnUIActivate += new pnotify2(LModuleEvents_e_putOnUIActivate);
				LModuleEvents.e_Filter += new pnotify3(LModuleEvents_e_Filter);
				LModuleEvents.e_AddHyperlink += new phlink(LModuleEvents_e_AddHyperlink);
				LModuleEvents.e_AddAttach += new pstring1(LModuleEvents_e_AddAttach);
				LModuleEvents.e_putDocState += new pnotify5(LModuleEvents_e_putDocState);
				LModuleEvents.e_Gotobookmark += new pstring1(LModuleEvents_e_Gotobookmark);
				LModuleEvents.e_Addbookmark += new pstring1(LModuleEvents_e_Addbookmark);
				LModuleEvents.e_Writebkinfo += new pnotify1(LModuleEvents_e_Writebkinfo);
				LModuleEvents.e_Compare += new pstring1(LModuleEvents_e_Compare);
				LModuleEvents.e_NotifyInspector += new pnotify6(TE_DocumentInspectorInit);
				LModuleEvents.e_NotifySysitemchange += new pnotify7(TE_Documentitemchange);
				LModuleEvents.e_Notifyfinal += new pnotify8(LModuleEvents_e_Notifyfinal);
				LModuleEvents.e_Onserverload += new pnotify1(LModuleEvents_e_Onserverload);
				LModuleEvents.e_Connectuid += new pstring1(E_onxdoconct);
			}
			else
			{
				LModuleEvents.e_getActiveModuleFrameId -= new pgetptr1(LModuleEvents_e_getActiveModuleFrameId);
				LModuleEvents.e_putOnClientLogonComplete -= new pnotify1(LModuleEvents_e_putOnClientLogonComplete);
				LModuleEvents.e_putMethodAsync -= new pinvoke(LModuleEvents_e_putMethodAsync);
				LModuleEvents.e_getItemFromId -= new pgetmsg(LModuleEvents_e_getItemFromId);
				LModuleEvents.e_putOnUIActivate -= new pnotify2(LModuleEvents_e_putOnUIActivate);
				LModuleEvents.e_Filter -= new pnotify3(LModuleEvents_e_Filter);
				LModuleEvents.e_AddHyperlink -= new phlink(LModuleEvents_e_AddHyperlink);
				LModuleEvents.e_AddAttach -= new pstring1(LModuleEvents_e_AddAttach);
				LModuleEvents.e_putDocState -= new pnotify5(LModuleEvents_e_putDocState);
				LModuleEvents.e_Gotobookmark -= new pstring1(LModuleEvents_e_Gotobookmark);
				LModuleEvents.e_Addbookmark -= new pstring1(LModuleEvents_e_Addbookmark);
				LModuleEvents.e_Writebkinfo -= new pnotify1(LModuleEvents_e_Writebkinfo);
				LModuleEvents.e_Compare -= new pstring1(LModuleEvents_e_Compare);
				LModuleEvents.e_NotifyInspector -= new pnotify6(TE_DocumentInspectorInit);
				LModuleEvents.e_NotifySysitemchange -= new pnotify7(TE_Documentitemchange);
				LModuleEvents.e_Notifyfinal -= new pnotify8(LModuleEvents_e_Notifyfinal);
				LModuleEvents.e_Onserverload -= new pnotify1(LModuleEvents_e_Onserverload);
				LModuleEvents.e_Connectuid -= new pstring1(E_onxdoconct);
			}
		}

		#endregion

		#region APPLICATION EVENTS

		private static void Events_E_MAPILogonComplete(ApplicationEvents_10_SinkHelper sender)
		{
			// OnConnection returns true when activation must stay off. That value is stored before
			// anything else so the explorer and inspector gates see it at once.
			bool fDisabled = lbxutl32.MSO.Exchange.OXAPPUTIL.OnConnection();
			FLAG_DISABLE_ACTIVATION = fDisabled;
			// the user's name and mail (from the Outlook accounts) go with the logon and registration requests
			LoadAccountSettings(OlApplication.SinkHelper);
			// When activation is allowed, the module is told the logon is complete, with the
			// active window as owner and OUTLOOK as the environment.
			if (!fDisabled)
				LModule.E_LogonComplete(USER32.GetActiveWindow(), LSENVIRONMENT.OUTLOOK);
			else if (!LModule.RPC_E_FLAGHADNOTIFY)
			{
				// When activation is disabled, the notification form appears only once:
				// RPC_E_FLAGHADNOTIFY blocks it on later logons.
				notify = new frmNotify();
				notify.Show();
				LModule.RPC_E_FLAGHADNOTIFY = true;
			}
		}

		private static void Events_E_ItemSend(ApplicationEvents_10_SinkHelper sender, object Item, ref bool Cancel)
		{
			// Returns early without synchronization; nothing else is done here.
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;
		}

		private static void Events_E_Quit(ApplicationEvents_10_SinkHelper sender)
		{
			try
			{
				// The release block runs only while the add-in is connected, so a second call (for
				// example through Quit) skips it.
				if (null != addinInstance)
				{
					// Clears the mode flag matching the host, Outlook or document, before anything
					// is released.
					if (!FLAG_DOC_MODE) LModule.RPC_E_FLAG_OLKMODE = false;
					else LModule.RPC_E_FLAG_OPUSMODE = false;

					// Handlers are removed first, so no event arrives at a wrapper that is being
					// released. The order after that goes: application wrappers, MAPI session,
					// client, module control, then the COM objects themselves.
					LoadModule(false);
					OlApplication.Release();
					TDApplication.Release();
					MAPISUPPORT.Session.Release();
					CCHRNClient.Shutdown(true);
					E_ModuleControl.Shutdown(true);
					CCOM.ReleaseComObj(appObject);
					CCOM.ReleaseComObj(addinInstance);
				}
				// Nulling both fields marks the add-in as disconnected for
				// E_ModuleControl_E_DocWidnowClose. An exception earlier in the try skips these
				// lines and ends in the debug write.
				addinInstance = null;
				appObject = null;
			}
			catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex.Message); }
		}

		private static void ExplorersAdviseSink_E_Explorer_SelectionChange(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e)
		{
			// Three gates apply: activation disabled, synchronization off or indexing under way,
			// and the sidebar being busy. Any one of them drops the event.
			if (FLAG_DISABLE_ACTIVATION) return;
			if (!FLAG_ENABLE_SYNCHRONIZATION || LModule.FLAG_INDEXING_MODE) return;
			if (LModule.RPC_E_SIDEBARBUSSY) return;
			ExplorersAdviseSink_E_Explorer_Handle_SelectionChange(sender, e);
		}

		/// <summary>
		/// Same work as the handler above, but only the activation gate is checked.
		/// </summary>
		private static void _ExplorersAdviseSink_E_Explorer_SelectionChange(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			ExplorersAdviseSink_E_Explorer_Handle_SelectionChange(sender, e);
		}

		private static void ExplorersAdviseSink_E_Explorer_BeforeFolderSwitch(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e, object NewFolder, ref bool Cancel)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;
			ExplorersAdviseSink_E_Explorer_Handle_BeforeFolderSwitch(sender, e, NewFolder);
		}

		private static void ExplorersAdviseSink_E_Explorer_FolderSwitch(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;
			// The folder wrapper is bound to the explorer's current folder pointer and disposed
			// when the block ends; the handler runs only if binding succeeds.
			using (OLMAPIFolder obj = new OLMAPIFolder())
			{
				if (obj.BindToPtr(e.Parent.SinkHelper.LPCurrentFolder))
					ExplorersAdviseSink_E_Explorer_Handle_FolderSwitch(sender, e, obj);
			}
		}

		private static void ExplorersAdviseSink_E_Explorers_NewExplorer(OLExplorersAdviseSink sender, OLExplorer e)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			// The frame for this explorer handle supplies the pane control that is docked into the
			// left view. SetSpecs then lays out menus, bars, view and sidebar.
			e.Window.Views[DockType.Left].Component.Controls.Add(LModule.Frames[e.Handle][SysCtrlType.Pane]);
			SetSpecs(e);
		}

		private static void ExplorersAdviseSink_E_Explorer_Close(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			// Drops the frame kept for this explorer handle.
			LModule.Frames.Remove(e.Parent.Handle);
		}

		private static void InspectorsAdviseSink_E_Inspector_Close(OLInspectorsAdviseSink sender, InspectorEvents_10_SinkHelper e)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			CMessage msg = null;
			// Submitted items return here, so the message is not closed and the frame for that
			// inspector stays in LModule.Frames.
			if (!FLAG_ENABLE_SYNCHRONIZATION || e.Parent.CurrentItem.Submitted) return;
			if (getItemFromId(e.Parent, out msg)) msg.Close();
			// Called even when no message was found, in which case msg is still null.
			LModule.Release(msg);
			LModule.Frames.Remove(e.Parent.Handle);
		}

		private static void InspectorsAdviseSink_E_Inspectors_NewInspector(OLInspectorsAdviseSink sender, OLInspector e)
		{
			if (FLAG_DISABLE_ACTIVATION) return;
			// Ribbon state is refreshed for every new inspector, even with synchronization off;
			// only the item handling below needs synchronization.
			E_Toolbar14.OnUIActivate();
			E_Toolbar14.OnUIActivateInspector();
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;
			InspectorsAdviseSink_E_Inspectors_Handle_NewInspector(sender, e);
		}

		#endregion

		#region MODULE CONTROL EVENTS

		private static void E_ModuleControl_E_BarCtrlEvent_Click(EComBtn_SinkHelper e, object Ctrl, ref bool Cancel)
		{
			// The same owner object is cast to all three host types. Every cast that succeeds
			// dispatches the click, with the control's Parameter passed along.
			OLExplorer explorer = e.Parent.Parent.CommandBar.Parent.Parent as OLExplorer;
			OLInspector inspector = e.Parent.Parent.CommandBar.Parent.Parent as OLInspector;
			ITDocApp docapp = e.Parent.Parent.CommandBar.Parent.Parent as ITDocApp;
			if (null != explorer) E_Toolbar.E_BarCtrlEvent_Click(explorer, e, e.Parent.SinkHelper.Control.Parameter);
			if (null != inspector) E_Toolbar.E_BarCtrlEvent_Click(inspector, e, e.Parent.SinkHelper.Control.Parameter);
			if (null != docapp) E_Toolbar.E_BarCtrlEvent_Click(docapp, e, e.Parent.SinkHelper.Control.Parameter);
		}

		private static void E_ModuleControl_E_Ondocpreprocess(string path)
		{
			// Stores a two-element array: the file path, then the UUID that
			// UCOMIEX.ReadPidNameUUID reads from that file.
			LModule.RPC_E_OPUSARGS = new object[] { path, UCOMIEX.ReadPidNameUUID(path) };
		}

		private static void E_ModuleControl_E_GetSidebarControl(OLSidebar View)
		{
			if (!FLAG_ADDIN_ACTIVATED) return;
			// A view is bound only when it is accessible and still needs a control.
			if (!View.Accessible || !View.BindControlRequired) return;

			System.Windows.Forms.Control ctrl = LModule.Frames[View.FrameId][SysCtrlType.Sidebar];
			// In document mode the frame either starts indexing or, once indexing has completed,
			// activates with the ITDocInfo held in the view's Tag (null if the Tag holds something
			// else). The control is bound in both modes.
			if (FLAG_DOC_MODE)
			{
				if (!LModuleRegistry.INDEXING_COMPLETED) LModule.E_MELDEVO_INDEX(View.FrameId);
				else LModule.Frames[View.FrameId].OnUIActivate(View.Tag as ITDocInfo);
			}
			View.BindToControl(ctrl);
		}

		private static void E_ModuleControl_E_GetUserControl(TPane T)
		{
			if (!FLAG_ADDIN_ACTIVATED) return;
			OLExplorer explorer = T.Component.Context as OLExplorer;
			OLInspector inspector = T.Component.Context as OLInspector;

			// Explorer command-bar panes get the tag bar when the bar control's Tag is
			// "MELDEVO_TAGBAR" and the toolbar otherwise. Inspector command-bar panes always get
			// the tag bar, and other panes get nothing.
			if (T.Component.IsCommandBarControl && null != explorer)
				T.Component.Controls.Add(LModule.Frames[T.FrameId][T.CombarControl.Control.Tag == "MELDEVO_TAGBAR" ? SysCtrlType.Tagbar : SysCtrlType.Toolbar]);
			else if (T.Component.IsCommandBarControl && null != inspector)
				T.Component.Controls.Add(LModule.Frames[T.FrameId][SysCtrlType.Tagbar]);
		}

		private static void E_ModuleControl_E_GetDropdownControl(TDrop sender, ref System.Windows.Forms.Control va)
		{
			if (!FLAG_ADDIN_ACTIVATED) return;
			CMessage msg;
			// The lookup's result is ignored, so msg can be null (for example with synchronization
			// off) and is passed on like that. The pane's first control is the parent for the
			// dropdown control.
			getItemFromId(sender, out msg);
			LModule.getDropdownControl(sender.Pane.Controls[0], msg, ref va);
			LModule.Release(msg);
		}

		private static void E_ModuleControl_E_BeforeDropdownDestroy(TDrop sender, ref System.Windows.Forms.Control va)
		{
			((TCHRNCtrl)va).Release();
			va.Dispose();
		}

		private static void E_ModuleControl_E_SidebarStateChanged(OLSidebar View)
		{
			// Refreshes the version 11 bar and the version 14 ribbon state for the explorer, and
			// the version 14 state for the document view.
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			if (null == View || !View.Accessible) return;
			E_Toolbar.Update_MELDEVO_BAR11(View.Explorer);
			E_Toolbar.Update_MELDEVO_BAR14(View.Explorer);
			E_Toolbar.Update_MELDEVO_BAR14(View.OpusView);
		}

		private static void E_ModuleControl_E_CategoryClick(TCtgCtrl sender, TCategory Category, bool fClearClicked, ref bool fRemoveCleared)
		{
			CMessage msg = null;
			// The inspector is reached through the category control's pane and its parents; the
			// clicked category is removed from that item.
			if (getItemFromId(sender.Pane.Parent.Parent.Inspector, out msg))
				SyncUtil.Untag(msg, Category);
			LModule.Release(msg);
		}

		private static void E_ModuleControl_E_OLItemSend(OLItem e)
		{
			CMessage msg = null;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;
			if (getItemFromId(e.Parent as OLInspector, out msg))
			{
				// The item is preprocessed before the wrapped message is sent.
				e.wnchtn32Preprocess();
				msg.Send();
			}
			LModule.Release(msg);
		}

		private static void E_ModuleControl_E_DocWidnowClose(IntPtr H)
		{
			// Frames are kept only while the add-in is connected.
			if (null == addinInstance) return;
			LModule.Frames.Remove(H);
		}

		#endregion

		#region EXPORTS

		private static void ExplorersAdviseSink_E_Explorer_Handle_SelectionChange(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e)
		{
			CMessage msg = null;
			bool f;
			// Returns at once when the explorer's sidebar is not visible, expanded and loaded. f
			// is then true for the rest of the method.
			if (!(f = fIsSidebarAvailable(e.Parent))) return;

			try
			{
				// double check
				if (getItemFromId(e.Parent, "", "", 0, out msg))
					//** preprocess
					if (f) LModule.E_SelectionChanged(e.Parent.Handle, msg);
				// Runs even when no item was found, so msg is null. The version 11 bar then goes
				// into its disabled state, and the lock flag is cleared.
				E_Explorer_Handle_SelectionChange(e.Parent, msg);
			}
			catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex.ToString()); }
			//** cleanup object
			LModule.Release(msg);
		}

		private static void E_Explorer_Handle_SelectionChange(OLExplorer e, CMessage msg)
		{
			// The version 11 and version 14 updates each decide by host version whether they
			// apply.
			E_Explorer_Handle_SelectionChange11(e, msg);
			E_Explorer_Handle_SelectionChange14(e, msg);
		}

		private static void E_Explorer_Handle_SelectionChange11(OLExplorer e, CMessage msg)
		{
			// Versions 2010 and 2015 return here; they are handled by
			// E_Explorer_Handle_SelectionChange14 alone.
			if (
				OlApplication.Version == OLVersion.v2010 ||
				OlApplication.Version == OLVersion.v2015)
				return;

			// CMessageInfo is built even for a null msg. Its ID is published to RPC_E_MSOITEMID
			// before the bar is updated.
			using (CMessageInfo z = new CMessageInfo(msg))
			{
				LModule.RPC_E_MSOITEMID = z.ID;
				E_Explorer_Handle_SelectionChange11(e.CommandBars["olkchrnbar"], z);
				if (null == msg)
					E_Explorer_Handle_DisableUIv11(e);
			}
		}


		private static void E_Explorer_Handle_SelectionChange11(MSOCommandBarSinkHelper bar, CMessageInfo e)
		{
			// Only a visible bar is updated. The tag bar control must be reachable and must hold a
			// control, which gets the object id for the item type and the item's AppID.
			if (null == bar || !bar.SinkHelper.Visible) return;
			//{{** update meldevo_bar
			ICommandBarControlEx ctrl;
			if (null != (ctrl = bar["MELDEVO_TAGBAR"]))
				if (ctrl.Accessible && ctrl.Window.CanAccessControl)
					if (null != ctrl.Window.ContainedControl)
						((TCHRNCtrl)ctrl.Window.ContainedControl).OnDataChanged(
							sysinfo.GetObjectId(e.TType),
							e.AppID);
			//}}
		}

		private static void E_Explorer_Handle_SelectionChange14(OLExplorer e, CMessage msg)
		{
			// the ribbon's lock caption and image (E_Toolbar14.GET_TEXT_LOCK/GET_ICO_LOCK) follow the selected item
			FLAG_EXPLORER_LOCK_STATE = null != msg && msg.PR_Sensitivity != SENSITIVITY.SENSITIVITY_NONE;
			// Invalidating MELDEVO_LOCK makes the ribbon ask for that control's state again.
			if (null != pRibbon) pRibbon.InvalidateControl("MELDEVO_LOCK");
		}

		private static void E_Explorer_Handle_DisableUIv11(OLExplorer e)
		{
			if (!fIsSidebarAvailable(e)) return;
			// Resets the sidebar to 234, the default width set in SetSpecsOLSidebar, and tells the
			// module that no bar view is selected.
			e.Sidebar.SetWidth(234);
			LModule.E_SelectionChanged(e.Handle, BarViewType.olBarViewNone);
		}

		private static void E_Explorer_Handle_DisableUIv14(OLExplorer e)
		{
			if (null == pRibbon) return;
			// Versions 2003 and 2007 return here; for the others both ribbon controls are
			// invalidated.
			if (OlApplication.Version == OLVersion.v2003 ||
				OlApplication.Version == OLVersion.v2007) return;
			pRibbon.InvalidateControl("MELDEVO_LOCK");
			pRibbon.InvalidateControl("MELDEVO_TAG");
		}

		private static void E_Explorer_Handle_DisableUIEx(OLExplorer e)
		{
			// Version 11 handling runs first, then version 14; each returns early when it does not
			// apply.
			E_Explorer_Handle_DisableUIv11(e);
			E_Explorer_Handle_DisableUIv14(e);
		}

		private static void InspectorsAdviseSink_E_Inspectors_Handle_NewInspector(OLInspectorsAdviseSink sender, OLInspector e)
		{
			// For 2003 WordMail inspectors, the handle is replaced with RPC_E_INSPECTORID, which
			// E_ModuleControl_E_NewOpusView sets from the document view's FrameId.
			if (OlApplication.Version == OLVersion.v2003 && e.SinkHelper.IsWordMail)
				e.SinkHelper.Handle = (IntPtr)LModule.RPC_E_INSPECTORID;

			List<TCategory> ctgCtrlSet; // msg categories

			CMessage msg = null;
			// Only a message that is connected gets the category pane or the WordMail notice.
			if (getItemFromId(e, out msg) && msg.Connected)
			{
				// msg preprocess
				using (CMessageInfo z = new CMessageInfo(msg))
				{
					// z.AppID has precedence over objguid
					e.Parameter = z.ID.ToString();

					// In 2003, regular inspectors load the olkchrnbar command bar. Every regular
					// inspector then gets a category control in its left view, and the pane is
					// shown only when the item has at least one category.
					if (!e.SinkHelper.IsWordMail) /* abort for word mail */
					{
						//** create uxbars
						if (OlApplication.Version == OLVersion.v2003) e.CommandBars.Load(Assembly.GetExecutingAssembly(), typeof(inspector_11), "olkchrnbar", true);

						// add ctgctrl to inspector window view
						e.Window.Views[DockType.Left].Component.Controls.Add(
							new TCtgCtrl(
								ctgCtrlSet = GetCategories(msg)
								));

						// check ctgset for visibility
						SetSpecs(e, 0 < ctgCtrlSet.Count);
					}
					else LocalClient32.E_NOTIFY_Inspector(e.SinkHelper.Handle, msg);
				}
			}
			// Runs whether or not a message was found.
			LModule.Release(msg);
		}

		public static bool getItemFromId(OLExplorer e, string EID, string Key, long MsoId, out CMessage msg)
		{
			msg = null;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return false;
			OLItemSinkHelper item;
			// With all three identifiers empty or non-positive, the explorer's selected item is
			// used. Otherwise the item is found by identifiers alone and the explorer is ignored,
			// which is why LModuleEvents_e_getItemFromId can pass null.
			if (string.IsNullOrEmpty(EID) && string.IsNullOrEmpty(Key) && 0 >= MsoId) item = OlApplication.GetSelectedItem(e);
			else item = OlApplication.GetSelectedItem(EID, Key, MsoId.ToString());
			// The CMessage connects to the item unless the item belongs to an inspector. The
			// result is true only when a message was created.
			if (null != item) msg = new CMessage(item, !item.IsInspector);
			return (null != msg);
		}

		public static bool getItemFromId(OLInspector e, out CMessage msg)
		{
			msg = null;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return false;
			if (null != e) msg = new CMessage(e.CurrentItem.SinkHelper, false);  //** do not connect the object
			return (null != msg);
		}

		public static bool getItemFromId(TDrop e, out CMessage msg)
		{
			msg = null;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return false;
			// The pane's context chooses the overload. A context that is neither an explorer nor
			// an inspector becomes a null inspector, and the result is false.
			return (e.Pane.Context is OLExplorer) ?
					 getItemFromId((OLExplorer)e.Pane.Context, "", "", 0, out msg) :
					 getItemFromId(e.Pane.Context as OLInspector, out msg);
		}

		public static IList<CMessage> getSelection(IRibbonControl e)
		{
			// OlApplication resolves the ribbon control to its host window, and the result picks
			// the overload.
			return getSelection(OlApplication[e]);
		}
		public static IList<CMessage> getSelection(OLInspector e)
		{
			// Holds at most one message. Each connected message is added to the list, and
			// unconnected ones are disposed here.
			List<CMessage> selmsg = new List<CMessage>();

			CMessage msg = null;
			if (getItemFromId(e, out msg))
				// validate whether the pointer is subscriptable
				if (msg.Connected) selmsg.Add(msg);
				else msg.Dispose();

			return selmsg;
		}

		public static IList<CMessage> getSelection(OLExplorer e)
		{
			List<CMessage> selmsg = new List<CMessage>();

			int count;
			IntPtr plpmsgobj = IntPtr.Zero;
			// A null explorer yields an empty list. Unlike getItemFromId, this path does not check
			// FLAG_ENABLE_SYNCHRONIZATION.
			if (null != e)
			using (OLSelection ole = new OLSelection())
			{
				if (ole.BindToPtr(e.SinkHelper.LPSelection))
					if (0 < (count = ole.Count))
					{
						// The selection is walked from Count down to 1, so the list comes out in
						// reverse order. Example: with 3 items selected, the list holds items 3,
						// 2, 1.
						for (int n = count; 0 < n; n--)
							if (IntPtr.Zero != (plpmsgobj = ole.GetItem(n)))
							{
								bool connect = false;
								OLItemSinkHelper item = new OLItemSinkHelper(e);

								if (item.BindToPtr(plpmsgobj))
								{
									// Each bound item is wrapped as a CMessage. Connected ones go
									// into the list; the others are disposed, as is any item whose
									// pointer fails to bind.
									CMessage msg = new CMessage(item,
										!item.IsInspector);
									if (connect = msg.Connected)
										selmsg.Add(msg);
									else msg.Dispose();
								}
								else item.Dispose();
							}
					}
			}
			return selmsg;
		}

		public static IList<CMessage> getSelection(object e)
		{
			// Types are tested in order: explorer, inspector, then ribbon control. Anything else
			// gives an empty list, never null.
			if (e is OLExplorer) return getSelection((OLExplorer)e);
			if (e is OLInspector) return getSelection((OLInspector)e);
			if (e is IRibbonControl) return getSelection((IRibbonControl)e);
			return new List<CMessage>();
		}

		public static Dictionary<long, List<long>> getSelectionIds(object e)
		{
			// A document view keeps its item id as text in Tag (see TE_DocumentInspectorInit). Any
			// other source is converted from its current selection.
			if (e is TOpusView) return SyncUtil.CMessageToIds(Convert.ToString(((TOpusView)e).Tag));
			return SyncUtil.CMessageToIds(getSelection(e), true);
		}

		private static void ExplorersAdviseSink_E_Explorer_Handle_BeforeFolderSwitch(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e, object NewFolder)
		{
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;

			using (OLMAPIFolder obj = new OLMAPIFolder())
			{
				// The new folder object is bound and resolved through the MAPI session to a
				// CFolder; the using blocks dispose all three wrappers.
				if (obj.BindToObject(NewFolder))
				{
					//** obtain olk folder info
					using (MAPIOBJECT mo = MAPISUPPORT.Session.GetObject(obj.LPMAPIOBJECT))
					{
						using (CFolder z = new CFolder(mo, false))
						{
							// The left pane is shown only for folders that are user-defined and
							// not search folders, and only those folders pass a context change to
							// the module.
							bool f = z.PR_FolderType != MAPI_FOLDER_TYPE.FOLDER_SEARCH && z.IsUserDefined;
							e.Parent.Window.Views[DockType.Left].Properties.Visible = f;
							if (f) LModule.E_ContextChanged(e.Parent.Handle, z);
							mo.Release();
						}
					}
				}
			}
		}

		private static void ExplorersAdviseSink_E_Explorer_Handle_FolderSwitch(OLExplorersAdviseSink sender, ExplorerEvents_10_SinkHelper e, OLMAPIFolder obj)
		{
			if (!FLAG_ENABLE_SYNCHRONIZATION) return;

			//** search folders keep their filter
			if (obj.MAPI_TYPE != MAPI_FOLDER_TYPE.FOLDER_SEARCH)
				E_Toolbar.E_DoClearFilter(e.Parent);

			// For hands-off folders (see fIsHandsOffContainer), the bar and ribbon drop into their
			// disabled state after a switch.
			if (fIsHandsOffContainer(e.Parent)) E_Explorer_Handle_DisableUIEx(e.Parent);
		}

		public static bool fIsSidebarAvailable()
		{
			// Checks the active explorer.
			if (!FLAG_ENABLE_SYNCHRONIZATION) return false;
			return fIsSidebarAvailable(OlApplication.ActiveExplorerEx);
		}
		public static bool fIsSidebarAvailable(OLExplorer e)
		{
			if (!FLAG_ENABLE_SYNCHRONIZATION) return false;

			// True only when the sidebar is visible, not collapsed and loaded; a null explorer
			// gives false.
			if (null != (e))
				if (e.Sidebar.Properties.Visible && !e.Sidebar.Properties.Collapsed)
					return e.Sidebar.Loaded;
			return false;
		}

		/// <summary>
		/// 3001 Uninvolved Containers and Item Formats
		/// </summary>
		/// <returns></returns>
		public static bool fIsHandsOffContainer(OLExplorer e)
		{
			// True for draft, junk, outbox and wastebasket folders, and for any folder with no
			// content. A folder without Info, or a pointer that does not bind, gives false.
			bool f = false;
			if (!FLAG_ENABLE_SYNCHRONIZATION) return false;
			if (null != e)
			{
				OLMAPIFolder obj = new OLMAPIFolder();
				try
				{
					if (obj.BindToPtr(e.SinkHelper.LPCurrentFolder))
					{
						// Each wrapper gets its own finally, so the folder, MAPI object and
						// CFolder are disposed in reverse order even when a step throws.
						MAPIOBJECT mo = MAPISUPPORT.Session.GetObject(obj.LPMAPIOBJECT);
						try
						{
							CFolder z = new CFolder(mo, false);
							try
							{
								if (null != z.Info)
								{
									f = (
										z.Info.FLAG_DRAFT ||
										z.Info.FLAG_JUNK ||
										z.Info.FLAG_OUTBOX ||
										z.Info.FLAG_WASTEBASKET
										);
									if (!f) f = (z.PR_ContentCount == 0);
								}
							}
							finally { if (null != z) z.Dispose(); }
						}
						finally { if (null != mo) ((IDisposable)mo).Dispose(); }
					}

				}
				finally { if (null != obj) ((IDisposable)obj).Dispose(); }
			}
			return f;
		}

		#endregion

		#region EXPORTS -- WORD & PLGADM

		#region WORD

		#region delegates

		/// <summary>
		/// Signature for a call that hands back the active document through an out parameter.
		/// </summary>
		private delegate void _pgetactivedoc(out object doc);

		#endregion

		#region word-events

		/// <summary>
		/// Open and new events from all three hosts share Events_E_DocumentOpen, and their save
		/// events share Events_E_DocumentBeforeSave. Excel's workbook activate takes the
		/// one-argument window handler, while PPT's window activate takes the two-argument one.
		/// </summary>
		private static void LoadE_DDocEvents(bool fLoad)
		{
			if (fLoad)
			{
				TDApplication.E_Onstartupcompleteex += new MethodInvoker(TDApplication_E_Onstartupcompleteex);
				TDApplication.E_Docwindowclosed += new e_TDocViewEvent(TDApplication_E_Docwindowclosed);

				TDApplication.Word.Events.E_DocumentBeforeSave += new e_obj1(Events_E_DocumentBeforeSave);
				TDApplication.Word.Events.E_DocumentBeforeClose += new e_obj1(Events_E_DocumentBeforeClose);
				TDApplication.PPT.Events.E_PresentationSave += new e_obj1(Events_E_DocumentBeforeSave);
				TDApplication.Excel.Events.E_WorkbookBeforeSave += new e_obj1(Events_E_DocumentBeforeSave);

				TDApplication.Word.Events.E_DocumentOpen += new e_obj1(Events_E_DocumentOpen);
				TDApplication.Word.Events.E_NewDocument += new e_obj1(Events_E_DocumentOpen);
				TDApplication.PPT.Events.E_NewPresentation += new e_obj1(Events_E_DocumentOpen);
				TDApplication.PPT.Events.E_PresentationOpen += new e_obj1(Events_E_DocumentOpen);
				TDApplication.Excel.Events.E_NewWorkbook += new e_obj1(Events_E_DocumentOpen);
				TDApplication.Excel.Events.E_WorkbookOpen += new e_obj1(Events_E_DocumentOpen);
				TDApplication.Excel.Events.E_WorkbookBeforeClose += new e_obj1(Events_E_DocumentBeforeClose);
				TDApplication.PPT.Events.E_WindowActivate += new e_obj2(Events_E_WindowActivate);
				TDApplication.PPT.Events.E_PresentationClose += new e_obj1(Events_E_DocumentBeforeClose);
				TDApplication.Excel.Events.E_WorkbookActivate += new e_obj1(Events_E_WindowActivate);
			}
			else
			{
				TDApplication.E_Onstartupcompleteex -= new MethodInvoker(TDApplication_E_Onstartupcompleteex);
				TDApplication.E_Docwindowclosed -= new e_TDocViewEvent(TDApplication_E_Docwindowclosed);

				TDApplication.Word.Events.E_DocumentBeforeSave -= new e_obj1(Events_E_DocumentBeforeSave);
				TDApplication.Word.Events.E_DocumentBeforeClose -= new e_obj1(Events_E_DocumentBeforeClose);
				TDApplication.PPT.Events.E_PresentationSave -= new e_obj1(Events_E_DocumentBeforeSave);
				TDApplication.Excel.Events.E_WorkbookBeforeSave -= new e_obj1(Events_E_DocumentBeforeSave);

				TDApplication.Word.Events.E_DocumentOpen -= new e_obj1(Events_E_DocumentOpen);
				TDApplication.Word.Events.E_NewDocument -= new e_obj1(Events_E_DocumentOpen);
				TDApplication.PPT.Events.E_NewPresentation -= new e_obj1(Events_E_DocumentOpen);
				TDApplication.PPT.Events.E_PresentationOpen -= new e_obj1(Events_E_DocumentOpen);
				TDApplication.Excel.Events.E_NewWorkbook -= new e_obj1(Events_E_DocumentOpen);
				TDApplication.Excel.Events.E_WorkbookOpen -= new e_obj1(Events_E_DocumentOpen);
				TDApplication.Excel.Events.E_WorkbookBeforeClose -= new e_obj1(Events_E_DocumentBeforeClose);
				TDApplication.PPT.Events.E_WindowActivate -= new e_obj2(Events_E_WindowActivate);
				TDApplication.PPT.Events.E_PresentationClose -= new e_obj1(Events_E_DocumentBeforeClose);
				TDApplication.Excel.Events.E_WorkbookActivate -= new e_obj1(Events_E_WindowActivate);
			}
		}

		private static void TDApplication_E_Onstartupcompleteex()
		{
			// Treats every open document as newly opened, walking from Count down to 1. Each COM
			// item is released after dispatch; also used by LModuleEvents_e_putOnUIActivate in
			// document mode.
			int i = TDApplication.Application.Count;
			while (0 < i)
			{
				object z = TDApplication.Application.GetItem(i);
				if (null != z) Events_E_DocumentOpen(z);
				CCOM.ReleaseComObj(z);
				i--;
			}
		}

		private static void Events_E_WindowActivate(object va1, object va2)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;

			// The second event argument is dropped.
			Events_E_WindowActivate(va1);
		}

		private static void Events_E_WindowActivate(object va1)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;

			// Activation looks up the current window and passes true, so a missing window does not
			// fall back to the active view.
			E_onxdocview(TDApplication.Window(), TDApplication.GetObject(va1, false), true);
		}

		private static void Events_E_DocumentOpen(object doc)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			// Handling is queued through E_ModuleControl.BeginInvoke instead of running inside the
			// host's open event; the queued call then resolves the document's window.
			E_ModuleControl.BeginInvoke(
				new e_ponxdocview(E_onxdocview), new object[] {
				TDApplication.GetObject(doc, false),
				true});
		}

		/// <summary>
		/// ExEvent 201: [E_DocumentBeforeSave]
		/// </summary>
		/// <remarks>requires aggressive handling</remarks>
		private static void Events_E_DocumentBeforeSave(object doc)
		{
			// internally initialized during ITEM_SEND order for dual handling 
			// avoid binding initial doc-pointer to TOpusDocWindow for Inspector 
			// at TDApplication.GetObject(doc, false)
			if (FLAG_COMMIT || FLAG_DISABLE_MODULE_CONTROL) return;
			// Passes false, so when the document has no window, E_onxdocview falls back to the
			// active view's document.
			E_onxdocview(TDApplication.Window(doc, false), TDApplication.GetObject(doc, false), false);
		}

		/// <summary>
		/// ExEvent 303: [E_DocumentBeforeClose]
		/// </summary>
		/// <remarks>requires aggressive handling</remarks>
		private static void Events_E_DocumentBeforeClose(object va1)
		{
			// get subscription view
			TOpusDocWindow w = TDApplication.Window(va1, false);
			// TOpusDocWindow for excel can be null for an exit call
			if (null != w && w.Parent.ValidView)
			{
				// The close notice goes out before the views of that window are closed, while the
				// sidebar Tag can still be read.
				Events_E_DocumentBeforeClose(w.Parent, null);
				w.Parent.Window.Views.Close();
			}
		}

		private static void Events_E_DocumentBeforeClose(TOpusView H, object tag)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			// Needs an accessible sidebar. The tag argument is overwritten with the sidebar's Tag,
			// and the close notice goes out only if that Tag is an ITDocInfo.
			if (null == H || null == H.Sidebar || !H.Sidebar.Accessible) return;

			// obtain UUID
			tag = H.Sidebar.Tag;
			if (null != tag && tag is ITDocInfo)
				LocalClient32.E_NOTIFY_DocClosed((ITDocInfo)tag);
		}

		/// <summary>
		/// Event: TOpusDocument Onclose
		/// </summary>
		/// <param name="v"></param>
		private static void TDApplication_E_Docwindowclosed(TOpusView v, object tag)
		{
			// The frame is deactivated only when no document remains open. Example: with two
			// documents still open Count is 2, and the method returns.
			if (FLAG_DISABLE_MODULE_CONTROL || !v.ValidView || !v.Sidebar.Accessible || !v.Sidebar.Loaded) return;

			int i = TDApplication.Application.Count;
			if (0 < i) return;
			LModule.Frames[v.FrameId].OnUIDeactivate();
		}

		#endregion

		#endregion

		#region OPUS-SIDEBAR

		#region pane-controls

		/// <summary>
		/// E_BeforeDocumentUpdate 
		/// This event is used to update custom document properties
		/// </summary>
		/// <param name="fSync"></param>
		/// <param name="H1"></param>
		/// <param name="e"></param>
		private static void TE_DocumentBeforeSync(bool fSync, int H1, ITDoc e, TOpusView v, bool fcallui)
		{
			// The view must be valid with an accessible sidebar, and the document must have a path
			// (F_AllowSink warns the user otherwise).
			bool fValid = null != v && null != e && v.ValidView && v.Sidebar.Accessible;

			if (fValid && F_AllowSink(e))
			{
				ITDocInfo lpw = new ITDocInfo(e);
				// The ImperaId is captured before AllowSink and the sync run, so that a non-sync
				// call (fSync false) drops the document's connection to that item.
				long undo_impera = lpw.ImperaId;
				// Returning false skips content capture, UUID and sync, but the sidebar Tag and UI
				// update below still run.
				if (lpw.AllowSink(fSync))
				{
					// The full file content is captured before synchronization so it can go along
					// with the sync.
					lpw.Blob = e.ChrnfileContent(ChrnfileContentType.chrnftYPE_ALL);

					//*** generate piidUUID
					if (string.IsNullOrEmpty(lpw.piidUUID))
					{
						// A missing UUID is created: from the document info when syncing, or fresh
						// otherwise. It is written as a custom property and saved at once. Save
						// raises FLAG_COMMIT, so the before-save handler ignores this save.
						SetPropEx(e, PRPSPCMSG.PidNameUUID, (lpw.piidUUID = (fSync ?
																			SyncUtil.Generate_piidUUID(lpw) :
																			SyncUtil.Generate_piidUUID())));
						Save(e);
					}

					bool succeeded = false;
					// synchronization
					succeeded = !fSync ? lpw.Reset(undo_impera) : lbxutl32.Db.Synchronizer.Synchronize(lpw, true) > 0;

					// Tells the shell the file changed so its folder view refreshes.
					Reset(lpw.FullName);
					// The view's Parameter holds the item ID when positive, else the ImperaId.
					// Example: ID 0 with ImperaId 42 gives "42".
					v.Parameter = (0 < lpw.ID) ? lpw.ID.ToString() : lpw.ImperaId.ToString();
				}

				if (v.Sidebar.Accessible) v.Sidebar.Tag = lpw;

				#region SIDEBAR??

				// categories are required to be updated
				if (fcallui && v.Sidebar.Accessible && v.Sidebar.CanAccessControl)
					LModule.Frames[v.FrameId].OnUIActivate(lpw);

				#endregion

			}
			// e is released on every path, including invalid input, so callers hand ownership of
			// the document to this method.
			Release(e);
		}

		/// <summary>
		/// E_Documentitemchange 
		/// This event is used to update 'current document properties'
		/// Event: TOpusDocument Documentitemchange
		/// </summary>
		/// <param name="Id"></param>
		private static void TE_Documentitemchange(long Id)
		{
			// Views are looked up by the id as text. The pane refresh is queued through
			// E_ModuleControl.BeginInvoke.
			TOpusView v = TDApplication[Id.ToString()];
			if (null == v || !v.ValidView) return;

			E_ModuleControl.BeginInvoke(new e_TView(TPaneSetSpecs), new object[] { v });
		}

		private static void TE_DocumentInspectorInit(IntPtr H, long id)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			TOpusView v = TDApplication[H];
			if (null == v) return;
			// The id is stored as text; GetCategories(TOpusView) and getSelectionIds parse it
			// back.
			v.Tag = id.ToString();
		}

		private static void TE_DocumentProtect(TOpusView v, string zPass, bool fProtect)
		{
			// Acts on the active document. An empty password removes protection; the change is
			// then saved and released.
			ITDoc doc = TDApplication.GetObject(null, false);
			if (null == doc) return;
			doc.Password = fProtect ? zPass : string.Empty;
			Save(doc);
			Release(doc);
		}

		private static void TE_DocumentFinal(TOpusView v, bool final)
		{
			// Version 2003 returns here. For the rest, the active document's Final flag is set,
			// then saved and released.
			if (TDApplication.Version == OLVersion.v2003) return;
			ITDoc doc = TDApplication.GetObject(null, false);
			if (null == doc) return;
			doc.Final = final;
			Save(doc);
			Release(doc);
		}

		private static void E_ModuleControl_E_NewOpusView(TOpusView v)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			// The frame id is published before the Handled check, so every call updates
			// RPC_E_INSPECTORID, which the 2003 WordMail inspector path reads.
			LModule.RPC_E_INSPECTORID = v.FrameId.ToInt32();
			v.Parameter = v.Handle.ToString();
			// Setup runs once per view: Handled is set before the pane is built, so repeat calls
			// return here.
			if (v.Handled) return;
			v.Handled = true;

			// The left pane starts hidden at its fixed size. It is shown later by
			// TPaneSetSpecs(TOpusView) when the document has categories.
			TPaneSetSpecs(v.Window, false);
			TCtgCtrl ctgctrl = new TCtgCtrl();
			ctgctrl.Dock = DockStyle.Fill;
			v.Window.Views[DockType.Left].Component.Controls.Add(ctgctrl);
			SetSpecsOLSidebar(v.Sidebar);
		}

		private static void E_onxdocview(ITDoc doc, bool fopen)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			if (null == doc) return;
			// The window is found from the document's own pointer, and true is always passed,
			// whatever fopen was.
			E_onxdocview(TDApplication.Window(doc.LPCDocument, false), doc, true);
		}

		private static void E_onxdocview(TOpusDocWindow w, ITDoc doc, bool fopen)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			// Only a non-open call with no window falls back to the active view's document window.
			if (null == w && !fopen)
			{
				TOpusView v;
				if (null != (v = TDApplication.GetActiveView())) w = v.ActiveDocument;
			}
			// Without a valid window the document is released here; otherwise the implementation
			// takes ownership and releases it.
			if (null == w || !w.Parent.ValidView) Release(doc);
			else E_onxdocviewimpl(w, doc);
		}

		private static void E_onxdocviewimpl(TOpusDocWindow w, ITDoc doc)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			if (null == w.Parent || !w.Parent.ValidView || !w.Parent.Sidebar.Accessible) return;

			// get_Sbflag is read before the document is released below.
			ITDocInfo lpw = new ITDocInfo(doc);
			bool fShow = get_Sbflag(doc);
			if (null != doc && IntPtr.Zero != doc.LPCDocument)
			{
				// The content hash is refreshed only when the document info asks for it and the
				// content could be read.
				if (lpw.IsHashRequired)
				{
					byte[] blob = doc.ChrnfileContent(ChrnfileContentType.chrnftYPE_ALL);
					lpw.Blob = blob;
					if (null != blob) lpw.UpdateContentHash();
				}
			}

			// The sidebar Tag is set before the UI update, so OnUIActivate and later close
			// handling read the new info.
			w.Parent.Sidebar.Tag = lpw;
			Release(doc);

			// A reachable sidebar control activates the frame UI. Otherwise a document with a path
			// shows the sidebar when it is not loaded or not visible.
			if (w.Parent.Sidebar.CanAccessControl)
				LModule.Frames[w.Parent.FrameId].OnUIActivate(lpw);
			else if (fShow && (!w.Parent.Sidebar.Loaded || !w.Parent.Sidebar.Properties.Visible))
				w.Parent.Sidebar.Show(true);
		}

		private static void E_onxdoconct(string z)
		{
			// Needs a UUID. The loop stops as soon as module control becomes disabled.
			if (FLAG_DISABLE_MODULE_CONTROL || string.IsNullOrEmpty(z)) return;

			int n = TDApplication.Application.Count;
			while (0 < n && !FLAG_DISABLE_MODULE_CONTROL)
			{
				ITDoc doc = null;
				bool fSynced = false;
				object item = null;
				// Each open document is wrapped from Count down to 1 to compare its UUID, ignoring
				// case, with the requested one.
				using (ITDocInfo lpw = new ITDocInfo(doc = TDApplication.GetObject(item = TDApplication.Application.GetItem(n), true)))
				{
					if (0 == StringComparer.InvariantCultureIgnoreCase.Compare(z, lpw.piidUUID))
						if (lpw.Saved && 0 == lpw.ConnectionId)
						{
							TOpusDocWindow w = TDApplication.Window(doc.LPCDocument, false);
							if (fSynced = (null != w)) TE_DocumentBeforeSync(true, 0, doc, w.Parent, true);
						}
				}
				// A missing item ends the whole walk.
				if (null == item) return;
				if (!fSynced) Release(doc);
				n--;
			}
		}

		private static bool F_AllowSink(ITDoc e)
		{
			if (string.IsNullOrEmpty(e.Path))
			{
				// The message box is owned by a CWindow. The caller skips the sync when this
				// returns false.
				MessageBox.Show(new CWindow(), "Document is not saved.", "LiveDox", MessageBoxButtons.OK);
				return false;
			}
			return true;
		}

		private static void MakeReadonly(ITDoc e)
		{
			if (null == e) return;
			// Marks the document final, then saves it through Save so FLAG_COMMIT covers the
			// write.
			e.Final = true;
			Save(e);
		}

		private static void Release(ITDoc e)
		{
			// Null is ignored. The binding is released before the wrapper is disposed.
			if (null == e) return;
			((IBind)e).Release();
			((IDisposable)e).Dispose();
		}

		private static void Reset(string zPath)
		{
			try
			{
				// Exceptions from the shell call are ignored.
				SHChangeNotify(0x1000 /* SHCNE_UPDATEDIR */, 0x3005 /* SHCNF_PATHW | SHCNF_FLUSH | SHCNF_FLUSHNOWAIT */, zPath, IntPtr.Zero);
				SHChangeNotify(0x0800 /* SHCNE_ATTRIBUTES */, 0x3005 /* SHCNF_PATHW | SHCNF_FLUSH | SHCNF_FLUSHNOWAIT */, zPath, IntPtr.Zero);
			}
			catch (Exception) { }
		}

		private static void Save(ITDoc e)
		{
			if (null == e) return;
			// FLAG_COMMIT is raised before the save so Events_E_DocumentBeforeSave ignores it, and
			// the finally lowers it even if saving throws.
			FLAG_COMMIT = true;
			try
			{
				// The document is marked unsaved first so that Save writes it, then the host
				// application saves too.
				e.Saved = false;
				e.Save();
				TDApplication.Save();
			}
			finally { FLAG_COMMIT = false; }
		}

		private static bool SetPropEx(ITDoc e, string iid, string value)
		{
			// Writes the value as a string custom document property, with the last argument set to
			// true.
			return IDOCPROPERTIES.SetPropEx(e.LPCustomDocumentProperties, iid, MsoDocProperties.msoPropertyTypeString, value, true);
		}

		private static bool get_Sbflag(ITDoc e)
		{
			// True only for a non-null document that has a path, that is, one already saved to
			// disk.
			return null != e && !string.IsNullOrEmpty(e.Path);
		}

		private static void LModuleEvents_e_Notifyfinal(bool va)
		{
			TOpusView v = TDApplication.ActiveView;
			if (null == v) return;
			// The active view is read now; setting the Final flag is queued through BeginInvoke.
			E_ModuleControl.BeginInvoke(new e_DocumentFinal(TE_DocumentFinal), new object[] { v, va });
		}

		private static void TPaneSetSpecs(TWindow e, bool fState)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;
			if (null == e) return;
			TPane v = e.Views[DockType.Left];
			// The left pane gets a fixed width of 23 with its splitter disabled; fState decides
			// whether it shows.
			v.Splitter.Properties.Enabled = false;
			v.Properties.Size = 23;
			v.Properties.Visible = fState;
		}

		private static void TPaneSetSpecs(TOpusView v)
		{
			if (FLAG_DISABLE_MODULE_CONTROL) return;

			if (null == v || !v.ValidView) return;

			// Views without a category control are skipped.
			var zctgs = GetCtgCtrl(v.Window);
			if (null == zctgs) return;

			List<TCategory> ctgs;
			zctgs.Categories.Clear();
			// The category list is replaced, not merged. The pane shows only when at least one
			// category remains, and layout is then recomputed.
			zctgs.Categories.AddRange(ctgs = GetCategories(v)); // re-assign categories
			TPaneSetSpecs(v.Window, ctgs.Count > 0);
			v.Window.Views.UpdateLayout(true);
		}

		private static TCtgCtrl GetCtgCtrl(TWindow w)
		{
			// Null when the left view holds some other control.
			if (null != w) return w.Views[DockType.Left].ContainedControl as TCtgCtrl;
			return null;
		}

		/// <summary>
		/// Reloads the MAPI session and restarts the module
		/// </summary>
		public static void E_ModuleControl_E_MAPIReload()
		{
			// Deactivating first turns off every FLAG_ENABLE_* gate, so handlers stop before the
			// frames and session go away.
			FLAG_ADDIN_ACTIVATED = false;

			// dispose frames
			foreach (OLExplorer X in OlApplication.ExplorersAdviseSink)
				LModule.Frames.Remove(X.Handle);
			foreach (OLInspector X in OlApplication.InspectorsAdviseSink)
				LModule.Frames.Remove(X.Handle);

			wnchrnESource32 z = CCHRNClient.ESource32;
			// Notifies the "lbxui" source with the value 0xFFF before the Outlook wrapper and the
			// MAPI session are released.
			z.Notify("lbxui", new object[] { 0xFFF });

			OlApplication.Release();
			MAPISUPPORT.Session.Release();  // release mapi session

			// The rest of the reload runs later through CCHRNClient.BeginInvoke, once this handler
			// has returned.
			CCHRNClient.BeginInvoke(new MethodInvoker(E_ModuleControl_E_MAPIReload_), null);
		}

		private static void LModuleEvents_e_Onserverload()
		{
			// Reactivates only after the first logon has completed and while the add-in is
			// inactive, then completes the client logon and refreshes the ribbon.
			if (FLAG_APPLICATIONLOGGEDIN && !FLAG_ADDIN_ACTIVATED)
			{
				FLAG_ADDIN_ACTIVATED = true;
				OlApplication.ClientLogOnComplete();
				E_Toolbar14.OnUIActivate();
			}
		}

		private static void E_ModuleControl_E_MAPIReload_()
		{
			// The pauses of 1 and 2 seconds give the shutdown notice time to take effect before
			// the helper windows are closed.
			MsThread.Sleep(1000);
			wnchrnESource32 z = CCHRNClient.ESource32;
			z.Notify("E_ModuleShutdown");
			MsThread.Sleep(2000);
			_wLocalShutdown();
			// reset(1)
			E_Toolbar14.OnUIActivate();
			// reset(2)
			CCHRNClient.ESource32.Release();
			// reset(3)
			_wUninstallServer(); // kill current server

			// reset(4)
			LoadModule(false);

			// A fresh wrapper gets the saved task-pane factory and is bound to the saved
			// application object.
			OlApplication = new OLApplication();
			OlApplication.CTPFactory = factoryObj;
			// If binding fails here, or the Synchronizer cannot be revoked, the method returns
			// with every handler still unsubscribed by LoadModule(false).
			if (!(OlApplication.BindToObject(appObject))) return;

			if (!lbxutl32.Db.Synchronizer.Revoke()) return;

			// rebind("iface")
			LoadModule(true);

			// reset(5) invoke new server
			CCHRNClient.Shutdown(false);

			// reset(6)
			CCHRNClient.ESource32.Revoke();
			// The event source is revoked and advised again, so it registers anew with the new
			// server.
			CCHRNClient.ESource32.Advise();

			// reset(7) invoke mapiadvise
			OlApplication.E_MAPILogonCompleteEx();

			// The shell processes are ended last, after the logon has been completed again.
			_wRefresh();
		}

		/// <summary>
		/// _wUninstallServer
		/// </summary>
		private static void _wUninstallServer()
		{
			// Each name is prefixed with "T" and used as a window class. The loop keeps sending
			// the message while a window of that class is found.
			string[] z = new string[] { "wnchrnex32", "wnchrnex64" };
			IntPtr hwnd = IntPtr.Zero;
			// without user32 (Mono) there are no such windows: the lookup throws and nothing is closed
			try
			{
				// FindWindow is called again for each window, so several instances with the same
				// class are each handled.
				foreach (string z1 in z)
					while (IntPtr.Zero != (hwnd = FindWindow("T" + z1, IntPtr.Zero)))
						SendMessage(hwnd, 0x0010, 0, 0);
			}
			catch (Exception x) when (x is DllNotFoundException || x is EntryPointNotFoundException) { }
		}

		/// <summary>
		/// Closes the local helper windows
		/// </summary>
		private static void _wLocalShutdown()
		{
			IntPtr hwnd = IntPtr.Zero;
			try
			{
				// These names are window titles, not classes (see the FindWindow overload used).
				// Each matching window gets the same message as in _wUninstallServer.
				foreach (string z in new string[] { "lbxtray", "lbxworker", "lbxex" })
					while (IntPtr.Zero != (hwnd = FindWindow(IntPtr.Zero, z)))
						SendMessage(hwnd, 0x0010, 0, 0);
			}
			catch (Exception x) when (x is DllNotFoundException || x is EntryPointNotFoundException) { }
		}

		#region [ _wRefresh ]

		/// <summary>
		/// Describes _wRefresh
		/// </summary>
		private static void _wRefresh()
		{
			//KILLS/REINVOKES EXPLORER
			System.Collections.IEnumerator iter =
					MsProcess.GetProcessesByName("explorer").GetEnumerator();
			// Every process named "explorer" that can be opened is terminated with exit code 0.
			while (iter.MoveNext())
			{
				int z = OpenProcess(1025, false, ((MsProcess)iter.Current).Id);
				if (0 < z)
					TerminateProcess(z, 0);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="va"></param>
		/// <param name="H1"></param>
		/// <param name="H2"></param>
		private static void LModuleEvents_e_putDocState(bool va, int H1, int H2)
		{
			// Acts on the active document. The view comes from the current window, or from the
			// active view when no window is found.
			ITDoc e = TDApplication.GetObject(null, false);
			if (null != e)
			{
				TOpusView v = null;
				TOpusDocWindow w = TDApplication.Window();

				if (null == w) v = TDApplication.GetActiveView(); else v = w.Parent;

				// va chooses sync or reset, and TE_DocumentBeforeSync releases e.
				TE_DocumentBeforeSync(va, H1, e, v, true);
			}
		}

		#endregion

		#endregion

		#endregion

		#endregion

		#region BOOKMARKS helpers

		/// <summary>
		/// 
		/// </summary>
		private static void LModuleEvents_e_Writebkinfo()
		{
			// Invoke blocks until the bookmark list and selection are stored, so RPC_E_VABSTRARR
			// and RPC_E_SELECTION are set when this returns.
			E_ModuleControl.Invoke(new MethodInvoker(LModuleEvents_e_WritebkinfoEx), null);
		}

		private static void LModuleEvents_e_WritebkinfoEx()
		{
			string selection;
			LModule.RPC_E_VABSTRARR = WdGetbookmarks(out selection);
			LModule.RPC_E_SELECTION = selection;
		}

		private static void LModuleEvents_e_Addbookmark(string z)
		{
			// Adding and going to a bookmark run synchronously through Invoke; compare is only
			// queued through BeginInvoke.
			E_ModuleControl.Invoke(new _tbstr(WdSetbookmark), new object[] { z });
		}

		private static void LModuleEvents_e_Gotobookmark(string z)
		{
			E_ModuleControl.Invoke(new _tbstr(WdGotobookmark), new object[] { z });
		}

		private static void LModuleEvents_e_Compare(string z)
		{
			// Returns before the comparison runs.
			E_ModuleControl.BeginInvoke(new _tbstr(WdCompare), new object[] { z });
		}

		/// <summary>
		/// Outside Word document mode the result is an empty array and zText stays empty.
		/// </summary>
		private static string[] WdGetbookmarks(out string zText)
		{
			List<string> z = new List<string>();
			zText = string.Empty;

			// Only a Word document host is read: the selection text goes to zText, then bookmark
			// names are collected from Count down to 1.
			if (FLAG_DOC_MODE)
				if (TDApplication.HostType == MsoHostType.Word)
					using (WdSelection sel = new WdSelection())
					{
						using (WdBookmarks bookmarks = new WdBookmarks())
						{
							if (sel.BindToPtr(TDApplication.Word.SinkHelper.LPSelection))
							{
								zText = sel.Text;
								if (bookmarks.BindToPtr(sel.LPBookmarks))
								{
									int bookmarkIndex = bookmarks.Count;
									while (0 < bookmarkIndex)
									{
										using (WdBookmark bookmark = new WdBookmark())
											if (bookmark.BindToPtr((IntPtr)bookmarks[bookmarkIndex]))
												if (!z.Contains(bookmark.Name)) z.Add(bookmark.Name); // prevents duplicate bookmarks kevs exceptions
										bookmarkIndex--;
									}
								}
							}
						}
					}
			return z.ToArray();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="zName"></param>
		/// <returns></returns>
		private static bool WdBookmarkexists(string zName)
		{
			// False outside Word document mode, or when the document or bookmark collection cannot
			// be bound.
			if (FLAG_DOC_MODE)
				if (TDApplication.HostType == MsoHostType.Word)
					using (WdDocument doc = new WdDocument())
					{
						using (WdBookmarks bookmarks = new WdBookmarks())
						{
							if (doc.BindToPtr(TDApplication.Word.SinkHelper.LPActiveDocument))
								if (bookmarks.BindToPtr(doc.LPBookmarks))
									return bookmarks.Exists(zName);
						}
					}
			return false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="z"></param>
		private static void WdSetbookmark(string z)
		{
			IntPtr plpselect = IntPtr.Zero;
			IntPtr i = IntPtr.Zero;

			// Adds the bookmark only when the name is new and the selection has a range; the
			// application is saved only when Add returns a pointer.
			if (FLAG_DOC_MODE)
				if (TDApplication.HostType == MsoHostType.Word)
					if (!WdBookmarkexists(z))
						using (WdSelection selection = new WdSelection())
						{
							using (WdBookmarks bookmarks = new WdBookmarks())
							{
								if (selection.BindToPtr(TDApplication.Word.SinkHelper.LPSelection))
									if (bookmarks.BindToPtr(selection.LPBookmarks))
										if (IntPtr.Zero != (plpselect = selection.LPRange))
											if (IntPtr.Zero != (i = bookmarks.Add(z, Type.Missing)))
												TDApplication.Save();
							}
						}
			// Both pointers are released after the nested blocks, whether or not the bookmark was
			// added.
			CCOM.Release(i);
			CCOM.Release(plpselect);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="z"></param>
		private static void WdGotobookmark(string z)
		{
			// The bookmark is looked up by name in the active document and selected; any binding
			// failure silently does nothing.
			if (FLAG_DOC_MODE)
				if (TDApplication.HostType == MsoHostType.Word)
					using (WdDocument doc = new WdDocument())
					{
						using (WdBookmarks bookmarks = new WdBookmarks())
						{
							using (WdBookmark bookmark = new WdBookmark())
								if (doc.BindToPtr(TDApplication.Word.SinkHelper.LPActiveDocument))
									if (bookmarks.BindToPtr(doc.LPBookmarks))
										if (bookmark.BindToPtr((IntPtr)bookmarks[z]))
											bookmark.Select();
						}
					}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="z"></param>
		private static void WdCompare(string z)
		{
			// Compares the active Word document with z; exceptions only go to debug output.
			if (FLAG_DOC_MODE)
				if (TDApplication.HostType == MsoHostType.Word)
					using (WdDocument doc = new WdDocument())
					{
						if (doc.BindToPtr(TDApplication.Word.SinkHelper.LPActiveDocument))
						{
							try
							{
								doc.Compare(z);
							}
							catch (Exception e)
							{
								System.Diagnostics.Debug.WriteLine(e.Message);
							}
						}
					}
		}

		#endregion

		#region Doc Handlers

		/// <summary>
		/// Describes LModuleEvents_e_putOnClientLogonComplete
		/// **DISPLAY-MODE
		/// </summary>
		private static void LModuleEvents_e_putOnClientLogonComplete()
		{
			// Activation is set first, so the synchronization gates may open before the Outlook or
			// document handling below.
			FLAG_ADDIN_ACTIVATED = true; // start sychronization;

			if (!FLAG_DOC_MODE)
			{
				// The first logon in Outlook mode notifies the local client, completes the client
				// logon and sets FLAG_APPLICATIONLOGGEDIN. Later logons only reactivate the UI of
				// each explorer.
				if (!FLAG_APPLICATIONLOGGEDIN) // initial postback (on server load)
				{
					LocalClient32.E_NOTIFY_MAPILogonComplete();
					OlApplication.ClientLogOnComplete();
					FLAG_APPLICATIONLOGGEDIN = true;
				}
				else
				{
					foreach (OLExplorer z in OlApplication.ExplorersAdviseSink)
						LModuleEvents_e_putOnUIActivate(z.Handle);
				}
			}
			// setspecs
			else SetSpecsOLMenuBar(TDApplication.CommandBars);
		}

		/// <summary>
		/// Describes LModuleEvents_e_getActiveModuleFrameId
		/// </summary>
		/// <param name="va"></param>
		private static void LModuleEvents_e_getActiveModuleFrameId(out IntPtr va)
		{
			// Always reports a zero frame id.
			va = IntPtr.Zero;
		}

		/// <summary>
		/// Describes LModuleEvents_e_putMethodAsync
		/// </summary>
		/// <param name="dlg"></param>
		/// <param name="vaargs"></param>
		private static void LModuleEvents_e_putMethodAsync(Delegate dlg, object[] vaargs)
		{
			// Forwards the delegate and arguments to CCHRNClient.BeginInvoke, so the call returns
			// before dlg runs.
			CCHRNClient.BeginInvoke(dlg, vaargs);
		}

		/// <summary>
		/// Describes LModuleEvents_e_getItemFromId
		/// </summary>
		/// <param name="obj"></param>
		private static void LModuleEvents_e_getItemFromId(string EID, string Key, long MsoId, out CMessage obj)
		{
			// Passes a null explorer, so a lookup with all identifiers empty asks OlApplication
			// for the selected item of null.
			getItemFromId(null, EID, Key, MsoId, out obj);
		}

		/// <summary>
		/// Describes LModuleEvents_e_putOnUIActivate
		/// </summary>
		/// <param name="H"></param>
		private static void LModuleEvents_e_putOnUIActivate(IntPtr H)
		{
			// Ribbon state is refreshed first. Outlook mode then reapplies the layout for the
			// explorer with this handle, and document mode replays the open handling for every
			// document.
			E_Toolbar14.OnUIActivate();
			E_Toolbar14.OnUIActivateExplorer();

			if (!FLAG_DOC_MODE) SetSpecs(OlApplication.ExplorersAdviseSink[H]);
			else TDApplication_E_Onstartupcompleteex();
		}

		/// <summary>
		/// Describes LModuleEvents_e_Filter
		/// </summary>
		/// <param name="H"></param>
		private static void LModuleEvents_e_Filter(List<long> H)
		{
			// Forwards the id list to the toolbar filter.
			E_Toolbar.E_DoFilter(H);
		}

		/// <summary>
		/// Describes LModuleEvents_e_AddHyperlink
		/// </summary>
		/// <param name="URL"></param>
		/// <param name="Text"></param>
		private static void LModuleEvents_e_AddHyperlink(string URL, string Text)
		{
			// Inserts into the active inspector's document, which must exist.
			OlApplication.ActiveInspectorEx.Document.Hyperlinks.Add(URL, Text);
		}

		/// <summary>
		/// Describes LModuleEvents_e_AddAttach
		/// </summary>
		/// <param name="Path"></param>
		private static void LModuleEvents_e_AddAttach(string Path)
		{
			using (OLAttachments z = new OLAttachments())
			{
				// Attaches the file to the active inspector's current item; the three optional
				// arguments are left missing.
				if (z.BindToPtr(OlApplication.ActiveInspectorEx.CurrentItem.SinkHelper.LPAttachments))
					z.Add(Path, Type.Missing, Type.Missing, Type.Missing);
			}
		}

		/// <summary>
		/// Describes SetSpecsOLSidebar
		/// </summary>
		/// <param name="e"></param>
		public static void SetSpecsOLSidebar(OLSidebar e)
		{
			e.Properties.Caption = "Allavel Bar";
			e.Properties.Orientation = FrameOrientation.Left;
			// Close and collapse are allowed once indexing has completed, and always in document
			// mode.
			e.Properties.Width = 234;    // default sidebar width 
			e.Properties.EnableClose = (LModuleRegistry.INDEXING_COMPLETED || FLAG_DOC_MODE);
			e.Properties.EnableCollapse = (LModuleRegistry.INDEXING_COMPLETED || FLAG_DOC_MODE);

			// In Outlook mode, visibility and indexing are decided later through
			// LModuleEvents.NotifyAsync.
			if (!FLAG_DOC_MODE)
				LModuleEvents.NotifyAsync(new _tsbar(SetSpecsOLSidebar_), new object[] { e });
		}

		private static void SetSpecsOLSidebar_(OLSidebar e)
		{
			// Visible only with a MAPI logon, and hidden once indexing has completed in Outlook
			// mode. Example: logged on, indexing done, Outlook host gives hidden.
			bool fVisible = lbxutl32.LModule.getLogonState == SysLogOnState.MAPI_LOGON;
			if (fVisible) if (LModuleRegistry.INDEXING_COMPLETED && !FLAG_DOC_MODE) fVisible = false;

			e.Show(fVisible);
			if (!fVisible) return;

			// A shown sidebar is expanded, and its orientation is switched for right-to-left
			// settings.
			e.Collapse(false);
			if (LModuleRegistry.RTL) e.SwitchOrientation14();

			// With operation enabled, completed indexing deactivates the frame and incomplete
			// indexing starts it. Called from Outlook mode, reaching here means indexing was
			// incomplete when checked above.
			if (FLAG_ENABLE_OPERATION)
				if (lbxutl32.LModuleRegistry.INDEXING_COMPLETED) LModule.Frames[e.HParent].OnUIDeactivate();
				else LModule.E_MELDEVO_INDEX(e.FrameId);
		}

		/// <summary>
		/// Describes SetSpecsOLView
		/// </summary>
		/// <param name="e"></param>
		private static void SetSpecsOLView(OLExplorer e)
		{
			// setting DockType.Left to pane size 30 will result to
			// scroll overflow on DirectX rendering (30 x 12px)
			//
			// 36 (9 x 4px) seems to be the optimal fit height. DirectX 
			// renders horizontal/vertical scroll when size value is set below 36
			e.Window.Views[DockType.Left].Properties.Size = 36;
			// The splitter is disabled so the fixed height cannot be dragged.
			e.Window.Views[DockType.Left].Splitter.Properties.Enabled = false;
		}

		/// <summary>
		/// Describes SetSpecsOLBar
		/// </summary>
		/// <param name="e"></param>
		private static void SetSpecsOLBar(OLExplorer e)
		{
			// Versions 2010 and 2015 use the ribbon and return here.
			if (
				OlApplication.Version == OLVersion.v2010 ||
				OlApplication.Version == OLVersion.v2015
			) return;

			// With synchronization on, the bar is loaded from this assembly; with it off, an
			// existing bar is only hidden.
			if (FLAG_ENABLE_SYNCHRONIZATION)
				e.CommandBars.Load(Assembly.GetExecutingAssembly(), typeof(mnuexbar11), "olkchrnbar", true);
			else
			{
				if (null != e.CommandBars["olkchrnbar"]) e.CommandBars["olkchrnbar"].SinkHelper.Visible = FLAG_ENABLE_SYNCHRONIZATION;
			}
		}

		/// <summary>
		/// Describes SetSpecs
		/// </summary>
		/// <param name="e"></param>
		private static bool SetSpecs(OLExplorer e)
		{
			// uses menus
			SetSpecsOLMenuBar(e.CommandBars);

			// uses commandbars
			SetSpecsOLBar(e);

			#region [ OLView ]
			// The menu bar, command bar, view and sidebar are set in that order, and the result is
			// always true.
			SetSpecsOLView(e);
			#endregion

			#region [ OLSidebar ]
			SetSpecsOLSidebar(e.Sidebar);
			#endregion

			bool f = true;
			LOADFLAG_MENUBAR = f;			// return true
			return f;
		}

		/// <summary>
		/// Describes SetSpecs
		/// </summary>
		/// <param name="e"></param>
		/// <param name="fVisible"></param>
		private static bool SetSpecs(OLInspector e, bool fVisible)
		{
			// Returns the requested visibility unchanged.
			TPaneSetSpecs(e.Window, fVisible);
			return fVisible;
		}

		/// <summary>
		/// Describes SetSpecsOLMenuBar
		/// </summary>
		/// <param name="e"></param>
		public static void SetSpecsOLMenuBar(MSOCommandBarsSinkHelper e)
		{
			// In document mode the host is Word (or another document application): its own version decides.
			OLVersion version = FLAG_DOC_MODE ? TDApplication.Version : OlApplication.Version;
			// Versions 2010 and 2015, or a command-bar set that is not connected, return here.
			if (version == OLVersion.v2010 ||
				version == OLVersion.v2015 || !e.Connected) return;

			MSOCommandBarSinkHelper activebar = e.Add(e.SinkHelper.LPActiveMenuBar);

			MSOCommandBarControl ctrl = new MSOCommandBarControl();

			// The protection in force is saved so it can be restored after the menu is added.
			MsoBarProtection z = activebar.SinkHelper.Protection;
			// The control with id 30010 sets the insert position: the new menu goes before it when
			// it was found (Index above 0), and at the default position otherwise.
			ctrl.BindToPtr(activebar.SinkHelper.FindControl(
				Type.Missing, 30010, Type.Missing,
				Type.Missing, Type.Missing));
			activebar.Parent.Load();
			// The menu is added only when "&Allavel" is absent, so repeat calls do not add it
			// twice. Protection is lifted only for the insert.
			if (null == activebar["&Allavel"])
			{
				//** locals
				activebar.SinkHelper.Protection = MsoBarProtection.msoBarNoProtection;

				MSOCommandBarPopUpSinkHelper dummy = activebar.Controls.Add("&Allavel",
					10, Type.Missing,
					Type.Missing, "IDM_LIVEBOX11",
					(0 < ctrl.Index) ? (object)ctrl.Index : Type.Missing, true) as MSOCommandBarPopUpSinkHelper;

				dummy.Controls.Load(Assembly.GetExecutingAssembly(), typeof(activebar11));
				activebar.SinkHelper.Protection = z;
			}
			// The lookup control is released and disposed whether or not a menu was added.
			ctrl.Release();
			ctrl.Dispose();
		}

		/// <summary>
		/// Describes SetOpusappMenuBarEx
		/// </summary>
		public static void SetOpusappMenuBarEx()
		{
			// Applies only to the Word host at version 2003; a bar is added, its controls loaded
			// from this assembly, and shown.
			if (TDApplication.HostType != MsoHostType.Word ||
				TDApplication.Version != OLVersion.v2003) return;
			MSOCommandBarSinkHelper bar = TDApplication.CommandBars.Add(
				"&Allavel", 1, Type.Missing, true);
			bar.Controls.Load();
			bar.Controls.Load(Assembly.GetExecutingAssembly(), typeof(inspectorex_11));
			bar.SinkHelper.Visible = true;
		}

		#endregion

		#region GetCategories

		private static List<TCategory> GetCategories(CMessage e)
		{
			List<TCategory> categories = new List<TCategory>();
			// Null or unconnected messages give an empty list. Lookup uses the AppID.
			if (null != e)
				if (e.Connected)
					using (CMessageInfo z = new CMessageInfo(e))
					{
						/* quick bind no resolve -by AppID */
						categories.AddRange(GetCategories(z.AppID, false));
					}
			return categories;
		}

		private static List<TCategory> GetCategories(ITDoc e)
		{
			List<TCategory> categories = new List<TCategory>();
			if (null != e)
				using (ITDocInfo z = new ITDocInfo(e))
				{
					// Uses the document's ID after mapping it through GetShadowid.
					categories.AddRange(GetCategories(GetShadowid(z.ID), true));
				}
			return categories;
		}

		private static List<TCategory> GetCategories(TOpusView e)
		{
			List<TCategory> categories = new List<TCategory>();
			long itemId;
			// A Tag that is not a positive number gives an empty list. Example: Tag "17" parses to
			// 17, which is then mapped through GetShadowid.
			if (long.TryParse(Convert.ToString(e.Tag), out itemId) && 0 < itemId)
				categories.AddRange(GetCategories(GetShadowid(itemId), false));
			return categories;
		}

		private static List<TCategory> GetCategories(long ID, bool fOpus)
		{
			// Copies the system categories for ID into a new list; fOpus plays no part.
			return new List<TCategory>(
				lbxutl32.Db.SyncUtil.getSysCategories(ID));
		}

		#endregion

		#region LoadAccountSettings helpers

		private static bool LoadAccountSettings(OLApplicationSinkHelper obj)
		{
			string z = string.Empty;

			IMAPIOBJECT resolvedRecipient = null;

			using (OLNamespace n = new OLNamespace())
			{
				using (OLAccounts accts = new OLAccounts())
				{
					// Accounts are walked from Count down to 1, and the first account that yields
					// an address ends the search.
					if (n.BindToPtr(obj.LPSession))
						if (accts.BindToPtr(n.LPAccounts))
						{
							int c = accts.Count;
							while (c > 0)
							{
								using (OLAccount wn = new OLAccount())
									if (wn.BindToPtr(accts.GetItem(c)))
									{
										// outlook smtp/exchange resolution in olk11 systems
										if (!string.IsNullOrEmpty(z = wn.SmtpAddress)) return LoadAccountSettings(wn.UserName, wn.SmtpAddress);

										// exchange resolution in olk12 systems
										if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.ResolveName(wn.UserName, true, out resolvedRecipient)))
										{
											using (CRecipient r = new CRecipient(
												new veltatra.MAPI.MAPIOBJECT(resolvedRecipient, true),
												MAPI_RECIPIENT_TYPE.MAPI_TO))
												using (CRecipientInfo zr = new CRecipientInfo(r))
												{
													if (zr.FLAG_RESOLVED)
														return LoadAccountSettings(r.PR_DisplayName, zr.SMTP);
												}
										}
									}
								c--;
							}
						}
				}
			}

			// When no account matched, the result reflects whatever address an earlier call
			// stored.
			return !string.IsNullOrEmpty(LModule.RPC_E_USERMAIL);
		}

		private static bool LoadAccountSettings(string zName, string zSmtp)
		{
			// Both values are published for later logon and registration calls; this overload
			// always returns true.
			LModule.RPC_E_USERNAME = zName;
			LModule.RPC_E_USERMAIL = zSmtp;
			return true;
		}

		private static long GetShadowid(long itemId)
		{
			// Ids of zero or less map to 0.
			if (0 >= itemId) return 0;
			// Reads the ShadowOf field of the item. Example: item 17 with ShadowOf 5 gives 5; with
			// ShadowOf 0 it stays 17.
			long shadowId = Convert.ToInt64(
				lbxutl32.Db.Synchronizer.ReadField(
				objtype.chrnOTYPENOTE1, itemId, "ShadowOf"));
			return (0 < shadowId) ? shadowId : itemId;
		}

		#endregion
	}
}
