/*
 * A fixed 16×16 image button whose visual states come from comment icon images, plus a variant
 * that also records a HotSpot2 owner, a temporary flag and a tooltip. The variant redeclares
 * Click, MouseClick, LostFocus, MouseLeave and MouseWheel so each holds at most one subscriber.
 * Adding a handler first detaches the stored one from the base event, and removing detaches the
 * stored one whatever handler is given. ResetEvents clears the click handler and tooltip, then
 * raises OnResetEvent so owners can react.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using UIInfrastructure.Strategies;
using QuariVia.Presentations;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExShowRecipientsComment : ExBase
    {
        public ExShowRecipientsComment()
        {
            InitializeComponent();
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("comment_icon_normal.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("comment_icon_hover.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("comment_icon_down.png")));
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("comment_icon_normal.png")));
            // Starts in the normal state; Disabled reuses the normal image.
            Current = Normal;
        }

        #region IRegisterClicked Members

        /// <summary>
        /// This compiles against the base Click event; the Over subclass overrides it so the handler
        /// goes through its single-slot proxy.
        /// </summary>
        public virtual void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }

        #endregion

        /// <summary>
        /// Size, minimum and maximum are all 16×16, so layout cannot stretch or shrink the icon.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExShowRecipientsComment";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            ResumeLayout(false);
        }
    }

    #region Nested type: ExShowRecipientsCommentOver

    internal class ExShowRecipientsCommentOver : ExShowRecipientsComment, IButton, IHaveCustomTooltip
    {
        /// <summary>
        /// Backing delegate for OnResetEvent, raised only from ResetEvents.
        /// </summary>
        EventHandler onResetEvent;
        public event EventHandler OnResetEvent
        {
            add { onResetEvent += value; }
            remove { onResetEvent -= value; }
        }
        private void InvokeOnResetEvent()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a call on null.
            var copy = onResetEvent;

            if (copy == null) return;
            copy(this, EventArgs.Empty);
        }

        private EventHandler ClickProxy;
        /// <summary>
        /// Single slot: adding A and then B leaves only B to run on a click. Removing ignores its
        /// argument and always clears the slot.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                // Detaching a null or already detached handler changes nothing, so the first add
                // works too.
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
        /// Within this class, Click binds to the new single-slot event, so registering through a
        /// base reference also replaces the handler instead of stacking another.
        /// </summary>
        public override void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }

        private MouseEventHandler MouseClickProxy;
        /// <summary>
        /// Same single-slot rule as Click, applied to MouseClick.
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

        private EventHandler LostFocusEventProxy;
        /// <summary>
        /// Same single-slot rule, applied to LostFocus.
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

        private EventHandler MouseLeaveEventProxy;
        /// <summary>
        /// Same single-slot rule, applied to MouseLeave.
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

        private MouseEventHandler MouseWheelEventProxy;
        /// <summary>
        /// Same single-slot rule, applied to MouseWheel.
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

        #region IHover Members

        /// <summary>
        /// Stored for whoever sets it; nothing in this class reads it.
        /// </summary>
        private HotSpot2 currentOwner;

        public HotSpot2 CurrentOwner
        {
            get { return currentOwner; }
            set { currentOwner = value; }
        }

        private bool isTemp;

        public bool IsTemp
        {
            get { return isTemp; }
            set { isTemp = value; }
        }

        #endregion

        #region IHaveCustomTooltip Members

        private string customToolTip;
        public string CustomToolTip { get => customToolTip; set => customToolTip = value; }

        #endregion

        #region IImperaControl Members

        /// <summary>
        /// Exposes the button itself as its Control.
        /// </summary>
        public System.Windows.Forms.Control control
        {
            get { return this; }
        }

        #endregion

        #region IComeToLife Members

        public void ResetEvents()
        {
            // Any value reaches the remove accessor, which detaches the current click handler and
            // empties the slot.
            Click -= null;
            CustomToolTip = null;
            // Raised last, after the click handler and tooltip are cleared.
            InvokeOnResetEvent();
        }

        #endregion
    }

    #endregion
}
