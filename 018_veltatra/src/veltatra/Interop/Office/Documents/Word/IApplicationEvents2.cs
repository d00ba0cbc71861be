/*
 * Declares a dispatch-only event sink for a document host's application events, where each call
 * reaches a method by its DispId, so the numbers and not the names must match what the host
 * raises. Documents, windows and selections arrive as IDispatch references. The before-close,
 * before-print, before-save and click events pass ref VARIANT_BOOL flags, and any value the
 * handler sets is returned to the host.
 */
using System.Runtime.InteropServices;

namespace veltatra.Interop.Office.Documents.Word
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [Guid("000209FE-0000-0000-C000-000000000046")]
    [ComVisible(false)]
    public interface IApplicationEvents2
    {
        /// <summary>
        /// Startup, Quit and DocumentChange carry no arguments.
        /// </summary>
        [DispId(1)]
        uint Startup();

        [DispId(2)]
        uint Quit();

        [DispId(3)]
        uint DocumentChange();

        [DispId(4)]
        uint DocumentOpen([MarshalAs(UnmanagedType.IDispatch), In] object Doc);
        
        /// <summary>
        /// The ids jump from 4 to 6, so no method in this interface answers DispId 5.
        /// </summary>
        [DispId(6)]
        uint DocumentBeforeClose([MarshalAs(UnmanagedType.IDispatch), In] object Doc, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(7)]
        uint DocumentBeforePrint([MarshalAs(UnmanagedType.IDispatch), In] object Doc, [MarshalAs(UnmanagedType.VariantBool), In, Out] ref bool Cancel);

        /// <summary>
        /// SaveAsUI is also in/out, so the handler can read and change it independently of Cancel
        /// before the host continues.
        /// </summary>
        [DispId(8)]
        uint DocumentBeforeSave([MarshalAs(UnmanagedType.IDispatch), In] object Doc, [MarshalAs(UnmanagedType.VariantBool), In, Out] ref bool SaveAsUI, [In, MarshalAs(UnmanagedType.VariantBool), Out] ref bool Cancel);

        [DispId(9)]
        uint NewDocument([MarshalAs(UnmanagedType.IDispatch), In] object Doc);
        
        [DispId(10)]
        uint WindowActivate([MarshalAs(UnmanagedType.IDispatch), In] object Doc, [In, MarshalAs(UnmanagedType.IDispatch)] object Wn);

        [DispId(11)]
        uint WindowDeactivate([MarshalAs(UnmanagedType.IDispatch), In] object Doc, [MarshalAs(UnmanagedType.IDispatch), In] object Wn);

        [DispId(12)]
        uint WindowSelectionChange([MarshalAs(UnmanagedType.IDispatch), In] object Sel);

        [DispId(13)]
        uint WindowBeforeRightClick([MarshalAs(UnmanagedType.IDispatch), In] object Sel, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(14)]
        uint WindowBeforeDoubleClick([MarshalAs(UnmanagedType.IDispatch), In] object Sel, [Out, In, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
    }
}
