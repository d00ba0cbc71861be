/*
 * Wraps a link label so its handlers can be swapped and cleared. Click, DoubleClick, MouseClick,
 * LinkClicked, LostFocus, MouseLeave and MouseWheel each keep at most one subscriber in a proxy
 * field, and adding a handler replaces the previous one. ResetEvents re-enables the control,
 * detaches the four click handlers, drops the cached tooltip and then raises OnResetEvent. The
 * static SetTextAndToolTip sets text through ILink. It either lets the label grow, or cuts the
 * text to the current size with an ellipsis and keeps the full text as the tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using System.Threading;
using QuariVia.Assistants;


namespace AlriTia.Controls.Wall.Tech
{
    [ToolboxItem(false)]
    public class LinkOver : LinkLabel, ILink, IComeToLife, IHaveCustomTooltip
    {
        public bool IsTemp { get; set; }
        public HotSpot2 CurrentOwner { get; set; }


        /// <summary>
        /// Backing delegate for OnResetEvent, updated only through compare-and-exchange in the
        /// accessors.
        /// </summary>
        private EventHandler onResetEvent;
        private EventHandler ClickEventProxy;
        private string customToolTip;
        private EventHandler DoubleClickEventProxy;
        private MouseEventHandler MouseClickEventProxy;
        private LinkLabelLinkClickedEventHandler LinkClickedEventProxy;
        private EventHandler LostFocusEventProxy;
        private EventHandler MouseLeaveEventProxy;
        private MouseEventHandler MouseWheelEventProxy;
        public Control control
        {
            get { return this; }
        }

        public void ResetEvents()
        {
            // Enabled and RightToLeft are put back to their defaults along with the handlers.
            Enabled = true;
            RightToLeft = RightToLeft.No;

            // Passing null still runs the custom remove accessor, which ignores the value and
            // detaches whatever proxy is stored, so these four lines clear the current handlers.
            Click -= null;
            DoubleClick -= null;
            MouseClick -= null;
            LinkClicked -= null;

            // Without this, CustomToolTip would keep returning the earlier tooltip instead of
            // falling back to Text.
            customToolTip = null;
            InvokeOnResetEvent();
        }

        /// <summary>
        /// The delegate is rebuilt from a snapshot and swapped in only if onResetEvent still holds that
        /// snapshot. Otherwise the loop retries with the newer value, so concurrent subscribers are
        /// not lost.
        /// </summary>
        public event EventHandler OnResetEvent
        {
            add
            {
                EventHandler handler = onResetEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref onResetEvent, newHandler, comparand);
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
                    handler = Interlocked.CompareExchange(ref onResetEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }

        private void InvokeOnResetEvent()
        {
            // Listeners are not told about a reset on a disposed control, although the reset itself
            // has already happened.
            if (Disposing || IsDisposed)
                return;

            // Copying to a local before the check keeps a concurrent removal from nulling the
            // delegate between the test and the call.
            var handler = onResetEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public string CustomToolTip
        {
            // A null custom tooltip makes the visible text the tooltip.
            get { return customToolTip ?? Text; }
            set { customToolTip = value; }
        }

        public void SetTextAndToolTip(string text, string tooltip = null, bool autoSize = false)
        {
            // Forwards to the static overload, where the argument order differs and autoSize moves
            // to second place.
            LinkOver.SetTextAndToolTip(this, autoSize, text, tooltip);
        }


        public new event EventHandler Click
        {
            add
            {
                // Removing the old proxy first means a second add replaces the handler rather than
                // stacking, and the same handler added twice is attached only once.
                base.Click -= ClickEventProxy;
                ClickEventProxy = value;
                base.Click += ClickEventProxy;
            }
            remove
            {
                // The value passed in is ignored and whatever handler is stored is detached, so
                // removing an unrelated handler also detaches the current one.
                base.Click -= ClickEventProxy;
                ClickEventProxy = null;
            }
        }

        public new event EventHandler DoubleClick
        {
            add
            {
                base.DoubleClick -= DoubleClickEventProxy;
                DoubleClickEventProxy = value;
                base.DoubleClick += DoubleClickEventProxy;
            }
            remove
            {
                base.DoubleClick -= DoubleClickEventProxy;
                DoubleClickEventProxy = null;
            }
        }

        public new event MouseEventHandler MouseClick
        {
            add
            {
                base.MouseClick -= MouseClickEventProxy;
                MouseClickEventProxy = value;
                base.MouseClick += MouseClickEventProxy;
            }
            remove
            {
                base.MouseClick -= MouseClickEventProxy;
                MouseClickEventProxy = null;
            }
        }

        public new event LinkLabelLinkClickedEventHandler LinkClicked
        {
            add
            {
                base.LinkClicked -= LinkClickedEventProxy;
                LinkClickedEventProxy = value;
                base.LinkClicked += LinkClickedEventProxy;
            }
            remove
            {
                base.LinkClicked -= LinkClickedEventProxy;
                LinkClickedEventProxy = null;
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

        public static void SetTextAndToolTip(ILink linkLabel, bool autoSize, string text, string tooltip = null)
        {
            // Returns quietly on a null link, a null control or a disposed control, leaving the
            // text and tooltip unchanged.
            if (linkLabel == null || linkLabel.control == null)
                return;

            Control linkControl = linkLabel.control;
            
            if (linkControl.IsDisposed || linkControl.Disposing)
                return;

            linkLabel.AutoSize = autoSize;

            // With autoSize the label resizes to fit, so the text is set whole and the tooltip is
            // stored exactly as passed, which may be null.
            if (autoSize)
            {
                linkControl.Text = text;
                linkLabel.CustomToolTip = tooltip;
            }
            else
            {
                // Ellipsis drawing is turned off because the text is shortened here instead.
                linkLabel.AutoEllipsis = false;
                Size size = linkControl.Size;
                // With ModifyString, MeasureText writes the shortened text into the string it is
                // given. A private copy is therefore measured so the caller's string stays intact,
                // and null becomes empty because Copy needs an instance.
                var txt = string.Copy(text ?? string.Empty);
                // WordEllipsis trims at a word boundary to fit the control's present size; the
                // measured size itself is discarded.
                TextRenderer.MeasureText(txt, linkLabel.Font, size, TextFormatFlags.ModifyString | TextFormatFlags.WordEllipsis);
                linkControl.Text = txt;
                // The tooltip falls back to the full, untrimmed text so the cut-off part can still
                // be read.
                linkLabel.CustomToolTip = tooltip ?? text;
            }


        }


        #region ILink Members

        /// <summary>
        /// The ILink and IComeToLife members below forward straight to the inherited Control and
        /// LinkLabel properties.
        /// </summary>
        bool ILink.AutoEllipsis
        {
            get
            {
                return AutoEllipsis;
            }
            set
            {
                AutoEllipsis = value;
            }
        }

        Color ILink.ActiveLinkColor
        {
            get
            {
                return ActiveLinkColor;
            }
            set
            {
                ActiveLinkColor = value;
            }
        }

        Color ILink.LinkColor
        {
            get
            {
                return LinkColor;
            }
            set
            {
                LinkColor = value;
            }
        }

        LinkBehavior ILink.LinkBehavior
        {
            get
            {
                return LinkBehavior;
            }
            set
            {
                LinkBehavior = value;
            }
        }

        #endregion

        #region IComeToLife Members

        Point IComeToLife.Location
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
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

        bool IComeToLife.Visible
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

        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            DrawToBitmap(bitmap, targetBounds);
        }

        #endregion
    }
}
