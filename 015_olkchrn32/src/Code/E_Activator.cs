/*
 * Handles add-in toolbar and ribbon commands for mail explorers, inspectors and a document host,
 * and maintains a per-window filter of messages by id. Click handlers check that the window is
 * usable, then route the command string through E_OnAction or a switch to small handlers that
 * mostly forward a window handle to LModule, LocalClient32 or a frame. Filtering keeps one
 * E_Filter per explorer handle in RESX. E_Filter binds to the explorer's current folder, turns id
 * lists into MAPI content restrictions through E_FilterUtil, and ORs each new restriction into its
 * active one. After any filter change, the Clear button is refreshed: command-bar icons on older
 * Outlook versions, ribbon invalidation on 2010/2015.
 */
namespace olkchrn32.Code
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using veltatra;
    using veltatra.MAPI;
    using veltatra.Interop.Documents;
    using veltatra.Interop.Office;
    using veltatra.Office.Outlook;
    using lbxutl32;
    using lbxutl32.MSO;
    using lbxutl32.Remote;

	internal static class E_Toolbar
	{
		/// <summary>
		/// Shared filter state for every explorer, looked up by window handle; an entry is created
		/// on first access and is never removed here.
		/// </summary>
		public static readonly E_LFilter RESX = new E_LFilter();

		public static void   E_DoClearFilter(){ E_DoClearFilter(Module.OlApplication.ActiveExplorerEx); }
		public static void   E_DoClearFilter(IntPtr H) { E_DoClearFilter(Module.OlApplication.ExplorersAdviseSink[H]); }
		/// <summary>
		/// Clears only when the explorer is in filter mode, but the Clear buttons are refreshed in
		/// every case; both update methods return at once for a null explorer.
		/// </summary>
		public static void   E_DoClearFilter(OLExplorer e)
		{ if (null != e && e.Filter.FLAG_FILTER_MODE) { e.Filter.Clear(); RESX[e.Handle].Clear(); }
		  Update_MELDEVO_CLEAR11(e);
		  Update_MELDEVO_CLEAR14(e);
		}
		public static void   E_DoFilter(List<long> ID) { E_DoFilter(Module.OlApplication.ActiveExplorerEx, ID); }
		public static void   E_DoFilter(IntPtr H, List<long> ID) { E_DoFilter(Module.OlApplication.ExplorersAdviseSink[H], ID); }
		/// <summary>
		/// Binding must succeed before ids are pushed, because Push does nothing without a folder
		/// context. Ids already in the filter are removed from the caller's list. The combined
		/// restriction is then loaded into the explorer's view.
		/// </summary>
		public static void   E_DoFilter(OLExplorer e , List<long> ID)
		{ E_Filter pResX = RESX[e.Handle];
		  if (pResX.BindToObject(e)) {
			  pResX.Push(ID);
			  e.Filter.Load(pResX.ActiveResX);
			  Update_MELDEVO_CLEAR11(e);
			  Update_MELDEVO_CLEAR14(e);
			}
		}
		
		/// <summary>
		/// Ignores clicks when there is no explorer, the explorer is not active, or the command
		/// string is null or empty.
		/// </summary>
		public static void   E_BarCtrlEvent_Click(OLExplorer e, object Context, String INDEX)
		{ if ((null != e && e.Active) && !string.IsNullOrEmpty(INDEX)) E_OnAction(e, Context, INDEX);
		}

		public static void   E_BarCtrlEvent_Click(OLInspector e, object Context, String INDEX)
		{ if (Module.OlApplication.IsActive(e) && !string.IsNullOrEmpty(INDEX)) E_OnAction(e, INDEX);
		}

		/// <summary>
		/// A null or unknown command matches no case and does nothing.
		/// </summary>
		public static void   E_BarCtrlEvent_Click(ITDocApp e, object Context, string INDEX)
		{
		  switch (INDEX) {
		  case "MELDEVO_BARV11": E_MELDEVO_BAR11(e); break;
		  case "MELDEVO_TAGEX" : E_MELDEVO_TAGEX11(e); break;
		  case "MELDEVO_ATTACH3EX": E_MELDEVO_ATTACHEX11(e); break;
		  }
		}

		/// <summary>
		/// Dispatches explorer commands by string. Most handlers take only the window handle, so
		/// the same logic is shared with the handle-based E_OnAction(string).
		/// </summary>
		public static void   E_OnAction(OLExplorer e, object Context, String INDEX)
		{
		  switch (INDEX) {
		  case "MELDEVO_INF"    : E_MELDEVO_INF(e.Handle); break;
		  case "MELDEVO_VOD"    : E_MELDEVO_VOD(e.Handle); break;
		  case "MELDEVO_HELP"   : E_MELDEVO_HELP(e.Handle); break;
		  case "MELDEVO_EXIT"   : E_MELDEVO_EXIT(e.Handle); break;
		  case "MELDEVO_SNKCLB" : E_MELDEVO_SNKCLB(e.Handle); break;
		  case "MELDEVO_ACTIVATE": E_MELDEVO_ACTIVATE(e.Handle); break;
		  case "MELDEVO_MANAGE" : E_MELDEVO_MANAGE(e.Handle); break;
		  case "MELDEVO_ONLNWSPC" : E_MELDEVO_ONLNWSPC(e); break;
		  case "MELDEVO_INDEX"  : E_MELDEVO_INDEX(e); break;
		  case "MELDEVO_BARV11" : E_MELDEVO_BAR11(e); break;
		  case "MELDEVO_CLEAR"  : E_MELDEVO_CLEAR(e); break;
		  case "MELDEVO_FILTER" : E_MELDEVO_FILTER(e); break;
		  case "MELDEVO_LOCK"   : E_MELDEVO_LOCK(e); break;
		  case "MELDEVO_TAG"    : E_MELDEVO_TAG(e); break;
		  }
		}
		/// <summary>
		/// Inspector commands are limited to lock, tag, tag creation, topic and attach. The
		/// frame-based ones are resolved through the active explorer.
		/// </summary>
		public static void   E_OnAction(OLInspector e, String INDEX)
		{ switch (INDEX) {
		  case "MELDEVO_LOCK"   : E_MELDEVO_LOCK(e); break;
		  case "MELDEVO_TAG"    : E_MELDEVO_TAG(e); break;
		  case "MELDEVO_MAKETAG": E_MELDEVO_MAKETAG(e); break;
		  case "MELDEVO_TOPIC"  : E_MELDEVO_TOPIC(e); break;
		  case "MELDEVO_ATTACH7": E_MELDEVO_ATTACH(e); break;
		  }
		}
		public static void   E_OnAction(string INDEX)
		{
		  // Commands from the document host act on the window that owns the host's active view.
		  IntPtr H = Module.TDApplication.ActiveView.Parent.Handle;
		  switch (INDEX) {
		  case "MELDEVO_INF"    : E_MELDEVO_INF(H); break;
		  case "MELDEVO_VOD"    : E_MELDEVO_VOD(H); break;
		  case "MELDEVO_HELP"   : E_MELDEVO_HELP(H); break;
		  case "MELDEVO_SNKCLB" : E_MELDEVO_SNKCLB(H); break;
		  case "MELDEVO_MANAGE" : E_MELDEVO_MANAGE(H); break;
		  case "MELDEVO_ACTIVATE": E_MELDEVO_ACTIVATE(H); break;
		  case "MELDEVO_EXIT"   : E_MELDEVO_EXIT(H); break;
		  case "MELDEVO_LOCK"   : break;
		  }
		}

		private static void  E_MELDEVO_INF(OLExplorer e) { LModule.E_MELDEVO_INF(e.Handle); }
		private static void  E_MELDEVO_VOD(OLExplorer e) { LModule.E_MELDEVO_VOD(e.Handle); }
		private static void  E_MELDEVO_HELP(OLExplorer e) { LModule.E_MELDEVO_HELP(e.Handle); }
		private static void  E_MELDEVO_EXIT(OLExplorer e) { }
		private static void  E_MELDEVO_ONLNWSPC(OLExplorer e) { }
		/// <summary>
		/// Runs indexing and refreshes the sidebar for every open explorer, not only for the one
		/// that was clicked.
		/// </summary>
		private static void  E_MELDEVO_INDEX(OLExplorer e) { foreach (OLExplorer x in Module.OlApplication.ExplorersAdviseSink) { LModule.E_MELDEVO_INDEX(x.Handle); Module.SetSpecsOLSidebar(x.Sidebar); } }
		private static void  E_MELDEVO_SNKCLB(OLExplorer e) { E_MELDEVO_SNKCLB(e.Handle); }
		private static void  E_MELDEVO_ACTIVATE(OLExplorer e) { E_MELDEVO_ACTIVATE(e.Handle); }
		private static void  E_MELDEVO_CLEAR(OLExplorer e) { E_DoClearFilter(e); }
		/// <summary>
		/// Flips the sidebar between shown and hidden based on its current visibility.
		/// </summary>
		private static void  E_MELDEVO_BAR11(OLExplorer e) { e.Sidebar.Show(!e.Sidebar.Properties.Visible); }
		/// <summary>
		/// Operates on the item found for this explorer. Release is called even when the lookup
		/// fails and pItem is still null.
		/// </summary>
		private static void  E_MELDEVO_LOCK(OLExplorer e)
		{ CMessage pItem = null; if (Module.getItemFromId(e, string.Empty, string.Empty, 0, out pItem)) E_MELDEVO_LOCK(pItem); LModule.Release(pItem);
		}
		private static void  E_MELDEVO_LOCK(OLInspector e)
		{ CMessage pItem = null;  if (Module.getItemFromId(e, out pItem)) E_MELDEVO_LOCK(pItem); LModule.Release(pItem);
		}
		/// <summary>
		/// Toggles sensitivity: any value other than NONE, such as PRIVATE or CONFIDENTIAL, becomes
		/// NONE, and NONE becomes PRIVATE.
		/// </summary>
		private static void  E_MELDEVO_LOCK(CMessage e)
		{
		  using (CMessageInfo pInfo = new CMessageInfo(e)) { SENSITIVITY R = e.PR_Sensitivity;
			  if (R != SENSITIVITY.SENSITIVITY_NONE) e.PR_Sensitivity = SENSITIVITY.SENSITIVITY_NONE;
			  else e.PR_Sensitivity = SENSITIVITY.SENSITIVITY_PRIVATE;
			}
		}
		private static void  E_MELDEVO_FILTER(OLExplorer e) { LModule.Frames[e.Handle].OnAction_MELDEVO_FILTER(); }
		private static void  E_MELDEVO_MANAGE(OLExplorer e) { LModule.Frames[e.Handle].OnAction_MELDEVO_MANAGE(); }
		private static void  E_MELDEVO_TAG(OLExplorer e) { LModule.Frames[e.Handle].OnAction_MELDEVO_TAG(e.Handle, Module.getSelectionIds(e)); }
		/// <summary>
		/// Passes the inspector's handle and selection, but uses the frame of the active explorer,
		/// since frames are keyed by explorer handle.
		/// </summary>
		private static void  E_MELDEVO_TAG(OLInspector e) { LModule.Frames[Module.OlApplication.ActiveExplorerEx.Handle].OnAction_MELDEVO_TAG(e.Handle, Module.getSelectionIds(e)); }
		private static void  E_MELDEVO_MAKETAG(OLInspector e) { LModule.Frames[Module.OlApplication.ActiveExplorerEx.Handle].OnAction_MELDEVO_MAKETAG(e.Handle, Module.getSelectionIds(e)); }
		private static void  E_MELDEVO_TOPIC(OLInspector e) { LModule.Frames[Module.OlApplication.ActiveExplorerEx.Handle].OnAction_MELDEVO_TOPIC(e.Handle, Module.getSelectionIds(e)); }
		private static void  E_MELDEVO_ATTACH(OLInspector e) { LModule.Frames[Module.OlApplication.ActiveExplorerEx.Handle].OnAction_MELDEVO_ATTACH(e.Handle, Module.getSelectionIds(e)); }
		private static void  E_MELDEVO_BAR11(ITDocApp e) { TOpusView pView = Module.TDApplication.ActiveView; pView.Sidebar.Show(!pView.Sidebar.Properties.Visible); }
		/// <summary>
		/// Returns quietly when the host has no active view. Otherwise it tags the selection in
		/// that view through the frame of the view's parent window.
		/// </summary>
		private static void  E_MELDEVO_TAGEX11(ITDocApp e)
		{ TOpusView pView = Module.TDApplication.ActiveView; if (null == pView) return;
		  LModule.Frames[pView.Parent.Handle].OnAction_MELDEVO_TAG(pView.Handle, Module.getSelectionIds(pView));
		}
		private static void  E_MELDEVO_ATTACHEX11(ITDocApp e)
		{ TOpusView pView = Module.TDApplication.ActiveView; if (null == pView) return;
		  LModule.Frames[pView.Parent.Handle].OnAction_MELDEVO_ATTACH(pView.Handle, Module.getSelectionIds(pView));
		}
		private static void  E_MELDEVO_INF(IntPtr H) { LModule.E_MELDEVO_INF(H); }
		private static void  E_MELDEVO_VOD(IntPtr H) { LModule.E_MELDEVO_VOD(H); }
		private static void  E_MELDEVO_HELP(IntPtr H) { LModule.E_MELDEVO_HELP(H); }
		private static void  E_MELDEVO_SNKCLB(IntPtr H) { LocalClient32.E_REQUEST_MELDEVO_SYNCLB(H); }
		private static void  E_MELDEVO_MANAGE(IntPtr H) { LModule.Frames[H].OnAction_MELDEVO_MANAGE(); }
		/// <summary>
		/// Sends a register request for this window with the user name and mail address kept in
		/// LModule.
		/// </summary>
		private static void  E_MELDEVO_ACTIVATE(IntPtr H) { LocalClient32.E_REQUEST_MELDEVO_REGISTER(H, LModule.RPC_E_USERNAME, LModule.RPC_E_USERMAIL); }
		/// <summary>
		/// The exit command reloads the MAPI module rather than closing any window.
		/// </summary>
		private static void  E_MELDEVO_EXIT(IntPtr H) { Module.E_ModuleControl_E_MAPIReload(); }
		private static void  E_MELDEVO_LOCK(IntPtr H) { }

		public static void   Update_MELDEVO_BAR11(OLExplorer e) // by this function we don't cheked CommandBar name so not olkchrnbar issue
		{ if (null == e) return;
		  // Ribbon versions have no classic menu bar, so this refresh applies only to older
		  // versions.
		  if (Module.OlApplication.Version == OLVersion.v2010 || Module.OlApplication.Version == OLVersion.v2015) return;
		  bool sidebarVisible = e.Sidebar.Properties.Visible; MSOCommandBarSinkHelper pCbar = e.CommandBars.GetObject(e.CommandBars.SinkHelper.LPActiveMenuBar, true);
		  if (null == pCbar) return;
		  // The toggle button sits under the IDM_LIVEBOX11 popup of the active menu bar. When it
		  // is missing, the method stops before touching protection.
		  MSOCommandBarButtonSinkHelper pButton = ((MSOCommandBarPopUpSinkHelper)pCbar["IDM_LIVEBOX11"]).Controls["MELDEVO_BARV11"] as MSOCommandBarButtonSinkHelper;
		  if (null == pButton) return;
		  // Protection is lifted only while the button is edited, then restored. The restored set
		  // here also blocks visibility changes, unlike Update_MELDEVO_CLEAR11.
		  pCbar.SinkHelper.Protection = MsoBarProtection.msoBarNoProtection;
		  // Shows the button pressed while the sidebar is hidden and raised while it is shown,
		  // with a caption naming the next action.
		  pButton.SinkHelper.State = sidebarVisible ? MsoButtonState.msoButtonUp : MsoButtonState.msoButtonDown;
		  pButton.Control.Caption = sidebarVisible ? "Hide Allavel Bar" : "Show Allavel Bar";
		  pCbar.SinkHelper.Protection = MsoBarProtection.msoBarNoCustomize | MsoBarProtection.msoBarNoChangeVisible | MsoBarProtection.msoBarNoChangeDock;
		}

		public static void   Update_MELDEVO_CLEAR11(OLExplorer e)
		{ if (null == e) return;
		  if (Module.OlApplication.Version == OLVersion.v2010 || Module.OlApplication.Version == OLVersion.v2015) return;
		  // The Clear button is found on the bar named olkchrnbar; if that bar or its sink helper
		  // is missing, nothing changes.
		  MSOCommandBarSinkHelper pCbar = e.CommandBars["olkchrnbar"];
		  if (null != pCbar && null != pCbar.SinkHelper) {
			  pCbar.SinkHelper.Protection = MsoBarProtection.msoBarNoProtection;
			  MSOCommandBarButtonSinkHelper pButton = (MSOCommandBarButtonSinkHelper)pCbar["MELDEVO_CLEAR"];
			  // Red cross images mark an active filter and blue ones an inactive filter. The IMG_
			  // file is loaded with true and the matching MSK_ file with false.
			  if (null != pButton && pButton.Accessible)
			  { pCbar.Controls.LoadIco(System.Reflection.Assembly.GetExecutingAssembly(), pButton, e.Filter.FLAG_FILTER_MODE ? "IMG_RED_CROSS.png" : "IMG_BLUE_CROSS.png", true);
				pCbar.Controls.LoadIco(System.Reflection.Assembly.GetExecutingAssembly(), pButton, e.Filter.FLAG_FILTER_MODE ? "MSK_RED_CROSS.png" : "MSK_BLUE_CROSS.png", false);
				}
			  // Restores a smaller protection set than Update_MELDEVO_BAR11, so users can still
			  // show or hide this bar.
			  pCbar.SinkHelper.Protection = MsoBarProtection.msoBarNoCustomize | MsoBarProtection.msoBarNoChangeDock;
			}
		}

		/// <summary>
		/// Ribbon-only counterpart of Update_MELDEVO_CLEAR11. Invalidating the control makes the
		/// ribbon ask for its state again.
		/// </summary>
		public static void   Update_MELDEVO_CLEAR14(OLExplorer e)
		{ if (null == e || (Module.OlApplication.Version != OLVersion.v2010 && Module.OlApplication.Version != OLVersion.v2015)) return;
		  if (null == Module.pRibbon) return;
		  Module.pRibbon.InvalidateControl("MELDEVO_CLEAR");
		}

		/// <summary>
		/// Skips only versions 2000 and 2002, so it runs for any other version whenever a ribbon
		/// object exists.
		/// </summary>
		public static void   Update_MELDEVO_BAR14(OLVersion e)
		{ if (e == OLVersion.v2000 || e == OLVersion.v2002) return;
		  if (null == Module.pRibbon) return;
		  Module.pRibbon.InvalidateControl("MELDEVO_BAR_ON");
		  Module.pRibbon.InvalidateControl("MELDEVO_BAR_OFF");
		  Module.pRibbon.InvalidateControl("MELDEVO_BAR_MIN");
		}
		public static void   Update_MELDEVO_BAR14(OLExplorer e)
		{ if (null != e) Update_MELDEVO_BAR14(Module.OlApplication.Version);
		}
		/// <summary>
		/// Acts only for a valid view and uses the document host's version instead of Outlook's.
		/// </summary>
		public static void   Update_MELDEVO_BAR14(TOpusView e)
		{ if (null != e && e.ValidView) Update_MELDEVO_BAR14(Module.TDApplication.Version);
		}
	}

	//--------------------------------------------------------------
	internal class E_LFilter : List<E_Filter>
	{
		/// <summary>
		/// Get-or-create lookup, so each handle has at most one entry added through this indexer.
		/// The search is linear over the list.
		/// </summary>
		public E_Filter this[IntPtr H]
		{ get { var pa = getObject(H); if (null == pa) Add(pa = new E_Filter(H)); return pa; }
		}
		public E_Filter getObject(IntPtr H)
		{ foreach (var pa in this) if (pa.Handle == H) return pa; return null;
		}
	}

	/// <summary>
	/// Holds one explorer's filter. The list itself owns every restriction COM object created for
	/// the filter so they can be released together.
	/// </summary>
	internal class E_Filter : List<object>
	{
		/// <summary>
		/// Folder object that restrictions are built against; assigning a new one releases the old
		/// one first.
		/// </summary>
		private IMAPIOBJECT  m_pContext;
		/// <summary>
		/// Ids already in the filter, used to drop repeats on later pushes.
		/// </summary>
		private List<long>   LElements; // #key
		private IntPtr m_Handle;
		/// <summary>
		/// Root of the current restriction tree, or null when the filter is empty.
		/// </summary>
		private object m_pActiveResX;

		/// <summary>
		/// Releases the stored restrictions and forgets the ids, but keeps the bound folder context
		/// and handle.
		/// </summary>
		public  void     Clear() { Release(); }

		private IMAPIOBJECT Context
		{ get { return m_pContext; }
		  set { CCOM.ReleaseComObj(m_pContext); m_pContext = value; }
		}
		public  IntPtr        Handle { get { return m_Handle; } }
		public  object    ActiveResX { get { return m_pActiveResX; } }

		/// <summary>
		/// Example: two ids build one restriction over both values; a single id such as 42 uses the
		/// single-value path with the text "42". The ids are recorded only after their restriction
		/// is appended.
		/// </summary>
		public  void     Push(List<long> Ids) { if (null != Context) if (RemoveDublicateIds(Ids)) { if (Ids.Count > 1) Append(E_FilterUtil.GetResUNICODE(this, Context, PRPSPCMSG.LPS_PUBLIC_STRINGS, PRPSPCMSG.PidNameIdWorks, PT.PT_MV_UNICODE, Ids)); else Append(E_FilterUtil.GetResUNICODE(this, Context, PRPSPCMSG.LPS_PUBLIC_STRINGS, PRPSPCMSG.PidNameIdWorks, PT.PT_MV_UNICODE, (object)Ids[0].ToString())); LElements.AddRange(Ids); } }
		/// <summary>
		/// In filter mode the view shows this filter's search folder, so it reports whether a
		/// folder is already bound. Otherwise it binds to the explorer's current folder.
		/// </summary>
		public  bool BindToObject(OLExplorer e) { if (null != e && e.Filter.FLAG_FILTER_MODE) return null != Context; /* the view shows this filter's search folder: keep its folder */ if (null != e) using (OLMAPIFolder pFolder = new OLMAPIFolder()) { if (pFolder.BindToPtr(e.SinkHelper.LPCurrentFolder)) return BindToObject(pFolder); } return false;  }
		public  bool BindToObject(OLMAPIFolder e)
		{ bool bound = false; object[] props; IMAPIOBJECT pContext = null;
		  // Binds only when the folder object is obtained, its type is read, and it is not a
		  // search folder. This prevents filtering a search folder against itself.
		  if (null != e) if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetObject(e.LPMAPIOBJECT, out pContext))) { if (CCOM.SUCCEEDED(pContext.GetProps(new uint[] { PSETID.PR_FOLDER_TYPE }, out props))) if ((int)((object[])props[0])[0] != (int)FOLDERTYPE.FOLDER_SEARCH) bound = (null != (Context = pContext)); }
		  // A context that was opened but not kept is released here, so a failed bind leaves the
		  // earlier Context unchanged.
		  if (!bound) CCOM.ReleaseComObj(pContext); return bound;
		}
		/// <summary>
		/// Walks backwards so RemoveAt does not shift unvisited entries. It changes the caller's
		/// list: with existing {5,7} and input {7,9}, the input becomes {9} and the method returns
		/// true. It returns false when every id was already present.
		/// </summary>
		private bool RemoveDublicateIds(List<long> Ids)
        { for (int p = Ids.Count - 1; (p >= 0); p--) if (LElements.Contains(Ids[p])) Ids.RemoveAt(p); return Ids.Count > 0;
        }
		/// <summary>
		/// The first restriction is stored as is. Each later one is wrapped with the previous root
		/// in a new OR, so pushing {1,2} then {3} gives OR(AND(EXISTS, OR(c1,c2)), AND(EXISTS,
		/// c3)). CombineOR adds the OR node to this list for later release.
		/// </summary>
		private void Append(object va) {	if (null != ActiveResX) m_pActiveResX = E_FilterUtil.CombineOR(this, this.m_pActiveResX, va); else m_pActiveResX = va; }

		private  void     Release() { ReleaseContainedComObjRefs(); ReleaseIds(); }
		/// <summary>
		/// Releases every restriction object the filter created, then empties the list through the
		/// base class.
		/// </summary>
		private  void     ReleaseContainedComObjRefs() { foreach (var x in this) CCOM.ReleaseComObj(x); base.Clear(); }
		private  void     ReleaseIds() { LElements.Clear(); m_pActiveResX = null; }
		private  E_Filter() { m_pContext = null; LElements = new List<long>(); }
		public   E_Filter(IntPtr H) : this() { m_Handle = H; }
	}

	internal static class E_FilterUtil
	{
		/// <summary>
		/// Resolves the named property without creating it, retypes its tag to T, and builds EXISTS
		/// AND CONTENT for the single value z. Any failed step returns null, and the restriction
		/// factory is always released.
		/// </summary>
		public static object GetResUNICODE(List<object> C, IMAPIOBJECT pUnk, byte[] iid, object Id, PT T, object z) { uint[] pids; object pRes = null; IResEx pResEx = null;
			if (null != pUnk) if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames(1, new object[] { new object[] { iid }, new object[] { Id } }, false, out pids))) if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.CreateResexObject(out pResEx))) pRes = GetResUNICODE(C, pResEx, z, PSETID.CHANGE_PROP_TYPE(pids[0], T));
			CCOM.ReleaseComObj(pResEx); return pRes;
		}
		/// <summary>
		/// Multi-value form: every element of z becomes its own content test under one OR.
		/// </summary>
		public static object GetResUNICODE(List<object> C, IMAPIOBJECT pUnk, byte[] iid, object Id, PT T, IEnumerable z) { uint[] pids; object pRes = null; IResEx pResEx = null;
			if (null != pUnk) if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames(1, new object[] { new object[] { iid }, new object[] { Id } }, false, out pids))) if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.CreateResexObject(out pResEx))) pRes = GetResUNICODE(C, pResEx, z, PSETID.CHANGE_PROP_TYPE(pids[0], T));
			CCOM.ReleaseComObj(pResEx); return pRes;
		}
