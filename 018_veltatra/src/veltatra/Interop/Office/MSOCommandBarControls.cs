/*
 * Binds a command bar controls COM interface and calls its methods through delegates that CCOM
 * fetches by slot index. UCOMSINK holds the interface pointer, and after a successful bind
 * MSOIDispObj inherits that same pointer, so Release drops both together. Add and Item pass the
 * bound pointer as the first argument of the fetched delegate and return its out pointer. They
 * return zero when nothing is bound or the call returns nonzero.
 */
using System;
using System.Runtime.InteropServices;

namespace veltatra.Interop.Office;

[ComVisible(false)]
public class MSOCommandBarControls : IDisposable, IBind
{
    public UCOMSINK m_COMSINK;

    public MSOIDispObj m_MSOIDispObj;

    private bool disposed;

    /// <summary>
    /// Object arguments marshal as VARIANT, the first argument is the interface pointer itself, and
    /// a uint result of zero is the only one treated as success.
    /// </summary>
    private delegate uint ItemDelegate(nint p0, [In][MarshalAs(UnmanagedType.Struct)] object p1, out nint p2);

    private delegate uint AddDelegate(nint p0, [In][MarshalAs(UnmanagedType.Struct)] object p1, [In][MarshalAs(UnmanagedType.Struct)] object p2, [In][MarshalAs(UnmanagedType.Struct)] object p3, [In][MarshalAs(UnmanagedType.Struct)] object p4, [In][MarshalAs(UnmanagedType.Struct)] object p5, out nint p6);

    public MSOCommandBarControls()
    {
        m_COMSINK = new UCOMSINK();
        m_MSOIDispObj = new MSOIDispObj();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Release runs before the members are disposed and set to null. Release's own disposed check
    /// then keeps later calls from touching those null fields.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            Release();
            if (disposing)
            {
                m_MSOIDispObj.Dispose();
                m_COMSINK.Dispose();
                m_MSOIDispObj = null;
                m_COMSINK = null;
            }

            disposed = true;
        }
    }

    public MSOIDispObj IMsoDispObj => m_MSOIDispObj;

    public nint LPParent => CCOM.getPTR(m_COMSINK.Info.LPUNK, 13);

    public int Count => CCOM.GetInt(m_COMSINK.Info.LPUNK, 10);

    public bool BindToObject(object Unk)
    {
        Release();
        // Release comes first so a rebind drops the previous pointer; if binding fails,
        // MSOIDispObj stays released and false is returned.
        if (m_COMSINK.BindToObject(Unk, ref IIDLIB.IID_IMsoCommandBarControls))
        {
            return m_MSOIDispObj.Inherit(m_COMSINK.Info.LPUNK);
        }

        return false;
    }

    public bool BindToPtr(nint pUnk)
    {
        Release();
        if (m_COMSINK.BindToPtr(pUnk, ref IIDLIB.IID_IMsoCommandBarControls))
        {
            return m_MSOIDispObj.Inherit(m_COMSINK.Info.LPUNK);
        }

        return false;
    }

    public void Release()
    {
        if (disposed)
        {
            return;
        }

        m_COMSINK.Release();
        m_MSOIDispObj.Release();
    }

    public nint Add(object Type, object Id, object Parameter, object Before, object Temporary)
    {
        if (m_COMSINK.Info.LPUNK != IntPtr.Zero)
        {
            // The out pointer is returned only when the delegate was obtained and the call
            // returned zero; otherwise execution falls through to the zero result.
            if (CCOM.CGetComSlotDlg(m_COMSINK.Info.LPUNK, 9, typeof(AddDelegate)) is AddDelegate add && add(m_COMSINK.Info.LPUNK, Type, Id, Parameter, Before, Temporary, out var p6) == 0)
            {
                return p6;
            }
        }

        return IntPtr.Zero;
    }

    public nint Item(object Index)
    {
        if (m_COMSINK.Info.LPUNK != IntPtr.Zero)
        {
            if (CCOM.CGetComSlotDlg(m_COMSINK.Info.LPUNK, 11, typeof(ItemDelegate)) is ItemDelegate item && item(m_COMSINK.Info.LPUNK, Index, out var p) == 0)
            {
                return p;
            }
        }

        return IntPtr.Zero;
    }

    public nint _NewEnum()
    {
        return CCOM.getPTR(m_COMSINK.Info.LPUNK, 12);
    }
}
