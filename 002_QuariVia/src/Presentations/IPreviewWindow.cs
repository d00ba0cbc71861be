/*
 * Window contract with a Close event and owner-aware Show and Hide.
 */
using System;
using System.Windows.Forms;

namespace QuariVia.Presentations
{
    public interface IPreviewWindow : IWin32Window
    {
        event EventHandler Close;
        void Show(IWin32Window Owner);
        void Hide();
    }
}
