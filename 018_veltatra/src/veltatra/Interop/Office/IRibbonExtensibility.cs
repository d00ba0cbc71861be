using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace veltatra.Interop.Office
{
    /// <summary>
    /// Represents a required custom Ribbon callback interface, that programmers use to 
    /// supply the Ribbon XML markup that defines the Ribbon custom UI.
    /// </summary>
    [ComImport, Guid("000C0396-0000-0000-C000-000000000046")]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonExtensibility
    {
        /// <summary>
        /// Get method required by the IRibbonExtensibility interface that supplies 
        /// the Ribbon XML markup that defines the Ribbon custom UI. 
        /// </summary>
        /// <param name="RibbonID">
        /// The identifier of the Ribbon.
        /// </param>
        /// <param name="RibbonXml">
        /// The string containing the Ribbon XML.
        /// </param>
        /// <returns>
        /// The HRESULT indicating success or failure.
        /// </returns>
        [DispId(0x1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID, [MarshalAs(UnmanagedType.BStr)] out string RibbonXml);
    }
}
