/*
 * Receives Outlook application events through COM and turns each into a .NET event. COM calls each
 * method by the number in its DispId attribute. The method raises the matching E_ event if anyone
 * subscribed, then passes any COM object argument to CCOM.ReleaseComObj once the handlers have
 * returned. Parent is a plain holder that no event method reads.
 */
using System.Runtime.InteropServices;

namespace veltatra.Office.Outlook
{
	/// <summary>
	/// ClassInterfaceType.None means no class interface is generated, so COM callers see only
	/// IApplicationEvents_10.
	/// </summary>
	[
	ClassInterface(ClassInterfaceType.None),
	ComDefaultInterface(typeof(IApplicationEvents_10)),
	ComSourceInterfaces(typeof(IApplicationEvents_10)),
	ComVisible(true)
	]
	public sealed class ApplicationEvents_10_SinkHelper : IApplicationEvents_10
	{
		[DispId(61442)]
		public uint ItemSend(object Item, ref bool Cancel)
		{
			if (E_ItemSend != null)
			{
				// Cancel is passed by ref, so a handler that sets it to true changes the value COM
				// gets back for this send.
				E_ItemSend(this, Item, ref Cancel);
			}
			
			// The release runs whether or not a handler was attached, and only after every handler
			// has run.
			CCOM.ReleaseComObj(Item);
			return 0;
		}
		
		[DispId(61443)]
		public uint NewMail()
		{
			if (E_NewMail != null)
			{
				E_NewMail(this);
			}
			
			return 0;
		}
		
		[DispId(61444)]
		public uint Reminder(object Item)
		{
			if (E_Reminder != null)
			{
				E_Reminder(this, Item);
			}
			
			CCOM.ReleaseComObj(Item);
			return 0;
		}
		
		[DispId(61445)]
		public uint OptionsPagesAdd(object Pages)
		{
			if (E_OptionsPagesAdd != null)
			{
				E_OptionsPagesAdd(this, Pages);
			}
			
			CCOM.ReleaseComObj(Pages);
			return 0;
		}
		
		[DispId(61446)]
		public uint Startup()
		{
			if (E_Startup != null)
			{
				E_Startup(this);
			}
			
			return 0;
		}
		
		[DispId(61447)]
		public uint Quit()
		{
			if (E_Quit != null)
			{
				E_Quit(this);
			}
			
			return 0;
		}
		
		/// <summary>
		/// This method and the two below return void, while the earlier ones return 0.
		/// </summary>
		[DispId(64106)]
		public void AdvancedSearchComplete(object SearchObject)
		{
			if (E_AdvancedSearchComplete != null)
			{
				E_AdvancedSearchComplete(this, SearchObject);
			}
			
			CCOM.ReleaseComObj(SearchObject);
		}
		
		[DispId(64107)]
		public void AdvancedSearchStopped(object SearchObject)
		{
			if (E_AdvancedSearchStopped != null)
			{
				E_AdvancedSearchStopped(this, SearchObject);
			}
			
			CCOM.ReleaseComObj(SearchObject);
		}
		
		[DispId(64144)]
		public void MAPILogonComplete()
		{
			if (E_MAPILogonComplete != null)
			{
				E_MAPILogonComplete(this);
			}
		}
		
		public event IApplicationEvents_10_ItemSend E_ItemSend;
		public event IApplicationEvents_10_NewMail E_NewMail;
		public event IApplicationEvents_10_Reminder E_Reminder;
		public event IApplicationEvents_10_OptionsPagesAdd E_OptionsPagesAdd;
		public event IApplicationEvents_10_Startup E_Startup;
		public event IApplicationEvents_10_Quit E_Quit;
		public event IApplicationEvents_10_AdvancedSearchComplete E_AdvancedSearchComplete;
		public event IApplicationEvents_10_AdvancedSearchStopped E_AdvancedSearchStopped;
		public event IApplicationEvents_10_MAPILogonComplete E_MAPILogonComplete;
		
		/// <summary>
		/// ComVisible(false) keeps this property out of what COM sees of the sink.
		/// </summary>
		[ ComVisible(false) ]
		public OLApplication Parent {
			get {
				return parentApplication;
			}
			set {
				parentApplication = value;
			}
		}
		private OLApplication parentApplication;
	}

}
