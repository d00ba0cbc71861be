/*
 * Extends IComeToLife with an IShareWith element that is loaded through a method and read back,
 * plus a settable AsLink flag.
 */
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;
using QuariVia.Data;

namespace AlriTia.Controls.Complex.Workspace
{
    public interface ISharedWithControlOver : IComeToLife
    {
        bool AsLink { get; set; }
        IShareWith Element { get; }
        void LoadElement(IShareWith element);
    }
}
