/*
 * Receives Outlook explorer event callbacks through COM and re-raises each one as a .NET event,
 * with this helper as the sender. Each callback checks whether its event has subscribers and
 * invokes them. Any ref Cancel flag is passed through so handlers can set it and the caller sees
 * the change. For BeforeFolderSwitch and BeforeItemPaste, the folder argument is handed to
 * CCOM.ReleaseComObj once handlers return. Parent stores an OLExplorer reference that is set from
 * outside.
 */
using System.Runtime.InteropServices;

namespace veltatra.Office.Outlook
{
	/// <summary>
	/// Exposes the <see cref="IExplorerEvents_10" /> connection point as a set of events 
	/// </summary>
	[ComDefaultInterface(typeof(IExplorerEvents_10))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class ExplorerEvents_10_SinkHelper : IExplorerEvents_10
	{

		#region IExplorerEvents_10 members

		#region E_Explorer_Activate

		/// <summary>
		/// Subscribers get the helper itself as their only argument; with none attached, Activate
		/// does nothing but return 0.
		/// </summary>
		public event IExplorerEvents_10_Notify1 E_Explorer_Activate;

		/// <summary>
		/// DispId binds this method to the dispatch member with that id, so the event source finds
		/// it by id rather than by method name; changing the number would stop the callback from
		/// arriving.
		/// </summary>
		[DispId(61441)]
		public uint Activate()
		{
			// The null test skips the call when no handler is attached, because invoking a null
			// delegate would throw.
			if (null != E_Explorer_Activate)
				E_Explorer_Activate(this);

			// Returns 0 whatever the handlers did.
			return 0;
		}

		#endregion // E_Explorer_Activate

		#region E_Explorer_FolderSwitch

		public event IExplorerEvents_10_Notify1 E_Explorer_FolderSwitch;

		[DispId(61442)]
		public uint FolderSwitch()
		{
			if (null != E_Explorer_FolderSwitch)
				E_Explorer_FolderSwitch(this);

			return 0;
		}

		#endregion // E_Explorer_FolderSwitch

		#region E_Explorer_BeforeFolderSwitch

		/// <summary>
		/// Handlers can veto the switch by setting Cancel to true; the flag is shared by reference
		/// all the way back to the caller.
		/// </summary>
		public event IExplorerEvents_10_BeforeFolderSwitch E_Explorer_BeforeFolderSwitch;

		[DispId(61443)]
		public uint BeforeFolderSwitch(object NewFolder, ref bool Cancel)
		{
			if (null != E_Explorer_BeforeFolderSwitch)
				E_Explorer_BeforeFolderSwitch(this, NewFolder, ref Cancel);

			// Runs after all handlers have returned, and also when none is attached, so handlers
			// should finish with NewFolder within their own call.
			CCOM.ReleaseComObj(NewFolder);

			return 0;
		}

		#endregion // E_Explorer_BeforeFolderSwitch

		#region E_Explorer_ViewSwitch

		public event IExplorerEvents_10_Notify1 E_Explorer_ViewSwitch;

		[DispId(61444)]
		public uint ViewSwitch()
		{
			if (null != E_Explorer_ViewSwitch)
				E_Explorer_ViewSwitch(this);

			return 0;
		}

		#endregion // E_Explorer_ViewSwitch

		#region E_Explorer_BeforeViewSwitch

		public event IExplorerEvents_10_BeforeViewSwitch E_Explorer_BeforeViewSwitch;

		[DispId(61445)]
		public uint BeforeViewSwitch(object NewView, ref bool Cancel)
		{
			if (null != E_Explorer_BeforeViewSwitch)
				E_Explorer_BeforeViewSwitch(this, NewView, ref Cancel);

			// we don't own this object

			return 0;
		}

		#endregion // E_Explorer_BeforeViewSwitch

		#region E_Explorer_Deactivate

		public event IExplorerEvents_10_Notify1 E_Explorer_Deactivate;

		[DispId(61446)]
		public uint Deactivate()
		{
			if (null != E_Explorer_Deactivate)
				E_Explorer_Deactivate(this);

			return 0;
		}

		#endregion // E_Explorer_Deactivate

		#region E_Explorer_SelectionChange

		/// <summary>
		/// SelectionChange, BeforeItemCopy, BeforeItemCut and BeforeItemPaste return void, unlike
		/// the other callbacks, which return uint 0.
		/// </summary>
		public event IExplorerEvents_10_Notify1 E_Explorer_SelectionChange;

		[DispId(61447)]
		public void SelectionChange()
		{
			if (null != E_Explorer_SelectionChange)
				E_Explorer_SelectionChange(this);
		}

		#endregion // E_Explorer_SelectionChange

		#region E_Explorer_Close

		public event IExplorerEvents_10_Notify1 E_Explorer_Close;

		[DispId(61448)]
		public uint Close()
		{
			if (null != E_Explorer_Close)
				E_Explorer_Close(this);

			return 0;
		}

		#endregion // E_Explorer_Close

		#region E_Explorer_BeforeMaximize

		public event IExplorerEvents_10_Notify2 E_Explorer_BeforeMaximize;

		/// <summary>
		/// Cancel is passed by ref through every handler in turn, so each later handler sees the
		/// value left by earlier ones; for example, one setting it true and a later one setting it
		/// false leaves false.
		/// </summary>
		[DispId(64017)]
		public uint BeforeMaximize(ref bool Cancel)
		{
			if (null != E_Explorer_BeforeMaximize)
				E_Explorer_BeforeMaximize(this, ref Cancel);

			return 0;
		}

		#endregion // E_Explorer_BeforeMaximize

		#region E_Explorer_BeforeMinimize

		public event IExplorerEvents_10_Notify2 E_Explorer_BeforeMinimize;

		[DispId(64018)]
		public uint BeforeMinimize(ref bool Cancel)
		{
			if (null != E_Explorer_BeforeMinimize)
				E_Explorer_BeforeMinimize(this, ref Cancel);

			return 0;
		}

		#endregion // E_Explorer_BeforeMinimize

		#region E_Explorer_BeforeMove

		public event IExplorerEvents_10_Notify2 E_Explorer_BeforeMove;

		[DispId(64019)]
		public uint BeforeMove(ref bool Cancel)
		{
			if (null != E_Explorer_BeforeMove)
				E_Explorer_BeforeMove(this, ref Cancel);

			return 0;
		}

		#endregion // E_Explorer_BeforeMove


		#region E_Explorer_BeforeSize

		public event IExplorerEvents_10_Notify2 E_Explorer_BeforeSize;

		[DispId(64020)]
		public uint BeforeSize(ref bool Cancel)
		{
			if (null != E_Explorer_BeforeSize)
				E_Explorer_BeforeSize(this, ref Cancel);

			return 0;
		}

		#endregion // E_Explorer_BeforeSize

		#region E_Explorer_BeforeItemCopy

		public event IExplorerEvents_10_Notify2 E_Explorer_BeforeItemCopy;

		[DispId(64014)]
		public void BeforeItemCopy(ref bool Cancel)
		{
			if (null != E_Explorer_BeforeItemCopy)
				E_Explorer_BeforeItemCopy(this, ref Cancel);
		}

		#endregion // E_Explorer_BeforeItemCopy

		#region E_Explorer_BeforeItemCut

		public event IExplorerEvents_10_Notify2 E_Explorer_BeforeItemCut;

		[DispId(64015)]
		public void BeforeItemCut(ref bool Cancel)
		{
			if (null != E_Explorer_BeforeItemCut)
				E_Explorer_BeforeItemCut(this, ref Cancel);
		}

		#endregion // E_Explorer_BeforeItemCut

		#region E_Explorer_BeforeItemPaste

		/// <summary>
		/// ClipboardContent is also passed by ref, so a handler may replace it with another object
		/// before the paste goes on.
		/// </summary>
		public event IExplorerEvents_10_BeforeItemPaste E_Explorer_BeforeItemPaste;

		[DispId(64016)]
		public void BeforeItemPaste(ref object ClipboardContent, object TargetFolder, ref bool Cancel)
		{
			if (null != E_Explorer_BeforeItemPaste)
				E_Explorer_BeforeItemPaste(this, ref ClipboardContent, TargetFolder, ref Cancel);

			// Only TargetFolder is released here; ClipboardContent is left to the caller.
			CCOM.ReleaseComObj(TargetFolder);
		}

		#endregion // E_Explorer_BeforeItemPaste

		#endregion // IExplorerEvents_10 members

		#region Parent

		OLExplorer parent;

		/// <summary>
		/// Kept off the COM-visible surface so the event source sees only the callback members.
		/// </summary>
		[ComVisible(false)]
		public OLExplorer Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		#endregion // Parent
	}

}
