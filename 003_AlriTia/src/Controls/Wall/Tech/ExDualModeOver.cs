/*
 * Adds the temporary-button contract to the dual-mode button, so a hot spot can borrow it, rewire
 * it and hand it back. Click, LostFocus, MouseLeave and MouseWheel are each narrowed to one
 * handler held in a private proxy. ResetEvents clears the Click proxy and then tells OnResetEvent
 * listeners. The IComeToLife members pass placement, size, visibility and drawing straight to the
 * control itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.SimpleControls.Buttons;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    /// <summary>
    /// Not offered in the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class ExDualModeOver : ExDualModeButton, IDualModeButton, IComeToLife
    {
        /// <summary>
        /// Flag stored for outside code; nothing in this class reads it.
        /// </summary>
        public bool IsTemp { get; set; }
        /// <summary>
        /// Owning hot spot, assigned externally; unused inside this class.
        /// </summary>
        public HotSpot2 CurrentOwner { get; set; }

        #region IActionButton Members
        /// <summary>
        /// Exposes the button as a Control for code that knows it only through its interfaces.
        /// </summary>
        public Control control
        {
            get { return this; }
        }

        /// <summary>
        /// Because the Click remove accessor ignores its argument, this detaches the current Click
        /// handler. The reset listeners are raised only after that.
        /// </summary>
        public void ResetEvents()
        {
            Click -= null;
            InvokeOnResetEvent();
        }
        #region Reset Event
        /// <summary>
        /// Listener list behind OnResetEvent; null when empty.
        /// </summary>
        private event EventHandler onResetEvent;
        /// <summary>
        /// Lock-free subscription: each accessor recomputes the delegate and swaps it in only if no
        /// other thread changed it meanwhile.
        /// </summary>
        public event EventHandler OnResetEvent
        {
            add
            {
                EventHandler handlerCopy;
                EventHandler origValue;
                EventHandler tempValue;
                origValue = onResetEvent;
                // The loop ends once CompareExchange returns the value the combine was based on,
                // meaning the store took effect.
                do
                {
                    handlerCopy = origValue;
                    tempValue = (EventHandler)EventHandler.Combine(handlerCopy, value);
                    origValue =
                        System.Threading.Interlocked.CompareExchange(
                            ref onResetEvent, tempValue, handlerCopy);
                } while (origValue != handlerCopy);
            }
            // Mirrors add; EventHandler.Remove returns the list unchanged if value is not in it.
            remove
            {
                EventHandler handlerCopy;
                EventHandler origValue;
                EventHandler tempValue;
                origValue = onResetEvent;
                do
                {
                    handlerCopy = origValue;
                    tempValue =
                        (EventHandler)EventHandler.Remove(handlerCopy, value);
                    origValue =
                        System.Threading.Interlocked.CompareExchange(
                            ref onResetEvent, tempValue, handlerCopy);
                } while (origValue != handlerCopy);
            }
        }
        /// <summary>
        /// The local copy keeps the call valid even if the last listener is removed concurrently.
        /// </summary>
        private void InvokeOnResetEvent()
        {
            EventHandler handler;
            handler = onResetEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion
        #region Events
        /// <summary>
        /// Holds the only handler attached through this Click; older ones are detached when a new
        /// one is added.
        /// </summary>
        private EventHandler ClickProxy;
        public new event EventHandler Click
        {
            add
            {
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            // The passed handler is not compared; the stored one is removed and the proxy set to
            // null.
            remove
            {
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
        }

        /// <summary>
        /// LostFocus follows the same single-handler replacement.
        /// </summary>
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

        /// <summary>
        /// MouseLeave keeps just its latest handler.
        /// </summary>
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

        /// <summary>
        /// Wheel events keep only the latest MouseEventHandler.
        /// </summary>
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
        #endregion
        #region IComeToLife Members
        /// <summary>
        /// These explicit implementations add no logic; setting them changes the real control.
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
        /// <summary>
        /// Reads and writes the control's own Bounds.
        /// </summary>
        Rectangle IComeToLife.Bounds
        {
            get { return Bounds; }
            set 
            { 
                this.Bounds = value; 
            }
        }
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
        /// Uses the Control.DrawToBitmap of this button to render it into bmp within targetBounds.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap bmp, Rectangle targetBounds)
        {
            this.DrawToBitmap(bmp, targetBounds);
        }
        #endregion
    }
}
