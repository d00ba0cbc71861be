/*
 * Declares the COM contract for a native SQLite helper object and a small class of fixed SQL text
 * used with it. Every interface method uses PreserveSig, so a failure comes back as the returned
 * status code instead of an exception, and callers must test that value. Connect hands back an
 * integer connection handle through its out parameter, and every data method takes that same
 * handle as hDb. Results come back as VARIANTs mapped to object, or as VARIANT safe arrays mapped
 * to object[], so their CLR types are set by the native side.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace veltatra.Data
{
/// <summary>
/// The interface derives only from IUnknown, so the runtime calls it through the vtable in
/// declaration order. Do not reorder, insert or remove members. Each ReadField and ReadTable
/// overload takes its own slot.
/// </summary>
[ComImport]
[Guid("00212C15-8B1E-4091-A259-CD6F6D1C8B62")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation)]
[ComVisible(false)]
public interface ICHRNSqlite
{
/// <summary>
/// The ids and values are marshaled as two separate BSTR safe arrays, and fUseLM is passed as a
/// 4-byte BOOL.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint SetRegIds([In,MarshalAs(UnmanagedType.Bool)]bool fUseLM, [In,MarshalAs(UnmanagedType.LPWStr)]string zVaKey, [In,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]string[] zVaIds, [In,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]string[] zVaVals);
/// <summary>
/// The next value comes back in a VARIANT, so the object's runtime type depends on what the native
/// code stores in it.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint NextId([In,MarshalAs(UnmanagedType.Bool)]bool fUseLM, [In,MarshalAs(UnmanagedType.LPWStr)]string zVaKey, [In,MarshalAs(UnmanagedType.LPWStr)]string zVaValue, [In,MarshalAs(UnmanagedType.I4)]int inc, [Out,MarshalAs(UnmanagedType.Struct)]out object vaVal);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint LogOn([In,MarshalAs(UnmanagedType.LPWStr)]string zSQlDllPath);
/// <summary>
/// The handle written to phDb is the hDb value that Disconnect and every data method expect.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Connect([In,MarshalAs(UnmanagedType.LPWStr)]string zDb, [Out,MarshalAs(UnmanagedType.I4)]out int phDb);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Disconnect([In,MarshalAs(UnmanagedType.I4)]int hDb);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint LogOff();
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Execute([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zStmp);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Delete([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zTable, [In,MarshalAs(UnmanagedType.LPWStr)]string zSql);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint ReadField([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zTable, [In,MarshalAs(UnmanagedType.LPWStr)]string zField, [In,MarshalAs(UnmanagedType.LPWStr)]string zSql, [Out,MarshalAs(UnmanagedType.Struct)]out object val);
/// <summary>
/// Rows come back as one VARIANT safe array, and nMax is passed to the native side as a 32-bit int.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint ReadTable([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zTable, [In,MarshalAs(UnmanagedType.LPWStr)]string zFields, [In,MarshalAs(UnmanagedType.LPWStr)]string zSql, [In,MarshalAs(UnmanagedType.I4)]int nMax, [Out,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]out object[] vaArgs);
/// <summary>
/// These shorter overloads take only the handle and a complete SQL statement, with no separate
/// table, field or condition text.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint ReadField([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zSql, [Out,MarshalAs(UnmanagedType.Struct)]out object val);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint ReadTable([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zSql, [Out,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]out object[] vaArgs);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Create([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zTable, [In,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]object[] pVar);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint Update([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zTable, [In,MarshalAs(UnmanagedType.LPWStr)]string zSql, [In,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]object[] pVar);
/// <summary>
/// Unlike the other methods, this one passes its strings as BSTRs, and it returns the column type
/// as a plain integer code.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint QueryColumnType([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.BStr)]string zTable, [In,MarshalAs(UnmanagedType.BStr)]string zIndex, [Out,MarshalAs(UnmanagedType.I4)]out int pVarType);
[MethodImpl(MethodImplOptions.PreserveSig)]
uint ExecuteStmt([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zStmt, [In,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]object[] vaArgs);
/// <summary>
/// Statement arguments go in, and result data comes out, each as a VARIANT safe array.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
uint ExecuteData([In,MarshalAs(UnmanagedType.I4)]int hDb, [In,MarshalAs(UnmanagedType.LPWStr)]string zStmt, [In,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]object[] vaArgs, [Out,MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]out object[] vaData);
}
}

namespace veltatra.Data
{
    /// <summary>Fixed SQL pieces of the SQLite helper.</summary>
    internal static class BibleV42
    {
        /// <summary>All columns.</summary>
        internal const string STAR = "*";
        /// <summary>How date-time values are written to SQLite (its own text form).</summary>
        internal const string DTFS = "yyyy-MM-dd HH:mm:ss";
    }
}
