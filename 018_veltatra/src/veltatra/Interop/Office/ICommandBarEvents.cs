/*
 * Declares the dispatch source interface for the command bars OnUpdate event, and a delegate that
 * receives the raising sink helper.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace veltatra.Interop.Office
{
	/// <summary>
		/// ICommandBarsEvents Interface
		/// </summary>
[ComImport, Guid("000C0352-0000-0000-C000-000000000046"), ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
		public interface ICommandBarsEvents
		{
			/// <summary>
			/// OnUpdate takes no arguments, so handlers get nothing but the sender.
			/// </summary>
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1)]
			void OnUpdate();
		}

		/// <summary>
		/// ICommandBarsEvents Interface
		/// </summary>
[ComVisible(false)]
public delegate void ICommandBarsEvents_OnUpdate(EComBars_SinkHelper sender);

}
