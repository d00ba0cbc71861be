/*
 * Hosts a sidebar window inside an Outlook explorer or a TOpusView, and routes show, collapse and
 * resize requests either to an Office custom task pane or to the `_layout` object. The private
 * constructor wires the frame so that creating its window handle raises `GetSidebarCtrl` through
 * `ModuleControl`, which lets content be supplied through `BindToControl`. Only the explorer
 * constructor creates `_taskPane`. For Outlook versions v2010 and v2015, visibility and width go
 * through that pane's `SinkHelper`; every other case falls through to `_layout`. `Release` tears
 * down the window but leaves the object usable for disposal, and `Dispose` then drops all
 * references.
 */
using veltatra.Windows.Panes;
using veltatra.Windows.Splt;
using veltatra.Windows.Remote;

namespace veltatra.Windows.Sidbar {
	using veltatra.WinAPI;
	using Outlook = veltatra.Office.Outlook;
	using ModuleControl = veltatra.Interop.Office.E_ModuleControl;
	using TOpusView = veltatra.Interop.Documents.TOpusView;
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class OLSidebar : global::System.IDisposable, global::System.Windows.Forms.IWin32Window, IBindControl, IUIFrameHandle {
		private readonly object _context;
		internal Frame _frame;
		internal be _layout;
		private av _hook;
		internal global::veltatra.Interop.Office.CustomTaskPane _taskPane;
		private bool _disposed;
		private object _tag;
		private global::System.IntPtr _handle = global::System.IntPtr.Zero;
		private OLSidebar() {
			// The frame must exist before its `HandleCreated` subscription below, and `_hook` and
			// `_layout` are built with this partly constructed instance.
			_hook = new av(this);
			_frame = new Frame(this, false);
			_layout = new be(this);
			_frame.HandleCreated += OnFrameHandleCreated;
		}
		/// <summary>
		/// Only explorer-hosted sidebars get a task pane, so for an opus view `_taskPane` stays
		/// null and `Show` and `SetWidth` always use `_layout`.
		/// </summary>
		internal OLSidebar(Outlook.OLExplorer explorer) : this() {
			_context = explorer;
			_taskPane = new global::veltatra.Interop.Office.CustomTaskPane(explorer);
		}
		internal OLSidebar(TOpusView opusView) : this() {
			_context = opusView;
		}
		public void Dispose() {
			Dispose(true);
			global::System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// `_layout.pe()` runs on both the dispose and finalize paths, before the managed-only
		/// cleanup, and the `_disposed` flag makes repeated calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!_disposed) {
				_layout.pe();
				if (disposing) {
					if (_frame != null) {
						CCOM.ReleaseControl(_frame);
					}
					if (_hook != null) {
						_hook.mf();
					}

					if (_taskPane != null) {
						_taskPane.Dispose();
					}

					if (_layout != null) {
						_layout.Dispose();
					}
					_frame = null;
					_layout = null;
					_taskPane = null;
					_hook = null;
				}

				_handle = global::System.IntPtr.Zero;
				_disposed = true;
			}
		}
		/// <summary>
		/// Asks the module, through `ModuleControl`, for the sidebar's content as soon as the frame
		/// has a real window to host it.
		/// </summary>
		private void OnFrameHandleCreated(object sender, global::System.EventArgs e) {
			ModuleControl.RaiseGetSidebarCtrl(this);
		}
		public FrameSpecs Properties {
			get {
				return _frame.Properties;
			}
		}
		public TSplt32 Splitter {
			get {
				return _frame.splitter;
			}
		}

		public Outlook.OLExplorer Explorer {
			get {
				return (_context as Outlook.OLExplorer);
			}
		}

		public TOpusView OpusView {
			get {
				return (_context as TOpusView);
			}
		}

		/// <summary>
		/// Takes the version from the explorer's application when an explorer is present, otherwise
		/// from the opus view's third-level parent.
		/// </summary>
		public Outlook.OLVersion Version {
			get {
				if (Explorer != null) {
					return Explorer.Explorers.Explorers.Application.Version;
				}
				else {
					return OpusView.Parent.Parent.Parent.Version;
				}
			}
		}

