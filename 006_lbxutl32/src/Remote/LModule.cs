/*
 * Keeps a registry of UI frames keyed by window handle, each frame holding one hosted control per
 * control type, and routes CCHRNServer events to those controls. Nothing is routed until
 * OnConnection subscribes the four server handlers. Lookups through the handle and type indexers
 * create the frame or control on first use, so a control request or activation for an unknown
 * frame builds it, with the control made by LModule.CreateControl. Activation dispatches by
 * control type to a drill-down, a document load, a tag-strip update or a folder-strip refresh.
 * Release events remove entries and dispose their controls and facades.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using veltatra.Windows.Remote;
using AlriTia;
using lbxutl32.Db;
using AlriTia.Controls.SideBar;
using AlriTia.Controls.Folder_Strip;
using AlriTia.Controls.Search.HyperSearch;

using lbxutl32.MSO;

namespace lbxutl32.Remote
{
	class LUIUtils
	{
		public static readonly CUIFactory EFrames = new CUIFactory();

		/// <summary>
		/// Linear scan that returns the first frame whose handle, truncated to int, equals H, or
		/// null when none does.
		/// </summary>
		public static CFacadeAdapter getObject(CUIFactory e, int H)
		{
			foreach (CFacadeAdapter i in e)
				if(null!=i && H == i.Handle.ToInt32())
					return i;
			return null;
		}

		public static CFacadeControl getObject(CFacadeAdapter e, int H)
		{
			foreach (CFacadeControl i in e)
				if (null != i && H == (int)i._Type)
					return i;
			return null;
		}
		
		public static void E_OnUICreateUserControl(IntPtr hframe, int usertype, ref Control c)
		{
			c = EFrames[hframe][usertype].Control;
		}

		static void CCHRNServer_E_FrameReleased(IntPtr H)
		{
			EFrames.Release(H.ToInt32());
		}

		/// <summary>
		/// Walks from the end, removes and releases only the last control of the given type, then
		/// stops.
		/// </summary>
		static void CCHRNServer_E_BeforeControlRelease(IntPtr H, int usertype)
		{
			CFacadeAdapter frame = EFrames[H];
			if(null==frame)
				return;
			for (int i = (frame.Count-1); i>=0 ; i--)
			{
				CFacadeControl control = frame._Item(i);
				if (control._Type == (SysCtrlType)usertype)
				{
					frame.Remove(control);
					control.Release();
					break;
				}
			}

		}

		public static void OnDatachanged(IntPtr H, int usertype, bool factivate, Control c, object[] vargs)
		{
			if (factivate)
				OnDataChange(H, (SysCtrlType)usertype, c, vargs);
			else
				OnStandby(H, (SysCtrlType)usertype, c);
		}

		/// <summary>
		/// The layout of va depends on the type. Sidebar expects ObjectId and ItemId, plus full
		/// name and uuid when ObjectId is the documents id. TagStrip expects ObjectId and ItemId.
		/// FolderStrip expects ObjectId, WorkspaceId and msoId. Each entry must be a boxed long,
		/// since unboxing a boxed int throws InvalidCastException. Other types are ignored.
		/// </summary>
		public static void OnDatachanged(CFacadeControl e, object[] va)
		{
			switch (e._Type)
			{
				case SysCtrlType.Sidebar:
					if((long)va[0] != sysinfo.GetObjectId(objtype.attachment))
						OnDatachanged(e, (long) va[0],(long) va[1]);
					else
						OnDatachanged(e, (long)va[0], (long)va[1], Convert.ToString(va[2]), Convert.ToString(va[3]));
					
					break;

				case SysCtrlType.TagStrip:
					OnDatachangedStrip(e, (long)va[0], (long)va[1]);
					break;
					
				case SysCtrlType.FolderStrip:
					OnDatachanged(e, (long)va[0], (long)va[1], (long)va[2]);
					break;
			}
		}

		static void OnDatachangedStrip(CFacadeControl e, long ObjectId, long ItemId)
		{
			try
			{
				HyperSearchBoxStrip cHyperSearchBoxStrip = e.Control as HyperSearchBoxStrip;

				if (null != cHyperSearchBoxStrip)
					cHyperSearchBoxStrip.ExternalElementTagsChangedDelegate(ObjectId, ItemId, false);
			}

			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.Message);
			}

		}

		/// <summary>
		/// A repeated activation for the same nonzero item is skipped. When both ids are positive
		/// it drills down; otherwise the control goes to standby, which sets LastItemId to -1
		/// before this method overwrites it with ItemId. So ItemId 0 twice runs standby twice.
		/// Exceptions only reach the debug output.
		/// </summary>
		static void OnDatachanged(CFacadeControl e, long ObjectId, long ItemId)
		{
			try
			{
				if (ItemId != 0 && ItemId == e.LastItemId)
					return;

				if (ObjectId > 0 && ItemId > 0)
					e.Parent.Facade.DrillDown(ObjectId, ItemId);
				else
					e.OnStandby();
				e.LastItemId = ItemId;
			}

			catch (Exception E)
			{
				System.Diagnostics.Debug.WriteLine(E.Message);
			}
		}

		static void OnDatachanged(CFacadeControl e, long ObjectId, long ItemId, string FullName, string uuid)
		{
			try
			{
				if (ItemId != 0 && ItemId == e.LastItemId)
					return;
				// Item id 0 with a uuid adds the uuid to LocalServer32.Autostack. In debug mode
				// the document load is skipped, but LastItemId is still updated.
				if (ItemId == 0 && !string.IsNullOrEmpty(uuid) )
					LocalServer32.Autostack.Add(uuid);
				if(!LModuleRegistry.FLAG_DEBUGMODE)
					e.Parent.Facade.LoadDocumentItem(e.Parent.Handle.ToInt32(), ItemId, FullName);
				e.LastItemId = ItemId;
			}

			catch (Exception E)
			{
				System.Diagnostics.Debug.WriteLine(E.Message);
			}
		}

		static void OnDatachanged(CFacadeControl e, long ObjectId,  long WorkspaceId, long msoId)
		{
			try
			{
				FolderStrip cFolderStrip = e.Control as FolderStrip;
				if (null != cFolderStrip)
					cFolderStrip.Refresh((int)e.Parent.Handle, (int)e.Handle, ObjectId, WorkspaceId, msoId);
			}
			catch (Exception E)
			{
				System.Diagnostics.Debug.WriteLine(E.Message);
			}
		}

		static void OnDataChange(IntPtr H, SysCtrlType T, Control c, object[] vargs)
		{
			EFrames[H][T].OnDatachanged(vargs);
		 }

		static void OnStandby(IntPtr H, SysCtrlType T, Control c)
		{
			EFrames[H][T].OnStandby();
		}

		public static void OnConnection()
		{
			CCHRNServer.E_OnUIActivate += new e_uiactivate(OnDatachanged);
			CCHRNServer.E_GETUSERCONTROL += new e_localctrl(E_OnUICreateUserControl);
			CCHRNServer.E_BeforeControlRelease +=new e_uirelease(CCHRNServer_E_BeforeControlRelease);
			CCHRNServer.E_FrameReleased +=new e_ptr1(CCHRNServer_E_FrameReleased);
		}
	}

	/// <summary>
	/// The handle indexer hides List's positional indexer and adds a frame on a miss, so reading it
	/// is never a pure lookup.
	/// </summary>
	class CUIFactory  : List<CFacadeAdapter>
	{
		public CFacadeAdapter this[int H]
		{
			get 
			{
				if(!Contains(H)) 
					Add(new CFacadeAdapter(H));
				return LUIUtils.getObject(this, H);
			}
		}

		public CFacadeAdapter this[IntPtr H]
		{
			get { return this[H.ToInt32()]; }
		}

		/// <summary>
		/// The frame is removed from the list before it is released, so later lookups no longer
		/// find it. Unknown handles are ignored.
		/// </summary>
		public void Release(int H)
		{
			CFacadeAdapter frame = LUIUtils.getObject(this, H);
			if(null==frame)
				return;
			Remove(frame);
			frame.Release();
		}

		public bool Contains(int H)
		{
			return (null!=LUIUtils.getObject(this, H));
		}
	}

	class CFacadeAdapter : List<CFacadeControl>, IWin32Window
	{
		bool _released;
		IntPtr m_handle;
		UIFacade m_cui;

		public CFacadeControl this[int H]
		{
			get 
			{
				if(!Contains(H)) 
					Add(new CFacadeControl(this, H));
				return LUIUtils.getObject(this, H) ;
			}
		}

		public CFacadeControl this[SysCtrlType H]
		{
			get { return this[(int)H]; }
		}

		/// <summary>
		/// Gives positional access, needed because this[int] is keyed by control type and creates
		/// entries.
		/// </summary>
		public CFacadeControl _Item(int n)
		{
			return base[n];
		}

		public IntPtr Handle{get{return m_handle;} private set {m_handle=value;}}
		public UIFacade Facade{get{return m_cui;} private set {m_cui = value;}}

		public bool Contains(int H)
		{
			return (null!=LUIUtils.getObject(this, H));
		}

		/// <summary>
		/// Idempotent: the flag makes second calls no-ops. Controls are released before the facade
		/// is closed.
		/// </summary>
		public void Release()
		{
			if(_released)
				return;
			_released = true;
			Releaseobjects();
			Releaseuifacade();
		}

		void Releaseuifacade()
		{
			try
			{
				if (null != Facade)
					Facade.Close();
				Facade = null;
			}
			catch (Exception e)
			{
				Debug.WriteLine(e.Message);
			}
		}

		void Releaseobjects()
		{
			// Iterates backward so each Remove does not shift the items still to visit.
			for (int i = (Count-1); i>=0 ; i--)
			{
				CFacadeControl control = base[i];
				Remove(control);
				control.Release();
			}
			
		}
		private CFacadeAdapter()
		{
		}

		public CFacadeAdapter(int H)
			: this()
		{
			Facade = new UIFacade(H);
			Handle = new IntPtr(H);
		}
	}

	class CFacadeControl
	{
		bool _released;
		Control p; IntPtr m_handle; CFacadeAdapter m_parent;
		SysCtrlType m_T;
		Control m_c;
		long m_LastItemId = 0; //Controlla se l'elemento selezionato per un frame è lo stesso..se nn ripete la ricerca
		
		public IntPtr Handle {get{return m_handle;} private set {m_handle=value;}}
		public CFacadeAdapter Parent {get{return m_parent;} private set {m_parent=value;}}
		public SysCtrlType _Type { get { return m_T; } private set { m_T = value; } }
		public Control Control { get { return m_c; } private set { m_c = value; } }

		public long LastItemId {get{return m_LastItemId;} set {m_LastItemId=value;}}

		public void OnDatachanged(object[] va)
		{
			if (!Enabled) return;
			LUIUtils.OnDatachanged(this, va);
		}

		/// <summary>
		/// Setting -1 makes the next OnDatachanged for any item id other than -1 run instead of
		/// being skipped as a repeat.
		/// </summary>
		public void OnStandby()
		{
			if (!Enabled) return;
			LastItemId = -1;
			switch (_Type)
			{
				case SysCtrlType.Sidebar:
					if (this.Control as SideBarControl != null)
						(this.Control as SideBarControl).StandBy();
					break;
			}
		}

		/// <summary>
		/// Idempotent. Disposal is marshaled to the control's thread with Invoke when its handle
		/// exists and the caller is on another thread; otherwise it happens directly.
		/// </summary>
		public void Release()
		{
			if(_released) return;
			_released = true;

			
				if (null != Control)
					if (Control.IsHandleCreated && Control.InvokeRequired)
						Control.Invoke(new MethodInvoker(Control.Dispose));
					else
						Control.Dispose();
				Control = null;
		}

		/// <summary>
		/// Gates both data and standby calls. It is false after Release, once the control is
		/// disposed or disposing, or when LModule.CreateControl returned no control.
		/// </summary>
		bool Enabled { get { return ( !_released && Control != null && 
										!Control.IsDisposed && !Control.Disposing); } }

		private CFacadeControl()
		{
		}

		public CFacadeControl(CFacadeAdapter p, int T) : this()
		{
			_Type = (SysCtrlType)T;
			Parent = p;
			Control = LModule.CreateControl(Parent, _Type);
		}
	}
}
