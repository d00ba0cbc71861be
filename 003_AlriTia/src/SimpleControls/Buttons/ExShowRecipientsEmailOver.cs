/*
 * Provides a recipients button whose Click, MouseClick, LostFocus, MouseLeave and MouseWheel
 * events each hold at most one handler. Adding a handler replaces the earlier one, and removing
 * drops the stored handler whatever handler is passed. ResetEvents uses this to clear the click
 * handler and tooltip, then raises OnResetEvent, whose handlers are combined with a lock-free
 * compare-and-swap loop. The IComeToLife members forward to the control's own position, size,
 * visibility and drawing.
 */
using System;
using AlriTia.Extra;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.SimpleControls.Buttons
{
	internal class ExShowRecipientsEmailOver : ExShowRecipientsEmail, IButton, IComeToLife, IHaveCustomTooltip
	{
		private EventHandler onResetEventHandler;
		/// <summary>
		/// Each proxy field holds the one handler currently attached to the matching base event.
		/// </summary>
		private EventHandler ClickProxy;
		private MouseEventHandler MouseClickProxy;
		private EventHandler LostFocusEventProxy;
		private EventHandler MouseLeaveEventProxy;
		private MouseEventHandler MouseWheelEventProxy;
		private HotSpot2 currentOwner;
		private bool isTemp;
		private string customToolTip;

		public HotSpot2 CurrentOwner
		{
			get => currentOwner;
			set => currentOwner = value;
		}

		public bool IsTemp
		{
			get => isTemp;
			set => isTemp = value;
		}

		public string CustomToolTip
		{
			get => customToolTip;
			set => customToolTip = value;
		}

		public Control control
		{
			get
			{
				return this;
			}
		}

		public void ResetEvents()
		{
			// The remove accessor ignores its argument, so removing null still detaches the
			// current click handler and clears ClickProxy.
			Click -= null;
			CustomToolTip = null;
			InvokeOnResetEvent();
		}

		public event EventHandler OnResetEvent
		{
			add
			{
				EventHandler current = onResetEventHandler;
				EventHandler previous;
				// The combined delegate is stored only if the field still holds the value it was
				// built from. If another thread changed it meanwhile, the loop rebuilds from the
				// new value.
				do
				{
					previous = current;
					EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref onResetEventHandler, updated, previous);
				} while (current != previous);
			}
			remove
			{
				EventHandler current = onResetEventHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler updated = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref onResetEventHandler, updated, previous);
				} while (current != previous);
			}
		}

		private void InvokeOnResetEvent()
		{
			// A local copy is taken so a concurrent removal cannot null the field between the
			// check and the call.
			EventHandler handler = onResetEventHandler;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public new event EventHandler Click
		{
			add
			{
				// Detaching the old proxy first keeps the base event at a single handler. On the
				// first add, ClickProxy is null and the removal does nothing.
				base.Click -= ClickProxy;
				ClickProxy = value;
				base.Click += ClickProxy;
			}
			remove
			{
				base.Click -= ClickProxy;
				ClickProxy = null;
			}
		}

		/// <summary>
		/// Registering a handler replaces any click handler registered before.
		/// </summary>
		public override void RegisterToClick(EventHandler handler)
		{
			Click += handler;
		}

		public new event MouseEventHandler MouseClick
		{
			add
			{
				base.MouseClick -= MouseClickProxy;
				MouseClickProxy = value;
				base.MouseClick += MouseClickProxy;
			}
			remove
			{
				base.MouseClick -= MouseClickProxy;
				MouseClickProxy = null;
			}
		}

		public new event EventHandler LostFocus
		{
			add
			{
				base.LostFocus -= LostFocusEventProxy;
				LostFocusEventProxy = value;
				base.LostFocus += LostFocusEventProxy;
			}
			remove
			{
				base.LostFocus -= LostFocusEventProxy;
				LostFocusEventProxy = null;
			}
		}

		public new event EventHandler MouseLeave
		{
			add
			{
				base.MouseLeave -= MouseLeaveEventProxy;
				MouseLeaveEventProxy = value;
				base.MouseLeave += MouseLeaveEventProxy;
			}
			remove
			{
				base.MouseLeave -= MouseLeaveEventProxy;
				MouseLeaveEventProxy = null;
			}
		}

		public new event MouseEventHandler MouseWheel
		{
			add
			{
				base.MouseWheel -= MouseWheelEventProxy;
				MouseWheelEventProxy = value;
				base.MouseWheel += MouseWheelEventProxy;
			}
			remove
			{
				base.MouseWheel -= MouseWheelEventProxy;
				MouseWheelEventProxy = null;
			}
		}

		/// <summary>
		/// Explicit interface members, so callers holding IComeToLife reach the ordinary Control
		/// properties through these.
		/// </summary>
		System.Drawing.Point IComeToLife.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		Rectangle IComeToLife.Bounds
		{
			get { return Bounds; }
			set
			{
				this.Bounds = value;
			}
		}

		System.Drawing.Size IComeToLife.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		bool IComeToLife.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}

		void IComeToLife.DrawToBitmap(Bitmap buffer, Rectangle rect)
		{
			this.DrawToBitmap(buffer, rect);
		}
	}

}
