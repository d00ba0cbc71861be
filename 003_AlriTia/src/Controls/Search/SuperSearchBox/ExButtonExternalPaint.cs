/*
 * A control leaves most of its painting to others. Each paint first raises PaintBackgroundEvent
 * with the pressed state, then draws the Background held in Current on top. Mouse down marks the
 * control pressed, and mouse up, leave or enter clear that state, each forcing an immediate
 * repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Search.SuperSearchBox
{
    [ToolboxItem(false)]
    public class ExButtonExternalPaint : Control
    {
        #region Events
        public EventHandler<PaintEventArgsWithState> PaintBackgroundEvent;
        #endregion

        #region Properties
        public Background Current { get; protected set; }
        /// <summary>
        /// Current must be assigned, through its protected setter, before Enabled changes or the
        /// first paint, because both read it.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e) { Current.Enabled = Enabled; base.OnEnabledChanged(e); }

        public bool IsMouseDown { get; private set; }


        #endregion



        public ExButtonExternalPaint()
        {
            MouseDown += OnMouseEventDown;
            MouseUp += OnMouseEventUp;
            // Leave and enter also clear the pressed state, so dragging off while the button is
            // held shows it released.
            MouseLeave += OnMouseEventUp;
            MouseEnter += OnMouseEventUp;
        }

        private void OnMouseEventDown(object sender, MouseEventArgs e)
        {
            IsMouseDown = true;
            Refresh();
        }

        private void OnMouseEventUp(object sender, EventArgs e)
        {
            IsMouseDown = false;
            Refresh();
        }

        

       

        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnPaint(PaintEventArgs e)
        {
            if (PaintBackgroundEvent != null)
                PaintBackgroundEvent(this, new PaintEventArgsWithState { IsMouseDown = IsMouseDown, PE = e });

            Current.Draw(e.Graphics, e.ClipRectangle);
        }



        public class PaintEventArgsWithState : EventArgs
        {
            public bool IsMouseDown { get; set; }
            public PaintEventArgs PE { get; set; }
        }
    }
}
