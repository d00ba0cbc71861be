/*
 * Makes the simple comment creator control usable through IComeToLife: the interface members pass
 * straight through to the control's own location, bounds, size, visibility and drawing. Its Close,
 * CommentCreated, SizeChanged, LostFocus, MouseLeave and MouseWheel events are redeclared so that
 * each keeps only the last handler added, held in a private field. ResetEvents uses those fields
 * to detach the Close, SizeChanged and CommentCreated handlers without the caller holding them. It
 * then calls Reset and raises OnResetEvent. Unlike the other events, OnResetEvent keeps every
 * subscriber it is given.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using AlriTia.Controls.Wall.Controls;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls
{
	[ToolboxItem(false)]
	internal class CommentSimpleCreatorOver : CommentSimpleCreatorControl, IComeToLife
	{
		private EventHandler OnResetEventProxy;
		/// <summary>
		/// Subscribers accumulate through Delegate.Combine. Removing a handler that was never added
		/// leaves the list unchanged.
		/// </summary>
		public event EventHandler OnResetEvent
		{
			add
			{
				OnResetEventProxy = (EventHandler)Delegate.Combine(OnResetEventProxy, value);
			}
			remove
			{
				OnResetEventProxy = (EventHandler)Delegate.Remove(OnResetEventProxy, value);
			}
		}

		public bool IsTemp { get; set; }
		public HotSpot2 CurrentOwner { get; set; }

		#region IComeToLife

		#region Properties Implementions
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

		/// <summary>
		/// Returns the instance itself, so code that holds only the IComeToLife interface can still
		/// reach the underlying Control.
		/// </summary>
		public Control control
		{
			get
			{
				return this;
			}
		}
		#endregion

		#region Methods Implementions
		void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
		{
			base.DrawToBitmap(bitmap, targetBounds);
		}

		/// <summary>
		/// Handlers are detached and Reset runs before OnResetEvent fires, so its subscribers see a
		/// control that is already cleared. LostFocus, MouseLeave and MouseWheel are not detached
		/// here and keep their handlers across a reset.
		/// </summary>
		public void ResetEvents()
		{
			Close -= CloseEventProxy;
			SizeChanged -= SizeChangedEventProxy;
			CommentCreated -= CommentCreatedEventProxy;
			Reset();
			InvokeOnResetEvent();
		}

		#endregion
		#endregion

		void InvokeOnResetEvent()
		{
			// Copying to a local makes the null check and the call use the same delegate value.
			var handler = OnResetEventProxy;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#region ControlEvents Proxies
		private EventHandler CloseEventProxy;
		/// <summary>
		/// Adding replaces the previous handler rather than combining with it. Subscribing A and
		/// then B leaves only B attached to base.Close. Remove ignores its argument and detaches
		/// whatever is stored. The same pattern is used for every event below.
		/// </summary>
		public new event EventHandler Close
		{
			add
			{
				base.Close -= CloseEventProxy;
				CloseEventProxy = value;
				base.Close += CloseEventProxy;
			}
			remove
			{
				base.Close -= CloseEventProxy;
				CloseEventProxy = null;
			}
		}

		private EventHandler<CommentCreatorControl.CommentEventArgs> CommentCreatedEventProxy;
		public new event EventHandler<CommentCreatorControl.CommentEventArgs> CommentCreated
		{
			add
			{
				base.CommentCreated -= CommentCreatedEventProxy;
				CommentCreatedEventProxy = value;
				base.CommentCreated += CommentCreatedEventProxy;
			}
			remove
			{
				base.CommentCreated -= CommentCreatedEventProxy;
				CommentCreatedEventProxy = null;
			}
		}

		private EventHandler SizeChangedEventProxy;
		public new event EventHandler SizeChanged
		{
			add
			{
				base.SizeChanged -= SizeChangedEventProxy;
				SizeChangedEventProxy = value;
				base.SizeChanged += SizeChangedEventProxy;
			}
			remove
			{
				base.SizeChanged -= SizeChangedEventProxy;
				SizeChangedEventProxy = null;
			}
		}

		private EventHandler LostFocusEventProxy;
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

		private EventHandler MouseLeaveEventProxy;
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

		private MouseEventHandler MouseWheelEventProxy;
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
		#endregion
	}
}
