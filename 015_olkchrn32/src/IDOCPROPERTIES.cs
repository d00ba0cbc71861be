using System;
using System.Reflection;
using veltatra;
using veltatra.Interop.Office;
using veltatra.Office.Outlook;

namespace olkchrn32
{
	/// <summary>
	/// Writes an Office document's custom properties (the DocumentProperties collection behind
	/// ITDoc.LPCustomDocumentProperties), late bound, so it works on the host's object and on a stand-in.
	/// </summary>
	internal static class IDOCPROPERTIES
	{
		/// <summary>
		/// Sets property z to value; when the document has no such property it is added if fAdd.
		/// </summary>
		public static bool SetPropEx(IntPtr lpProps, string z, MsoDocProperties t, object value, bool fAdd)
		{
			object props = OLObject.Obj(lpProps), prop = null;
			if (null == props) return false;
			try
			{
				try { prop = Late(props, "Item", BindingFlags.GetProperty, z); }
				catch (Exception) { prop = null; } // the collection throws for a name it does not hold
				if (null != prop) Late(prop, "Value", BindingFlags.SetProperty, value);
				else if (fAdd) prop = Late(props, "Add", BindingFlags.InvokeMethod, z, false, (int)t, value);
				return null != prop;
			}
			catch (Exception) { return false; }
			finally { CCOM.ReleaseComObj(prop); }
		}

		private static object Late(object o, string name, BindingFlags f, params object[] args)
		{
			return o.GetType().InvokeMember(name, f, null, o, args);
		}
	}
}