		public global::System.IntPtr HParent {
			get {
				if (_disposed) {
					return global::System.IntPtr.Zero;
				}
				if (Explorer != null) {
					return Explorer.Handle;
				}
				else {
					// For an opus view, the parent window is the view's parent handle; with no
					// context at all, this yields zero.
					return OpusView != null ? OpusView.Parent.Handle : global::System.IntPtr.Zero;
				}
			}
		}

		public global::System.Windows.Forms.ContainerControl ContentControl {
			get {
				return _frame;
			}
		}

		/// <summary>
		/// Only the first child of the frame counts as the bound content; any further children are
		/// ignored here.
		/// </summary>
		public global::System.Windows.Forms.Control ContainedControl {
			get {
				if (_disposed) {
					return null;
				}
				if (ContentControl == null) {
					return null;
				}
				if (ContentControl.Controls.Count <= 0) {
					return null;
				}
				return ContentControl.Controls[0];
			}
		}

		/// <summary>
		/// True while nothing is bound yet, that is while `ContainedControl` is null.
		/// </summary>
		public bool BindControlRequired {
			get {
				global::System.Windows.Forms.Control control = null;
				return control == ContainedControl;
			}
		}

		public bool CanAccessControl {
			get {
				if (_disposed) {
					return false;
				}
				if (!Loaded) {
					return false;
				}
				if (ContainedControl == null) {
					return false;
				}
				return !ContainedControl.IsDisposed && !ContainedControl.Disposing;
			}
		}

		public bool Accessible {
			get {
				if (_disposed) {
					return false;
				}
				return true;
			}
		}
		public bool Loaded {
			get {
				if (_disposed) {
					return true;
				}
				if (_frame == null) {
					return false;
				}
				if (_frame.Disposing) {
					return false;
				}
				return !_frame.IsDisposed ? _frame.IsHandleCreated : false;
			}
		}

		/// <summary>
		/// Reading `_frame.Handle` forces WinForms to create the window if it does not exist yet,
		/// which in turn fires `OnFrameHandleCreated`.
		/// </summary>
		public global::System.IntPtr Handle {
			get {
				if (_disposed) {
					return global::System.IntPtr.Zero;
				}
				if (_frame == null) {
					return global::System.IntPtr.Zero;
				}
				if (_frame.IsDisposed) {
					return global::System.IntPtr.Zero;
				}
				return _frame.Handle;
			}
		}
		public object Tag {
			get {
				return _tag;
			}
			set {
				_tag = value;
			}
		}

		public void Show(bool fShow) {
			if (_disposed) {
				return;
			}
			// A request that matches the current `Visible` state returns early, so no state-change
			// event is raised twice.
			if (fShow == Properties.Visible) {
				return;
			}
			Properties.Visible = fShow;
			if (_taskPane != null) {
				if (Version == Outlook.OLVersion.v2010 || Version == Outlook.OLVersion.v2015) {
					_taskPane.SinkHelper.Visible = fShow;
					// For task-pane versions, the state-change notification is posted with
					// `BeginInvoke` rather than raised inline, and `_layout` is skipped.
					ModuleControl.BeginInvoke(new SidebarAction(ModuleControl.RaiseSpBarStateChanged), new object[] {
						this
					});
					return;
				}
			}
			_layout.ow(fShow);
		}

		public void Collapse(bool fCollapse) {
			if (_disposed) {
				return;
			}
			if (fCollapse == Properties.Collapsed) {
				return;
			}
			// Collapsing uses the fixed `BARX_DEFAULT_SIZE_COLLAPSE`; expanding restores
			// `DefaultSize`, not the width that was set before collapsing.
			int width = fCollapse ? FrameSpecs.BARX_DEFAULT_SIZE_COLLAPSE : Properties.DefaultSize;
			Properties.Collapsed = fCollapse;
			// The splitter is disabled while collapsed, so the user cannot drag the bar to a new
			// width.
			Splitter.Properties.Enabled = !fCollapse;
			// Locking redraw of the parent window hides intermediate layout during the resize, and
			// passing zero afterwards releases the lock.
			global::veltatra.WinAPI.USER32.LockWindowUpdate(HParent);
			SetWidth(width);
			global::veltatra.WinAPI.USER32.LockWindowUpdate(global::System.IntPtr.Zero);
			ModuleControl.RaiseSpBarStateChanged(this);
		}

