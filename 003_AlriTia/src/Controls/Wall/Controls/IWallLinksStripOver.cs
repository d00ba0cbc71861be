/*
 * Extends IComeToLife with loading any number of link items, a line width and a flag for
 * separating items.
 */
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.Controls
{
    public interface IWallLinksStripOver : IComeToLife
    {
        void LoadItems(params WallLinksStrip.IWallLinkItem[] items);
        int LineWidth { get; set; }
        bool SeperateItems { get; set; }
    }
}
