/*
 * Declares a managed view of a native COM object's method table so C# code can call a MAPI helper
 * directly. Every method is marked PreserveSig, so a failing HRESULT comes back as a uint instead
 * of throwing, and callers must check it before trusting any out parameter. Arguments cross as
 * VARIANTs, BSTRs, SAFEARRAYs and interface pointers. Many calls hand back IMAPIOBJECT or
 * IMAPITABLE references that later calls here take as input, such as a store object passed to
 * OpenContainer or a message passed to CreateAttach.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace veltatra.MAPI
{
    /// <summary>
    /// The runtime reaches this interface by asking the native object for the IID in the Guid
    /// attribute. InterfaceIsIUnknown maps each method, in declaration order, to the vtable slot
    /// after the three IUnknown slots. Inserting, removing or reordering a method shifts every
    /// later slot, and calls then land on the wrong native function.
    /// </summary>
    [ComImport]
    [Guid("00212C10-8B1E-4091-A259-CD6F6D1C8B62")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation)]
    [ComVisible(false)]
    public interface IMAPISupport
    {
        /// <summary>
        /// The object argument is marshaled as a VARIANT, so only values the runtime can convert to
        /// a VARIANT can be passed. The HRESULT is the only result of this call.
        /// </summary>
        [PreserveSig]
        uint LogOn([In][MarshalAs(UnmanagedType.Struct)] object arg);

        /// <summary>
        /// Read obj only when the returned HRESULT signals success; on failure treat it as unset.
        /// </summary>
        [PreserveSig]
        uint GetObject([In][MarshalAs(UnmanagedType.Struct)] object arg, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT obj);

        [PreserveSig]
        uint GetRecipientsTable([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pObj, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppTable);

        [PreserveSig]
        uint GetAttachmentsTable([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pObj, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppTable);

        /// <summary>
        /// ulAttachNum is a signed int but marshaled as U4, so a negative value reaches native code
        /// as a large unsigned number: -1 arrives as 0xFFFFFFFF.
        /// </summary>
        [PreserveSig]
        uint OpenAttach([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT arg, [In][MarshalAs(UnmanagedType.U4)] int ulAttachNum, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT obj);

        /// <summary>
        /// This is the first of three AddrBookOpenEntry overloads. C# allows the shared name, but
        /// each overload occupies its own vtable slot, so the overload chosen decides which native
        /// entry runs. This one takes no address book object.
        /// </summary>
        [PreserveSig]
        uint AddrBookOpenEntry([In][MarshalAs(UnmanagedType.Struct)] object arg, [In][MarshalAs(UnmanagedType.U4)] int ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT obj);

        /// <summary>
        /// The byte[] goes out as a SAFEARRAY of VT_UI1. The result comes back in a VARIANT and
        /// surfaces as object, so callers must check its runtime type before casting.
        /// </summary>
        [PreserveSig]
        uint BinToHex([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] Bin, [MarshalAs(UnmanagedType.Struct)] out object Hex);

        /// <summary>
        /// This is the opposite direction to BinToHex: a BSTR goes in and a VARIANT comes back as
        /// object.
        /// </summary>
        [PreserveSig]
        uint HexToBin([In][MarshalAs(UnmanagedType.BStr)] string Hex, [MarshalAs(UnmanagedType.Struct)] out object ppBin);

        /// <summary>
        /// VariantBool sends fHTML as a 16-bit VARIANT_BOOL, with true as -1 and false as 0.
        /// </summary>
        [PreserveSig]
        uint ReadBody([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pObj, [In][MarshalAs(UnmanagedType.VariantBool)] bool fHTML, [MarshalAs(UnmanagedType.Struct)] out object Body);

        [PreserveSig]
        uint GetMsgStoresTable([MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppTable);

        /// <summary>
        /// ulFlags is passed through unchanged as a 32-bit unsigned value, and ppObj is only usable
        /// on success.
        /// </summary>
        [PreserveSig]
        uint GetContentsTable([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pContainer, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppObj);

        [PreserveSig]
        uint GetHierarchyTable([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pContainer, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppObj);

        [PreserveSig]
        uint OpenEntry([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pFolder, [In][MarshalAs(UnmanagedType.Struct)] object arg, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT obj);

        [PreserveSig]
        uint OpenContainer([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMdb, [In][MarshalAs(UnmanagedType.Struct)] object arg, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT obj);

        [PreserveSig]
        uint GetReceiveFolder([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMdb, [In][MarshalAs(UnmanagedType.BStr)] string pszMsgClass, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppFolder);

        /// <summary>
        /// IStream here is the System.Runtime.InteropServices.ComTypes interface, which is why that
        /// namespace is imported. Path is returned as a VARIANT.
        /// </summary>
        [PreserveSig]
        uint HrStreamToFile([In][MarshalAs(UnmanagedType.Interface)] IStream pStrm, [In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.VariantBool)] bool fUseNameAsAbsolutePath, [MarshalAs(UnmanagedType.Struct)] out object Path);

        [PreserveSig]
        uint CreateResexObject([MarshalAs(UnmanagedType.Interface)] out IResEx ppv);

        /// <summary>
        /// The MAPI_FOLDER_TYPE value is marshaled as U4, so its numeric value reaches native code
        /// unchanged.
        /// </summary>
        [PreserveSig]
        uint CreateFolder([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pParent, [In][MarshalAs(UnmanagedType.BStr)] string zName, [In][MarshalAs(UnmanagedType.BStr)] string zComment, [In][MarshalAs(UnmanagedType.U4)] MAPI_FOLDER_TYPE ulType, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppv);

        [PreserveSig]
        uint DeleteFolder([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pParent, [In][MarshalAs(UnmanagedType.Struct)] object ID, [In][MarshalAs(UnmanagedType.VariantBool)] bool fDeleteFolder);

        /// <summary>
        /// Both lpRes and lpEntryList travel as VARIANTs; the ulFlags enum is sent as a 32-bit
        /// unsigned value.
        /// </summary>
        [PreserveSig]
        uint SetSearchCriteria([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pParent, [In][MarshalAs(UnmanagedType.Struct)] object lpRes, [In][MarshalAs(UnmanagedType.Struct)] object lpEntryList, [In][MarshalAs(UnmanagedType.U4)] MAPI_SEARCH_FLAG ulFlags);

        [PreserveSig]
        uint DeleteFolderEx([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pFolder);

        [PreserveSig]
        uint ResolveName([In][MarshalAs(UnmanagedType.BStr)] string zName, [In][MarshalAs(UnmanagedType.VariantBool)] bool fAuto, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT pObj);

        [PreserveSig]
        uint RegIPMClassEx([In][MarshalAs(UnmanagedType.BStr)] string zIPM, [In][MarshalAs(UnmanagedType.BStr)] string zTemplateId);

        [PreserveSig]
        uint GetDefaultIPM([In][MarshalAs(UnmanagedType.U4)] uint ulPropTag, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT pFolder);

        [PreserveSig]
        uint CreateMessage([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pFolder, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT pMsg);

        [PreserveSig]
        uint CreateAttach([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] lpInterface, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT pAttach);

        [PreserveSig]
        uint SubmitMessage([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags);

        /// <summary>
        /// Address goes as a SAFEARRAY of BSTR and AdrType as a SAFEARRAY of VT_I4. The
        /// EncodingPreference enum is sent as U4 after ulFlags, so argument order must match the
        /// native slot.
        /// </summary>
        [PreserveSig]
        uint ModifyRecipients([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] Address, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] AdrType, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [In][MarshalAs(UnmanagedType.U4)] EncodingPreference flags);

        /// <summary>
        /// fUpdated is read back from a VARIANT_BOOL; any nonzero value becomes true.
        /// </summary>
        [PreserveSig]
        uint RTFSync([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg, [In][MarshalAs(UnmanagedType.U4)] FLAG_RTF flags, [MarshalAs(UnmanagedType.VariantBool)] out bool fUpdated);

        [PreserveSig]
        uint InitNewMessage([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg, [In][MarshalAs(UnmanagedType.BStr)] string IPM);

        [PreserveSig]
        uint ShowMessageNonModal([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg);

        [PreserveSig]
        uint WorkOnline([In][MarshalAs(UnmanagedType.VariantBool)] bool mode);

        [PreserveSig]
        uint WriteRTF([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMsg, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] Rtf);

        [PreserveSig]
        uint OpenAddrBook([MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppBook);

        /// <summary>
        /// This second overload takes the address book object opened by OpenAddrBook together with
        /// an entry id VARIANT.
        /// </summary>
        [PreserveSig]
        uint AddrBookOpenEntry([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pBook, [In][MarshalAs(UnmanagedType.Struct)] object vaEntryId, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppObj);

        /// <summary>
        /// This third overload adds an iid passed as a SAFEARRAY of bytes before ulFlags, which
        /// makes it a separate vtable slot from the overload above.
        /// </summary>
        [PreserveSig]
        uint AddrBookOpenEntry([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pBook, [In][MarshalAs(UnmanagedType.Struct)] object vaEntryId, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] iid, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppObj);

        [PreserveSig]
        uint AddrBookOpenRootContainer([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pBook, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppObj);

        /// <summary>
        /// The entry id comes back as a VARIANT, which can then be passed as vaEntryId to the
        /// AddrBookOpenEntry overloads.
        /// </summary>
        [PreserveSig]
        uint AddrBookGetDefaultDir([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pBook, [MarshalAs(UnmanagedType.Struct)] out object vaEntryId);

        [PreserveSig]
        uint AddrBookGetPAB([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pBook, [MarshalAs(UnmanagedType.Struct)] out object vaEntryId);

        /// <summary>
        /// ppEntryRows is unpacked from a SAFEARRAY of VARIANT into object[], and the type of each
        /// element depends on what the native side filled in.
        /// </summary>
        [PreserveSig]
        uint AddrBookGetSearchPath([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pBook, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] out object[] ppEntryRows);

        [PreserveSig]
        uint GetOutgoingQueue([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMdb, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppObj);

        [PreserveSig]
        uint GetReceiveFolderTable([In][MarshalAs(UnmanagedType.Interface)] IMAPIOBJECT pMdb, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppObj);

        [PreserveSig]
        uint GetStatusTable([In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPITABLE ppObj);

        /// <summary>
        /// hWnd is a signed int marshaled as U4, so only 32 bits are passed. There is no out
        /// parameter, so the HRESULT is the whole result.
        /// </summary>
        [PreserveSig]
        uint Details([In][MarshalAs(UnmanagedType.U4)] int hWnd, [In][MarshalAs(UnmanagedType.Struct)] object va);

        [PreserveSig]
        uint OpenEntryEx([In][MarshalAs(UnmanagedType.Struct)] object va, [In][MarshalAs(UnmanagedType.U4)] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IMAPIOBJECT ppObj);

        /// <summary>
        /// This is the last slot in the declared table, so any new method must be appended after it
        /// to keep earlier slots in place.
        /// </summary>
        [PreserveSig]
        uint GetAccMgrEx([MarshalAs(UnmanagedType.Interface)] out IOlkAccountMgrEx acc);
    }
}
