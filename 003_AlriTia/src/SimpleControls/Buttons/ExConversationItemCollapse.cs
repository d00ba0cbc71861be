/*
 * Builds a fixed 16x16 collapse-discussion button whose normal, hover and pressed looks come from
 * three images. The internal Over subclass is a variant that a HotSpot2 owner can hand out and
 * take back. It keeps an owner and a temporary flag, and ResetEvents clears its click handler and
 * raises OnResetEvent. It replaces Click, MouseClick, LostFocus, MouseLeave and MouseWheel with
 * single-handler proxies: adding a handler detaches the previous one. Its IComeToLife members pass
 * straight through to the control's own position, size, visibility and drawing.
 */
using System.ComponentModel;
using AlriTia.Controls.Wall.Tech;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// Кнопка "Сворачивания обсуждения" (в информация о обсуждении)
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class ExConversationItemCollapse : Abstracts.ExBase
    {
        public ExConversationItemCollapse()
        {
            InitializeComponent();
            Normal = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ConversationCollapse.png")));
            Over = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ConversationCollapse_Hover.png")));
            Down = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ConversationCollapse_Down.png")));
            // Assigned after the three states exist, so the button starts out showing the same
            // Normal instance.
            Current = Normal;
        }

        /// <summary>
        /// Inside this class, this.Click resolves to Control.Click, not to the Over subclass's
        /// proxy. Handlers added through this method therefore pile up and are not removed by
        /// ResetEvents.
        /// </summary>
        public void RegisterToClick(EventHandler handler)
        {
            this.Click += handler;
        }
        #region Match With View 15/12/2015
        /// <summary>
        /// Size, MinimumSize and MaximumSize are all 16x16, so layout code cannot stretch or shrink
        /// the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExConversationItemCollapse";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new Size(16, 16);
            this.MinimumSize = new Size(16, 16);
            this.ResumeLayout(false); 

        } 
        #endregion
    }

    /// <summary>
    /// Класс предназначен для displayNameUsed created(returned from pool) if the conversation has one or more unseen changes (appears when the Expanded/Collapsed Button is hovered).
    /// Класс предназначен для отображения созданного(взятого из пула) при наличии одного или более невиденных изменений в discussion 
    /// (появляется при наведении курсора мыши на кнопку Свернуть/Развернуть обсуждение).
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    internal class ExConversationItemCollapseOver : ExConversationItemCollapse, IButton, IComeToLife
    {
        #region IButton Members

        public HotSpot2 CurrentOwner { get; set; }

        public bool IsTemp { get; set; }

        public Control control
        {
            get { return this; }
        }

        public void ResetEvents()
        {
            // The null argument is ignored. This runs the proxy's remove accessor, which detaches
            // whatever handler is stored. Only Click is cleared; the other proxies keep their
            // handlers.
            Click -= null;
            InvokeOnResetEvent();
        }

        public event EventHandler OnResetEvent;

        private void InvokeOnResetEvent()
        {
            if (OnResetEvent != null)
                OnResetEvent(this, EventArgs.Empty);
        }
        #endregion

        #region event forwarding Proxy
        private EventHandler ClickProxy;
        /// <summary>
        /// Holds at most one handler. For example, adding A and then B leaves only B attached.
        /// Removing any handler, even one never added, clears the stored one. The previous handler
        /// is removed before the new one is stored, so a re-add never attaches a delegate twice.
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
                // The given value is not compared. The current proxy is detached and the slot is
                // emptied.
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
        }

        private MouseEventHandler MouseClickProxy;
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
        /// Uses the same one-slot pattern as Click, although this declaration has no new modifier.
        /// </summary>
        public event EventHandler LostFocus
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
        #endregion

        #region IComeToLife Members
        /// <summary>
        /// Explicit implementations, reachable only through an IComeToLife reference. They read and
        /// write the real control's Location, Bounds, Size and Visible, so changes through the
        /// interface move or show the button itself.
        /// </summary>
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
        /// <summary>
        /// Renders the live control into the caller's bitmap at the given rectangle.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap theBitmap, Rectangle atBounds)
        {
            DrawToBitmap(theBitmap, atBounds);
        } 
        #endregion

    }
}
