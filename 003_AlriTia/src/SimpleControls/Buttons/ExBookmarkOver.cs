/*
 * A bookmark button that a container can place, resize, show and render through IComeToLife, and
 * expose as a plain Control through IButton. It also records its owning HotSpot2 and whether it is
 * temporary. Click, MouseClick, LostFocus, MouseLeave and MouseWheel are shadowed, and each keeps
 * its one handler in a private proxy field. A new subscription therefore replaces the old one, and
 * ResetEvents can drop the click handler without holding a reference to it before raising
 * OnResetEvent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using AlriTia.Controls.Wall.Tech;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class ExBookmarkOver : ExBookmark, IButton, IComeToLife
    {

        //these fake events need because if we use simple event (ex. public new event EventHandler Click;) in internal class then "visibility" situation is arised
        private EventHandler ClickProxy;
        /// <summary>
        /// Each proxy holds the delegate currently attached to the matching base event, or null.
        /// The accessors read it to detach the old delegate before attaching a new one.
        /// </summary>
        private MouseEventHandler MouseClickProxy;
        private EventHandler LostFocusEventProxy;
        private EventHandler MouseLeaveEventProxy;
        private MouseEventHandler MouseWheelEventProxy;


        #region Proxy tools for container

        /// <summary>
        /// Gets/sets the HotSpot owning this Bookmark
        /// </summary>
        public HotSpot2 CurrentOwner { get; set; }
        /// <summary>
        /// Gets/sets whether this Bookmark is temporary.
        /// </summary>
        public bool IsTemp { get; set; }
        #endregion 
        #region IButton Members

        /// <summary>
        /// Returns the button itself, so IButton callers can handle it as an ordinary Control.
        /// </summary>
        public Control control
        {
            get { return this; }
        }

        /// <summary>
        /// Because this is an override, it runs even when called through an ExBookmark reference.
        /// Such callers therefore get the replace-instead-of-add behaviour too.
        /// </summary>
        public override void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }


        /// <summary>
        /// Only the Click slot is cleared here. Handlers on MouseClick, LostFocus, MouseLeave and
        /// MouseWheel stay attached.
        /// </summary>
        public void ResetEvents()
        {
            this.Click -= null;
            InvokeOnResetEvent();
        }

        public event EventHandler OnResetEvent;

        private void InvokeOnResetEvent()
        {
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot lead to invoking null.
			EventHandler handler = OnResetEvent;
			if (handler != null)
			handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each event holds at most one handler: adding replaces the previous one instead of
        /// chaining, and removing clears it whatever delegate is passed. Removing a null proxy from
        /// base does nothing. RegisterToClick goes through this single slot too.
        /// </summary>
        public new event EventHandler Click
        {
            // The shadowing applies only to references typed as ExBookmarkOver. Code holding an
            // ExBookmark or Control reference subscribes to the base Click directly, outside the
            // proxy.
            add
            {
                // The old delegate must be detached before ClickProxy is overwritten. Once the
                // field is reassigned, that delegate can no longer be found to remove.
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
        /// Same single-slot pattern as Click, applied to MouseClick.
        /// </summary>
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

        /// <summary>
        /// Same single-slot pattern, applied to LostFocus.
        /// </summary>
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

        /// <summary>
        /// Same single-slot pattern, applied to MouseLeave.
        /// </summary>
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

        /// <summary>
        /// Same single-slot pattern, applied to MouseWheel.
        /// </summary>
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
        #region ICometoLife members
        /// <summary>
        /// These explicit members forward to the Control properties, so they are reachable only
        /// through an IComeToLife reference.
        /// </summary>
        Point IComeToLife.Location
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
        /// <summary>
        /// The setter passes through Control sizing. A requested 32x32 is held to 16x16 by the
        /// limits set in ExBookmark.
        /// </summary>
        Size IComeToLife.Size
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
        /// <summary>
        /// Renders the button's current visual state into targetBounds of the given bitmap.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            this.DrawToBitmap(bitmap, targetBounds);
        }
        #endregion
    }
}
