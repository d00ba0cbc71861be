using System;
using AlriTia.Controls.Wall.Tech;
using UIInfrastructure.Strategies;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SimpleControls.Buttons
{
  ///  <summary>
  /// Класс предназначен для displayNameUsed created(returned from pool) if the conversation has one or more unseen changes (appears when the Collapsed/Expanded and LikesParticipated Buttons are hover).
  /// Класс предназначен для отображения созданного(взятого из пула) при наличии одного или более невиденных изменений в discussion
  /// (появляется при наведении курсора мыши на кнопки Свернуть/Развернуть обсуждение и на кнопку показа участников).
  ///  </summary>
    internal  class ExShowRecipientsOver: ExShowRecipients, IButton, IComeToLife, IHaveCustomTooltip
    {
        #region IButton Members

        public HotSpot2 CurrentOwner { get; set; }

        public bool IsTemp { get; set; }

        public string CustomToolTip { get; set; }

        public Control control
        {
            get { return this; }
        }

        /// <summary>
        /// Clears the Click handler and the custom tooltip before raising OnResetEvent, so
        /// listeners already see the button cleared. The MouseClick, LostFocus, MouseLeave and
        /// MouseWheel proxies keep their handlers.
        /// </summary>
        public void ResetEvents()
        {
            // The Click remove accessor ignores its argument and detaches whatever handler is
            // stored, so removing null drops the current one.
            Click -= null;
            CustomToolTip = null;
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
        // в использующем классе(ActionsBar) для работы с events с Semantic template
        // не получается подписаться/отписаться от events базового класса,  через " new"(пока не нашел( может быть и невозможно)) - компилятор ругается.
        // поэтому были созданы Proxy для использования в касе ActionsBar
        // добавлим события, которые нам пригодятся в нашем элементе управления

        private EventHandler ClickProxy;
        /// <summary>
        /// Keeps at most one handler. Each add first detaches the previous handler from the base
        /// event, so a second subscription replaces the first and nothing fires twice.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                base.Click -= ClickProxy;
                ClickProxy = value;
                base.Click += ClickProxy;
            }
            // Whatever value is passed, the stored handler is the one detached and forgotten.
            remove
            {
                base.Click -= ClickProxy;
                ClickProxy = null;
            }
        }

        public override void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }

        private MouseEventHandler MouseClickProxy;
        /// <summary>
        /// Same single-handler forwarding as Click, applied to MouseClick; LostFocus, MouseLeave
        /// and MouseWheel below follow the same rule.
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

        #region IComeToLife Members and metod here
        /// <summary>
        /// These explicit members pass straight through to the Control properties, so pool code
        /// working through IComeToLife moves, sizes and hides the real control.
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

        /// <summary>
        /// Only a setter is provided; reading bounds goes through Location and Size.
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
        /// <summary>
        /// Renders the control's current look into the caller's bitmap at atBounds.
        /// </summary>
        void IComeToLife.DrawToBitmap(Bitmap theBitmap, Rectangle atBounds)
        {
            DrawToBitmap(theBitmap, atBounds);
        }
        #endregion

    }
}
