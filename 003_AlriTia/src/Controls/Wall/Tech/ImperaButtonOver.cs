/*
 * Defines the hotspot, exchange and element contracts, and a Button subclass whose public Click,
 * MouseClick, LostFocus, MouseLeave and MouseWheel events each hold at most one handler. Each of
 * these hides the base event: adding a handler stores it in a proxy field and attaches it to the
 * base event after detaching the previous one, so a new subscriber replaces the old one.
 * OnResetEvent keeps a normal multicast list instead, and ResetEvents raises it after detaching
 * the Click handler. The button also carries an owner reference and a temporary flag, which it
 * only stores.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Proxies;

namespace AlriTia.Controls.Wall.Tech
{
    #region Interfaces


    
    internal interface IHotSpotItem
    {
        HotSpot2 Manager { set; }
        event EventHandler AssociatedHotspotClicked;
        event EventHandler AssociatedHotspotLostFocus;
        event EventHandler OnResetEvent;
        EventHandler OnAssociatedHotspotClicked { get; }
        EventHandler OnAssociatedHotspotLostFocus { get; }
        
        object Owner { get; set; }
        Control control { get; }
        event MouseEventHandler MouseOver;
        event EventHandler MouseLeave;            
        event MouseEventHandler MouseWheel;

        bool Visible { get; set; }
    }

    internal interface IExchangeButton
    {
        IElementVisitorHost Element { get; set; }
    }

    internal interface IElementJustButton
    {
        IExchangeObject Element { get; set; }
    }

    #endregion


    [ToolboxItem(false)]
    public class ButtonOver :
        Button, IButton, IComeToLife
    {
        #region Events

        #region OnResetEvent

        /// <summary>
        /// Backing delegate for OnResetEvent. Each proxy field below holds the single handler
        /// currently attached to the matching base event.
        /// </summary>
        EventHandler OnResetEventEvent;
        EventHandler ClickProxy;
        MouseEventHandler MouseClickProxy;
        EventHandler LostFocusEventProxy;
        EventHandler MouseLeaveEventProxy;
        MouseEventHandler MouseWheelEventProxy;

        public event EventHandler OnResetEvent
        {
            // Lock-free add: combine onto a snapshot and publish the result with CompareExchange
            // only if the field still holds that snapshot. If another thread changed the field in
            // the meantime, the loop retries with the value it found, so no concurrent
            // subscription is lost.
            add
            {
                EventHandler handler = OnResetEventEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref OnResetEventEvent,
                                                                            newHandler,
                                                                            comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            // Same compare-and-swap loop as add, using Delegate.Remove on the snapshot.
            remove
            {
                EventHandler handler = OnResetEventEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref OnResetEventEvent, newHandler, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        private void InvokeOnResetEvent()
        {
            // Copies the delegate to a local so a concurrent remove between the null check and the
            // call cannot leave it null.
            EventHandler handler = OnResetEventEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Hides Control.Click only through this type; code holding a Button or Control reference
        /// still subscribes to the base event directly.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                // Detaching the stored proxy first keeps at most one handler on base.Click, so
                // subscribing twice leaves only the second handler.
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            remove
            {                
                // The passed handler is not compared, so any remove detaches whatever handler is
                // stored.
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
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
        #endregion

        #region Properties & Parameters
        private HotSpot2 _currentOwner;
        private bool _temp;

        public HotSpot2 CurrentOwner
        {
            get { return _currentOwner; }
            set { _currentOwner = value; }
        }
        public bool IsTemp
        {
            get { return _temp; }
            set { _temp = value; }
        }
        public Control control
        {
            get { return this; }
        }
        #endregion

        #region Interface functions
        public void ResetEvents()
        {
            // Goes through the Click remove accessor, which ignores its argument, so this detaches
            // the stored Click handler before OnResetEvent subscribers are notified.
            Click -= null;            
            InvokeOnResetEvent();
        }

        #endregion

        #region Constructor
        public ButtonOver()
            : base()
        { }

        #endregion
    }
}
