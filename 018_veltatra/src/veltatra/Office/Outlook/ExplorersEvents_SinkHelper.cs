/*
 * Receives the new-explorer COM event and forwards it to managed subscribers of
 * E_Explorers_NewExplorer. Subscribers are held in one multicast delegate field. The add and
 * remove accessors update that field without locks, and NewExplorer reads it and invokes it with
 * the explorer object. Parent stores an OLExplorers reference that COM cannot see.
 */
namespace veltatra.Office.Outlook {
	using System;
	using System.Threading;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IExplorersEvents))]
	[ComSourceInterfaces(typeof(IExplorersEvents))]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class ExplorersEvents_SinkHelper : IExplorersEvents
	{
		#region Event E_Explorers_NewExplorer
		private IExplorersEvents_NewExplorer newExplorerHandler;
		
		/// <summary>
		/// Add and remove each retry a compare-and-exchange until no other thread has swapped
		/// newExplorerHandler between the read and the exchange, so concurrent subscriptions are
		/// not lost; Combine on a null field yields just the new handler.
		/// </summary>
		public event IExplorersEvents_NewExplorer E_Explorers_NewExplorer {
			add {
				IExplorersEvents_NewExplorer current = newExplorerHandler;
				IExplorersEvents_NewExplorer previous;
				do {
					previous = current;
					IExplorersEvents_NewExplorer updated = (IExplorersEvents_NewExplorer)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<IExplorersEvents_NewExplorer>(ref newExplorerHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				IExplorersEvents_NewExplorer current = newExplorerHandler;
				IExplorersEvents_NewExplorer previous;
				do {
					previous = current;
					IExplorersEvents_NewExplorer updated = (IExplorersEvents_NewExplorer)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<IExplorersEvents_NewExplorer>(ref newExplorerHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		[ComVisible(false)]
		public OLExplorers Parent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}
		
		[DispId(0xF001)]
		public uint NewExplorer(object Explorer)
		{
			// Only the Explorer argument reaches handlers, unlike the inspector sinks, which also
			// pass the sink itself; the result is 0 either way.
			if (newExplorerHandler != null) {
				newExplorerHandler(Explorer);
			}
			return 0u;
		}
		
		private OLExplorers parent;
	}
}
