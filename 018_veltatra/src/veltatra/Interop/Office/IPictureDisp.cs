/*
 * Declares the OLE picture dispatch interface, whose default member is Handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace veltatra.Interop.Office
{
/// <summary>
/// InterfaceType value 2 is InterfaceIsIDispatch, so members are reached by the DispIds below.
/// </summary>
[ComImport, ComVisible(false)]
[Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB"), InterfaceType((short)2)]
[DefaultMember("Handle")]
[ComConversionLoss]
public interface IPictureDisp
{
[DispId(0)]
[ComAliasName("stdole.OLE_HANDLE")]
int Handle{ get; }

[ComAliasName("stdole.OLE_HANDLE")]
[DispId(2)]
int hPal{ get; set; }

[DispId(3)]
short Type{ get; }

/// <summary>
/// Width and Height are in HIMETRIC units, not pixels.
/// </summary>
[ComAliasName("stdole.OLE_XSIZE_HIMETRIC")]
[DispId(4)]
int Width{ get; }

[ComAliasName("stdole.OLE_YSIZE_HIMETRIC")]
[DispId(5)]
int Height{ get; }

/// <summary>
/// x, y, cx and cy place the picture in device units on hdc, while the source rectangle is in
/// HIMETRIC.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
[DispId(6)]
void Render(
	int hdc,
	int x,
	int y,
	int cx,
	int cy,
	[ComAliasName("stdole.OLE_XPOS_HIMETRIC")] int xSrc,
	[ComAliasName("stdole.OLE_YPOS_HIMETRIC")] int ySrc,
	[ComAliasName("stdole.OLE_XSIZE_HIMETRIC")] int cxSrc,
	[ComAliasName("stdole.OLE_YSIZE_HIMETRIC")] int cySrc,
	IntPtr prc);
}
}
