/*
 * An IComeToLife element with text, a checked state and a change event.
 */
using System;

namespace AlriTia.Controls.Wall.Tech
{
    public interface ICheckBox : IComeToLife
    {
        string Text { get; set; }
        bool Checked { get; set; }

        event EventHandler CheckStateChanged;
    }
}
