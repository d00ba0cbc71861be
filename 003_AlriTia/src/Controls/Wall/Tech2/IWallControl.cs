/*
 * Exposes a wall's hot spots manager, its NiceTree4 tree and its item extender.
 */
using AlriTia.Controls.Wall;
using AlriTia.Controls.Complex;

namespace AlriTia.Controls.Wall.Tech2
{
    public interface IWallControl
    {          
        AlriTia.Controls.Wall.Tech.HotSpotsManager HotSpotsManager { get; }
        NiceTree4 Tree { get; }
        IWallItemExtender Extender { get; }
    }
}
