/*
 * A button whose mode can be set directly or toggled, with a Click event.
 */
using System;

namespace AlriTia.Controls.Wall.Tech
{
    public interface IDualModeButton : IComeToLife
    {
        void ToggleSet();
        void Set(bool mode);
        event EventHandler Click;
    }
}
