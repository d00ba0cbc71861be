/*
 * Describes a command bar control wrapper that links an Office control, its parent sink helper and
 * a pane window.
 */
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace veltatra.Interop.Office
{
[ComVisible(false)]
public interface ICommandBarControlEx
{
MSOCommandBarControl Control{get;}
MSOCommandBarControlsSinkHelper Parent{get;}
veltatra.Windows.Panes.TPane Window{get;}
void OnUIActivate();
bool EnsureControl();
bool Accessible{get;}

}
}
