/*
 * Renders a solid fill with a one-pixel border into a bitmap the size of the bounds. The pen and
 * brush are created once in the constructor, reused on every update, and released in Dispose.
 */
using System.Diagnostics;
using System.Drawing;

namespace UIInfrastructure.Strategies
{
    [DebuggerStepThrough]
    internal class BackgroundBoundedFilledBox : Background {
        private readonly Brush brush;
        private readonly Pen pen;

        public BackgroundBoundedFilledBox(Color borderColor, Color insideColor)
        {
            pen = new Pen(borderColor);
            brush = new SolidBrush(insideColor);
        }

        protected override void UpdateBackgroundImage(Rectangle bounds)
        {
            // Bounds narrower or shorter than one pixel keep the previous image, because a Bitmap
            // needs positive dimensions.
            if (bounds.Width < 1 || bounds.Height < 1) {
                Debug.WriteLine("BackgroundBoundedFilledBox : invalid new bounds");
                return;
            };

            image.Dispose();
            image = new Bitmap(bounds.Width, bounds.Height);
            var graphics = Graphics.FromImage(image);

            try {
                graphics.FillRectangle(brush, bounds);
                // Reducing width and height by one keeps the right and bottom edges inside the
                // bitmap. For 100x30 bounds at the origin, the border runs from (0,0) to (99,29).
                graphics.DrawRectangle(pen, new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1));
            } finally {
                graphics.Dispose();
            }
        }

        public override void Dispose()
        {
            pen.Dispose();
            brush.Dispose();

            base.Dispose();
        }
    }
}
