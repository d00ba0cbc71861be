/*
 * Wraps the star toggle button in a control that a host can mark with a temp flag and an owning
 * HotSpot2, reach through its control property, and drive through the IComeToLife members. Its
 * Click, LostFocus, MouseLeave and MouseWheel events are hidden by single-slot proxies, so each
 * holds at most one outside handler at a time. ResetEvents drops that Click handler and then
 * raises OnResetEvent, while the toggle wired up by the base constructor keeps working.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Wall.Tech
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExFollowOver : SimpleControls.Buttons.ExStar, IDualModeButton, IComeToLife
    {
        public bool IsTemp
        {
            get => isTemp;
            set => isTemp = value;
        }

        public HotSpot2 CurrentOwner
        {
            get => currentOwner;
            set => currentOwner = value;
        }

        public Control control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Removing null still runs the Click remove accessor below, which ignores its argument and
        /// detaches whatever handler the proxy holds. OnResetEvent listeners are notified only
        /// after that detachment.
        /// </summary>
        public void ResetEvents()
        {
            this.Click -= null;
            InvokeOnResetEvent();
        }

        EventHandler onResetEvent;
        public event EventHandler OnResetEvent
        {
            add
            {
                EventHandler handler = onResetEvent;
                EventHandler comparand;
                // Retry loop: the combined delegate is swapped in only if the field still holds
                // the value read; if another thread changed it meanwhile, CompareExchange returns
                // that newer value and the combine is redone on it.
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onResetEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                EventHandler handler = onResetEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onResetEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }
        void InvokeOnResetEvent()
        {
            EventHandler handler = onResetEvent; if (handler != null) handler(this, System.EventArgs.Empty);
        }

        System.EventHandler ClickProxy;
        public new event System.EventHandler Click
        {
            // Adding replaces rather than appends: with handler A attached, adding B detaches A
            // and attaches B, so only B runs on the next click. ExStar's constructor subscribed
            // its toggle directly to Control.Click earlier, so that toggle runs first and a
            // handler here already sees the new IsStarred value.
            add
            {
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            remove
            {

                // Ignores the handler passed in and detaches the stored one, which is why
                // ResetEvents can pass null.
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
        }

        System.EventHandler LostFocusEventProxy;
        /// <summary>
        /// LostFocus, MouseLeave and MouseWheel follow the same one-handler, replace-on-add rule as
        /// Click.
        /// </summary>
        public new event System.EventHandler LostFocus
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

        System.EventHandler MouseLeaveEventProxy;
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

        System.Windows.Forms.MouseEventHandler MouseWheelEventProxy;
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
        private bool isTemp;

        public ExFollowOver()
        {
        }
        /// <summary>
        /// Explicit implementations forward to the Control members, for reading and for writing.
        /// </summary>
        Point IComeToLife.Location { get => Location; set => Location = value; }
        Rectangle IComeToLife.Bounds { get => Bounds; set => Bounds = value; }
        Size IComeToLife.Size { get => Size; set => Size = value; }
        bool IComeToLife.Visible { get => Visible; set => Visible = value; }
        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) => DrawToBitmap(bitmap, targetBounds);

        private HotSpot2 currentOwner;
    }
}
