/*
 * Defines managed contracts for a host document and its application, event delegate types, and an
 * enum that names the host application kind. The document and application expose raw native
 * interface pointers next to ordinary properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Windows.Forms;

namespace veltatra.Interop.Documents
{
	[ComVisible(false)]
	public interface ITDoc
	{
		/// <summary>
		/// These are plain IntPtr values, so they carry no COM reference counting of their own.
		/// </summary>
		IntPtr LPBuiltInDocumentProperties{get;}
		IntPtr LPCustomDocumentProperties{get;}
		IntPtr LPCommandBars{get;}
		IntPtr LPCDocument{get;}

		String Name{get;}
		String FullName{get;}
		String Path{get;}
		String Password{set;get;}

		bool Save();

		bool Saved{set;get;}
		bool Readonly{get;}
		bool Final{set;get;}

		byte[] ChrnfileContent(veltatra.MAPI.ChrnfileContentType type);

	}


	[ComVisible(false)]
	public interface ITDocApp
	{

		IntPtr LPActiveDocument{get;}
		IntPtr LPCommandBars{get;}

		String Version{get;}
		String Name{get;}
		String Caption{get;set;}
		String Build{get;}

		int Count{get;}

		object GetItem(object Index);
	}


	[ComVisible(false)]
	public delegate void e_TDocViewEvent( TOpusView H, object tag );
	[ComVisible(false)]
	public delegate void e_TDocWindowEvent( TOpusDocWindow e );
	[ComVisible(false)]
	public delegate void e_obj1( object va1 );
	[ComVisible(false)]
	public delegate void e_obj2( object va1, object va2 );

	/// <summary>
	/// Unknown comes first, so a default or zero value reads as Unknown.
	/// </summary>
	[ComVisible(false)]
	public enum MsoHostType
	{
		Unknown,
		Word,
		PPT,
		Excel
	}
}
