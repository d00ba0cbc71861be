/*
 * ExPublished is a fixed 16×16 image button that shows the same image in its normal, hover and
 * pressed states. ExPublishedOver extends it for the IButton and IComeToLife interfaces. It passes
 * location, bounds, size, visibility and DrawToBitmap through to the Control members and keeps an
 * owner and a temp flag. Its new Click, MouseClick, LostFocus, MouseLeave and MouseWheel events
 * keep at most one handler each, and ResetEvents detaches the Click handler and raises
 * OnResetEvent.
 */
using AlriTia.Controls.Wall.Tech;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExPublished : ExBase
    {
        public ExPublished()
        {
            InitializeComponent();
            // InitializeComponent runs first, and Current is set last so that the first paint
            // already has an image.
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("DocumentPublished_True.png" )));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("DocumentPublished_True.png" )));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("DocumentPublished_True.png" )));
            Current = Normal;
        }
        /// <summary>
        /// The event is resolved at compile time against Control.Click, so on ExPublishedOver this
        /// attaches directly and bypasses the one-handler Click proxy.
        /// </summary>
        public void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExPublished";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);
        }
    }
    [ToolboxItem(false)]
    internal class ExPublishedOver : ExPublished, IButton, IComeToLife
    {
        /// <summary>
        /// Stored only; this class attaches no behaviour to the owner or to IsTemp.
        /// </summary>
        public HotSpot2 CurrentOwner
        {
            get => currentOwner;
            set => currentOwner = value;
        }
        public bool IsTemp
        {
            get => isTemp;
            set => isTemp = value;
        }

        /// <summary>
        /// Each proxy field holds the single handler currently attached to the matching base event,
        /// or null.
        /// </summary>
        EventHandler ClickProxy;
        MouseEventHandler MouseClickProxy;
        EventHandler LostFocusEventProxy;
        EventHandler MouseLeaveEventProxy;
        MouseEventHandler MouseWheelEventProxy;

        public Control control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The explicit interface members forward to the control's own Location, Bounds, Size,
        /// Visible and DrawToBitmap.
        /// </summary>
        Point IComeToLife.Location
        {
            get => Location;
            set => Location = value;
        }
        Rectangle IComeToLife.Bounds
        {
            get => Bounds;
            set => Bounds = value;
        }
        Size IComeToLife.Size
        {
            get => Size;
            set => Size = value;
        }
        bool IComeToLife.Visible
        {
            get => Visible;
            set => Visible = value;
        }
        void IComeToLife.DrawToBitmap(Bitmap buffer, Rectangle rect) => DrawToBitmap(buffer, rect);
        public void ResetEvents()
        {
            // This goes through the Click remove accessor, which ignores its argument, so it
            // detaches whatever handler ClickProxy holds.
            Click -= null;
            InvokeOnResetEvent();
        }
        public event EventHandler OnResetEvent;

        void InvokeOnResetEvent()
        {
            // Copying to a local first means a handler removed after the null check cannot cause a
            // null invocation.
            EventHandler onResetEvent = OnResetEvent;
            if (onResetEvent != null)
            {
                onResetEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adding detaches the previous handler before storing the new one, so adding A and then B
        /// leaves only B attached. Removing ignores the given handler and always clears the stored
        /// one.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            remove
            {
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
        }
        /// <summary>
        /// Follows the same one-handler rule as Click.
        /// </summary>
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
        /// <summary>
        /// Follows the same one-handler rule as Click.
        /// </summary>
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
        /// Follows the same one-handler rule as Click.
        /// </summary>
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
        /// Follows the same one-handler rule as Click.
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
        private HotSpot2 currentOwner;
        private bool isTemp;
    }
}
