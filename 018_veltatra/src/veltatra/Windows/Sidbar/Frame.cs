/*
 * Draws a caption strip across the top of a container control and turns mouse activity over it
 * into collapse, expand and close requests. Each mouse down, move and up builds a FrameCaption to
 * map the pointer position to a TGripAction, stores it through SetGripAction, and repaints at once
 * so the caption shows the part under the pointer. On mouse up with the left button released, the
 * stored action is passed to the owning OLSidebar if the matching Enable flag in Properties allows
 * it. Layout comes from the FrameSpecs held in Properties, whose version metrics become the
 * control's Padding during construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.Office.Outlook;
using veltatra.WinAPI;
using veltatra.Windows.Splt;

namespace veltatra.Windows.Sidbar
{
    [ComVisible(false)]
    public partial class Frame : ContainerControl
    {
        /// <summary>
        /// Receives collapse and show requests; it stays null when the one-argument constructor is
        /// used, which makes RequestCollapse and RequestVisible do nothing.
        /// </summary>
        private readonly OLSidebar _sidebar;
        private bool _popUpMode;
        /// <summary>
        /// Last part of the caption found under the pointer; UpdateCursor and OnFrameMouseUp both
        /// act on it.
        /// </summary>
        private TGripAction _gripAction;
        private IContainer components;
        public FrameSpecs Properties;
        internal TSplt32 splitter;
        private bool _dragging;

        public Frame(OLSidebar obj, bool popUpMode)
            : this(popUpMode)
        {
            // The chained constructor has already parented the splitter to this frame through
            // AttachSplitter; this line moves it to the sidebar, so reversing the order would
            // leave it on the frame.
            _sidebar = obj;
            splitter.Parent = obj;
        }

        public Frame(bool popUpMode)
        {
            InitializeComponent();
            InitializeStyles();
            SetPopUpMode(popUpMode);
            // Must run after InitializeComponent, because Properties is only created there.
            ApplyVersionLayout();
            AttachSplitter();
        }

        #region Grip

        private TGripAction GetGripAction()
        {
            return _gripAction;
        }

        private void SetGripAction(TGripAction value)
        {
            if (value == _gripAction)
            {
                return;
            }

            // While a drag is in progress and the stored action is Drag, the action stays Drag,
            // but the caption still repaints and the cursor is still refreshed.
            if (!IsDragging() || _gripAction != TGripAction.Drag)
            {
                _gripAction = value;
            }

            // Invalidate followed by Update paints the caption now instead of waiting for the next
            // queued paint message.
            Invalidate(false);
            Update();

            if (IsPopUpMode()) return;
            UpdateCursor();
        }

        internal bool IsPopUpMode()
        {
            return _popUpMode;
        }

        internal void SetPopUpMode(bool value)
        {
            // Only a real change counts; since the field starts false, the constructor passing
            // false does nothing and passing true calls OnPopUpModeEntered.
            if (_popUpMode == value) return;
            _popUpMode = value;
            if (value)
            {
                OnPopUpModeEntered();
            }
        }

        private bool IsDragging()
        {
            return _dragging;
        }

        private void SetDragging(bool value)
        {
            _dragging = value;
        }

        #endregion
        
        #region Properties

        public override string Text
        {
            get
            {
                // A null Caption, as InitializeComponent sets it, reads back as an empty string.
                return Properties.Caption ?? string.Empty;
            }
            set
            {
                Properties.Caption = value;    
            }
        }

        #endregion
        
        #region Requests

        public void RequestCollapse(bool fCollapse)
        {
            if (_sidebar != null)
            {
                _sidebar.Collapse(fCollapse);
            }
        }

        public void RequestVisible(bool fVisible)
        {
            if (_sidebar != null)
            {
                _sidebar.Show(fVisible);
            }
        }

        #endregion

        #region Internals

        private void HitTest(MouseEventArgs msg)
        {
            HitTest(msg.X, msg.Y);
        }

        private void HitTest(int lpl)
        {
            HitTest(BTFLD.LoWord(lpl), BTFLD.HiWord(lpl));
        }

        private void HitTest(int x, int y)
        {
            // A FrameCaption is created for each hit test and disposed right after, so none is
            // kept between mouse events.
            using (var caption = new FrameCaption(this))
            {
                SetGripAction(caption.HitTest(x, y));
            }
        }

        #endregion

        #region Events

        private void UpdateCursor()
        {
            switch (GetGripAction())
            {
                case TGripAction.Close:
                    // The hand cursor appears only where a click would act: the same Enable flags
                    // gate the requests in OnFrameMouseUp, so a disabled button shows the arrow.
                    Cursor = Properties.EnableClose ? Cursors.Hand : Cursors.Arrow;
                    break;
                case TGripAction.Expand:
                    Cursor = Properties.EnableCollapse ? Cursors.Hand : Cursors.Arrow;
                    break;
                case TGripAction.Collapes:
                    Cursor = Properties.EnableCollapse ? Cursors.Hand : Cursors.Arrow;
                    break;
                default:
                    Cursor = Cursors.Arrow;
                    break;
            }
        }

        private void OnFrameMouseUp(object c, MouseEventArgs e)
        {
            // The action is recomputed at the release point, so the request follows whatever part
            // lies under the pointer on release, not where the press happened.
            HitTest(e);
            Invalidate(false);
            Update();

            // Control.MouseButtons is the live button state; if the left button is still held, no
            // request is made.
            if ((MouseButtons & MouseButtons.Left) != 0) return;

            switch (GetGripAction())
            {
                case TGripAction.Collapes:
                    if (!Properties.EnableCollapse) break;
                    RequestCollapse(true);
                    break;
                case TGripAction.Expand:
                    if (!Properties.EnableCollapse) break;
                    RequestCollapse(false);
                    break;
                case TGripAction.Close:
                    if (!Properties.EnableClose) break;
                    RequestVisible(false);
                    break;
            }
        }

        private void OnFrameMouseMove(object c, MouseEventArgs e)
        {
            HitTest(e);
        }

        #endregion

        #region Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var caption = new FrameCaption(this))
            {
                FramePainter.DrawCaption(caption, e.Graphics, Properties.Caption, false);
            }
        }
        
        private void OnPopUpModeEntered()
        {
        }

        private void InitializeStyles()
        {
            // User-drawn, double-buffered painting with a full repaint on resize, so the caption
            // is redrawn in one piece whenever the frame changes size.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
        }

        private void ApplyVersionLayout()
        {
            Properties.ApplyVersionMetrics();
            // Padding keeps docked child controls clear of the caption strip; for example, the
            // Outlook 2007 metrics give Padding(1, 28, 1, 0).
            Padding = Properties.Padding;
            if (DesignMode)
            {
                // In the designer the frame gets a preview size: with DefaultSize 234 and Top 28
                // it becomes 234 by 56.
                Size = new Size(Properties.DefaultSize, 2 * Properties.Top);
            }
        }

        private void AttachSplitter()
        {
            splitter.Parent = this;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // components owns Properties and splitter, so both are disposed with the
                    // frame.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Top set to 0 here is overwritten by ApplyVersionMetrics, and Width 255 replaces the 234
        /// default from FrameSpecs without raising its changed flag, since Visible is still false.
        /// The SizeChanged handler hides the first child control while Properties.Collapsed is
        /// true, and MouseEnter and MouseLeave reset the grip action to Normal.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Properties = new FrameSpecs(components);
            splitter = new TSplt32(components);
            SuspendLayout();

            Properties.Caption = null;
            Properties.Height = 0;
            Properties.Top = 0;
            Properties.Width = 255;
            splitter.Parent = null;

            SizeChanged += (c, e) =>
                               {
                                   if (Controls.Count <= 0) return;
                                   var expanded = !Properties.Collapsed;
                                   
                                   if (Controls[0].Visible != expanded)
                                   {
                                       Controls[0].Visible = expanded;
                                   }
                               };

            MouseDown += (c, e) =>
                             {
                                 HitTest(e);
                                 Invalidate(false);
                                 Update();
                             };

            MouseEnter += (c, e) => SetGripAction(TGripAction.Normal);

            MouseLeave += (c, e) => SetGripAction(TGripAction.Normal);

            MouseMove += OnFrameMouseMove;
            MouseUp += OnFrameMouseUp;
            ResumeLayout(false);
        }
    }
}
