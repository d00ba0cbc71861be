using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Provides methods used to control the Ribbon interface.
namespace veltatra.Interop.Office
{
    /// <summary>
    /// Represents the Ribbon user interface object.
    /// </summary>
    [ComImport, Guid("000C03A7-0000-0000-C000-000000000046")]
    [ComVisible(false), TypeLibType((short)0x1040)]
    public interface IRibbonUI
    {
        /// <summary>
        /// COM wrapper for the IRibbonUI::Invalidate method.
        /// 
        /// Notifies the Ribbon control that the Ribbon user interface should be recalculated.
        /// </summary>
        [DispId(0x1)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Invalidate();

        /// <summary>
        /// COM wrapper for the IRibbonUI::InvalidateControl method.
        /// 
        /// Notifies the Ribbon control that a specific control changed and that handlers must be called.
        /// </summary>
        /// <param name="Id">
        /// This is a string that corresponds to the IDs in the Ribbon.
        /// </param>
        [DispId(0x2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string Id);
    }
}
