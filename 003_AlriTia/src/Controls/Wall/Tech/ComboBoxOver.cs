/*
 * Wraps a ComboBox whose SelectedIndexChanged, LostFocus, MouseLeave and MouseWheel events each
 * keep a single subscriber, held in a proxy field. ResetEvents drops the SelectedIndexChanged
 * subscriber and then raises OnResetEvent. IsTemp, CurrentOwner and InternalLoadedItemsMark are
 * plain storage: nothing here reads them, and callers set and interpret them.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace AlriTia.Controls.Wall.Tech {
	[ToolboxItem(false)]
	public class ComboBoxOver : ComboBox, IComboBox, IComeToLife {

		public bool IsTemp { get; set; }

		public HotSpot2 CurrentOwner { get; set; }

		public Control control { get { return this; } }

		public void ResetEvents() {
			// The remove accessor ignores the null argument and detaches the stored proxy, so this
			// clears the current SelectedIndexChanged handler.
			this.SelectedIndexChanged -= null;
			InvokeOnResetEvent();
		}

		public event EventHandler OnResetEvent;
		private void InvokeOnResetEvent() {
			if (OnResetEvent != null) OnResetEvent(this, EventArgs.Empty);
		}

		public string InternalLoadedItemsMark { get; set; }

		#region Overloaded Events
		private EventHandler SelectedIndexChangedEventProxy;
		public new event EventHandler SelectedIndexChanged {
			add {
				// Unhooking the old proxy first keeps exactly one handler on the base event.
				// Subscribing A and then B leaves only B firing, and a later removal of A would
				// unhook B.
				base.SelectedIndexChanged -= SelectedIndexChangedEventProxy;
				SelectedIndexChangedEventProxy = value;
				base.SelectedIndexChanged += SelectedIndexChangedEventProxy;
			}
			remove {
				base.SelectedIndexChanged -= SelectedIndexChangedEventProxy;
				SelectedIndexChangedEventProxy = null;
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
