/*
 * Declares the managed view of a COM interface, identified by its GUID and derived directly from
 * IUnknown, that carries ID-registry and SQL calls to a remote SQlite server. Connect returns an
 * integer handle that the database methods take as hDb until Disconnect is called with it. The
 * interface is imported, so its methods map to vtable slots in declaration order, and reordering,
 * inserting or removing members, including the ReadField and ReadTable overloads, breaks calls
 * into the server. PreserveSig makes each method return the raw HRESULT as uint, so failures
 * arrive as values with the high bit set instead of as exceptions.
 */
using System.Runtime.InteropServices;         // DllImport

namespace pelvevio {
  #region SQLIte
  // COM interface for SQlite support. It provides a small part of the
  // IChrntSupport interface (COM) and SiteInfo class (.NET) functions
  // in form suitable for passing events between winchrnt process and a
  // remote SQlite server.

  [Guid("00212C15-8B1E-4091-A259-CD6F6D1C8B62")]
  [ComImport]
  [ComVisible(false)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
  public interface IRemoteSQliteSupport {
    // Remote register IDs functions - same as local

    [PreserveSig]
    uint SetRegIds(
    [MarshalAs(UnmanagedType.Bool)]
    bool fUseLM, [MarshalAs(UnmanagedType.LPWStr)]
    string zVaKey, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]
    string[] zVaIds, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]
    string[] zVaVals);

    /// <summary>
    /// An object out parameter marshalled as Struct arrives as a VARIANT, so the id may be any
    /// VARIANT-compatible type; inc crosses as a 32-bit signed integer.
    /// </summary>
    [PreserveSig]
    uint NextId(
    [MarshalAs(UnmanagedType.Bool)]
    bool fUseLM, [MarshalAs(UnmanagedType.LPWStr)]
    string zVaKey, [MarshalAs(UnmanagedType.LPWStr)]
    string zVaValue, [MarshalAs(UnmanagedType.I4)]
    int inc, [MarshalAs(UnmanagedType.Struct)]
    out System.Object vaVal);

    // Remote SQlite specific functions

    [PreserveSig]
    uint LogOn(
    [MarshalAs(UnmanagedType.LPWStr)]
    string zSQlDllPath);

    /// <summary>
    /// The handle is a 32-bit int, not a pointer, so it travels as a plain number between the
    /// client and the server.
    /// </summary>
    [PreserveSig]
    uint Connect(
    [MarshalAs(UnmanagedType.LPWStr)]
    string zDb, [MarshalAs(UnmanagedType.I4)]
    out int phDb);

    [PreserveSig]
    uint Disconnect(
    [MarshalAs(UnmanagedType.I4)]
    int hDb);

    [PreserveSig]
    uint LogOff();

    // Perform a statement being it edit or query, BStr variables return as string
    [PreserveSig]
    uint Execute(
    [MarshalAs(UnmanagedType.I4)]
    int hDb,[MarshalAs(UnmanagedType.LPWStr)]
    string zStmp);

    [PreserveSig]
    uint Delete(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zTable, [MarshalAs(UnmanagedType.LPWStr)]
    string zSql);

    /// <summary>
    /// This overload names the table and the field separately and adds zSql, whereas the later
    /// overload takes only one statement; both return a single VARIANT.
    /// </summary>
    [PreserveSig]
    uint ReadField(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zTable, [MarshalAs(UnmanagedType.LPWStr)]
    string zField, [MarshalAs(UnmanagedType.LPWStr)]
    string zSql, [MarshalAs(UnmanagedType.Struct)]
    out System.Object val);

    /// <summary>
    /// The rows come back as a SAFEARRAY of VARIANTs, exposed to managed code as object[].
    /// </summary>
    [PreserveSig]
    uint ReadTable(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zTable, [MarshalAs(UnmanagedType.LPWStr)]
    string zFields, [MarshalAs(UnmanagedType.LPWStr)]
    string zSql, [MarshalAs(UnmanagedType.I4)]
    int nMax, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    out System.Object[] vaArgs);

    [PreserveSig]
    uint ReadField(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zSql, [MarshalAs(UnmanagedType.Struct)]
    out System.Object val);

    [PreserveSig]
    uint ReadTable(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zSql, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    out System.Object[] vaArgs);

    /// <summary>
    /// The [In] values are marshalled to the server only, so changes made on the server side are
    /// not copied back into pVar.
    /// </summary>
    [PreserveSig]
    uint Create(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zTable, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    [In]
    object[] pVar);

    [PreserveSig]
    uint Update(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zTable, [MarshalAs(UnmanagedType.LPWStr)]
    string zSql, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    [In]
    object[] pVar);

    /// <summary>
    /// Unlike the other methods, this one passes the table and index names as BSTR rather than
    /// LPWStr.
    /// </summary>
    [PreserveSig]
    uint QueryColumnType(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.BStr)]
    string zTable, [MarshalAs(UnmanagedType.BStr)]
    string zIndex, [MarshalAs(UnmanagedType.I4)]
    out int pVarType);

    [PreserveSig]
    uint ExecuteStmt(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zStmt, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    [In]
    object[] vaArgs);

    /// <summary>
    /// Unlike ExecuteStmt, which only sends its arguments, ExecuteData also returns a SAFEARRAY of
    /// VARIANT results in vaData.
    /// </summary>
    [PreserveSig]
    uint ExecuteData(
    [MarshalAs(UnmanagedType.I4)]
    int hDb, [MarshalAs(UnmanagedType.LPWStr)]
    string zStmt, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    [In]
    object[] vaArgs, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
    out object[] vaData);
  }

  #endregion  // SQLite
}
