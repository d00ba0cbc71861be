using System.Drawing;

namespace AlriTia.Controls.Wall.Tech2
{
    /// <summary>
    /// The time-line column at the left of the wall items: a shaded strip of Width pixels, with
    /// an optional text (the item's time and date) written in it.
    /// </summary>
    public class WallLeftMargin
    {
        public int Width { get; set; } = 44;
        private static readonly Color BackColor = Color.FromArgb(240, 244, 250);
        private static readonly Font TextFont = new Font("Segoe UI", 7F);

        public void Draw(Graphics g, Rectangle bounds)
        {
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, new Rectangle(bounds.Left, bounds.Top, Width, bounds.Height));
        }

        public void Draw(Graphics g, Rectangle bounds, string text)
        {
            Draw(g, bounds);
            using (var brush = new SolidBrush(Color.Gray))
            using (var format = new StringFormat { Alignment = StringAlignment.Center })
                g.DrawString(text, TextFont, brush, new RectangleF(bounds.Left, bounds.Top + 4, Width, bounds.Height - 4), format);
        }
    }
}