		public void SetWidth(int width) {
			if (_disposed) {
				return;
			}
			if (width == Properties.Width) {
				return;
			}
			// On v2010 and v2015, a sidebar with neither an opus view nor a task pane ignores the
			// resize.
			if (Version == Outlook.OLVersion.v2010 || Version == Outlook.OLVersion.v2015) {
				if (OpusView == null && _taskPane == null) {
					return;
				}
			}
			if (Version == Outlook.OLVersion.v2010 || Version == Outlook.OLVersion.v2015) {
				if (_taskPane != null) {
					// With a task pane, `Properties.Width` is updated here directly, because
					// `_layout.ox` is not called.
					Properties.Width = width;
					_taskPane.SinkHelper.Width = width;
					return;
				}
			}
			_layout.ox(width);
		}

		internal void HookWindow(global::System.IntPtr handle) {
			if (Version == Outlook.OLVersion.v2010 || Version == Outlook.OLVersion.v2015) {
				_hook.mg(handle);
			}
		}

		internal bool Initialize() {
			if (Version == Outlook.OLVersion.v2010 || Version == Outlook.OLVersion.v2015) {
				_hook.mh();
			}
			return _layout.ot();
		}

		/// <summary>
		/// Returns false without loading on any version other than v2010 or v2015.
		/// </summary>
		internal bool LoadTaskPane() {
			bool loaded = false;
			if (Version == Outlook.OLVersion.v2010 || Version == Outlook.OLVersion.v2015) {
				loaded = _taskPane.Load();
			}
			return loaded;
		}

		/// <summary>
		/// Hides the sidebar and destroys its window without setting `_disposed`, so `Dispose` is
		/// still needed afterwards.
		/// </summary>
		internal void Release() {
			if (_disposed) {
				return;
			}
			Show(false);
			_layout.pe();
			if (_taskPane != null) {
				_taskPane.Release();
			}

			if (_hook != null) {
				_hook.mf();
			}

			if (Loaded) {
				if (_frame != null) {
					// Clearing the children first detaches the bound content before the frame
					// window is destroyed.
					_frame.Controls.Clear();
					if (_frame.IsHandleCreated) {
						global::veltatra.WinAPI.USER32.DestroyWindow(_frame.Handle);
					}
				}
			}
		}

		/// <summary>
		/// Toggles the dock side: a Default orientation docks the pane left and becomes RTL, and
		/// any other orientation docks right and becomes Default. This requires `_taskPane`, so it
		/// applies only to explorer sidebars.
		/// </summary>
		public void SwitchOrientation14() {
			FrameOrientation orientation = Properties.Orientation;
			if (orientation == FrameOrientation.Default) {
				_taskPane.SinkHelper.DockPosition = global::veltatra.Interop.Office.MsoCTPDockPosition.msoCTPDockPositionLeft;
				Properties.Orientation = FrameOrientation.RTL;
			}
			else {
				_taskPane.SinkHelper.DockPosition = global::veltatra.Interop.Office.MsoCTPDockPosition.msoCTPDockPositionRight;
				Properties.Orientation = FrameOrientation.Default;
			}
		}

		/// <summary>
		/// Requests content again when nothing is bound or the frame window is gone.
		/// </summary>
		public void Validate() {
			if (ContainedControl == null || !Loaded) {
				ModuleControl.RaiseGetSidebarCtrl(this);
			}
		}

		public global::System.IntPtr FrameId {
			get {
				return HParent;
			}
		}

		private delegate void SidebarAction(OLSidebar sidebar);
		/// <summary>
		/// Binds only into an empty frame, docked to fill it. When a control is already present,
		/// the argument is ignored and the existing first child is returned.
		/// </summary>
		public global::System.Windows.Forms.Control BindToControl(global::System.Windows.Forms.Control control) {
			if (control == null) {
				return null;
			}
			if (ContentControl == null) {
				return null;
			}
			if (_disposed) {
				return null;
			}
			if (ContentControl.Controls.Count == 0) {
				control.Dock = global::System.Windows.Forms.DockStyle.Fill;
				ContentControl.Controls.Add(control);
			}
			return ContentControl.Controls[0];
		}
		public object Context {
			get {
				return _disposed ? null : _context;
			}
		}
	}
}
