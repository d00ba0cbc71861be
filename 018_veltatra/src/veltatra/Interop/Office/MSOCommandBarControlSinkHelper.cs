/*
 * Wraps a single command bar control binding together with a pane window, under a parent controls
 * helper. The constructor creates the MSOCommandBarControl and a TPane that receives this object
 * as its owner. Each bind call first releases any earlier binding, then hands the object or
 * pointer to that control. OnUIActivate attaches the pane to the parent command bar's host window.
 * Disposal releases the binding, disposes the control and pane, and clears the window, parent and
 * control references.
 */
using System;
using System.Runtime.InteropServices;
using veltatra.Windows.Panes;

namespace veltatra.Interop.Office;

[ComVisible(false)]
public class MSOCommandBarControlSinkHelper : IDisposable, IBind, ICommandBarControlEx
{
    private bool disposed;

    private MSOCommandBarControl m_SinkHelper;

    private MSOCommandBarControlsSinkHelper m_Parent;

    private TPane m_Window;

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Release runs while the disposed flag is still false, so the control really is released; once
    /// the flag is set, later Dispose calls return at once.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposed)
        {
            return;
        }

        Release();
        if (disposing)
        {
            DisposeSinkHelper();
            DisposeWindow();
            SetWindow(null);
            SetParent(null);
            SetSinkHelper(null);
        }

        disposed = true;
    }

    private void DisposeSinkHelper()
    {
        if (SinkHelper != null)
        {
            SinkHelper.Dispose();
        }
    }

    private void DisposeWindow()
    {
        if (Window != null)
        {
            Window.Dispose();
        }
    }

    public MSOCommandBarControlSinkHelper(MSOCommandBarControlsSinkHelper parent)
    {
        SetParent(parent);
        SetSinkHelper(new MSOCommandBarControl());
        SetWindow(new TPane(this));
    }

    public MSOCommandBarControl SinkHelper => m_SinkHelper;

    private void SetSinkHelper(MSOCommandBarControl control)
    {
        m_SinkHelper = control;
    }

    public bool BindToObject(object Unk)
    {
        Release();
        return SinkHelper.BindToObject(Unk);
    }

    public bool BindToPtr(nint pUnk)
    {
        Release();
        return SinkHelper.BindToPtr(pUnk);
    }

    public void Release()
    {
        // The guard is needed because disposal sets SinkHelper to null, so calling Release
        // afterwards would otherwise dereference null.
        if (!disposed)
        {
            SinkHelper.Release();
        }
    }

    public MSOCommandBarControlsSinkHelper Parent => m_Parent;

    private void SetParent(MSOCommandBarControlsSinkHelper parent)
    {
        m_Parent = parent;
    }

    public MSOCommandBarControl Control => SinkHelper;

    public TPane Window => m_Window;

    private void SetWindow(TPane window)
    {
        m_Window = window;
    }

    public void OnUIActivate()
    {
        // Needs Parent to be set, because the pane is attached to the handle of the parent command
        // bar's host window and is given the bound control.
        Window.ShowAttach(Parent.CommandBar.HostWindow.Hwnd, SinkHelper);
    }

    public bool EnsureControl()
    {
        Window.Properties.Visible = true;
        Window.Properties.SetActive(true);
        // Returns true only when the pane has a window handle after being made visible and active;
        // a zero handle gives false.
        if (IntPtr.Zero != Window.Handle)
        {
            return true;
        }

        return false;
    }

    public bool Accessible => !disposed;
}
