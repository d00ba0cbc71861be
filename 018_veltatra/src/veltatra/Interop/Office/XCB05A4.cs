using System.Runtime.InteropServices;

using veltatra.Interop.Documents;
using veltatra.UI.MAPI;

namespace veltatra.Interop.Office {

	/// <summary>
	/// Raised with the item being sent. Declared ComVisible(false) like the other delegates here,
	/// so none of these delegates is exposed to COM callers.
	/// </summary>
	[ComVisible(false)]
	public delegate void OLEvent_ItemSend(veltatra.Office.Outlook.OLItem e);

	// Define the delegate used within the predefined
	// events.
	[ComVisible(false)]
	public delegate void TCategoryClickEvent(TCtgCtrl sender, TCategory Category, bool fClearClicked, ref bool fRemoveCleared);

    /// <summary>
	/// Delegate used within predefined events.
	/// </summary>
	/// <param name="H">Handle of pane.</param>
	[ComVisible(false)]
	public delegate void TFrame(System.IntPtr H);

    /// <summary>
	/// Delegate used within the predefined events.
	/// </summary>
	[ComVisible(false)]
	public delegate void TOpusPane(TOpusView sender);

}
