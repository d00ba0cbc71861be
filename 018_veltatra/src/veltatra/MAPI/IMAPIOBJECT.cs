/*
 * Declares a COM interface, identified by its GUID, through which managed code reads, writes,
 * deletes and saves properties on an unmanaged object and resolves property names to ids. Every
 * method is marked PreserveSig, so the raw uint HRESULT comes back as the return value instead of
 * being thrown as an exception, and callers must check it themselves. Tags travel as VT_UI4
 * SAFEARRAYs and values as VARIANT SAFEARRAYs, which interop converts to and from uint[] and
 * object[]. Because the interface derives from IUnknown, vtable slots follow declaration order, so
 * members must not be reordered or inserted.
 */
using System;
using System.Runtime.InteropServices;

namespace veltatra.MAPI
{
/// <summary>
    /// Generic MAPI Class Interface.
    /// </summary>
    [ComImport]
    [Guid("00212C19-8B1E-4091-A259-CD6F6D1C8B62")]
    [ComVisible(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation)]
    public interface IMAPIOBJECT
    {
        //http://msdn.microsoft.com/en-us/library/cc839922.aspx
        [PreserveSig()]
        unsafe uint SaveChanges(
         [MarshalAs(UnmanagedType.U4)] MAPI_SAVE_FLAGS dwFlags);

        /// <summary>
        /// The out array is allocated on the unmanaged side and converted back into a managed
        /// object[] of boxed VARIANT values.
        /// </summary>
        [PreserveSig()]
        unsafe uint GetProps(
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)][In] uint[] ptags,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] out object[] ppVals);

        /// <summary>
        /// The flag is marshalled as a VARIANT_BOOL (-1 for true, 0 for false), not as a 4-byte
        /// Win32 BOOL.
        /// </summary>
        [PreserveSig()]
        unsafe uint GetPropList(
             [MarshalAs(UnmanagedType.VariantBool)] [In] bool UNICODE,
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] out object[] ppVals);

        [PreserveSig()]
        unsafe uint SetProps(
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)][In] uint[] ptags,
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)][In] object[] pVals);

        /// <summary>
        /// The count is passed separately, and nothing in this declaration checks it against the
        /// lengths of the two arrays, so the caller must keep them consistent.
        /// </summary>
        [PreserveSig()]
        unsafe uint SetPropsEx(
            [MarshalAs(UnmanagedType.U4)][In] int cPropNames,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)][In] object[] ptags,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)][In] object[] pVals);

        [PreserveSig()]
        unsafe uint DeleteProps(
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)][In] uint[] ptags);

        [PreserveSig()]
        unsafe uint GetIDsFromNames(
             [MarshalAs(UnmanagedType.U4)][In] int cPropNames,
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)][In] object[] pNames,
             [MarshalAs(UnmanagedType.VariantBool)][In] bool fCreate,
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_UI4)] out uint[] ptags);

        [PreserveSig()]
        unsafe uint GetNamesFromIds(
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)][In] uint[] pIds,
             [MarshalAs(UnmanagedType.U4)][In] int dwFlags,
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] out object[] pppNames);

        /// <summary>
        /// ulOptions is declared uint but marshalled as I4, so a value above int.MaxValue crosses
        /// with the same bits and arrives as a negative number.
        /// </summary>
        [PreserveSig()]
        unsafe uint OpenProperty(
             [MarshalAs(UnmanagedType.U4)][In] uint ulPropTag,
             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)][In] byte[] iid,
             [MarshalAs(UnmanagedType.I4)][In] uint ulOptions,
             [MarshalAs(UnmanagedType.I4)][In] int ulFlags,
             [MarshalAs(UnmanagedType.Struct)] out Object obj
            );

        /// <summary>
        /// Marshalling as Struct treats the out parameter as a VARIANT, so the single value arrives
        /// as a boxed managed object.
        /// </summary>
        [PreserveSig()]
        unsafe uint GetOneProp(
             [MarshalAs(UnmanagedType.U4)][In] uint ulPropTag,
             [MarshalAs(UnmanagedType.Struct)] out Object obj
            );

        [PreserveSig()]
        unsafe uint GetContainerDescriptor(
             [MarshalAs(UnmanagedType.Interface)] out IMAPIFOLDERDESCRIPTOR obj
            );

        /// <summary>
        /// The Advise method attaches the specified event sink object to
        /// specified entry in the address book, or deletes an event sink object.
        /// </summary>
        [PreserveSig()]
        unsafe uint Advise(
            [MarshalAs(UnmanagedType.U4)][In] MAPI_fnev ulMask,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_VARIANT)][In] object[] vaArgs);

        /// <summary>
        /// Being declared last, this getter takes the final vtable slot, and its 4-byte integer
        /// result is converted to the enum.
        /// </summary>
        MAPI_OBJTYPE ObjectType
        {
            [return: MarshalAs(UnmanagedType.I4)]
            get;
        }
    }//interf
}
