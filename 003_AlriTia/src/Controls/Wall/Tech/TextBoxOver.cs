/*
 * Wraps a TextBox whose LostFocus, MouseLeave, MouseWheel and TextChanged events each hold one
 * handler in a proxy field. Adding a handler replaces the stored one. ResetEvents detaches only
 * the TextChanged handler and then raises OnResetEvent, so the focus and mouse handlers survive a
 * reset.
 */
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace AlriTia.Controls.Wall.Tech {
	[ToolboxItem(false)]
	public class TextBoxOver : TextBox, ITextBox, IComeToLife {

		public bool IsTemp { get; set; }

		public HotSpot2 CurrentOwner { get; set; }

		public Control control { get { return this; } }

		public void ResetEvents() {
			// Goes through the new TextChanged remove accessor below. Because that accessor
			// ignores its argument, passing null clears the stored handler.
			this.TextChanged -= null;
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
		private EventHandler TextChangedEventProxy;
		/// <summary>
		/// Setting Text programmatically also raises the base TextChanged, so the stored handler
		/// runs for code-driven changes as well as typing.
		/// </summary>
		public new event EventHandler TextChanged {
			add {
				base.TextChanged -= TextChangedEventProxy;
				TextChangedEventProxy = value;
				base.TextChanged += TextChangedEventProxy;
			}
			remove {
				base.TextChanged -= TextChangedEventProxy;
				TextChangedEventProxy = null;
			}
		}
		#endregion
	}
}
