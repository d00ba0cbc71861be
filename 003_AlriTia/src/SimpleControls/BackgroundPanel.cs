using System.Windows.Forms;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls
{
    /// <summary>
    /// A container that paints its Background (when set) over its whole client area. The
    /// background is not disposed with the panel: backgrounds are often shared.
    /// </summary>
    public class BackgroundPanel : ContainerControl
    {
        private Background background;

        public BackgroundPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Background Background
        {
            get { return background; }
            set
            {
                background = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (background != null && ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
                background.Draw(e.Graphics, ClientRectangle);
        }
    }
}
