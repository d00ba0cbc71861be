/*
 * Forwards the new-inspector COM event to managed E_NewInspector subscribers, passing both the
 * sink and the inspector object, then hands that object to CCOM.ReleaseComObj. Subscribers live in
 * one multicast field updated by lock-free add and remove. Parent stores an OLInspectors reference
 * for managed code only.
 */
namespace veltatra.Office.Outlook {
	using System;
	using System.Threading;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	
	[ComVisible(true)]
	[ComDefaultInterface(typeof(InspectorsEvents))]
	[ComSourceInterfaces(typeof(InspectorsEvents))]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class InspectorsEvents_SinkHelper : InspectorsEvents
	{
		#region Event E_NewInspector
		private InspectorsEvents_NewInspector newInspectorHandler;
		
		/// <summary>
		/// Add and remove retry CompareExchange until the field is unchanged between the read and
		/// the swap, so concurrent subscribers are not lost.
		/// </summary>
		public event InspectorsEvents_NewInspector E_NewInspector {
			add {
				InspectorsEvents_NewInspector current = newInspectorHandler;
				InspectorsEvents_NewInspector previous;
				do {
					previous = current;
					InspectorsEvents_NewInspector updated = (InspectorsEvents_NewInspector)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorsEvents_NewInspector>(ref newInspectorHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorsEvents_NewInspector current = newInspectorHandler;
				InspectorsEvents_NewInspector previous;
				do {
					previous = current;
					InspectorsEvents_NewInspector updated = (InspectorsEvents_NewInspector)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorsEvents_NewInspector>(ref newInspectorHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		[ComVisible(false)]
		public OLInspectors Parent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}
		
		[DispId(0xF001)]
		public uint NewInspector(object Inspector)
		{
			if (newInspectorHandler != null) {
				newInspectorHandler(this, Inspector);
			}
			// Runs after all handlers return and also when none is attached, so each incoming
			// inspector object reaches this call once, unless a handler throws first.
			CCOM.ReleaseComObj(Inspector);
			return 0u;
		}
		
		private OLInspectors parent;
	}
}
