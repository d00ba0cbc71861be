/*
 * Exposes whether a parent can close on deactivation, plus a settable hold flag.
 */
using AlriTia.Controls.Wall.Tech;
using QuariVia.Data;

namespace AlriTia.Controls.Tagging
{
    public interface IDialogPaneProxy
    {
        bool CanParentCloseOnDeactivate { get; }
        bool HoldCloseOnDeactivate { get; set; }
    }
}
