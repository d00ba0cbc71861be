/*
 * Extends the delete button so it can serve as an IButton and IComeToLife. Click, MouseClick,
 * LostFocus, MouseLeave and MouseWheel are re-declared so each holds at most one subscriber, kept
 * in a proxy field and swapped on the underlying control event whenever a new one is added.
 * ResetEvents drops the stored click handler and then raises OnResetEvent, whose subscriber list
 * is updated without locks. The IComeToLife members forward position, size, visibility and drawing
 * to the control's own properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System.Drawing;
using AlriTia.Controls.Wall.Tech;
using System.Security;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// class overloads the ExDelete class, and adding excecution capability for the mouse events
    /// </summary>
    [ToolboxItem(false)]
    class ExDeleteOver : ExDelete, IButton, IComeToLife
    {
        #region IButton        
        #region private members
        /// <summary>
        /// Subscribers of OnResetEvent; changed only through the compare-and-swap loops in that
        /// event's accessors.
        /// </summary>
        EventHandler onResetEvent;
        /// <summary>
        /// Each proxy field stores the single handler currently attached to the matching base
        /// event, so the accessors know what to detach.
        /// </summary>
        EventHandler ClickProxy = null;
        MouseEventHandler MouseClickProxy = null;
        EventHandler LostFocusEventProxy = null;
        EventHandler MouseLeaveEventProxy = null;
        MouseEventHandler MouseWheelEventProxy = null;
        #endregion
        #region IButton members
        public HotSpot2 CurrentOwner { get; set; }
        public bool IsTemp { get; set; }
        #endregion
        #region members
        public Control control
        {
            get
            {
                return this;
            }
        }        
        public void ResetEvents()
        {
            // This runs the Click remove accessor below, which ignores its argument and detaches
            // whatever ClickProxy holds, so no click handler remains before reset listeners are
            // told.
            this.Click -= null;
            this.InvokeOnResetEvent();
        }
        public event EventHandler OnResetEvent
        {
            add
            {
                EventHandler previous;
                EventHandler updated;
                do
                {
                    previous = this.onResetEvent;
                    // If another thread changed onResetEvent between the read and the exchange,
                    // CompareExchange returns a different value and the loop retries on the fresh
                    // list, so no concurrent change is lost.
                    updated = (EventHandler)Delegate.Combine(previous, value);
                }
                while (previous != System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.onResetEvent, updated, previous));
            }
            remove
            {
                EventHandler previous;
                EventHandler updated;
                do
                {
                    previous = this.onResetEvent;
                    updated = (EventHandler)Delegate.Remove(previous, value);
                }
                while (previous != System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.onResetEvent, updated, previous));
            }
        }
        void InvokeOnResetEvent()
        {
            // Copying to a local first means a handler removed on another thread after the null
            // check cannot leave a null delegate to call.
            EventHandler handle = this.onResetEvent;
            if (handle == null)
                return;
            handle(this, EventArgs.Empty);
        }
        #endregion
        #region events
        // adding again the base overloaded events
        public new event EventHandler Click
        {
            add
            {
                // Detaching the old proxy before storing the new one makes this a replace, not an
                // add: subscribing A then B leaves only B attached. Removing any handler likewise
                // clears whichever one is stored.
                base.Click -= ClickProxy;
                this.ClickProxy = value;
                base.Click += ClickProxy;
            }
            remove
            {
                base.Click -= ClickProxy;
                this.ClickProxy = null;
            }
        }

        public override void RegisterToClick(EventHandler handler)
        {
            // Inside this class Click names the re-declared event, so this override replaces the
            // previous click handler instead of adding to it, even when called through an ExDelete
            // reference.
            Click += handler;
        }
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
        #endregion  
        #region IComeToLife Members
        Point AlriTia.Controls.Wall.Tech.IComeToLife.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }
        Rectangle AlriTia.Controls.Wall.Tech.IComeToLife.Bounds
        {
            // Within an explicit interface member the plain name Bounds resolves to the control's
            // own property, not this one, so the getter does not call itself.
            get { return Bounds; }
            set { this.Bounds = value; }
        }
        Size AlriTia.Controls.Wall.Tech.IComeToLife.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        bool AlriTia.Controls.Wall.Tech.IComeToLife.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }
        void AlriTia.Controls.Wall.Tech.IComeToLife.DrawToBitmap(Bitmap bmp, Rectangle bounds)
        {
            this.DrawToBitmap(bmp, bounds);
        }
        #endregion
        #endregion
    }
}
