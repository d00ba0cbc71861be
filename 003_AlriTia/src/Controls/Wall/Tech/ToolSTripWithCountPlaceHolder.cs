/*
 * Hot spot for ToolStripWithCount controls that deactivates when the mouse leaves. While
 * deactivating, it closes the strip's overflow drop-down before HotSpot2.Destruct redraws the
 * control into the buffer.
 */
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Controls.Wall.Tech2;

namespace AlriTia.Controls.Wall.Tech
{
internal class ToolSTripWithCountPlaceHolder:HotSpot2
{
    public ToolSTripWithCountPlaceHolder(WallDrawableGroup2 owner) : base(owner)
    {
        ControlType = typeof(ToolStripWithCount);
        DeactivateOnMouseLeave = true;
        Deactivating = OnDeactivating;
    }

    private void OnDeactivating(HotSpot2 spot)
    {
        // Spots with no bound, live control are skipped.
        if(spot == null || spot.IsDisposed || spot.Control == null|| spot.Control.control == null|| spot.Control.control.IsDisposed || spot.Control.control.Disposing)
            return;

        IToolStripWithCount strip = spot.Control as IToolStripWithCount;
        if(strip == null) return;
        strip.OverflowButton.DropDown.Close();
    }
}
}
