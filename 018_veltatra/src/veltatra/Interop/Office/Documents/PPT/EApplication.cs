/*
 * Declares a dispatch-only event sink that a presentation host calls back into. Because the
 * interface is InterfaceIsIDispatch, each incoming call is matched to a method by its DispId, not
 * by its name or its position. An implementing object receives window, presentation, slide and
 * slide-show notifications, and the affected objects arrive as IDispatch references. Methods with
 * a ref bool Cancel let the handler veto the pending action by setting it to true, and the value
 * goes back to the host as a VARIANT_BOOL.
 */
using System.Runtime.InteropServices;

namespace veltatra.Interop.Office.Documents.PPT
{
    /// <summary>
    /// The Guid names the source interface the host raises these events on, so it must match
    /// exactly for a connection to be made. The DispIds below run consecutively from 0x7d1 to 0x7e6
    /// and must keep their values.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(false), Guid("914934C2-5A91-11CF-8700-00AA0060263B")]
    public interface EApplication
    {
        [DispId(0x7d1)]
        uint WindowSelectionChange([In, MarshalAs(UnmanagedType.IDispatch)] object Sel);
        [DispId(0x7d2)]
        uint WindowBeforeRightClick([In, MarshalAs(UnmanagedType.IDispatch)] object Sel, [Out, In, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
        [DispId(0x7d3)]
        uint WindowBeforeDoubleClick([In, MarshalAs(UnmanagedType.IDispatch)] object Sel, [Out, In, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
        [DispId(0x7d4)]
        uint PresentationClose([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7d5)]
        uint PresentationSave([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7d6)]
        uint PresentationOpen([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7d7)]
        uint NewPresentation([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7d8)]
        uint PresentationNewSlide([In, MarshalAs(UnmanagedType.IDispatch)] object Sld);
        [DispId(0x7d9)]
        uint WindowActivate([In, MarshalAs(UnmanagedType.IDispatch)] object Pres, [In, MarshalAs(UnmanagedType.IDispatch)] object Wn);
        [DispId(0x7da)]
        uint WindowDeactivate([In, MarshalAs(UnmanagedType.IDispatch)] object Pres, [In, MarshalAs(UnmanagedType.IDispatch)] object Wn);
        [DispId(0x7db)]
        uint SlideShowBegin([In, MarshalAs(UnmanagedType.IDispatch)] object Wn);
        [DispId(0x7dc)]
        uint SlideShowNextBuild([In, MarshalAs(UnmanagedType.IDispatch)] object Wn);
        [DispId(0x7dd)]
        uint SlideShowNextSlide([In, MarshalAs(UnmanagedType.IDispatch)] object Wn);
        [DispId(0x7de)]
        uint SlideShowEnd([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7df)]
        uint PresentationPrint([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7e0)]
        uint SlideSelectionChanged([In, MarshalAs(UnmanagedType.IDispatch)] object SldRange);
        [DispId(0x7e1)]
        uint ColorSchemeChanged([In, MarshalAs(UnmanagedType.IDispatch)] object SldRange);
        /// <summary>
        /// Of the presentation events in this interface, only this one takes a Cancel flag; it uses
        /// the same VARIANT_BOOL write-back as the window click events.
        /// </summary>
        [DispId(0x7e2)]
        uint PresentationBeforeSave([In, MarshalAs(UnmanagedType.IDispatch)] object Pres, [Out, In, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
        /// <summary>
        /// nEffect is marshalled as an IDispatch object reference, in the same way as the window
        /// argument.
        /// </summary>
        [DispId(0x7e3)]
        uint SlideShowNextClick([In, MarshalAs(UnmanagedType.IDispatch)] object Wn, [In, MarshalAs(UnmanagedType.IDispatch)] object nEffect);
        [DispId(0x7e4)]
        uint AfterNewPresentation([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        [DispId(0x7e5)]
        uint AfterPresentationOpen([In, MarshalAs(UnmanagedType.IDispatch)] object Pres);
        /// <summary>
        /// SyncEventType is the only integer argument in the interface and is marshalled as a
        /// 32-bit value rather than as an object.
        /// </summary>
        [DispId(0x7e6)]
        uint PresentationSync([In, MarshalAs(UnmanagedType.IDispatch)] object Pres, [MarshalAs(UnmanagedType.I4), In] int SyncEventType);
    }

}
