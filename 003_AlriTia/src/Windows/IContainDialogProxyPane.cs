/*
 * Exposes a settable dialog pane proxy for the containing window.
 */
using AlriTia.Controls.Tagging;

namespace AlriTia.Windows
{
    public interface IContainDialogProxyPane
    {
        IDialogPaneProxy Proxy { get; set; }
    }
}
