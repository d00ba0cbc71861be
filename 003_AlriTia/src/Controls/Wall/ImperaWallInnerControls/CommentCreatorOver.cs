/*
 * Wraps the comment-creator control so it can be handled through the Tech.IComeToLife interface,
 * which reaches the control's position, size, visibility and bitmap rendering by forwarding to the
 * control itself. Six inherited events are re-declared so that each holds one handler at a time:
 * subscribing replaces the previous handler on the base event instead of adding to it. ResetEvents
 * detaches the stored Close, SizeChanged and CommentCreated handlers, calls the inherited Reset,
 * then raises OnResetEvent. Unlike the re-declared events, OnResetEvent keeps every subscriber in
 * a multicast list that is updated atomically.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls
{
    /// <summary>
    /// ToolboxItem(false) keeps this control out of the Windows Forms designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    class CommentCreatorOver : Controls.CommentCreatorControl, Tech.IComeToLife
    {
        public bool IsTemp { get; set; }
        public Tech.HotSpot2 CurrentOwner { get; set; }

        /// <summary>
        /// Returns the instance itself, so a caller holding only the interface can reach the
        /// underlying WinForms control.
        /// </summary>
        public global::System.Windows.Forms.Control control {
            get { return this; }
        }

        public void ResetEvents()
        {
            
            // Subtracting null runs the re-declared remove accessor below, which ignores its
            // argument and detaches whatever handler is stored, so the caller needs no reference
            // to the original handler; LostFocus, MouseLeave and MouseWheel handlers are left
            // attached here.
            this.Close -= null;
            this.SizeChanged -= null;
            this.CommentCreated -= null;
            Reset();
            // Raised last, after the inherited Reset has run.
            InvokeOnResetEvent();
           
        }

        private EventHandler OnResetEventEventProxy;
        public event EventHandler OnResetEvent
        {
            add
            {
                // Takes a snapshot, builds the combined list, and CompareExchange stores it only
                // if the field still equals the snapshot; if two threads subscribe at once, one
                // swap fails and the loop rebuilds from the other thread's list, so neither
                // handler is lost.
                EventHandler handler = OnResetEventEventProxy;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = global::System.Threading.Interlocked.CompareExchange(ref OnResetEventEventProxy, newHandler, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                EventHandler handler = OnResetEventEventProxy;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = global::System.Threading.Interlocked.CompareExchange(ref OnResetEventEventProxy, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }

        void InvokeOnResetEvent()
        {
            // Copying to a local first means a removal between the null check and the call cannot
            // leave a null delegate to invoke.
            EventHandler handler = OnResetEventEventProxy;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private EventHandler CloseEventProxy;
        public new event EventHandler Close
        {
            add
            {
                // Detaching the old proxy before storing the new one keeps at most one handler
                // from this class on base.Close: subscribing A then B leaves only B attached.
                base.Close -= CloseEventProxy;
                CloseEventProxy = value;
                base.Close += CloseEventProxy;
            }
            remove
            {
                // The value argument is ignored, so removing any handler, even one never added,
                // detaches the current one.
                base.Close -= CloseEventProxy;
                CloseEventProxy = null;
            }
        }

        private EventHandler<CommentEventArgs> CommentCreatedEventProxy;
        public new event EventHandler<CommentEventArgs> CommentCreated
        {
            add
            {
                // The same replace-on-subscribe rule applies here and to SizeChanged, LostFocus,
                // MouseLeave and MouseWheel below.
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
                // MouseWheel uses MouseEventHandler rather than EventHandler, but the
                // single-handler swap is the same.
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
        #region IComeToLife Members

        /// <summary>
        /// These explicit interface members forward to the control's own properties, so setting
        /// Location through the interface moves the control on its parent exactly as a direct
        /// assignment would.
        /// </summary>
        Point AlriTia.Controls.Wall.Tech.IComeToLife.Location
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

        Rectangle AlriTia.Controls.Wall.Tech.IComeToLife.Bounds
        {
            get { return Bounds; }
            set
            {
                this.Bounds = value;
            }
        }

        Size AlriTia.Controls.Wall.Tech.IComeToLife.Size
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

        bool AlriTia.Controls.Wall.Tech.IComeToLife.Visible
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
        /// Renders through Control.DrawToBitmap into the supplied bitmap at targetBounds.
        /// </summary>
        void AlriTia.Controls.Wall.Tech.IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            this.DrawToBitmap(bitmap, targetBounds);
        }

        #endregion
    }
}
