/*
 * Declares delegates that supply controls to panes, dropdowns and a sidebar, plus the dispatch
 * interface through which a host hands over a task-pane factory.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace veltatra.Interop.Office
{
[ComVisible(false)]
public delegate void CtrlEvent_GetControl(veltatra.Windows.Panes.TPane View);
/// <summary>
/// Ctrl is a ref parameter, so the handler supplies the dropdown's control by assigning it.
/// </summary>
[ComVisible(false)]
public delegate void CtrlEvent_GetDropdownControl(veltatra.Windows.Splt.TDrop sender, ref System.Windows.Forms.Control Ctrl);
[ComVisible(false)]
public delegate void CtrlEvent_OLSidebar(veltatra.Windows.Sidbar.OLSidebar View);
[ComImport, ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("000C033E-0000-0000-C000-000000000046"), TypeLibType((short)0x10c0)]
public interface IPaneConsumer
{
	/// <summary>
	/// The received factory is the ICTPFactory whose CreateCTP builds task panes.
	/// </summary>
	[DispId(1)]
	[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	void CTPFactoryAvailable([In, MarshalAs(UnmanagedType.Interface)] ICTPFactory instance);
}
}
