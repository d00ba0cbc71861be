/*
 * Extends ILabel with an IData element that is loaded together with an excluded ID and read back,
 * plus an AsLink flag and a link color.
 */
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;
using QuariVia.Data;

namespace AlriTia.Controls.Complex.Workspace
{
    public interface ISharedWithLinkControlOver : ILabel
    {        
        bool AsLink { get; set; }
        IData Element { get; }
        void LoadElement(IData element, long excludedID);
        Color LinkColor { get; set; }
    }
}
