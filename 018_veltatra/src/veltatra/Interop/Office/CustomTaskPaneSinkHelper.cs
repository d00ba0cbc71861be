/*
 * Exposes a bound ICustomTaskPane through the interface pointer held in a UCOMSINK, reaching each
 * member by a numeric slot passed to CCOM helpers. The getter and setter of one property use
 * adjacent slots; for example, Width reads slot 15 and writes slot 16. Binding releases any
 * previous pointer and then requests the pane interface by IID. Dispose releases the sink,
 * disposes it and sets it to null.
 */
using System;
using System.Runtime.InteropServices;

namespace veltatra.Interop.Office;

[ComVisible(false)]
public class CustomTaskPaneSinkHelper : IDisposable, IBind
{
	public UCOMSINK m_COMSINK;

	private bool disposed;

	/// <summary>
	/// These pointer properties read slots 8, 9 and 12 of the bound interface through CCOM.getPTR.
	/// </summary>
	public IntPtr LPApplication => CCOM.getPTR(m_COMSINK.Info.LPUNK, 8);

	public IntPtr LPWindow => CCOM.getPTR(m_COMSINK.Info.LPUNK, 9);

	public IntPtr LPContentControl => CCOM.getPTR(m_COMSINK.Info.LPUNK, 12);

	public MsoCTPDockPosition DockPosition
	{
		get
		{
			return (MsoCTPDockPosition)CCOM.GetInt(m_COMSINK.Info.LPUNK, 17);
		}
		set
		{
			CCOM.setINT(m_COMSINK.Info.LPUNK, 18, (int)value);
		}
	}

	public MsoCTPDockPositionRestrict DockPositionRestrict
	{
		get
		{
			return (MsoCTPDockPositionRestrict)CCOM.GetInt(m_COMSINK.Info.LPUNK, 19);
		}
		set
		{
			CCOM.setINT(m_COMSINK.Info.LPUNK, 20, (int)value);
		}
	}

	public string Title => CCOM.getBSTR(m_COMSINK.Info.LPUNK, 7);

	public bool Visible
	{
		get
		{
			return CCOM.getBOOL(m_COMSINK.Info.LPUNK, 10);
		}
		set
		{
			CCOM.setBOOL(m_COMSINK.Info.LPUNK, 11, value);
		}
	}

	public int Height
	{
		get
		{
			return CCOM.GetInt(m_COMSINK.Info.LPUNK, 13);
		}
		set
		{
			CCOM.setINT(m_COMSINK.Info.LPUNK, 14, value);
		}
	}

	public int Width
	{
		get
		{
			return CCOM.GetInt(m_COMSINK.Info.LPUNK, 15);
		}
		set
		{
			CCOM.setINT(m_COMSINK.Info.LPUNK, 16, value);
		}
	}

	public CustomTaskPaneSinkHelper()
	{
		m_COMSINK = new UCOMSINK();
	}

	public bool BindToObject(object Unk)
	{
		Release();
		// The return value reports whether the sink bound Unk under IID_ICustomTaskPane.
		return m_COMSINK.BindToObject(Unk, ref IIDLIB.IID_ICustomTaskPane);
	}

	public bool BindToPtr(IntPtr pUnk)
	{
		Release();
		return m_COMSINK.BindToPtr(pUnk, ref IIDLIB.IID_ICustomTaskPane);
	}

	public void Release()
	{
		// The disposed check keeps Release from touching m_COMSINK after Dispose has set it to
		// null.
		if (!disposed)
		{
			m_COMSINK.Release();
		}
	}

	public bool Delete()
	{
		// Invokes slot 21 with no arguments and returns CCOM.Invoke's result.
		return CCOM.Invoke(m_COMSINK.Info.LPUNK, 21);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		// A second Dispose call returns here without releasing again.
		if (disposed) return;

		Release();

		if (disposing)
		{
			((IDisposable)m_COMSINK).Dispose();
			m_COMSINK = null;
		}

		disposed = true;
	}
}
