/*
 * Exposes a single read-only WinForms Control for sidebar content.
 */
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Data.Menus;
using AlriTia.Controls;
using AlriTia.Controls.Wall;

namespace AlriTia.Controls.SideBar
{
    public interface ISideBarContentControl
    {
        Control Control { get; }
    }
}
