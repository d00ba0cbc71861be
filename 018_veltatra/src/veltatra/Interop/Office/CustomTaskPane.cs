/*
 * Wraps an Outlook custom task pane for one explorer. Load obtains the CTP factory from the
 * explorer's application, activates the explorer if it is inactive, and creates a pane. It then
 * binds the returned object into a CustomTaskPaneSinkHelper and sets docking, a width of 256 and
 * visibility from the explorer's sidebar. Each bind call releases any previous binding first.
 * Dispose releases the binding, then disposes the helper and clears both references.
 */
using System;
using System.Runtime.InteropServices;
using veltatra.Office.Outlook;

namespace veltatra.Interop.Office;

[ComVisible(false)]
public class CustomTaskPane : IDisposable, IBind
{
	private bool loaded;
	private bool disposed;
	private CustomTaskPaneSinkHelper sinkHelper;
	private OLExplorer explorer;

	public CustomTaskPane(OLExplorer explorer)
	{
		Explorer = explorer;
		SinkHelper = new CustomTaskPaneSinkHelper();
	}

	public CustomTaskPaneSinkHelper SinkHelper
	{
		get
		{
			return sinkHelper;
		}
		private set
		{
			sinkHelper = value;
		}
	}

	public OLExplorer Explorer
	{
		get
		{
			return explorer;
		}
		private set
		{
			explorer = value;
		}
	}

	public bool BindToObject(object Unk)
	{
		Release();
		return SinkHelper.BindToObject(Unk);
	}

	public bool BindToPtr(IntPtr pUnk)
	{
		Release();
		return SinkHelper.BindToPtr(pUnk);
	}

	public void Release()
	{
		if (!disposed)
		{
			SinkHelper.Release();
		}
	}

	/// <summary>
	/// Once loaded is true, later calls return it directly. A failed bind leaves it false, so a
	/// later call tries again. Exceptions are traced and swallowed, and the current loaded value is
	/// returned.
	/// </summary>
	public bool Load()
	{
		if (!loaded)
		{
			ICTPFactory iCTPFactory = Explorer.Explorers.Explorers.Application.CTPFactory;
			try
			{
				if (!Explorer.Active)
				{
					Explorer.SinkHelper.Activate();
				}
				if (iCTPFactory != null)
				{
					object Unk = iCTPFactory.CreateCTP(br.vn(-894306898), E_ModuleControl.AppName, Type.Missing);
					loaded = BindToObject(Unk);
					if (loaded)
					{
						SinkHelper.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoVertical;
						SinkHelper.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
						SinkHelper.Width = 256;
						SinkHelper.Visible = Explorer.Sidebar.Properties.Visible;
					}
					// The object returned by CreateCTP is released whether or not the bind
					// succeeded.
					CCOM.ReleaseComObj(Unk);
				}
			}
			catch (Exception ex)
			{
				CCOM.TraceDebugInfo(br.vn(-894306889), ex);
			}
		}
		return loaded;
	}

	public override string ToString()
	{
		return br.vn(-894306851);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		// Release runs outside the disposing branch, so the COM binding is dropped even when
		// disposing is false.
		Release();
		if (disposing)
		{
			SinkHelper.Dispose();
			SinkHelper = null;
			Explorer = null;
		}
		disposed = true;
	}
}
