/*
 * An IComeToLife element with settable text plus Click and MouseClick events.
 */
using System;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    public interface IButton : IComeToLife
    {
        string Text { get; set; }

        event EventHandler Click;
        event MouseEventHandler MouseClick;
    }
}
