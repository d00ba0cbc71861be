/*
 * Adapts the save button so that a HotSpot2 can host it. Explicit IComeToLife members forward to
 * the button's own location, bounds, size, visibility and DrawToBitmap. CurrentOwner records the
 * hosting spot, and control returns the button itself. The Click, MouseClick, LostFocus,
 * MouseLeave and MouseWheel events are hidden by single-handler proxies. ResetEvents is called by
 * HotSpot2.Instantiate when the button is bound; it clears the Click handler and raises
 * OnResetEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class ExSaveOver : ExSave, IButton
    {
        /// <summary>
        /// HotSpot2.Instantiate sets this when it binds the button to a spot.
        /// </summary>
        public HotSpot2 CurrentOwner { get; set; }
        public bool IsTemp { get; set; }
        /// <summary>
        /// Returns the button itself, so HotSpot2 can check its disposal state and call Invoke,
        /// Update and Handle on it.
        /// </summary>
        public Control control { get { return this; } }

        private EventHandler _OnResetEvent;
        private EventHandler ClickProxy;
        private MouseEventHandler MouseClickProxy;
        private EventHandler LostFocusEventProxy;
        private EventHandler MouseLeaveEventProxy;
        private MouseEventHandler MouseWheelEventProxy;

        public void ResetEvents()
        {
            // Inside this class, Click names the proxy event, so removing null runs its remove
            // accessor. That accessor detaches whatever handler is stored, whatever the argument
            // is. The other proxied events keep their handlers.
            Click -= null;
            InvokeOnResetEvent();
        }

        public event EventHandler OnResetEvent
        {
            add
            {
                _OnResetEvent += value;
            }
            remove
            {
                _OnResetEvent -= value;
            }
        }

        private void InvokeOnResetEvent()
        {
            // Copying the delegate to a local first means that a handler removed between the check
            // and the call cannot cause a null invocation.
            EventHandler handler = _OnResetEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region Control Proxies

        /// <summary>
        /// Each proxied event holds at most one handler. Adding replaces the previous handler
        /// instead of chaining, and removing drops the current handler regardless of the value
        /// passed. These hide the base events, so subscribing through a Control or ExSave
        /// reference still chains; RegisterToClick is overridden to use the single slot.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                // The old proxy is detached from base.Click before it is replaced. On the first
                // add the stored proxy is null, and detaching it does nothing.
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

        public override void RegisterToClick(EventHandler handler)
        {
            // For example, registering handler A and then handler B leaves only B to run on a
            // click.
            Click += handler;
        }

        public event MouseEventHandler MouseClick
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

        public event EventHandler LostFocus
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
        public event EventHandler MouseLeave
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
        public event MouseEventHandler MouseWheel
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
        #region Proxy type check

        /// <summary>
        /// These explicit implementations forward to the inherited Control members, so HotSpot2
        /// sizes and places the real button.
        /// </summary>
        Point IComeToLife.Location
        {
            get => Location;
            set => Location = value;
        }

        Rectangle IComeToLife.Bounds
        {
            get => Bounds;
            set => Bounds = value;
        }

        Size IComeToLife.Size
        {
            get => Size;
            set => Size = value;
        }

        bool IComeToLife.Visible
        {
            get => Visible;
            set => Visible = value;
        }

        /// <summary>
        /// HotSpot2.RedrawControl uses this to capture the button into the spot's InactiveBuffer.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) => DrawToBitmap(bitmap, targetBounds);

        #endregion
    }
}
