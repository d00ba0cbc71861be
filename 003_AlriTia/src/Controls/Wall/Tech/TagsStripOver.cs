/*
 * Puts the single-subscriber wrapper around TagsToolStrip, covering LostFocus, MouseLeave and
 * MouseWheel. Each event stores one handler in a proxy field and swaps it on the base event when a
 * new one is added. ResetEvents only raises OnResetEvent, leaving these handlers hooked up and the
 * strip's contents as they are.
 */
using AlriTia.Controls.Complex.Tags;
using System.ComponentModel;
using AlriTia.Controls.Indi;
using System.Windows.Forms;
using System;

namespace AlriTia.Controls.Wall.Tech {
	[ToolboxItem(false)]
	public class TagsStripOver : TagsToolStrip, ITagsStrip, IComeToLife {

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
				base.LostFocus -= LostFocusEventProxy;
				LostFocusEventProxy = value;
				base.LostFocus += LostFocusEventProxy;
			}
			remove {
				// Removal ignores which handler is passed: any remove call clears the one stored
				// handler.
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
