using System;
using veltatra.WinAPI;

namespace veltatra.Windows.Splt
{
    public static partial class TSpltHelper
    {
        /// <summary>Window procedure of the splitter window: follows the mouse, applies the size on release, paints the canvas.</summary>
        static IntPtr _WndProc_(IntPtr hWnd, WM msg, UIntPtr wParam, IntPtr lParam)
        {
            short x = (short)((long)lParam & 0xFFFF), y = (short)(((long)lParam >> 16) & 0xFFFF);
            switch ((uint)msg)
            {
                case 0x0200: SpltWndMoveTo(hWnd, x, y); break;            // WM_MOUSEMOVE
                case 0x0202:                                               // WM_LBUTTONUP
                    SpltWndSizeTo(hWnd, x, y);
                    FLAG_SPLTMODE_ON = false;
                    USER32.DestroyWindow(hWnd);
                    Handle = IntPtr.Zero;
                    break;
                case 0x000F: return SpltWndPaint(hWnd);                   // WM_PAINT
            }
            return IntPtr.Zero;
        }
    }

    /// <summary>The Word/Opus document frame (document mode).</summary>
    public static class OpusFrame
    {
        public static bool IsOpusWindow() => veltatra.Interop.Documents.TDocAppHost.Current != null;
    }
}
