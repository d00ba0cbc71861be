/*
 * Declares managed forms of the OLE data-transfer types: clipboard format numbers, FORMATETC,
 * STGMEDIUM, TYMED, and the IDataObject and IPersistFile vtable interfaces. FORMATETC says what
 * data is wanted and in which media. STGMEDIUM carries the data back, and its tymed field tells
 * which kind of handle pData holds. All interface methods return their HRESULT as a uint rather
 * than throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace veltatra.DocObj
{
/// <summary>
/// The enum is backed by short and marshaled as U2, which matches the 16-bit native format field.
/// </summary>
[ComVisible(false)]
public enum CLIPFORMAT : short
{
CF_TEXT = 1,
CF_BITMAP = 2,
CF_METAFILEPICT = 3,
CF_SYLK = 4,
CF_DIF = 5,
CF_TIFF = 6,
CF_OEMTEXT = 7,
CF_DIB = 8,
CF_PALETTE = 9,
CF_PENDATA = 10,
CF_RIFF = 11,
CF_WAVE = 12,
CF_UNICODETEXT = 13,
CF_ENHMETAFILE = 14,
CF_HDROP = 15,
CF_LOCALE = 16,
}

/// <summary>
/// Sequential layout means the field order and sizes must stay as the native FORMATETC expects
/// them.
/// </summary>
[StructLayout(LayoutKind.Sequential), ComVisible(false)]
public struct FORMATETC
{

[MarshalAs(UnmanagedType.U2)]
public CLIPFORMAT cfFormat;

public System.IntPtr ptd;

[MarshalAs(UnmanagedType.U4)]
public uint dwAspect;

[MarshalAs(UnmanagedType.I4)]
public int lindex;

/// <summary>
/// TYMED values are single-bit flags, so a request can combine several acceptable media with OR,
/// for example HGLOBAL|ISTREAM gives 5.
/// </summary>
[MarshalAs(UnmanagedType.U4)]
public TYMED tymed;
}
[ComImport]
[Guid("0000010e-0000-0000-C000-000000000046")]
[ComVisible(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDataObjectEx
{

[MethodImpl(MethodImplOptions.PreserveSig)]
uint GetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium);

[MethodImpl(MethodImplOptions.PreserveSig)]
uint GetDataHere(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium);

[MethodImpl(MethodImplOptions.PreserveSig)]
uint QueryGetData(ref FORMATETC pformatetc);

[MethodImpl(MethodImplOptions.PreserveSig)]
uint GetCanonicalFormatEtc(ref FORMATETC pformatetcIn, ref FORMATETC pformatetcOut);

/// <summary>
/// When fRelease is true, the callee takes ownership of the medium and must release it.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint SetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium, [In, MarshalAs(UnmanagedType.Bool)] bool fRelease);

[MethodImpl(MethodImplOptions.PreserveSig)]
uint EnumFormatEtc([In, MarshalAs(UnmanagedType.U4)] uint dwDirection, [MarshalAs(UnmanagedType.Interface)] out object ppenumFormatEtc);
}
/// <summary>
/// The tymed field selects how pData is read. pUnkForRelease, when set, is the object that frees
/// the medium.
/// </summary>
[StructLayout(LayoutKind.Sequential), ComVisible(false)]
public struct STGMEDIUM
{

[MarshalAs(UnmanagedType.U4)]
public TYMED tymed;

public System.IntPtr pData;

public System.IntPtr pUnkForRelease;
}

[ComVisible(false)]
public enum TYMED : uint
{
TYMED_HGLOBAL = 1u,
TYMED_FILE = 2u,
TYMED_ISTREAM = 4u,
TYMED_ISTORAGE = 8u,
TYMED_GDI = 16u,
TYMED_MFPICT = 32u,
TYMED_ENHMF = 64u,
/// <summary>
/// A value of zero means no medium is present.
/// </summary>
TYMED_NULL = 0u,
}

[ComImport]
[Guid("0000010B-0000-0000-C000-000000000046")]
[ComVisible(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPersistFile
{
[MethodImpl(MethodImplOptions.PreserveSig)]
uint GetClassID(out Guid pClassID);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint IsDirty();
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Load([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [In, MarshalAs(UnmanagedType.U4)] veltatra.OLE32.STGM mode);
/// <summary>
/// The file name is a raw pointer, so the caller marshals the string itself, and a null pointer
/// means save to the current file.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Save(System.IntPtr pszFileName, [In, MarshalAs(UnmanagedType.Bool)] bool fRemember);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint SaveCompleted(System.IntPtr pszFileName);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint GetCurFile([MarshalAs(UnmanagedType.LPWStr)] out string ppszFileName);
}
}
