/*
 * Extends SharedWithControl so it can serve as an ISharedWithControlOver. It keeps a tooltip text
 * that falls back to Text, a reset notification, and single-handler wrappers around the LostFocus,
 * MouseLeave and MouseWheel events. ResetEvents drops the custom tooltip and then raises
 * OnResetEvent. The explicit IComeToLife members forward to the inherited Control geometry,
 * visibility and DrawToBitmap.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuariVia.Data;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Complex.Workspace
{
    public class SharedWithControlOver : SharedWithControl, ISharedWithControlOver
    {
        #region Properties

        private string customToolTip;

        private EventHandler onResetEvent;

        #endregion

        #region Proxies

        private EventHandler LostFocusEventProxy;
        private EventHandler MouseLeaveEventProxy;
        private MouseEventHandler MouseWheelEventProxy;

        #endregion

        public bool IsTemp { get; set; }

        /// <summary>
        /// Exposes this instance as a Control to code that holds it only through the interface.
        /// </summary>
        public Control control
        {
            get
            {
                return this;                 
            }
        }
        
        public string CustomToolTip
        {
            get
            {
                // With no custom text set, for example after ResetEvents, the control's own Text
                // is returned.
                return customToolTip ?? Text;
            }

            set
            {
                customToolTip = value;
            }
        }

        public HotSpot2 CurrentOwner
        {
            get;
            set;
        }
        
        public void ResetEvents()
        {
            customToolTip = null;
            InvokeOnResetEvent();
        }
        
        public event EventHandler OnResetEvent
        {
            add { onResetEvent += value; }
            remove { onResetEvent -= value; }
        }

        private void InvokeOnResetEvent()
        {
            // The delegate is copied first, so a handler removed on another thread between the
            // null check and the call cannot lead to invoking null.
            EventHandler handler = onResetEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Hides the inherited LostFocus for callers using this type and keeps at most one handler:
        /// each add detaches the previously stored handler before attaching the new one, and remove
        /// detaches the stored handler whatever delegate is passed in.
        /// </summary>
        public event EventHandler LostFocus
        {
            add { base.LostFocus -= LostFocusEventProxy; this.LostFocusEventProxy = value; base.LostFocus += LostFocusEventProxy; }
            remove { base.LostFocus -= LostFocusEventProxy; this.LostFocusEventProxy = null; ; }
        }
        
        /// <summary>
        /// Same single-handler replacement as LostFocus.
        /// </summary>
        public event EventHandler MouseLeave
        {
            add { base.MouseLeave -= MouseLeaveEventProxy; this.MouseLeaveEventProxy = value; base.MouseLeave += MouseLeaveEventProxy; }
            remove { base.MouseLeave -= MouseLeaveEventProxy; this.MouseLeaveEventProxy = null; ; }
        }

        public event MouseEventHandler MouseWheel
        {
            add { base.MouseWheel -= MouseWheelEventProxy; this.MouseWheelEventProxy = value; base.MouseWheel += MouseWheelEventProxy; }
            remove { base.MouseWheel -= MouseWheelEventProxy; this.MouseWheelEventProxy = null; ; }
        }

        /// <summary>
        /// Inside an explicit interface member the simple name Location binds to the inherited
        /// Control property, not to this member, so these forwarding members do not recurse.
        /// </summary>
        System.Drawing.Point AlriTia.Controls.Wall.Tech.IComeToLife.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        Rectangle AlriTia.Controls.Wall.Tech.IComeToLife.Bounds
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        System.Drawing.Size AlriTia.Controls.Wall.Tech.IComeToLife.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

        bool AlriTia.Controls.Wall.Tech.IComeToLife.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        void AlriTia.Controls.Wall.Tech.IComeToLife.DrawToBitmap(Bitmap bmp, Rectangle rect)
        {
            DrawToBitmap(bmp, rect);
        }
    }
}
