using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace veltatra.WinAPI
{
    public delegate void _UNLOAD(Csbcls sender);
    public delegate void _PEEK(IntPtr hWnd, WM msg, UIntPtr wParam, IntPtr lParam, ref bool handled, ref int result);

    public enum WM : uint { WM_DESTROY = 0x0002, WM_WINDOWPOSCHANGING = 0x0046, WM_WINDOWPOSCHANGED = 0x0047, WM_NCDESTROY = 0x0082 }
    [Flags] public enum SWP : uint
    {
        SWP_NOSIZE = 0x1, SWP_NOMOVE = 0x2, SWP_NOZORDER = 0x4, SWP_NOACTIVATE = 0x10, SWP_SHOWWINDOW = 0x40, SWP_HIDEWINDOW = 0x80,
        SWP_NOSENDCHANGING = 0x400, SWP_ASYNCWINDOWPOS = 0x4000,
        NOSIZE = SWP_NOSIZE, NOZORDER = SWP_NOZORDER, NOACTIVATE = SWP_NOACTIVATE, ASYNCWINDOWPOS = SWP_ASYNCWINDOWPOS,
    }
    public enum SW { SW_HIDE = 0, SW_SHOW = 5 }
    [Flags] public enum WS_EX : uint { NOPARENTNOTIFY = 0x4, NOACTIVATE = 0x08000000 }
    [Flags] public enum WNDSTYLE : uint { CHILDWINDOW = 0x40000000, VISIBLE = 0x10000000 }
    [Flags] public enum CS : uint { VREDRAW = 0x1, HREDRAW = 0x2 }
    public enum GWL_EXSTYLE { GWL_WNDPROC = -4 }

    public struct RECT { public int left, top, right, bottom; }
    public struct POINT { public int x, y; }
    public struct WINDOWPOS { public IntPtr hwnd, hwndInsertAfter; public int x, y, cx, cy; public SWP flags; }
    public struct WINDOWPLACEMENT { public uint dwLength, flags, showCmd; public POINT ptMinPosition, ptMaxPosition; public RECT rcNormalPosition; }
    public struct CREATESTRUCT { public IntPtr lpCreateParams, hInstance, hMenu, hwndParent; public int cy, cx, y, x; public int style; public IntPtr lpszName, lpszClass; public uint dwExStyle; }
    public struct CBT_MOUSEHOOKSTRUCT { public POINT pt; public IntPtr hwnd; public uint wHitTestCode; public IntPtr dwExtraInfo; }
    public struct PAINTSTRUCT { public IntPtr hdc; public bool fErase; public RECT rcPaint; public bool fRestore, fIncUpdate; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] rgbReserved; }
    public struct WNDCLASS { public CS style; public USER32.LPWNDPROC lpfnWndProc; public int cbClsExtra, cbWndExtra; public IntPtr hInstance, hIcon, hCursor, hbrBackground; public string lpszMenuName, lpszClassName; }
    public struct WIN32_FILE_ATTRIBUTE_DATA { public FileAttributes dwFileAttributes; public long ftCreationTime, ftLastAccessTime, ftLastWriteTime; public uint nFileSizeHigh, nFileSizeLow; }

    /// <summary>
    /// user32 stand-in: user32 is not present here, so each call works on the WinForms control that owns
    /// the handle (bounds, parent, visibility, painting); a window's class is the control's Name; work only Windows
    /// itself can do (registering classes, subclassing, foreign windows) does nothing.
    /// </summary>
    public static class USER32
    {
        public delegate IntPtr LPWNDPROC(IntPtr hWnd, WM msg, UIntPtr wParam, IntPtr lParam);

        static Control C(IntPtr h) => h == IntPtr.Zero ? null : Control.FromHandle(h);
        public static bool IsWindow(IntPtr h) { var c = C(h); return c != null && !c.IsDisposed; }
        public static bool IsWindowVisible(IntPtr h) => C(h)?.Visible ?? false;
        public static IntPtr GetParent(IntPtr h) => C(h)?.Parent?.Handle ?? IntPtr.Zero;
        public static IntPtr GetActiveWindow() => Form.ActiveForm?.Handle ?? IntPtr.Zero;
        public static IntPtr GetDesktopWindow() => IntPtr.Zero;
        public static IntPtr SetParent(IntPtr child, IntPtr parent)
        {
            var c = C(child); if (c == null) return IntPtr.Zero;
            IntPtr old = c.Parent?.Handle ?? IntPtr.Zero; c.Parent = C(parent); return old;
        }
        /// <summary>A child window of a class after the one given: the child control named by the class name.</summary>
        public static IntPtr FindWindowEx(IntPtr parent, IntPtr after, string className, IntPtr windowName)
        {
            bool past = after == IntPtr.Zero;
            var c = C(parent);
            if (c != null)
                foreach (Control x in c.Controls)
                    if (past && x.Name == className) return x.Handle; else past |= x.IsHandleCreated && x.Handle == after;
            return IntPtr.Zero;
        }
        /// <summary>A child window of a class titled windowName (any title when null): the named child control with that Text.</summary>
        public static IntPtr FindWindowEx(IntPtr parent, IntPtr after, string className, string windowName)
        {
            for (IntPtr h = FindWindowEx(parent, after, className, IntPtr.Zero); h != IntPtr.Zero; h = FindWindowEx(parent, h, className, IntPtr.Zero))
                if (windowName == null || C(h).Text == windowName) return h;
            return IntPtr.Zero;
        }
        public static bool SetWindowPos(IntPtr h, IntPtr after, int x, int y, int cx, int cy, SWP flags)
        {
            var c = C(h); if (c == null) return false;
            if ((flags & SWP.SWP_NOMOVE) == 0) c.Location = new Point(x, y);
            if ((flags & SWP.SWP_NOSIZE) == 0) c.Size = new Size(cx, cy);
            if ((flags & SWP.SWP_SHOWWINDOW) != 0) c.Visible = true;
            if ((flags & SWP.SWP_HIDEWINDOW) != 0) c.Visible = false;
            return true;
        }
        public static bool MoveWindow(IntPtr h, int x, int y, int w, int hh, bool repaint) => SetWindowPos(h, IntPtr.Zero, x, y, w, hh, SWP.SWP_NOZORDER);
        public static bool ShowWindow(IntPtr h, SW cmd) { var c = C(h); if (c == null) return false; bool was = c.Visible; c.Visible = cmd != SW.SW_HIDE; return was; }
        public static bool UpdateWindow(IntPtr h) { var c = C(h); c?.Update(); return c != null; }
        public static bool InvalidateRect(IntPtr h, IntPtr rect, bool erase) { var c = C(h); c?.Invalidate(); return c != null; }
        public static bool LockWindowUpdate(IntPtr h) => true;
        static Point Map(IntPtr from, IntPtr to, Point p)
        {
            var f = C(from); var t = C(to);
            if (f != null) p = f.PointToScreen(p);
            return t != null ? t.PointToClient(p) : p;
        }
        public static int MapWindowPoints(IntPtr from, IntPtr to, ref Point pt, int n) { pt = Map(from, to, pt); return 0; }
        public static int MapWindowPoints(IntPtr from, IntPtr to, ref POINT pt, int n) { var p = Map(from, to, new Point(pt.x, pt.y)); pt.x = p.X; pt.y = p.Y; return 0; }
        public static int MapWindowPoints(IntPtr from, IntPtr to, ref Rectangle rc, int n) { rc.Location = Map(from, to, rc.Location); return 0; }
        public static int MapWindowPoints(IntPtr from, IntPtr to, ref RECT rc, int n)
        {
            var a = Map(from, to, new Point(rc.left, rc.top)); var b = Map(from, to, new Point(rc.right, rc.bottom));
            rc.left = a.X; rc.top = a.Y; rc.right = b.X; rc.bottom = b.Y; return 0;
        }
        public static bool PtInRect(ref RECT rc, POINT pt) => pt.x >= rc.left && pt.x < rc.right && pt.y >= rc.top && pt.y < rc.bottom;
        public static bool GetWindowPlacement(IntPtr h, ref WINDOWPLACEMENT wp)
        {
            var c = C(h); if (c == null) return false;
            wp.rcNormalPosition = new RECT { left = c.Left, top = c.Top, right = c.Right, bottom = c.Bottom }; return true;
        }
        public static IntPtr SetWindowLongA(IntPtr h, GWL_EXSTYLE i, LPWNDPROC proc) => IntPtr.Zero;
        public static IntPtr SetWindowLongW(IntPtr h, GWL_EXSTYLE i, LPWNDPROC proc) => IntPtr.Zero;
        public static IntPtr SetWindowLongA(IntPtr h, GWL_EXSTYLE i, IntPtr proc) => IntPtr.Zero;
        public static IntPtr SetWindowLongW(IntPtr h, GWL_EXSTYLE i, IntPtr proc) => IntPtr.Zero;
        public static IntPtr CallWindowProcA(IntPtr proc, IntPtr h, WM msg, UIntPtr w, IntPtr l) => IntPtr.Zero;
        public static IntPtr CallWindowProcW(IntPtr proc, IntPtr h, WM msg, UIntPtr w, IntPtr l) => IntPtr.Zero;
        public static short RegisterClass(ref WNDCLASS wc) => 0;
        public static IntPtr CreateWindowEx(WS_EX ex, string cls, IntPtr name, WNDSTYLE style, int x, int y, int w, int h, IntPtr parent, IntPtr menu, IntPtr inst, IntPtr param) => IntPtr.Zero;
        public static bool DestroyWindow(IntPtr h) { var c = C(h); c?.Dispose(); return c != null; }
        public static IntPtr SetCapture(IntPtr h) { var c = C(h); if (c != null) c.Capture = true; return IntPtr.Zero; }
        public static IntPtr BeginPaint(IntPtr h, ref PAINTSTRUCT ps) => IntPtr.Zero;
        public static bool EndPaint(IntPtr h, ref PAINTSTRUCT ps) => true;
    }

    /// <summary>gdi32 stand-in: device-context work is Windows' own and does nothing; PaintInterpolationBrush paints with GDI+.</summary>
    public static class GDI32
    {
        public static bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr src, int x1, int y1, uint rop) => false;
        public static IntPtr CreateCompatibleDC(IntPtr hdc) => IntPtr.Zero;
        public static IntPtr SelectObject(IntPtr hdc, IntPtr obj) => IntPtr.Zero;
        public static bool DeleteObject(IntPtr obj) => obj != IntPtr.Zero;
        public static bool DeleteDC(IntPtr hdc) => hdc != IntPtr.Zero;
        public static IntPtr GetStockObject(int i) => IntPtr.Zero;
        /// <summary>Fills the control with a vertical gradient: lighter when hot, darker when pressed.</summary>
        public static void PaintInterpolationBrush(Control c, Graphics g, bool hot, bool down)
        {
            if (c.Width <= 0 || c.Height <= 0) return;
            Color a = down ? SystemColors.ControlDark : hot ? SystemColors.ControlLightLight : SystemColors.Control;
            using (var b = new LinearGradientBrush(c.ClientRectangle, a, SystemColors.ControlLight, LinearGradientMode.Vertical))
                g.FillRectangle(b, c.ClientRectangle);
        }
    }

    public static class KERNEL32
    {
        public static void OutputDebugString(string s) => Debug.WriteLine(s);
        public static bool GetFileAttributesEx(string name, int level, ref WIN32_FILE_ATTRIBUTE_DATA fad)
        {
            var f = new FileInfo(name); if (!f.Exists) return false;
            fad.dwFileAttributes = f.Attributes; fad.nFileSizeHigh = (uint)(f.Length >> 32); fad.nFileSizeLow = (uint)f.Length;
            fad.ftCreationTime = f.CreationTimeUtc.ToFileTimeUtc(); fad.ftLastAccessTime = f.LastAccessTimeUtc.ToFileTimeUtc(); fad.ftLastWriteTime = f.LastWriteTimeUtc.ToFileTimeUtc();
            return true;
        }
    }

    public static class OLEAUTO
    {
        [DllImport("ole32.dll")]
        public static extern uint CoCreateInstance(ref Guid clsid, IntPtr outer, CLSCTX ctx, ref Guid iid, out IntPtr ppv);
    }
}
namespace veltatra.WinAPI
{
    [Flags] public enum CLSCTX : uint { CLSCTX_INPROC_SERVER = 0x1, CLSCTX_LOCAL_SERVER = 0x4, CLSCTX_ACTIVATE_64_BIT_SERVER = 0x80000 }
}
