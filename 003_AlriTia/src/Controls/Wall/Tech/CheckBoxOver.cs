/*
 * Wraps a CheckBox so that each of its four redeclared events holds at most one subscriber. Adding
 * a handler unhooks the stored one and stores the new one in its place. Removing a handler unhooks
 * whatever is stored, whatever handler is passed. ResetEvents uses this to detach the
 * CheckStateChanged subscriber and then raises OnResetEvent, so listeners learn the control has
 * been cleared.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace AlriTia.Controls.Wall.Tech {
	[ToolboxItem(false)]
	public class CheckBoxOver : CheckBox, ICheckBox, IComeToLife {

		public bool IsTemp { get; set; }

		public HotSpot2 CurrentOwner { get; set; }

		/// <summary>
		/// Returns the instance itself, so code holding only the interface can still reach the
		/// underlying Control.
		/// </summary>
		public Control control { get { return this; } }

		public void ResetEvents() {
			// Removing null still runs the custom remove accessor, which ignores its argument, so
			// this detaches whichever CheckStateChanged handler is stored.
			this.CheckStateChanged -= null;
			InvokeOnResetEvent();
		}

		public event EventHandler OnResetEvent;
		private void InvokeOnResetEvent() {
			if (OnResetEvent != null) OnResetEvent(this, EventArgs.Empty);
		}

		#region Overloaded Events
		private EventHandler CheckStateChangedEventProxy;
		/// <summary>
		/// The new event only hides the base event for references typed as this class. A
		/// subscription made through a CheckBox or Control reference goes straight to the base
		/// event and bypasses this single-slot proxy.
		/// </summary>
		public new event EventHandler CheckStateChanged {
			add {
				base.CheckStateChanged -= CheckStateChangedEventProxy;
				CheckStateChangedEventProxy = value;
				base.CheckStateChanged += CheckStateChangedEventProxy;
			}
			remove {
				base.CheckStateChanged -= CheckStateChangedEventProxy;
				CheckStateChangedEventProxy = null;
			}
		}

		private EventHandler LostFocusEventProxy;
		public new event EventHandler LostFocus {
			add {
				base.LostFocus -= LostFocusEventProxy;
				LostFocusEventProxy = value;
				base.LostFocus += LostFocusEventProxy;
			}
			remove {
				base.LostFocus -= LostFocusEventProxy;
				LostFocusEventProxy = null;
			}
		}
		private EventHandler MouseLeaveEventProxy;
		public new event EventHandler MouseLeave {
			add {
				base.MouseLeave -= MouseLeaveEventProxy;
				MouseLeaveEventProxy = value;
				base.MouseLeave += MouseLeaveEventProxy;
			}
			remove {
				base.MouseLeave -= MouseLeaveEventProxy;
				MouseLeaveEventProxy = null;
			}
		}
		private MouseEventHandler MouseWheelEventProxy;
		public new event MouseEventHandler MouseWheel {
			add {
				base.MouseWheel -= MouseWheelEventProxy;
				MouseWheelEventProxy = value;
				base.MouseWheel += MouseWheelEventProxy;
			}
			remove {
				base.MouseWheel -= MouseWheelEventProxy;
				MouseWheelEventProxy = null;
			}
		}
		#endregion
	}
}
