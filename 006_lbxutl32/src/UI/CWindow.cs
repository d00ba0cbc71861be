/*
 * Wraps a window handle as an IWin32Window owner: the active window by default, or a given handle,
 * replaced by the desktop window when it is not a window.
 */
using System;
using System.Windows.Forms;
namespace lbxutl32.UI
{
    public class CWindow : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle { get; private set; }
        public CWindow()
        {
            this.Handle = veltatra.WinAPI.USER32.GetActiveWindow();
        }
        public CWindow(IntPtr H) : this()
        {
            this.Handle = H;
            if (!veltatra.WinAPI.USER32.IsWindow(this.Handle)) this.Handle = veltatra.WinAPI.USER32.GetDesktopWindow();
        }
    }

}
