/*
 * Declares the dispatch source interface for a command bar button Click, and a matching delegate
 * whose first argument is the sink helper that raised the event.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace veltatra.Interop.Office
{
/// <summary>
		/// ICommandBarButtonEvents Interface
		/// </summary>
[Guid("000C0351-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, ComVisible(false)]
		public interface ICommandBarButtonEvents
		{
			/// <summary>
			/// CancelDefault is an in/out VARIANT_BOOL, so a value the handler assigns goes back to
			/// the caller.
			/// </summary>
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1)]
			void Click([In, MarshalAs(UnmanagedType.IDispatch)] object Ctrl, [In, Out] [MarshalAs(UnmanagedType.VariantBool)] ref bool CancelDefault);
		}

		/// <summary>
		/// ICommandBarButtonEvents Interface
		/// </summary>
		[ComVisible(false)]
		public delegate void ICommandBarButtonEvents_Click(EComBtn_SinkHelper sender, [In, MarshalAs(UnmanagedType.IDispatch)] object Ctrl, [In, Out] [MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
}
