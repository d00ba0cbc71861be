/*
 * Keeps five panes, one for each edge and one fill, around a host window and lays them out again
 * as that window moves or resizes. The constructor builds the panes, links them in TList and
 * subscribes to the message events of _SUB; Dispose removes those handlers. Handle resolves the
 * host window, falling back to OpusView while none is set. On WM_WINDOWPOSCHANGING, _AdjustView
 * can turn a show into a hide and passes the position to each pane; on WM_WINDOWPOSCHANGED, _PEEK
 * hands each pane the host's parent. UpdateLayout runs ApplyLayout through E_ModuleControl, queued
 * or blocking, and Suspended makes both handlers return at once.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra;
using veltatra.Interop.Office;
using veltatra.Office.Outlook;
using veltatra.Panes;
using veltatra.WinAPI;

namespace veltatra.Windows.Panes
{
	[ToolboxItem(false)]
	[ComVisible(false)]
	public class TPanes : Component, IWin32Window
	{
		/// <summary>
		/// Holds the host window handle and raises the events subscribed in Monitor.
		/// </summary>
		private Csbcls _SUB = new Csbcls();

		private IContainer components;

		internal TPane _TDockBottom;

		internal TPane _TDockTop;

		internal TPane _TDockRight;

		internal TPane _TDockLeft;

		internal TPane _TFill;

		/// <summary>
		/// Filled by Init in the order Left, Right, Top, Bottom, Fill, and every loop here visits
		/// panes in that order.
		/// </summary>
		internal TPane[] TList;

		private cd _NCaretStruct;

		private bool _Suspended;

		private TWindow _Window;

		private bool bWPChanging;

		public TPanes()
		{
			InitializeComponent();
			Init();
			if (!base.DesignMode)
			{
				Monitor(Val: true);
			}
		}

		public TPanes(IContainer container)
			: this()
		{
			// The chained constructor has already built the panes and hooked the events before the
			// component joins the container.
			container.Add(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				if (!base.DesignMode)
				{
					// Removes the three handlers added at construction before the panes are
					// disposed.
					Monitor(Val: false);
					if (_NCaretStruct != null)
					{
						_NCaretStruct.Dispose();
					}
					_NCaretStruct = null;
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			_TDockTop = new TPane(components);
			_TDockBottom = new TPane(components);
			_TDockRight = new TPane(components);
			_TDockLeft = new TPane(components);
			_TFill = new TPane(components);
		}

		[DefaultValue(false)]
		[Category("Behaviour")]
		[Browsable(true)]
		public bool Suspended
		{
			get
			{
				return _Suspended;
			}
			set
			{
				_Suspended = value;
			}
		}

		[Category("Views")]
		[Browsable(true)]
		public TPane TDockLeft => _TDockLeft;

		[Category("Views")]
		[Browsable(true)]
		public TPane TDockTop => _TDockTop;

		[Category("Views")]
		[Browsable(true)]
		public TPane TDockRight => _TDockRight;

		[Browsable(true)]
		[Category("Views")]
		public TPane TDockBottom => _TDockBottom;

		[Browsable(false)]
		public TWindow Parent => _Window;

		[Browsable(false)]
		public bool CanUpdateState
		{
			get
			{
				// True when any pane's State flag is set, for example after its visibility
				// changed; ApplyLayout does nothing while this is false.
				foreach (TPane pane in TList)
				{
					if (pane.Properties.State())
					{
						return true;
					}
				}
				return false;
			}
		}

		[Browsable(false)]
		public bool Visible
		{
			get
			{
				foreach (TPane pane in TList)
				{
					if (pane.Properties.Visible)
					{
						return true;
					}
				}
				return false;
			}
		}

		[Browsable(false)]
		public bool UpdateRequired
		{
			get
			{
				foreach (TPane pane in TList)
				{
					// A visible pane whose window has not been created yet needs an update.
					if (pane.Properties.Visible && !pane.Component.IsHandleCreated)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Every value other than the four edges, Fill included, maps to the fill pane.
		/// </summary>
		public TPane this[DockType T] => T switch
		{
			DockType.Bottom => _TDockBottom, 
			DockType.Top => _TDockTop, 
			DockType.Right => _TDockRight, 
			DockType.Left => _TDockLeft, 
			_ => _TFill, 
		};

		[Browsable(false)]
		public nint Handle
		{
			get
			{
				// With no stored handle the OpusView handle is used if there is one; with a stored
				// handle that is NotAvailable, zero is returned.
				if (IntPtr.Zero == _SUB.Hwnd)
				{
					if (Parent != null && Parent.OpusView != null)
					{
						return Parent.OpusView.Handle;
					}
				}
				if (_SUB.NotAvailable)
				{
					return IntPtr.Zero;
				}
				return _SUB.Hwnd;
			}
		}

		private void SetWindow(TWindow obj)
		{
			_Window = obj;
		}

		public void SetParent(TWindow obj)
		{
			SetWindow(obj);
		}

		internal void SetBase(nint handle)
		{
			// Compares against Handle, which may be the OpusView fallback, so passing that handle
			// while none is stored leaves _SUB.Hwnd unchanged.
			if (Handle != handle)
			{
				_SUB.Hwnd = handle;
			}
		}

		internal unsafe void SetBase(IntPtr Hwnd, CREATESTRUCT* P)
		{
			// On a new handle each visible pane is flagged and the creation rectangle is handed
			// over by reference, so the window is created with whatever values come back.
			if (!(Handle == Hwnd))
			{
				_SUB.Hwnd = Hwnd;
				foreach (TPane pane in TList)
				{
					if (pane.Properties.Visible)
					{
						pane.Properties.SkipState(Val: true);
						aj.kf(pane.Properties, ref P->x, ref P->y, ref P->cx, ref P->cy);
						aj.kb(pane, P->hwndParent);
					}
				}
			}
		}

		/// <summary>
		/// Takes the host's document window as the window the panes are fitted around.
		/// </summary>
		internal void AssociateWithInspector(IntPtr hWnd)
		{
			SetBase(hWnd);
		}

		/// <summary>
		/// Places the panes beside the host window and lays them out; false while no host window
		/// is associated.
		/// </summary>
		internal bool InitializeOnUISegmentation()
		{
			// Returns false while Handle names no existing window.
			if (!USER32.IsWindow(Handle))
			{
				return false;
			}
			aj.kc(this, Handle);
			// Layout is queued, so it is applied after this returns true.
			UpdateLayout(true);
			return true;
		}

		internal bool CheckNCaret()
		{
			// Created on first call; until then the message handlers skip forwarding to it.
			if (_NCaretStruct == null)
			{
				_NCaretStruct = new cd(this);
			}
			return _NCaretStruct.zw();
		}

		private void Monitor(bool Val)
		{
			if (Val)
			{
				_SUB.EPeek += _AdjustView;
				_SUB.EPostpeek += _PEEK;
				_SUB.EUnload += _UNLOAD;
			}
			else
			{
				_SUB.EPeek -= _AdjustView;
				_SUB.EPostpeek -= _PEEK;
				_SUB.EUnload -= _UNLOAD;
			}
		}

		private void _UNLOAD(Csbcls S)
		{
			E_ModuleControl.Raise_DocWidnowClosed(S.Hwnd);
		}

		private bool IsWPChanging()
		{
			return bWPChanging;
		}

		private void SetWPChanging(bool Val)
		{
			bWPChanging = Val;
		}

		internal unsafe void _AdjustView(nint hWnd, WM Msg, nuint wParam, nint lParam, ref bool Result, ref int Index)
		{
			if (Suspended)
			{
				return;
			}
			if (Msg == WM.WM_WINDOWPOSCHANGING)
			{
				// Once set, ApplyLayout skips its second per-pane pass.
				SetWPChanging(Val: true);
				if (!bz.yb() && this[DockType.Fill].Properties.Visible)
				{
					WINDOWPOS* ptr = (WINDOWPOS*)lParam;
					if ((ptr->flags & SWP.SWP_SHOWWINDOW) != 0)
					{
						// XOR clears the show bit already known to be set, then the hide bit is
						// added; this happens only when bz.yb() is false and the fill pane is
						// visible.
						ptr->flags ^= SWP.SWP_SHOWWINDOW;
						ptr->flags |= SWP.SWP_HIDEWINDOW;
					}
				}
				foreach (TPane pane in TList)
				{
					// Every pane receives the same WINDOWPOS, so changes made for one pane are
					// seen by the next in TList order.
					aj.kd(pane.Properties, (WINDOWPOS*)lParam);
				}
			}
			if (_NCaretStruct != null)
			{
				_NCaretStruct.zt(hWnd, Msg, wParam, lParam, ref Result, ref Index);
			}
		}

		internal void _PEEK(nint hWnd, WM Msg, nuint wParam, nint lParam, ref bool Result, ref int Index)
		{
			if (Suspended)
			{
				return;
			}
			if (Msg == WM.WM_WINDOWPOSCHANGED)
			{
				foreach (TPane pane in TList)
				{
					aj.kb(pane, USER32.GetParent(hWnd));
				}
			}
			if (_NCaretStruct != null)
			{
				_NCaretStruct.zu(hWnd, Msg, wParam, lParam, ref Result, ref Index);
			}
		}

		private bool CanShowPanes()
		{
			bool result = true;
			object pObject = null;
			// Without an Explorer the answer stays true. If the folder binds, web view off and a
			// current view present leave it true, then it is true only for an icon view; web view
			// on or no current view gives false. A failed folder or view bind keeps true.
			if (Parent != null && Parent.Explorer != null)
			{
				using OLView oLView = new OLView();
				using OLMAPIFolder oLMAPIFolder = new OLMAPIFolder();
				if (oLMAPIFolder.BindToPtr(Parent.Explorer.SinkHelper.LPCurrentFolder) && (result = !oLMAPIFolder.WebViewOn && null != (pObject = Parent.Explorer.SinkHelper.CurrentView)) && oLView.BindToObject(pObject))
				{
					result = oLView.ViewType == OLViewType.olIcons;
				}
			}
			// Runs on every path; pObject is null when no view was fetched.
			CCOM.ReleaseComObj(pObject);
			return result;
		}

		internal void BeginUpdateVisibility()
		{
			E_ModuleControl.BeginInvoke(new MethodInvoker(UpdateVisibility), null);
		}

		internal void UpdateVisibility()
		{
			// Releases any window update lock before panes are shown or hidden.
			USER32.LockWindowUpdate(IntPtr.Zero);
			bool canShow = IntPtr.Zero != _SUB.Hwnd && CanShowPanes();
			foreach (TPane pane in TList)
			{
				// Only panes with a created handle that are meant to be visible are touched, so
				// they are shown or hidden as the current view allows.
				if (pane.Component.IsHandleCreated && pane.Properties.Visible)
				{
					USER32.ShowWindow(pane.Handle, canShow ? SW.SW_SHOW : SW.SW_HIDE);
					if (canShow)
					{
						E_ModuleControl.BeginInvoke(new MethodInvoker(pane.Component.Refresh), null);
					}
				}
			}
		}

		public bool Close()
		{
			bool result = false;
			// Acts only when the host window exists and some pane is visible; returns true if any
			// pane with a created window was hidden.
			if (USER32.IsWindow(Handle) && Visible)
			{
				foreach (TPane pane in TList)
				{
					if (pane.Component.IsHandleCreated)
					{
						// The Visible setter sets the pane's State flag here, so the layout that
						// follows passes the CanUpdateState check.
						pane.Properties.Visible = false;
						result = true;
					}
				}
			}
			if (result)
			{
				UpdateLayout(false);
			}
			return result;
		}

		public void UpdateLayout(bool Async)
		{
			if (Async)
			{
				E_ModuleControl.BeginInvoke(new MethodInvoker(ApplyLayout), null);
			}
			else
			{
				// Invoke blocks until ApplyLayout has finished.
				E_ModuleControl.Invoke(new MethodInvoker(ApplyLayout), null);
			}
		}

		private void ApplyLayout()
		{
			WINDOWPOS wp = bp.ux(Handle);
			if (!CanUpdateState)
			{
				return;
			}
			foreach (TPane pane in TList)
			{
				// wp is passed by reference, so each pane's call works on the result of the ones
				// before it.
				aj.ks(this, pane.Properties, ref wp.x, ref wp.y, ref wp.cx, ref wp.cy);
			}
			if (!IsWPChanging())
			{
				foreach (TPane pane in TList)
				{
					aj.kg(this, pane.Properties, ref wp.x, ref wp.y, ref wp.cx, ref wp.cy);
				}
			}
			// SWP_NOSENDCHANGING keeps this move from sending WM_WINDOWPOSCHANGING, so _AdjustView
			// does not handle the layout's own move. The window is shown if any pane is visible.
			USER32.SetWindowPos(Handle, IntPtr.Zero, wp.x, wp.y, wp.cx, wp.cy, SWP.SWP_NOSENDCHANGING | SWP.SWP_NOACTIVATE | SWP.SWP_NOZORDER | (Visible ? SWP.SWP_SHOWWINDOW : SWP.SWP_HIDEWINDOW));
			aj.kc(this, Handle);
		}

		public void Refresh()
		{
			nint parent = USER32.GetParent(Handle);
			if (USER32.IsWindow(parent))
			{
				// Invalidates the whole client area of the host's parent with erase, then
				// UpdateWindow paints it at once.
				USER32.InvalidateRect(parent, IntPtr.Zero, true);
				USER32.UpdateWindow(parent);
			}
		}

		public void Release()
		{
			_SUB.Release();
			if (_NCaretStruct != null)
			{
				_NCaretStruct.zv();
			}
		}

		private void Init()
		{
			TList = new TPane[5] { _TDockLeft, _TDockRight, _TDockTop, _TDockBottom, _TFill };
			_TDockTop.Properties.ViewDockType = DockType.Top;
			_TDockBottom.Properties.ViewDockType = DockType.Bottom;
			_TDockLeft.Properties.ViewDockType = DockType.Left;
			_TDockRight.Properties.ViewDockType = DockType.Right;
			_TFill.Properties.ViewDockType = DockType.Fill;
			foreach (TPane pane in TList)
			{
				// Gives each pane a reference back to this collection.
				pane.SetParent(this);
			}
		}
	}
}
