/*
 * A sidebar control over IUseUIFacade with initialization, a handle, a location, a width, point
 * conversion, two standby forms and the last header element.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SideBar
{
    public interface ISideBarControl: IUseUIFacade
    {
        void InitSideBar();
        IntPtr Handle { get; }
        Point Location { get; }
        int Width { get; }
        Point PointToScreen(Point point);
        void StandBy();
        /// <summary>
        /// An overload of StandBy that also takes a title and standby text.
        /// </summary>
        void StandBy(string title, string standByText);

        QuariVia.Data.IBaseData LastHeaderElement { get; }
    }
}
