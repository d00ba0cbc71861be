/*
 * Declares the dispatch source interface for a command bar combo box Change event, and a delegate
 * that also receives the raising sink helper.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace veltatra.Interop.Office
{
/// <summary>
		/// ICommandBarComboBoxEvents Interface
		/// </summary>
[ComImport, Guid("000C0354-0000-0000-C000-000000000046"), ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
		public interface ICommandBarComboBoxEvents
		{
			/// <summary>
			/// The host calls Change through DispId 1 with the control that changed, passed as
			/// IDispatch.
			/// </summary>
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1)]
			void Change([In, MarshalAs(UnmanagedType.IDispatch)] object Ctrl);
		}

		/// <summary>
		/// ICommandBarComboBoxEvents Interface
		/// </summary>
[ComVisible(false)]
public delegate void ICommandBarComboBoxEvents_Change(EComComboBx_SinkHelper sender, [In, MarshalAs(UnmanagedType.IDispatch)] object Ctrl);

}
