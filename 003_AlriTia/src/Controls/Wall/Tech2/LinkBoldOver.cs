/*
 * A LinkLabel drawn in bold that serves ILink, IComeToLife and IHaveCustomTooltip by forwarding
 * each member to its own inherited properties and methods. Seven events are redeclared so that
 * each holds at most one handler in a private proxy field. Adding a handler first detaches the
 * stored one, and removing detaches whatever is stored, whatever the argument. ResetEvents relies
 * on this to drop the click-type handlers with -= null, re-enable the link and clear the custom
 * tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;

#pragma warning disable CS0109

namespace AlriTia.Controls.Wall.Tech2
{
    [ToolboxItem(false)]
    public class LinkBoldOver : LinkLabel, ILink, IComeToLife, IHaveCustomTooltip
    {
        public event EventHandler? OnResetEvent;

        public bool IsTemp { get; set; }
        public HotSpot2? CurrentOwner { get; set; }

        /// <summary>
        /// Exposes the instance itself as a Control for interface callers.
        /// </summary>
        public Control control => this;

        public LinkBoldOver()
        {
            // Copies the inherited font's family and size and adds only bold.
            this.Font = new Font(Font, FontStyle.Bold);
            InvokeOnResetEvent();
        }

        private void InvokeOnResetEvent()
        {
            // The null-conditional call skips raising the event when nothing is subscribed.
            this.OnResetEvent?.Invoke(this, EventArgs.Empty);
        }

        public void ResetEvents()
        {
            this.Enabled = true;
            // The custom remove accessors below ignore the handler passed in, so -= null detaches
            // whichever handler is stored. LostFocus, MouseLeave and MouseWheel handlers are not
            // cleared here.
            Click -= null;
            DoubleClick -= null;
            MouseClick -= null;
            LinkClicked -= null;
            // After this, CustomToolTip falls back to Text.
            customToolTip = null;
        }

        private string? customToolTip;

        public string CustomToolTip
        {
            // Falls back to the current Text whenever no tooltip has been set or it was set to
            // null.
            get { return customToolTip ?? this.Text; }
            set { customToolTip = value; }
        }

        public void SetTextAndToolTip(string text, string? tooltip = null, bool autoSize = false)
        {
            // Hands the work to LinkOver's static helper, passing this instance first.
            LinkOver.SetTextAndToolTip(this, autoSize, text, tooltip);
        }

        /// <summary>
        /// Explicit implementations let ILink callers reach the inherited LinkLabel properties.
        /// </summary>
        bool ILink.AutoEllipsis { get => this.AutoEllipsis; set => this.AutoEllipsis = value; }
        Color ILink.ActiveLinkColor { get => ActiveLinkColor; set => ActiveLinkColor = value; }
        Color ILink.LinkColor { get => LinkColor; set => LinkColor = value; }
        LinkBehavior ILink.LinkBehavior { get => LinkBehavior; set => LinkBehavior = value; }

        /// <summary>
        /// Subscribing through a LinkBoldOver reference uses this accessor. Subscribing through a
        /// Control or LinkLabel reference sends the handler straight to the base event and bypasses
        /// the proxy.
        /// </summary>
        public event EventHandler? Click
        {
            add
            {
                // Detaching the stored handler before replacing it keeps at most one handler from
                // here on the base event: adding A then B leaves only B.
                base.Click -= ClickEventProxy;
                ClickEventProxy = value;
                base.Click += ClickEventProxy;
            }
            remove
            {
                // The value argument is not consulted, so removing any handler, or null, detaches
                // the stored one.
                base.Click -= ClickEventProxy;
                ClickEventProxy = null;
            }
        }

        /// <summary>
        /// Same single-handler pattern as Click, repeated for the remaining events.
        /// </summary>
        public event EventHandler? DoubleClick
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

        public event MouseEventHandler? MouseClick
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

        public event LinkLabelLinkClickedEventHandler? LinkClicked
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

        public event EventHandler? LostFocus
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

        public event EventHandler? MouseLeave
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

        public event MouseEventHandler? MouseWheel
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

        /// <summary>
        /// Each proxy field holds the one handler now attached through this class to the matching
        /// base event, or null.
        /// </summary>
        private EventHandler? ClickEventProxy;

        private EventHandler? DoubleClickEventProxy;

        private MouseEventHandler? MouseClickEventProxy;

        private LinkLabelLinkClickedEventHandler? LinkClickedEventProxy;

        private EventHandler? LostFocusEventProxy;

        private EventHandler? MouseLeaveEventProxy;

        private MouseEventHandler? MouseWheelEventProxy;

        /// <summary>
        /// IComeToLife geometry and visibility members map straight onto the control's own
        /// properties.
        /// </summary>
        Point IComeToLife.Location { get => Location; set => Location = value; }
        /// <summary>
        /// Reads and writes the control's own Bounds.
        /// </summary>
        Rectangle IComeToLife.Bounds { get => Bounds; set => this.Bounds = value; }
        Size IComeToLife.Size { get => Size; set => Size = value; }
        bool IComeToLife.Visible { get => Visible; set => Visible = value; }

        /// <summary>
        /// Renders through Control.DrawToBitmap into the given area of the bitmap.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) => DrawToBitmap(bitmap, targetBounds);
    }
}
