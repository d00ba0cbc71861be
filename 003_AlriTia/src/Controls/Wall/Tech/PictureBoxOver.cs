/*
 * Wraps a picture box so that six mouse and focus events each hold at most one subscriber. Adding
 * a handler unhooks the stored one before hooking the new one, and removing unhooks whatever is
 * stored. ResetEvents uses those remove accessors to clear handlers and then raises OnResetEvent.
 * The interface members forward to this control's own properties and methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace AlriTia.Controls.Wall.Tech
{
	[ToolboxItem(false)]
	public class PictureBoxOver : PictureBox, IPictureBox, IComeToLife
	{
		public bool IsTemp { get; set; }

		public HotSpot2 CurrentOwner { get; set; }

		public Control control
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Passing null still works because each remove accessor ignores its argument and unhooks
		/// the stored handler. The image is cleared too, but LostFocus, MouseLeave and MouseWheel
		/// handlers stay attached.
		/// </summary>
		public virtual void ResetEvents()
		{
			this.Click -= null;
			this.DoubleClick -= null;
			base.Image = null;
			this.MouseClick -= null;
			this.InvokeOnResetEvent();
		}

		public event EventHandler OnResetEvent;

		private void InvokeOnResetEvent()
		{
			// The delegate is copied to a local so that a handler removed on another thread
			// between the check and the call cannot cause a null call.
			EventHandler handler = this.OnResetEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public new event EventHandler Click
		{
			add
			{
				// Unhooking first makes this a replace: subscribing A and then B leaves only B
				// attached to the base event.
				base.Click -= ClickProxy;
				this.ClickProxy = value;
				base.Click += ClickProxy;
			}
			remove
			{
				// The handler passed in is ignored, so any remove, even of a handler never added,
				// clears the current one.
				base.Click -= ClickProxy;
				this.ClickProxy = null;
			}
		}
		private EventHandler ClickProxy;

		public new event EventHandler DoubleClick
		{
			add
			{
				base.DoubleClick -= DoubleClickProxy;
				DoubleClickProxy = value;
				base.DoubleClick += DoubleClickProxy;
			}
			remove
			{
				base.DoubleClick -= DoubleClickProxy;
				DoubleClickProxy = null;
			}
		}
		private EventHandler DoubleClickProxy;

		public new event MouseEventHandler MouseClick
		{
			add
			{
				base.MouseClick -= MouseClickProxy;
				this.MouseClickProxy = value;
				base.MouseClick += MouseClickProxy;
			}
			remove
			{
				base.MouseClick -= MouseClickProxy;
				this.MouseClickProxy = null;
			}
		}
		private MouseEventHandler MouseClickProxy;
		/// <summary>
		/// Forwards to Control.Invoke, which runs the delegate on the control's UI thread and waits
		/// for it to finish; its return value is discarded.
		/// </summary>
		public void Invoke(Delegate d, params object[] parameters)
		{
			base.Invoke(d,parameters);
		}
		public new event EventHandler LostFocus
		{
			add
			{
				base.LostFocus -= LostFocusEventProxy;
				this.LostFocusEventProxy = value;
				base.LostFocus += LostFocusEventProxy;
			}
			remove
			{
				base.LostFocus -= LostFocusEventProxy;
				this.LostFocusEventProxy = null;
			}
		}
		private EventHandler LostFocusEventProxy;

		public new event EventHandler MouseLeave
		{
			add
			{
				base.MouseLeave -= MouseLeaveEventProxy;
				this.MouseLeaveEventProxy = value;
				base.MouseLeave += MouseLeaveEventProxy;
			}
			remove
			{
				base.MouseLeave -= MouseLeaveEventProxy;
				this.MouseLeaveEventProxy = null;
			}
		}
		private EventHandler MouseLeaveEventProxy;

		public new event MouseEventHandler MouseWheel
		{
			add
			{
				base.MouseWheel -= MouseWheelEventProxy;
				this.MouseWheelEventProxy = value;
				base.MouseWheel += MouseWheelEventProxy;
			}
			remove
			{
				base.MouseWheel -= MouseWheelEventProxy;
				this.MouseWheelEventProxy = null;
			}
		}
		private MouseEventHandler MouseWheelEventProxy;

		#region IPictureBox Members


		Image IPictureBox.Image
		{
			get
			{
				return base.Image;
			}
			set
			{
				base.Image = value;
			}
		}

		PictureBoxSizeMode IPictureBox.SizeMode
		{
			get
			{
				return base.SizeMode;
			}
			set
			{
				base.SizeMode = value;
			}
		}

		void IPictureBox.Load(string url)
		{
			base.Load(url);
		}
		#endregion
		#region IComeToLife Members
		Point IComeToLife.Location
		{
			get
			{
				return Location;
			}
			set
			{
				Location = value;
			}
		}
		/// <summary>
		/// Reads and writes the control's own Bounds.
		/// </summary>
		Rectangle IComeToLife.Bounds
		{
			get { return Bounds; }
			set
			{
				Bounds = value;
			}
		}
		Size IComeToLife.Size
		{
			get
			{
				return Size;
			}
			set
			{
				Size = value;
			}
		}
		bool IComeToLife.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}
		void IComeToLife.DrawToBitmap(Bitmap bitmap,Rectangle targetBounds)
		{
			// The call resolves to Control.DrawToBitmap, because an explicit interface member
			// cannot be reached through this, so it does not recurse.
			this.DrawToBitmap(bitmap,targetBounds);
		}
		#endregion
	}
}
