/*
 * Wraps a MonthCalendar with single-subscriber LostFocus, MouseLeave and MouseWheel events, using
 * the same replace-on-add, clear-on-remove proxies as the sibling wrappers. ResetEvents detaches
 * nothing and only raises OnResetEvent, so those three subscribers stay attached after a reset
 * unless removed explicitly.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace AlriTia.Controls.Wall.Tech {
	[ToolboxItem(false)]
	public class MonthCalendarOver : MonthCalendar, IMonthCalendar, IComeToLife {

		public bool IsTemp { get; set; }

		public HotSpot2 CurrentOwner { get; set; }

		public Control control { get { return this; } }

		public void ResetEvents() {
			InvokeOnResetEvent();
		}

		public event EventHandler OnResetEvent;
		private void InvokeOnResetEvent() {
			if (OnResetEvent != null) OnResetEvent(this, EventArgs.Empty);
		}
		#region Overloaded Events
		private EventHandler LostFocusEventProxy;
		public new event EventHandler LostFocus {
			add {
				// When no handler has been stored yet, the field is null and removing null from
				// the base event leaves it unchanged.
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
