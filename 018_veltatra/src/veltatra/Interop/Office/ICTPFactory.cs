/*
 * Declares delegates for file preprocessing and password prompts, plus the dispatch interface that
 * creates custom task panes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace veltatra.Interop.Office
{
[ComVisible(false)]
public delegate void E_filepreprocess(string path);
/// <summary>
/// data, enable and accessdeny are ref parameters, so a handler returns its answers by assigning to
/// them.
/// </summary>
[ComVisible(false)]
public delegate void E_getpassword(IntPtr H, ref string data, ref bool enable, ref bool accessdeny);

/// <summary>
/// The interface is dispatch-only, so CreateCTP is reached by DispId 1, and the Window argument may
/// be omitted.
/// </summary>
[ComVisible(false), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("000C033D-0000-0000-C000-000000000046"), TypeLibType((short)0x10c0)]
public interface ICTPFactory
{
	// Methods
	[return: MarshalAs(UnmanagedType.IDispatch)]
	[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	[DispId(1)]
	object CreateCTP([In, MarshalAs(UnmanagedType.BStr)] string AxID, [In, MarshalAs(UnmanagedType.BStr)] string zTitle, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Window);
}
}
