/*
 * An IComeToLife element that adds only a Click event.
 */
using System;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls
{
    public interface IActionButton : IComeToLife
    {
        event EventHandler Click;
    }
}
