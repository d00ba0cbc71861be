using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    /// <summary>
    /// Base of the image buttons: the control paints the Background of its Current visual state,
    /// and the mouse switches Current between Normal, Over and Down (Disabled while the control
    /// is disabled). The control owns its states: a replaced state is disposed, unless another
    /// slot still holds it.
    /// </summary>
    public class ExBase : UserControl
    {
        private IExVisualState normal;
        private IExVisualState over;
        private IExVisualState down;
        private IExVisualState disabled;
        private IExVisualState current;

        /// <summary>
        /// When false, a replaced state is not disposed: subclasses that swap between state sets
        /// they keep themselves (dual-mode buttons) clear it.
        /// </summary>
        protected bool disposePropertyOnVisualChange = true;

        public ExBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            MouseEnter += SetOver;
            MouseLeave += SetNormal;
            MouseDown += SetDown;
            MouseUp += SetUp;
        }

        public IExVisualState Normal
        {
            get { return normal; }
            set { Replace(ref normal, value); }
        }

        public IExVisualState Over
        {
            get { return over; }
            set { Replace(ref over, value); }
        }

        public IExVisualState Down
        {
            get { return down; }
            set { Replace(ref down, value); }
        }

        public IExVisualState Disabled
        {
            get { return disabled; }
            set { Replace(ref disabled, value); }
        }

        /// <summary>
        /// The state painted now.
        /// </summary>
        public IExVisualState Current
        {
            get { return current; }
            set
            {
                current = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draws a focus rectangle while the control has the focus.
        /// </summary>
        public bool ShowFocus { get; set; }

        private void Replace(ref IExVisualState slot, IExVisualState value)
        {
            IExVisualState old = slot;
            slot = value;
            if (old == null || ReferenceEquals(old, value))
                return;
            if (ReferenceEquals(current, old))
                current = value;
            if (disposePropertyOnVisualChange && !IsHeld(old))
                old.Dispose();
            Invalidate();
        }

        private bool IsHeld(IExVisualState state)
        {
            return ReferenceEquals(state, normal) || ReferenceEquals(state, over)
                || ReferenceEquals(state, down) || ReferenceEquals(state, disabled);
        }

        protected virtual void SetNormal(object sender, EventArgs e)
        {
            Current = Enabled ? Normal : (Disabled ?? Normal);
        }

        protected virtual void SetOver(object sender, EventArgs e)
        {
            if (Enabled)
                Current = Over ?? Normal;
        }

        protected virtual void SetDown(object sender, MouseEventArgs e)
        {
            if (Enabled && e.Button == MouseButtons.Left)
                Current = Down ?? Over ?? Normal;
        }

        protected virtual void SetUp(object sender, MouseEventArgs e)
        {
            if (Enabled)
                Current = ClientRectangle.Contains(e.Location) ? (Over ?? Normal) : Normal;
        }

        public void PerformClick()
        {
            if (Enabled)
                OnClick(EventArgs.Empty);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            SetNormal(this, e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (ShowFocus)
                Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (ShowFocus)
                Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (current != null && current.Background != null && Width > 0 && Height > 0)
                current.Background.Draw(e.Graphics, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ShowFocus && Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                var states = new[] { normal, over, down, disabled };
                normal = over = down = disabled = current = null;
                for (int i = 0; i < states.Length; i++)
                    if (states[i] != null && Array.IndexOf(states, states[i]) == i)
                        states[i].Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
