/*
 * Wraps the ExEdit control so a hot-spot area can treat it as a temporary action button. Its
 * Click, LostFocus, MouseLeave and MouseWheel events each hold at most one handler, stored in a
 * private proxy field. ResetEvents detaches the Click handler and then raises OnResetEvent, so
 * listeners learn the button was released. The IComeToLife members expose the control's own
 * placement, visibility and drawing through that interface.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons;
using AlriTia.Controls.Wall.Tech;
using System.Windows.Forms;
using static AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls
{
    /// <summary>
    /// Hidden from the designer toolbox; instances are created in code.
    /// </summary>
    [ToolboxItem(false)]
    public class ExEditOver : ExEdit, IActionButton, IComeToLife
    {
        /// <summary>
        /// Plain flag with no logic here; it is read and written by other code.
        /// </summary>
        public bool IsTemp { get; set; }
        /// <summary>
        /// The hot spot currently using this control, set from outside and not read in this class.
        /// </summary>
        public HotSpot2 CurrentOwner { get; set; }

        #region IActionButton Members
        /// <summary>
        /// Returns the instance itself, so callers holding only the interface can reach the
        /// Control.
        /// </summary>
        public Control control
        {
            get { return this; }
        }

        /// <summary>
        /// The Click remove accessor ignores its argument, so passing null still detaches whatever
        /// handler is held. OnResetEvent is raised afterwards.
        /// </summary>
        public void ResetEvents()
        {
            Click -= null;
            InvokeOnResetEvent();
        }
        #region Reset Event
        /// <summary>
        /// Backing multicast delegate for OnResetEvent; null when no listener is attached.
        /// </summary>
        private event EventHandler onResetEvent;
        /// <summary>
        /// Adds and removes handlers without a lock, using a compare-and-swap loop so concurrent
        /// subscriptions are not lost.
        /// </summary>
        public event EventHandler OnResetEvent
        {
            add
            {
                EventHandler handlerCopy;
                EventHandler origValue;
                EventHandler tempValue;
                origValue = onResetEvent;
                // CompareExchange stores tempValue only if the field still equals handlerCopy.
                // Otherwise it returns the newer value and the loop retries the combine with it.
                do
                {
                    handlerCopy = origValue;
                    tempValue = (EventHandler)EventHandler.Combine(handlerCopy, value);
                    origValue =
                        System.Threading.Interlocked.CompareExchange(
                            ref onResetEvent, tempValue, handlerCopy);
                } while (origValue != handlerCopy);
            }
            // Same retry pattern as add; removing a handler that was never added leaves the list
            // unchanged.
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
        /// Reads the field once into a local so a concurrent removal between the null check and the
        /// call cannot cause a null call.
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
        /// The one handler attached through the new Click event; base.Click may still carry
        /// handlers added directly on the base.
        /// </summary>
        private EventHandler ClickProxy;
        /// <summary>
        /// Adding replaces the previous handler instead of chaining, so subscribing twice keeps
        /// only the second handler.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            // Detaches the stored handler whatever value is passed in.
            remove
            {
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
        }

        /// <summary>
        /// Single-handler proxy, same replace-on-add rule as Click.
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
        /// Single-handler proxy for MouseLeave; a new subscription detaches the previous one first.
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
        /// Same pattern with MouseEventHandler, so wheel handlers receive the mouse arguments.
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
        /// The explicit members all forward to the control's own properties, so interface writes
        /// move or show the real control.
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
        /// Forwards to Control.DrawToBitmap, drawing the control's current look into bmp at
        /// targetBounds.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap bmp, Rectangle targetBounds)
        {
            this.DrawToBitmap(bmp, targetBounds);
        }
        #endregion
    }
}
