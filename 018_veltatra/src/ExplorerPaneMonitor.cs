/*
 * Follows folder and view switches for the single explorer that owns a TPanes set. Switch events
 * are subscribed on the shared Explorers source, so each handler first drops events from other
 * explorers by comparing window handles. A before-switch event clears the pane base and raises the
 * switching flag. The matching after-switch event lowers the flag and asks the panes to update
 * their visibility. Each event, and each window message passed in, is also forwarded to an
 * optional bx handler, which Attach creates only on the v2010 Outlook version. Once Dispose has
 * run, every entry point returns immediately.
 */
using veltatra.Office.Outlook;
using System;
using System.Windows.Forms;
using veltatra.Windows.Panes;
using veltatra.WinAPI;

internal sealed partial class ExplorerPaneMonitor : IDisposable {
    private bx handler;
    internal TPanes panes;
    internal RECT bounds;
    private bool disposed;
    /// <summary>
    /// True from a before-switch event until the matching folder-switch or view-switch event for
    /// this explorer.
    /// </summary>
    private bool switching;

    public ExplorerPaneMonitor(TPanes owner)
        : this() {
        this.panes = owner;
        this.HookExplorerEvents(true);
    }

    public nint GetExplorerHandle() {
        return this.panes.Parent.Explorer.Handle;
    }

    public bool IsSwitching() {
        return this.switching;
    }

    public void SetSwitching(bool value) {
        this.switching = value;
    }

    public bool IsVisible() {
        return this.panes.Visible;
    }

    private void OnFolderSwitch(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer) {
        if (this.disposed)
            return;
        // Events arrive for every explorer, so a handle mismatch means the switch belongs to
        // another window and is ignored.
        if (explorer.Parent.Handle != this.GetExplorerHandle())
            return;
        // The flag is lowered before the handler runs, so the handler and the visibility update
        // both see the switch as finished.
        this.SetSwitching(false);
        if (this.handler != null)
            this.handler.xj(sink, explorer);
        this.panes.BeginUpdateVisibility();
    }

    private void OnViewSwitch(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer) {
        if (this.disposed)
            return;
        if (explorer.Parent.Handle != this.GetExplorerHandle())
            return;
        this.SetSwitching(false);
        if (this.handler != null)
            this.handler.xk(sink, explorer);
        this.panes.BeginUpdateVisibility();
    }

    private void OnBeforeFolderSwitch(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer, object target, ref bool cancel) {
        if (this.disposed)
            return;
        if (explorer.Parent.Handle != this.GetExplorerHandle())
            return;
        // The pane base is reset to IntPtr.Zero before the flag is raised, for both folder and
        // view switches.
        this.panes.SetBase(IntPtr.Zero);
        this.SetSwitching(true);
        if (this.handler == null)
            return;
        // cancel is passed by reference, so the handler can veto the switch. Without a handler the
        // switch always proceeds.
        this.handler.xl(sink, explorer, target, ref cancel);
    }

    private void OnBeforeViewSwitch(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer, object target, ref bool cancel) {
        if (this.disposed)
            return;
        if (explorer.Parent.Handle != this.GetExplorerHandle())
            return;
        this.panes.SetBase(IntPtr.Zero);
        this.SetSwitching(true);
        if (this.handler == null)
            return;
        this.handler.xm(sink, explorer, target, ref cancel);
    }

    /// <summary>
    /// For WM_WINDOWPOSCHANGING, lParam points to a WINDOWPOS. Its position and size are turned
    /// into edges: for x=10, y=20, cx=300, cy=200 this gives left 10, top 20, right 310, bottom
    /// 220. Bounds are recorded even when no handler exists.
    /// </summary>
    internal unsafe void HandleMessage(nint hwnd, WM msg, nuint wParam, nint lParam, ref bool handled, ref int result) {
        if (this.disposed)
            return;
        if (msg == WM.WM_WINDOWPOSCHANGING) {
            WINDOWPOS* windowposPtr = (WINDOWPOS*)(void*)lParam;
            this.bounds.top = windowposPtr->y;
            this.bounds.left = windowposPtr->x;
            this.bounds.right = windowposPtr->x + windowposPtr->cx;
            this.bounds.bottom = windowposPtr->y + windowposPtr->cy;
        }
        if (this.handler == null)
            return;
        this.handler.xn(hwnd, msg, wParam, lParam, ref handled, ref result);
    }

    /// <summary>
    /// Forwards messages to the handler only. Bounds are not updated on this path.
    /// </summary>
    internal void HandleMessageAfter(nint hwnd, WM msg, nuint wParam, nint lParam, ref bool handled, ref int result) {
        if (this.disposed)
            return;
        if (this.handler != null)
            this.handler.xo(hwnd, msg, wParam, lParam, ref handled, ref result);
    }

    /// <summary>
    /// Unsubscribes the switch events and lets the handler clean up. It returns early after
    /// Dispose, so call it before Dispose if the subscriptions must be released; Dispose itself
    /// does not unsubscribe.
    /// </summary>
    public void Detach() {
        if (this.disposed)
            return;
        if (this.handler != null)
            this.handler.xu();
        this.HookExplorerEvents(false);
    }

    public bool Attach() {
        // The handler is created at most once, and only on OLVersion.v2010. The method returns
        // true in every case.
        if (this.panes.Parent.Explorer.Explorers.Explorers.Application.Version == OLVersion.v2010 && this.handler == null)
            this.handler = new bx(this, false);
        return true;
    }

    private void HookExplorerEvents(bool attach) {
        if (attach) {
            this.panes.Parent.Explorer.Explorers.E_Explorer_BeforeViewSwitch += new ExplorersEx_BeforeViewSwitch(this.OnBeforeViewSwitch);
            this.panes.Parent.Explorer.Explorers.E_Explorer_BeforeFolderSwitch += new ExplorersEx_BeforeFolderSwitch(this.OnBeforeFolderSwitch);
            this.panes.Parent.Explorer.Explorers.E_Explorer_FolderSwitch += new ExplorersEx_Notify1(this.OnFolderSwitch);
            this.panes.Parent.Explorer.Explorers.E_Explorer_ViewSwitch += new ExplorersEx_Notify1(this.OnViewSwitch);
        }
        else {
            // Removal works with new delegate instances because delegate equality compares the
            // target and the method.
            this.panes.Parent.Explorer.Explorers.E_Explorer_BeforeViewSwitch -= new ExplorersEx_BeforeViewSwitch(this.OnBeforeViewSwitch);
            this.panes.Parent.Explorer.Explorers.E_Explorer_BeforeFolderSwitch -= new ExplorersEx_BeforeFolderSwitch(this.OnBeforeFolderSwitch);
            this.panes.Parent.Explorer.Explorers.E_Explorer_FolderSwitch -= new ExplorersEx_Notify1(this.OnFolderSwitch);
            this.panes.Parent.Explorer.Explorers.E_Explorer_ViewSwitch -= new ExplorersEx_Notify1(this.OnViewSwitch);
        }
    }

    public void Dispose() {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Safe to call repeatedly: the flag makes a second call a no-op. The handler is disposed only
    /// when disposing is true.
    /// </summary>
    protected void Dispose(bool disposing) {
        if (this.disposed)
            return;
        if (disposing && this.handler != null)
            this.handler.Dispose();
        this.disposed = true;
    }
}
