/*
 * Declares the add-in lifecycle interface a host calls through IDispatch by DispId. OnConnection
 * receives the application object, a connect mode and this add-in's instance. The startup, add-in
 * update, shutdown and disconnection notifications each receive only a mode or a VARIANT safe
 * array. Each call returns nothing, so no status goes back to the host.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace veltatra.Interop.Office
{
 [Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744"), ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), ComConversionLoss, ComVisible(false)]
	public interface IDTExtensibility2
	{
		/// <summary>
		/// Mode is declared int but marshaled as U4. The ref array is a VARIANT safe array that the
		/// host passes by reference.
		/// </summary>
		[DispId(1), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnConnection([In, MarshalAs(UnmanagedType.IDispatch)] object app,
			[In, MarshalAs(UnmanagedType.U4)] int Mode,
			[In, MarshalAs(UnmanagedType.IDispatch)] object instance,
			[In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array arr);

		/// <summary>
		/// OnDisconnection gets a mode value like OnConnection, but no application or instance
		/// object.
		/// </summary>
		[DispId(2), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnDisconnection([In, MarshalAs(UnmanagedType.U4)] int Mode,
			[In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] ref Array arr);

		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
		void OnAddInsUpdate([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] ref Array arr);

		[PreserveSig, DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnStartupComplete([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] ref Array arr);

		[DispId(5), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnBeginShutdown([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] ref Array arr);
	}

}
