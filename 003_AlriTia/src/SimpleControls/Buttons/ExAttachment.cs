/*
 * A fixed 16x16 attachment button built on ExBase, with normal, hover and pressed looks made from
 * three image resources. ExAttachmentOver extends it for IButton and IComeToLife. It hides Click,
 * MouseClick, LostFocus, MouseLeave and MouseWheel with events that keep at most one handler each,
 * so adding a handler replaces the previous one. ResetEvents detaches the Click handler and then
 * raises OnResetEvent. OnResetEvent's subscribers live in a delegate field that is updated with a
 * lock-free compare-and-swap loop. The IComeToLife members forward to the control's own Location,
 * Bounds, Size, Visible and DrawToBitmap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlriTia.Controls.Wall.Tech;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
	[ToolboxItem(true)]
	[DesignerCategory("AlriTia Buttons")]
	[Category("AlriTia Buttons")]
	[DisplayName("Custom Button - ExAttachment")]
	[Description("Custom Button - ExAttachment")]
	public class ExAttachment : ExBase
	{
		public ExAttachment()
		{
			InitializeComponent();

			Normal = new ExVisualState (FactoryBackgrounds.SimpleImage (More.GetImage ("Attachment.png")));
			Over = new ExVisualState (FactoryBackgrounds.SimpleImage (More.GetImage ("Attachment_Hover.png")));
			Down = new ExVisualState (FactoryBackgrounds.SimpleImage (More.GetImage ("Attachment_Down.png")));
			// Starts the button in its Normal state.
			Current = Normal;
		}

		/// <summary>
		/// This call is compiled against Control.Click. On an ExAttachmentOver, handlers added here
		/// therefore bypass its single-handler Click and are not detached by ResetEvents.
		/// </summary>
		public void RegisterToClick(EventHandler handler)
        {
			this.Click += handler;
		}

		/// <summary>
		/// Minimum and maximum sizes equal the size, so layout cannot stretch or shrink the button.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ExEdit";
			this.Size = new System.Drawing.Size(16, 16);
			this.MaximumSize = new System.Drawing.Size(16,16);
			this.MinimumSize = new System.Drawing.Size(16,16);
			this.ResumeLayout(false);
		}
	}

	[ToolboxItem(false)]
	internal class ExAttachmentOver : ExAttachment, IButton, IComeToLife
	{
        #region Reset Proxy

        /// <summary>
        /// Backing delegate for OnResetEvent. It is only replaced through CompareExchange and is
        /// copied to a local before it is invoked.
        /// </summary>
        private System.EventHandler ResetEventProxy;

        /// <summary>
        /// Goes through the hiding Click's remove accessor, which unhooks the current handler and
        /// clears ClickProxy. The MouseClick, LostFocus, MouseLeave and MouseWheel handlers stay
        /// attached.
        /// </summary>
        public void ResetEvents()
        {
            this.Click -= ClickProxy;
            // Raised after Click is detached, so subscribers run once the button no longer has a
            // click handler.
            this.InvokeOnResetEvent();
        }


        //OnResetEvent was regsiter in a proxy
        public event System.EventHandler OnResetEvent
        {
            add
            {
                System.EventHandler previous;
                System.EventHandler current = this.ResetEventProxy;
                // Each pass combines the new handler with a snapshot and publishes the result only
                // if the field still holds that snapshot. CompareExchange returns the value it
                // found, so a concurrent change makes current differ from previous and the loop
                // retries on the newer list.
                do
                {
                    previous = current;
                    System.EventHandler updated = (System.EventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.ResetEventProxy, updated, previous);
                }
                while (current != previous);
            }
            remove
            {
                System.EventHandler previous;
                System.EventHandler current = this.ResetEventProxy;
                // Same retry loop as add. Removing a handler that is not in the list leaves the
                // delegate unchanged and the loop exits after one pass.
                do
                {
                    previous = current;
                    System.EventHandler updated = (System.EventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.ResetEventProxy, updated, previous);
                }
                while (current != previous);
            }
        }
        private void InvokeOnResetEvent()
        {
            // The local copy keeps a concurrent unsubscribe between the null check and the call
            // from invoking null.
            System.EventHandler handler = this.ResetEventProxy;
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }
        #endregion


        #region IButton Members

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

        /// <summary>
        /// Exposes the button itself as the Control for IButton callers.
        /// </summary>
        public Control control
        {
            get { return this; }
        }

        #endregion

        #region Event proxys

        /// <summary>
        /// The one handler currently attached to base Click, or null.
        /// </summary>
        private EventHandler ClickProxy = null;
        /// <summary>
        /// Add unhooks the stored handler, stores the new one and hooks it, so Click never holds
        /// more than one handler. On the first add, subtracting the null proxy has no effect.
        /// Remove ignores its argument and detaches whatever handler is current. For example, after
        /// add A, add B and remove A, nothing is left attached.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                base.Click -= this.ClickProxy;
                this.ClickProxy = value;
                base.Click += this.ClickProxy;
            }
            remove
            {
                base.Click -= this.ClickProxy;
                this.ClickProxy = null;
            }
        }

        private MouseEventHandler MouseClickProxy = null;
        /// <summary>
        /// Same single-handler replacement as Click, applied to MouseClick.
        /// </summary>
        public new event MouseEventHandler MouseClick
        {
            add
            {
                base.MouseClick -= this.MouseClickProxy;
                this.MouseClickProxy = value;
                base.MouseClick += this.MouseClickProxy;
            }
            remove
            {
                base.MouseClick -= this.MouseClickProxy;
                this.MouseClickProxy = null;
            }
        }

        private EventHandler LostFocusEventProxy = null;
        /// <summary>
        /// Same single-handler replacement as Click, applied to LostFocus.
        /// </summary>
        public new event EventHandler LostFocus
        {
            add
            {
                base.LostFocus -= this.LostFocusEventProxy;
                this.LostFocusEventProxy = value;
                base.LostFocus += this.LostFocusEventProxy;
            }
            remove
            {
                base.LostFocus -= this.LostFocusEventProxy;
                this.LostFocusEventProxy = null;
            }
        }

        private EventHandler MouseLeaveEventProxy = null;
        /// <summary>
        /// Same single-handler replacement as Click, applied to MouseLeave.
        /// </summary>
        public new event EventHandler MouseLeave
        {
            add
            {
                base.MouseLeave -= this.MouseLeaveEventProxy;
                this.MouseLeaveEventProxy = value;
                base.MouseLeave += this.MouseLeaveEventProxy;
            }
            remove
            {
                base.MouseLeave -= this.MouseLeaveEventProxy;
                this.MouseLeaveEventProxy = null;
            }
        }

        private MouseEventHandler MouseWheelEventProxy = null;
        /// <summary>
        /// Same single-handler replacement as Click, applied to MouseWheel.
        /// </summary>
        public new event MouseEventHandler MouseWheel
        {
            add
            {
                base.MouseWheel -= this.MouseWheelEventProxy;
                this.MouseWheelEventProxy = value;
                base.MouseWheel += this.MouseWheelEventProxy;
            }
            remove
            {
                base.MouseWheel -= this.MouseWheelEventProxy;
                this.MouseWheelEventProxy = null;
            }
        }

        #endregion

        #region IComeToLife Members

        /// <summary>
        /// These are explicit interface implementations, reachable only through IComeToLife. Inside
        /// them, this.Location and the like resolve to the Control properties, so the accessors do
        /// not recurse.
        /// </summary>
        System.Drawing.Point AlriTia.Controls.Wall.Tech.IComeToLife.Location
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

        System.Drawing.Rectangle AlriTia.Controls.Wall.Tech.IComeToLife.Bounds
        {
            get { return Bounds; }
            set
            {
                this.Bounds = value;
            }
        }

        System.Drawing.Size AlriTia.Controls.Wall.Tech.IComeToLife.Size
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

        bool AlriTia.Controls.Wall.Tech.IComeToLife.Visible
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
        /// Forwards to Control.DrawToBitmap with the same bitmap and bounds.
        /// </summary>
        void AlriTia.Controls.Wall.Tech.IComeToLife.DrawToBitmap(System.Drawing.Bitmap bitmap, System.Drawing.Rectangle bounds)
        {
            this.DrawToBitmap(bitmap, bounds);
        }

        #endregion        
    }
}
