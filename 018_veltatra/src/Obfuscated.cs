using System;
using System.Drawing;
using System.Windows.Forms;
using veltatra.Office.Outlook;
using veltatra.Panes;
using veltatra.WinAPI;
using veltatra.Windows.Panes;
using veltatra.Windows.Sidbar;

// Helpers the obfuscated code calls by their short names, written from their call sites.

/// <summary>Stands for the obfuscator's string table, which is not in the tree: no string is decoded. A hidden
/// resource name is given as a key made from its own number, under which a blank placeholder resource stands.</summary>
internal static class br
{
    internal static string vn(int id) => "br." + (-id).ToString();
}

/// <summary>Theme tests: classic (no visual styles), Office 2007+ look, and high-contrast.</summary>
internal static class bz
{
    internal static bool xx() => !Application.RenderWithVisualStyles;
    internal static bool yb() => SystemInformation.HighContrast;
    internal static bool yc() => Application.RenderWithVisualStyles;
}

internal static class bp
{
    /// <summary>True while the module shuts down; no window is hooked then.</summary>
    internal static bool ur => veltatra.Interop.Office.E_ModuleControl.FLAG_SHUTDOWN;
    /// <summary>The window's current position and size.</summary>
    internal static WINDOWPOS ux(IntPtr h)
    {
        var c = h == IntPtr.Zero ? null : Control.FromHandle(h);
        return c == null ? new WINDOWPOS { hwnd = h } : new WINDOWPOS { hwnd = h, x = c.Left, y = c.Top, cx = c.Width, cy = c.Height };
    }
}

internal static class bb
{
    internal unsafe delegate void MouseHook(int code, CBT_MOUSEHOOKSTRUCT* data);
    /// <summary>A mouse hook is Windows' own: the pane's hover state then follows WinForms mouse events instead.</summary>
    internal static unsafe void oc(MouseHook hook) { }
}

/// <summary>Pane layout: each visible pane takes its thickness from one side of the host rectangle.</summary>
internal static class aj
{
    static void Take(TPaneSpecs s, ref int x, ref int y, ref int cx, ref int cy)
    {
        int t = s.ViewDockType == DockType.Fill ? 0 : Math.Min(s.Size, s.ViewDockType == DockType.Left || s.ViewDockType == DockType.Right ? cx : cy);
        switch (s.ViewDockType)
        {
            case DockType.Left: s._Location = new Point(x, y); s._Size = new Size(t, cy); x += t; cx -= t; break;
            case DockType.Right: s._Location = new Point(x + cx - t, y); s._Size = new Size(t, cy); cx -= t; break;
            case DockType.Top: s._Location = new Point(x, y); s._Size = new Size(cx, t); y += t; cy -= t; break;
            case DockType.Bottom: s._Location = new Point(x, y + cy - t); s._Size = new Size(cx, t); cy -= t; break;
            default: s._Location = new Point(x, y); s._Size = new Size(cx, cy); break;
        }
    }
    /// <summary>Gives back the space the pane held at the last layout.</summary>
    static void GiveBack(TPaneSpecs s, ref int x, ref int y, ref int cx, ref int cy)
    {
        switch (s.ViewDockType)
        {
            case DockType.Left: x -= s._Size.Width; cx += s._Size.Width; break;
            case DockType.Right: cx += s._Size.Width; break;
            case DockType.Top: y -= s._Size.Height; cy += s._Size.Height; break;
            case DockType.Bottom: cy += s._Size.Height; break;
        }
        s._Size = Size.Empty;
    }
    internal static void kf(TPaneSpecs s, ref int x, ref int y, ref int cx, ref int cy) { if (s.Visible) Take(s, ref x, ref y, ref cx, ref cy); }
    internal static unsafe void kd(TPaneSpecs s, WINDOWPOS* wp)
    {
        if (s.Visible && (wp->flags & SWP.SWP_NOSIZE) == 0) Take(s, ref wp->x, ref wp->y, ref wp->cx, ref wp->cy);
    }
    internal static void ks(TPanes panes, TPaneSpecs s, ref int x, ref int y, ref int cx, ref int cy)
    {
        GiveBack(s, ref x, ref y, ref cx, ref cy);
        if (s.Visible) Take(s, ref x, ref y, ref cx, ref cy);
    }
    /// <summary>Second pass: the pane's state is applied.</summary>
    internal static void kg(TPanes panes, TPaneSpecs s, ref int x, ref int y, ref int cx, ref int cy) => s.SkipState(false);
    /// <summary>Places the pane's control at its recorded place under the host's parent.</summary>
    internal static void kb(TPane p, IntPtr parent)
    {
        if (p.Invalid) return;
        if (parent != IntPtr.Zero && USER32.GetParent(p.Handle) != parent) USER32.SetParent(p.Handle, parent);
        var s = p.Properties;
        USER32.SetWindowPos(p.Handle, IntPtr.Zero, s.Location.X, s.Location.Y, s.SizeL.Width, s.SizeL.Height, SWP.SWP_NOZORDER | (s.Visible ? SWP.SWP_SHOWWINDOW : SWP.SWP_HIDEWINDOW));
    }
    internal static void kc(TPanes panes, IntPtr host)
    {
        IntPtr parent = USER32.GetParent(host);
        foreach (var p in panes.TList) kb(p, parent);
    }
}

