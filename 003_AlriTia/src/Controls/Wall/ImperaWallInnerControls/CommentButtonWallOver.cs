/*
 * A wall comment button that other code can attach and detach on the fly. Click, LostFocus,
 * MouseLeave and MouseWheel are replaced by accessors that each hold at most one handler: adding a
 * handler unhooks the one it replaces. ResetEvents clears the Click slot and raises OnResetEvent.
 * IComeToLife is implemented explicitly by forwarding to the control's own location, bounds, size,
 * visibility and DrawToBitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class CommentButtonWallOver : SimpleControls.Buttons.ExCommentWall,
                                         IActionButton, IComeToLife
    {
        /// <summary>
        /// Each field is the single handler currently hooked to the matching base event, or null.
        /// </summary>
        private EventHandler ClickProxy;
        private EventHandler LostFocusEventProxy;
        private EventHandler MouseLeaveEventProxy;
        private MouseEventHandler MouseWheelEventProxy;
        private bool isTemp;

        #region Implementation of IActionButton

        private HotSpot2 currentOwner;

        public bool IsTemp
        {
            get { return isTemp; }
            set { isTemp = value; }
        }

        public HotSpot2 CurrentOwner
        {
            get { return currentOwner; }
            set { currentOwner = value; }
        }

        /// <summary>
        /// Returns the button itself, so callers of the interface can reach it as a plain Control.
        /// </summary>
        public Control control
        {
            get { return this; }
        }

        #endregion

        #region Implementation of IActionButton

        /// <summary>
        ///     Resets all the Events added on the fly.
        /// </summary>
        public void ResetEvents()
        {
            // This passes null to the custom remove accessor, which ignores its argument and
            // unhooks whatever ClickProxy holds. The LostFocus, MouseLeave and MouseWheel handlers
            // stay attached.
            Click -= null;
            InvokeOnResetEvent();
        }

        public event EventHandler OnResetEvent;

        #region Invoke OnResetEvent

        private void InvokeOnResetEvent()
        {
            // A local copy is taken so the null check and the call see the same delegate.
            EventHandler handler = OnResetEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

        public new event EventHandler Click
        {
            add
            {
                // Adding A and then B leaves only B hooked, because A is unhooked before the slot
                // is overwritten.
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            remove
            {
                // Removing any handler, even one never added, unhooks the current handler and
                // empties the slot.
                base.Click -= ClickProxy;
                ClickProxy = null;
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

        #region Implementation of IComeToLife

        /// <summary>
        /// These are explicit implementations, so they are only reached through an IComeToLife
        /// reference; each one reads or writes the matching Control property.
        /// </summary>
        Point IComeToLife.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        /// <summary>
        /// Reads and writes the control's own Bounds.
        /// </summary>
        Rectangle IComeToLife.Bounds
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        Size IComeToLife.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        bool IComeToLife.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            DrawToBitmap(bitmap, targetBounds);
        }

        #endregion
    }
}
