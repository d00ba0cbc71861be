using System.Runtime.InteropServices;

namespace veltatra.Interop.Office {
	/// <summary>
	/// Represents an XML Ribbon control.
	/// The dual interface is IRibbonControl.
	/// </summary>
	[ComImport, Guid("000C0395-0000-0000-C000-000000000046")]
	[System.Security.SuppressUnmanagedCodeSecurity, ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IRibbonControl {
		/// <summary>
		/// Get the required ID string attribute on each XML Ribbon element.
		/// The string must exist in the ribbon XML.
		/// </summary>
		/// <returns>
		/// The identifier for this Ribbon element.
		/// </returns>
		[DispId(0x1)]
		string Id { [DispId(0x1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		/// <summary>
		/// Get the Ribbon context object.
		/// </summary>
		/// <returns>
		/// A Ribbon context object.
		/// </returns>
		[DispId(0x2)]
		object Context { [DispId(0x2)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
		/// <summary>
		/// Get the Tag string attribute on each XML Ribbon element.
		/// </summary>
		/// <returns>
		/// The tag for this Ribbon element.
		/// </returns>
		[DispId(0x3)]
		string Tag { [DispId(0x3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
