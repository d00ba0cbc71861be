/*
 * Exposes a settable custom tooltip string for an implementing control.
 */
namespace AlriTia.Controls.Wall.Tech
{
    public interface IHaveCustomTooltip
    {
        string CustomToolTip { get; set; }
    }
}
