using System;

namespace veltatra
{
	/// <summary>
	/// Provides an interface to pass Interfaces / Object References Freely.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IBind
	{
		/// <summary>
		/// Returns whether the binding succeeded.
		/// </summary>
		bool   BindToObject(object Unk);
		bool   BindToPtr(IntPtr pUnk);
		void   Release();
	}
}
