/*
 * A label contract that combines IComeToLife and a custom tooltip with text, auto-size,
 * right-to-left and foreground color.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    public interface ILabel : IComeToLife, IHaveCustomTooltip
    {
        string Text { get; set; }
        bool AutoSize { get; set; }
        RightToLeft RightToLeft { get; set; }
        Color ForeColor { get; set; }
    }
}
