/*
 * A picture box contract over IComeToLife with an image, a size mode, click events and loading
 * from a URL string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    public interface IPictureBox : IComeToLife
    {
        Image Image { get; set; }

        PictureBoxSizeMode SizeMode { get; set; }

        event EventHandler Click;
        event EventHandler DoubleClick;
        event MouseEventHandler MouseClick;

        void Load(string url);

        /// <summary>
        /// Runs a delegate with parameters and returns nothing, unlike the WinForms Invoke, which
        /// returns the delegate's result.
        /// </summary>
        void Invoke(Delegate d, params object[] parameters);
    }        
}
