using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Controls;

namespace UIInfrastructure.StandAloneControls
{
    /// <summary>
    /// A WinForms control that hosts link controls: it paints them and routes its mouse events to them.
    /// </summary>
    public class LinkControlsContainerControl : UserControl, IHandleInvalidate
    {
        protected LinksContainer controlsContainer;

        public LinkControlsContainerControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            controlsContainer = new LinksContainer(new Point(0, 0), null, this, this);
        }

        public virtual void Draw(Graphics graphics)
        {
            controlsContainer.Draw(graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        public void InvalidateDoubleBuffered()
        {
            Invalidate();
        }
    }
}
