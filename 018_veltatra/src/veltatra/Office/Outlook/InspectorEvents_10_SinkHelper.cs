/*
 * Turns inspector window events from COM into managed events. Activate, Deactivate and Close reach
 * handlers with the sink itself, while the four Before methods also pass a Cancel flag by
 * reference that handlers may set. Each event has its own private multicast delegate field,
 * updated lock-free by its add and remove accessors and read by the matching COM-called method.
 * Dispose only records that it ran, and no event method checks that flag.
 */
namespace veltatra.Office.Outlook {
	using System;
	using System.Threading;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	
	/// <summary>
	/// ClassInterfaceType.None generates no class interface, so COM sees the sink only through
	/// InspectorEvents_10, which is also named as the default and source interface.
	/// </summary>
	[ComVisible(true)]
	[ComDefaultInterface(typeof(InspectorEvents_10))]
	[ComSourceInterfaces(typeof(InspectorEvents_10))]
	[ClassInterface(ClassInterfaceType.None)]
	public class InspectorEvents_10_SinkHelper : IDisposable, InspectorEvents_10
	{
		/// <summary>
		/// Dispose pattern
		/// </summary>
		private bool hasAlreadyBeenDisposed;
		
		#region Event E_Inspector_Activate
		/// <summary>
		/// Read the current list, build a new one with Combine, and publish it only if the field
		/// still holds what was read; if another thread swapped it first, CompareExchange returns
		/// that newer list and the loop retries on it. Example: two threads adding A and B at once
		/// end with both in the list, in whichever order the exchanges succeeded.
		/// </summary>
		public event InspectorEvents_10_Notify1 E_Inspector_Activate {
			add {
				InspectorEvents_10_Notify1 current = activateHandler;
				InspectorEvents_10_Notify1 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify1 updated = (InspectorEvents_10_Notify1)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify1>(ref activateHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			// Delegate.Remove drops the last occurrence of value, so a handler added twice must be
			// removed twice; removing one that is not in the list leaves it unchanged, and the
			// exchange still succeeds.
			remove {
				InspectorEvents_10_Notify1 current = activateHandler;
				InspectorEvents_10_Notify1 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify1 updated = (InspectorEvents_10_Notify1)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify1>(ref activateHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		#region Event E_Inspector_Deactivate
		/// <summary>
		/// Same compare-and-exchange loop as E_Inspector_Activate, applied to deactivateHandler.
		/// </summary>
		public event InspectorEvents_10_Notify1 E_Inspector_Deactivate {
			add {
				InspectorEvents_10_Notify1 current = deactivateHandler;
				InspectorEvents_10_Notify1 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify1 updated = (InspectorEvents_10_Notify1)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify1>(ref deactivateHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorEvents_10_Notify1 current = deactivateHandler;
				InspectorEvents_10_Notify1 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify1 updated = (InspectorEvents_10_Notify1)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify1>(ref deactivateHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		#region Event E_Inspector_Close
		public event InspectorEvents_10_Notify1 E_Inspector_Close {
			add {
				InspectorEvents_10_Notify1 current = closeHandler;
				InspectorEvents_10_Notify1 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify1 updated = (InspectorEvents_10_Notify1)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify1>(ref closeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorEvents_10_Notify1 current = closeHandler;
				InspectorEvents_10_Notify1 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify1 updated = (InspectorEvents_10_Notify1)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify1>(ref closeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		#region Event E_Inspector_BeforeMaximize
		/// <summary>
		/// The Notify2 events carry a ref Cancel flag; subscription works as for the Notify1
		/// events, each on its own field.
		/// </summary>
		public event InspectorEvents_10_Notify2 E_Inspector_BeforeMaximize {
			add {
				InspectorEvents_10_Notify2 current = beforeMaximizeHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeMaximizeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorEvents_10_Notify2 current = beforeMaximizeHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeMaximizeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		#region Event E_Inspector_BeforeMinimize
		public event InspectorEvents_10_Notify2 E_Inspector_BeforeMinimize {
			add {
				InspectorEvents_10_Notify2 current = beforeMinimizeHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeMinimizeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorEvents_10_Notify2 current = beforeMinimizeHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeMinimizeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		#region Event E_Inspector_BeforeMove
		public event InspectorEvents_10_Notify2 E_Inspector_BeforeMove {
			add {
				InspectorEvents_10_Notify2 current = beforeMoveHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeMoveHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorEvents_10_Notify2 current = beforeMoveHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeMoveHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		#region Event E_Inspector_BeforeSize
		public event InspectorEvents_10_Notify2 E_Inspector_BeforeSize {
			add {
				InspectorEvents_10_Notify2 current = beforeSizeHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeSizeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
			remove {
				InspectorEvents_10_Notify2 current = beforeSizeHandler;
				InspectorEvents_10_Notify2 previous;
				do {
					previous = current;
					InspectorEvents_10_Notify2 updated = (InspectorEvents_10_Notify2)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange<InspectorEvents_10_Notify2>(ref beforeSizeHandler, updated, previous);
				} while ((object)current != (object)previous);
			}
		}
		#endregion
		
		/// <summary>
		/// This is part of the Dispose pattern implementation. Do not change it.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Marks the object disposed on the first call and ignores later ones; the disposing
		/// argument is not consulted, and the handler fields and parent stay set.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this.hasAlreadyBeenDisposed) return;
			this.hasAlreadyBeenDisposed = true;
		}
		
		/// <summary>
		/// Hidden from COM by ComVisible(false); apart from its own accessors, nothing in this
		/// class reads or writes parent.
		/// </summary>
		[ComVisible(false)]
		public OLInspector Parent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}
		
		/// <summary>
		/// COM reaches this method through its DispId, so that value is what binds the event here.
		/// The handler receives the sink rather than the inspector, and the method returns 0
		/// whether or not any handler is attached.
		/// </summary>
		[DispId(0xF001)]
		public uint Activate()
		{
			if (activateHandler != null) {
				activateHandler(this);
			}
			return 0u;
		}
		
		/// <summary>
		/// Forwards to deactivateHandler with the sink as argument; with no subscribers it only
		/// returns 0.
		/// </summary>
		[DispId(0xF006)]
		public uint Deactivate()
		{
			if (deactivateHandler != null) {
				deactivateHandler(this);
			}
			return 0u;
		}
		
		/// <summary>
		/// Notifies closeHandler subscribers only; it neither calls Dispose nor clears any handler.
		/// </summary>
		[DispId(0xF008)]
		public uint Close()
		{
			if (closeHandler != null) {
				closeHandler(this);
			}
			return 0u;
		}
		
		/// <summary>
		/// Cancel arrives from the COM caller by reference, and each handler in the list gets the
		/// same variable in turn. Each handler therefore sees the value left by the one before, and
		/// the last write goes back to the caller. Example: if A sets Cancel to true and B leaves
		/// it, the caller gets true; if B then sets it to false, the caller gets false.
		/// </summary>
		[DispId(0xFA11)]
		public uint BeforeMaximize(ref bool Cancel)
		{
			if (beforeMaximizeHandler != null) {
				beforeMaximizeHandler(this, ref Cancel);
			}
			return 0u;
		}
		
		/// <summary>
		/// Same pass-through of Cancel as BeforeMaximize; with no handlers, Cancel goes back
		/// unchanged.
		/// </summary>
		[DispId(0xFA12)]
		public uint BeforeMinimize(ref bool Cancel)
		{
			if (beforeMinimizeHandler != null) {
				beforeMinimizeHandler(this, ref Cancel);
			}
			return 0u;
		}
		
		/// <summary>
		/// Cancel flows through beforeMoveHandler as in BeforeMaximize.
		/// </summary>
		[DispId(0xFA13)]
		public uint BeforeMove(ref bool Cancel)
		{
			if (beforeMoveHandler != null) {
				beforeMoveHandler(this, ref Cancel);
			}
			return 0u;
		}
		
		/// <summary>
		/// Cancel flows through beforeSizeHandler as in BeforeMaximize.
		/// </summary>
		[DispId(0xFA14)]
		public uint BeforeSize(ref bool Cancel)
		{
			if (beforeSizeHandler != null) {
				beforeSizeHandler(this, ref Cancel);
			}
			return 0u;
		}
		
		private OLInspector parent;
		/// <summary>
		/// One multicast field per event; null means no subscribers, which the COM-called methods
		/// test before invoking.
		/// </summary>
		private InspectorEvents_10_Notify1 activateHandler;
		private InspectorEvents_10_Notify1 deactivateHandler;
		private InspectorEvents_10_Notify1 closeHandler;
		private InspectorEvents_10_Notify2 beforeMaximizeHandler;
		private InspectorEvents_10_Notify2 beforeMinimizeHandler;
		private InspectorEvents_10_Notify2 beforeMoveHandler;
		private InspectorEvents_10_Notify2 beforeSizeHandler;
	}
}
