/*
 * Extends ToolStripWithCount so that several events each hold one subscriber. Three of them are
 * tied to the strip's OverflowButton instead of the strip: Click, DropDownClosed and
 * DropDownOpened. The rest, LostFocus, MouseLeave, MouseWheel and MouseDown, go to the base strip.
 * ResetEvents empties Items, detaches the three overflow-button handlers and then raises
 * OnResetEvent. The four strip-level handlers are not touched by a reset.
 */
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace AlriTia.Controls.Wall.Tech {
	[ToolboxItem(false)]
	public class ToolStripWithCountOver : ToolStripWithCount, IToolStripWithCount, IComeToLife {

		public bool IsTemp { get; set; }

		 public HotSpot2 CurrentOwner { get; set; }

		public Control control { get { return this; } }

		public void ResetEvents() {
			// Items are cleared before the handlers are detached and before OnResetEvent is
			// raised, so listeners of that event see an empty strip.
			this.Items.Clear();
			// Each of these removals passes null, which the custom remove accessors ignore. Each
			// one therefore unhooks whatever handler is stored for that overflow event.
			this.OverflowButtonClick -= null;
			this.OverflowButtonDropDownClosed -= null;
			this.OverflowButtonDropDownOpened -= null;
			// Raised last, after items and overflow handlers are gone, so a listener can
			// repopulate the strip and rewire it from a clean state.
			InvokeOnResetEvent();
		}

		public event EventHandler OnResetEvent;
		private void InvokeOnResetEvent() {
			if (OnResetEvent != null) OnResetEvent(this, EventArgs.Empty);
		}

		#region Overloaded Events
		private EventHandler OverflowButtonClickProxy;
		/// <summary>
		/// The stored handler is attached to OverflowButton.Click, so it fires when the overflow
		/// button is clicked, not for clicks on the strip body. The proxy stays bound to the
		/// OverflowButton instance that existed when the handler was added.
		/// </summary>
		public new event EventHandler OverflowButtonClick {
			add {
				OverflowButton.Click -= OverflowButtonClickProxy;
				OverflowButtonClickProxy = value;
				OverflowButton.Click += OverflowButtonClickProxy;
			}
			remove {
				OverflowButton.Click -= OverflowButtonClickProxy;
				OverflowButtonClickProxy = null;
			}
		}
		private EventHandler OverflowButtonDropDownClosedProxy;

		/// <summary>
		/// The handler replaces any earlier one. Adding A and then B means only B runs when the
		/// overflow drop-down closes.
		/// </summary>
		public new event EventHandler OverflowButtonDropDownClosed {
			add {
				OverflowButton.DropDownClosed -= OverflowButtonDropDownClosedProxy;
				OverflowButtonDropDownClosedProxy = value;
				OverflowButton.DropDownClosed += OverflowButtonDropDownClosedProxy;
			}
			remove {
				OverflowButton.DropDownClosed -= OverflowButtonDropDownClosedProxy;
				OverflowButtonDropDownClosedProxy = null;
			}
		}
		private EventHandler OverflowButtonDropDownOpenedProxy;
		public new event EventHandler OverflowButtonDropDownOpened {
			add {
				OverflowButton.DropDownOpened -= OverflowButtonDropDownOpenedProxy;
				OverflowButtonDropDownOpenedProxy = value;
				OverflowButton.DropDownOpened += OverflowButtonDropDownOpenedProxy;
			}
			remove {
				OverflowButton.DropDownOpened -= OverflowButtonDropDownOpenedProxy;
				OverflowButtonDropDownOpenedProxy = null;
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
		private MouseEventHandler MouseDownEventProxy;
		/// <summary>
		/// MouseDown uses the same single-slot proxy on the strip itself. ResetEvents does not
		/// clear it, so a handler stays attached until it is removed or replaced.
		/// </summary>
		public new event MouseEventHandler MouseDown {
			add {
				base.MouseDown -= MouseDownEventProxy;
				MouseDownEventProxy = value;
				base.MouseDown += MouseDownEventProxy;
			}
			remove {
				base.MouseDown -= MouseDownEventProxy;
				MouseDownEventProxy = null;
			}
		}
		#endregion
	}
}