//#
		public static object GetResUNICODE(List<object> C, IResEx T, object z, uint ulTag) { if (null != T && null != z) { object zo; if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_CONTENT, out zo))) { object ze; if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_EXISTS, out ze))) { object zb; if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_AND, out zb))) if (FILLUNICODE(zo, Convert.ToString(z), ulTag)) { (ze as ISExistsResEx).ultag(ulTag); (zb as ISAndResEx).lpres(new object[] { ze, zo }); C.AddRange(new object[] { zo, ze, zb }); return zb; } } } } return null; }
		/// <summary>
		/// Note the roles here: zb is EXISTS, ze is AND and zo is OR. The returned AND requires the
		/// property to exist and match at least one value.
		/// </summary>
		public static object GetResUNICODE(List<object> C, IResEx T, IEnumerable E, uint ulTag)
		{ object zb; if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_EXISTS, out zb))) { object ze; if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_AND, out ze))) { object zo; if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_OR, out zo))) { object zr; List<object> rp = new List<object>();
						  // A value whose content restriction cannot be created is skipped rather
						  // than failing the whole restriction.
						  foreach (var p in E) if (CCOM.SUCCEEDED(T.Create(RTEX.RTEX_CONTENT, out zr))) if (FILLUNICODE(zr, Convert.ToString(p), ulTag)) rp.Add(zr);
						  (zb as ISExistsResEx).ultag(ulTag);
						  (zo as ISOrResEx).lpres(rp.ToArray());
						  (ze as ISAndResEx).lpres(new object[] { zb, zo });
						  // Every created node, including each content restriction, is handed to C
						  // so the owning E_Filter can release it later.
						  C.AddRange(rp);
						  C.AddRange(new object[] { zb, ze, zo});
						  return ze;
				} } } return null;
		}
//#
		public static object CombineOR(List<object> C, params object[] va)
		{ IResEx pResEx = null; object Ob = null; if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.CreateResexObject(out pResEx))) if (CCOM.SUCCEEDED(pResEx.Create(RTEX.RTEX_OR, out Ob))) { (Ob as ISOrResEx).lpres(va); C.Add(Ob); } return Ob;
		}
		/// <summary>
		/// Sets up a case-insensitive content match of the text z against ulTag. It always returns
		/// true, so callers' checks never reject a value.
		/// </summary>
		public static bool  FILLUNICODE(object r, string z, uint ulTag) { (r as  ISContentResEx).ulfuzzy(FuzzyLevel.FL_IGNORECASE); (r as ISContentResEx).ultag(ulTag); (r as ISContentResEx).value(Convert.ToString(z)); return true; }
	}
}