/// <summary>Watches the panes' host window (caret and non-client messages are Windows' own).</summary>
internal sealed class cd : IDisposable
{
    readonly TPanes panes;
    internal cd(TPanes panes) { this.panes = panes; }
    internal void zt(IntPtr h, WM m, UIntPtr w, IntPtr l, ref bool handled, ref int result) { }
    internal void zu(IntPtr h, WM m, UIntPtr w, IntPtr l, ref bool handled, ref int result) { }
    internal void zv() { }
    internal bool zw() => USER32.IsWindow(panes.Handle);
    public void Dispose() => zv();
}

/// <summary>Outlook 2010 explorer switches: the panes stop following the host while a folder or view switch runs.</summary>
internal sealed class bx : IDisposable
{
    readonly ExplorerPaneMonitor monitor;
    internal bx(ExplorerPaneMonitor monitor, bool suspended) { this.monitor = monitor; monitor.panes.Suspended = suspended; }
    internal void xj(OLExplorersAdviseSink s, ExplorerEvents_10_SinkHelper e) { monitor.panes.Suspended = false; monitor.panes.UpdateLayout(true); }
    internal void xk(OLExplorersAdviseSink s, ExplorerEvents_10_SinkHelper e) => xj(s, e);
    internal void xl(OLExplorersAdviseSink s, ExplorerEvents_10_SinkHelper e, object target, ref bool cancel) { monitor.panes.Suspended = true; }
    internal void xm(OLExplorersAdviseSink s, ExplorerEvents_10_SinkHelper e, object target, ref bool cancel) { monitor.panes.Suspended = true; }
    internal void xn(IntPtr h, WM m, UIntPtr w, IntPtr l, ref bool handled, ref int result) { }
    internal void xo(IntPtr h, WM m, UIntPtr w, IntPtr l, ref bool handled, ref int result) { }
    internal void xu() { monitor.panes.Suspended = false; }
    public void Dispose() => xu();
}

/// <summary>Side-bar layout: in Outlook 2010/2013 the frame fills the window of the explorer's task pane (its
/// content control); otherwise the frame is docked at the right of the explorer window.</summary>
internal sealed class be : IDisposable
{
    readonly OLSidebar bar;
    internal be(OLSidebar bar) { this.bar = bar; }
    internal bool ot()
    {
        if (bar._frame != null && bar._taskPane != null && bar.LoadTaskPane())
            using (var content = new veltatra.UCOMSINK())
            {
                if (!content.BindToPtr(bar._taskPane.SinkHelper.LPContentControl, ref veltatra.IIDLIB.IID_IOleWindow) || content.Info.hFrame == IntPtr.Zero) return false;
                bar._frame.Dock = DockStyle.Fill;
                USER32.SetParent(bar._frame.Handle, content.Info.hFrame);
                return true;
            }
        var host = Control.FromHandle(bar.HParent);
        if (host == null || bar._frame == null) return false;
        bar._frame.Parent = host; bar._frame.Dock = DockStyle.Right;
        return true;
    }
    internal void ow(bool show) { if (bar._frame != null) bar._frame.Visible = show; }
    internal void ox(int width) { if (bar._frame != null) bar._frame.Width = width; }
    internal void pe() { if (bar._frame != null && !bar._frame.IsDisposed) bar._frame.Parent = null; }
    public void Dispose() => pe();
}

/// <summary>Side-bar hooks on the Outlook 2010/2013 windows (subclassing is Windows' own).</summary>
internal sealed class av
{
    readonly OLSidebar bar;
    readonly Csbcls sub = new Csbcls();
    internal av(OLSidebar bar) { this.bar = bar; }
    internal void mg(IntPtr h) => sub.Hwnd = h;
    internal void mh() => mg(bar.HParent);
    internal void mf() => sub.Dispose();
}

internal sealed partial class ExplorerPaneMonitor
{
    private ExplorerPaneMonitor() { bounds = new RECT(); }
}
