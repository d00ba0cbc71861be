/*
 * The base contract for wall control wrappers. It covers location, bounds, size, color, temp and
 * visibility members; focus, leave and wheel events; rendering into a bitmap; a HotSpot2 owner;
 * the underlying WinForms Control; and a ResetEvents method with a matching OnResetEvent event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    public interface IComeToLife
    {
        #region Designable

        Point Location { get; set; }
        Rectangle Bounds { get; set; }
        Size Size { get; set; }
        Color BackColor { get; set; }
        bool IsTemp { get; set; }
        bool Visible { get; set; }

        event EventHandler LostFocus;
        event EventHandler MouseLeave;
        event MouseEventHandler MouseWheel;

        #endregion

        void DrawToBitmap(Bitmap buffer, Rectangle rect);

        HotSpot2 CurrentOwner { get; set; }

        Control control { get; } 

        void ResetEvents();

        event EventHandler OnResetEvent;

        /// <summary>
        /// Reports whether calls must be marshalled to the owning UI thread, as WinForms controls
        /// require.
        /// </summary>
        bool InvokeRequired { get; }
    }       
}
