/*
 * Gives the sidebar main menu button the same single-handler event wrapping used for the wall
 * actions button. Each of the Click, LostFocus, MouseLeave and MouseWheel events stores its
 * handler in a private field, and an add replaces any stored handler on the base event. A remove
 * clears the stored handler whatever delegate it is given. ResetEvents drops the click handler and
 * then notifies OnResetEvent subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls
{
    [ToolboxItem(false)]
    public partial class ActionsMenuOver : ExSidebarMainMenu, IActionButton, Tech.IComeToLife
    {
        public bool IsTemp { get; set; }

        public Tech.HotSpot2 CurrentOwner { get; set; }

        public Control control { get { return this; } }

        public void ResetEvents()
        {
            // The null value is ignored by the remove accessor, so the stored click handler is
            // detached and the field is cleared.
            Click -= null;
            InvokeOnResetEvent();
        }

        public event EventHandler OnResetEvent;

        void InvokeOnResetEvent()
        {
            var handler = OnResetEvent;
            if (handler != null)
                handler.Invoke(this, EventArgs.Empty);

        }

        private EventHandler ClickProxy;

        /// <summary>
        /// This is a hiding event, so a subscription made through the control property, typed as
        /// Control, goes to the base event instead.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                // If a handler was already stored, it is taken off the base event here, so
                // repeated adds never stack.
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            remove
            {
                // The argument is not compared, so the current handler is removed even if another
                // was named.
                base.Click -= ClickProxy;
                ClickProxy = null;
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
    }
}
