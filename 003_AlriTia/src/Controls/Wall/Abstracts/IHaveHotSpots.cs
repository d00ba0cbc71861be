/*
 * Internal contract for an object carrying a settable list of HotSpot2 entries.
 */
using System.Collections.Generic;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.Abstracts
{
    interface IHaveHotSpots
    {
       List<HotSpot2> HotSpots { get; set; }
    }
}
