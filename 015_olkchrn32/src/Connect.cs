using System;
using System.Runtime.InteropServices;
using veltatra.Interop.Office;
using veltatra.Office.Outlook;
using veltatra.WinAPI;
using lbxutl32;
using lbxutl32.Remote;
using olkchrn32.Code;

namespace olkchrn32
{
	/// <summary>
	/// The add-in's entry class. The host (Outlook, or Word/PowerPoint/Excel in document mode) creates it by
	/// its ProgId, connects it, asks it for the ribbon XML and hands it the task-pane factory. The ribbon
	/// calls the callbacks named in the XML (ui14.xml, IPM*.xml) on it by name, so they are public.
	/// </summary>
	[ComVisible(true), Guid("D29672DF-CD83-4B2F-A5FA-BFEE58D31BDA"), ProgId("olkchrn32.Connect")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Connect : IDTExtensibility2, IRibbonExtensibility, IPaneConsumer
	{
		public void OnConnection(object app, int Mode, object instance, ref Array arr)
		{
			Module.appObject = app;
			Module.addinInstance = instance;
			// The hidden control every BeginInvoke posts through; made here, on the host's UI thread.
			if (Module.FLAG_DOC_MODE)
			{
				LModule.RPC_E_FLAG_OPUSMODE = true;
				Module.TDApplication.BindToObject(app);
			}
			else
			{
				LModule.RPC_E_FLAG_OLKMODE = true;
				Module.OlApplication.CTPFactory = Module.factoryObj;
				Module.OlApplication.BindToObject(app);
			}
			Module.LoadModule(true);
			// Loaded after the host started (ext_cm_AfterStartup): the host does not call OnStartupComplete.
			if (0 == Mode) OnStartupComplete(ref arr);
		}

		public void OnDisconnection(int Mode, ref Array arr) { Module.Quit(); }

		public void OnAddInsUpdate(ref Array arr) { }

		/// <summary>
		/// Outlook logs on through its MAPILogonComplete event (Module.Events_E_MAPILogonComplete); a document
		/// host has no such event, so its start is completed and its logon made here. A document host asks the
		/// app server for no logon (LModule.E_LogonComplete binds its local server only), so the client logon is
		/// complete once that is done.
		/// </summary>
		public void OnStartupComplete(ref Array arr)
		{
			if (!Module.FLAG_DOC_MODE) return;
			Module.TDApplication.OnStartupComplete();
			if (LModule.E_LogonComplete(USER32.GetActiveWindow(), LSENVIRONMENT.OPUSAPP)) LModuleEvents.NotifyClientLogonComplete();
		}

		public void OnBeginShutdown(ref Array arr) { Module.Quit(); }

		public uint GetCustomUI(string RibbonID, out string RibbonXml)
		{
			switch (RibbonID)
			{
				case "Microsoft.Outlook.Mail.Read": RibbonXml = Utils.UI_IPMMessage; break;
				case "Microsoft.Outlook.Appointment":
				case "Microsoft.Outlook.MeetingRequest.Read":
				case "Microsoft.Outlook.MeetingRequest.Send": RibbonXml = Utils.UI_IPMMeeting; break;
				case "Microsoft.Outlook.Task": RibbonXml = Utils.UI_IPMTask; break;
				case "Microsoft.Outlook.Explorer": RibbonXml = Utils.UI14; break;
				// other Outlook inspectors get the Allavel tab; Word, PowerPoint and Excel the frame ribbon
				default: RibbonXml = RibbonID.StartsWith("Microsoft.Outlook.", StringComparison.Ordinal) ? Utils.UI_IPM : Utils.UI14; break;
			}
			return 0;
		}

		public void CTPFactoryAvailable(ICTPFactory instance)
		{
			Module.factoryObj = instance;
			Module.OlApplication.CTPFactory = instance;
		}

		#region ribbon callbacks

		public void OnLoad(IRibbonUI ribbon) { Module.pRibbon = ribbon; }

		public void OnAction(IRibbonControl control)
		{
			// A control with a ribbon-only id (MELDEVO_BAR, IDM_MANAGE, IDM_INDEX) names its command in its tag.
			string id = string.IsNullOrEmpty(control.Tag) ? control.Id : control.Tag;
			if (Module.FLAG_DOC_MODE) { E_Toolbar.E_OnAction(id); return; }
			object window = Module.OlApplication[control];
			if (window is OLInspector) { E_Toolbar.E_OnAction((OLInspector)window, id); return; }
			OLExplorer e = window as OLExplorer ?? Module.OlApplication.ActiveExplorerEx;
			if (null != e) E_Toolbar.E_OnAction(e, control, id);
		}

		public object GetImage(IRibbonControl control) { return E_Toolbar14.getImage(control.Id); }

		public object GetLockImage(IRibbonControl control) { return E_Toolbar14.GET_ICO_LOCK(control); }

		public string GetLockLabel(IRibbonControl control) { return E_Toolbar14.GET_TEXT_LOCK(control); }

		public bool GetEnabled(IRibbonControl control) { return E_Toolbar14.FLAG_OBJECT_AVAILABILITY(control); }

		public bool GetTopicEnabled(IRibbonControl control) { return E_Toolbar14.FLAG_ENABLE_TOPIC(control); }

		public bool GetMakeTagEnabled(IRibbonControl control) { return E_Toolbar14.FLAG_ENABLE_MAKETAG(control); }

		#endregion
	}
}
