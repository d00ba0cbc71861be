/*
 * Adapts an actions-list item editor to the IComeToLife contract so a hot spot can host it. The
 * interface's Location, Bounds, Size, Visible and DrawToBitmap are forwarded to the inherited
 * control members. Close, SizeChanged, LostFocus, MouseLeave and MouseWheel are re-declared as
 * events that hold at most one subscriber each. ResetEvents drops the Close and SizeChanged
 * subscribers, runs the inherited Reset, then raises OnResetEvent, so listeners hear of the reset
 * only after the editor's state has been reset.
 */
using System;
using System.ComponentModel;
using AlriTia.Controls.Wall.Tech;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Extra;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Proxies;
using SuperTextBox;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Controls.Simple;

namespace AlriTia.Controls.Complex.ActionsItems
{
    using AlriTia.Data.Menus;

    [ToolboxItem(false)]
    class ActionListItemEditorOver : ActionsListItemEditor, IComeToLife
    {
        #region Properties

        public bool IsTemp { get; set; }
        public HotSpot2 CurrentOwner { get; set; }

        #endregion

        #region IComeToLifeRegion


        #region OnReset


        public event EventHandler OnResetEvent;
        public void ResetEvents()
        {
            // The remove accessors ignore the delegate they are given, so removing null still
            // unsubscribes and clears the stored proxy. The same goes for SizeChanged below.
            Close -= null;
            SizeChanged -= null;
            Reset();
            InvokeOnResetEvent();
        }
        /// <summary>
        /// Raises the event with EventArgs.Empty only when at least one handler is attached; with
        /// none, nothing happens.
        /// </summary>
        private void InvokeOnResetEvent()
        {
            if (OnResetEvent != null)
                OnResetEvent(this, EventArgs.Empty);
        }

        #endregion

        #region Control Proxies


        /// <summary>
        /// Gives IComeToLife callers the underlying WinForms control, which is this same instance.
        /// </summary>
        public System.Windows.Forms.Control control { get { return this; } }

        #region Events

        #region Close


        /// <summary>
        /// Keeps a single handler. Each add first detaches the previous proxy, so a second
        /// subscription replaces the first instead of stacking. Each remove detaches whatever is
        /// stored, no matter which delegate was passed.
        /// </summary>
        public new event EventHandler Close
        {
            add
            {
                base.Close -= CloseEventProxy;
                CloseEventProxy = value;
                base.Close += CloseEventProxy;
            }
            remove
            {
                base.Close -= CloseEventProxy;
                CloseEventProxy = null;
            }
        }
        /// <summary>
        /// Holds the only handler attached to base.Close through this event; it is null when none
        /// is attached.
        /// </summary>
        private EventHandler CloseEventProxy;

        #endregion

        #region SizeChanged


        /// <summary>
        /// Same single-subscriber rule as Close: adding replaces, and removing clears regardless of
        /// argument.
        /// </summary>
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
        private EventHandler SizeChangedEventProxy;

        #endregion

        #region LostFocus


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
        private EventHandler LostFocusEventProxy;

        #endregion

        #region MouseLeave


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
        private EventHandler MouseLeaveEventProxy;

        #endregion

        #region MouseWheel


        /// <summary>
        /// Uses MouseEventHandler so subscribers still receive the wheel delta in MouseEventArgs;
        /// the single-subscriber rule still applies.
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
        private MouseEventHandler MouseWheelEventProxy;

        #endregion


        #endregion

        #region Other


        /// <summary>
        /// These explicit interface members let hot-spot code move, size, show and render the
        /// editor without knowing its concrete type.
        /// </summary>
        Point IComeToLife.Location
        {
            get { return Location; }
            set { Location = value; }
        }
        Rectangle IComeToLife.Bounds { get { return Bounds; } set { Bounds = value; } }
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
        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle rectangle)
        {
            DrawToBitmap(bitmap, rectangle);
        }



        #endregion


        #endregion


        #endregion
    }
}
