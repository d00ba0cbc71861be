using System.ComponentModel;
using System.Drawing;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// A small button with a down arrow (opens a drop-down list).
    /// </summary>
    [ToolboxItem(false)]
    public class ExDownArrowButton : ExBase
    {
        public ExDownArrowButton()
        {
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(Arrow(Color.DimGray)));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(Arrow(Color.Black)));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(Arrow(Color.Black)));
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(Arrow(Color.LightGray)));
            Size = new Size(12, 12);
            Current = Normal;
        }

        private static Bitmap Arrow(Color color)
        {
            var bitmap = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(color))
                g.FillPolygon(brush, new[] { new Point(2, 4), new Point(10, 4), new Point(6, 8) });
            return bitmap;
        }
    }
}
