/*
 * An IComeToLife element with text, a multiline flag and a TextChanged event.
 */
using System;

namespace AlriTia.Controls.Wall.Tech
{
    public interface ITextBox : IComeToLife
    {
        string Text { get; set; }
        bool Multiline { get; set; }

        event EventHandler TextChanged;
    }
}
