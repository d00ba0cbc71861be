/*
 * Relays notifications from Office command-bar sinks, panes, dropdowns, sidebars, MAPI category
 * panels, Outlook item sends and document windows to whoever subscribes to the matching static
 * event, through Raise methods that do nothing when no handler is attached. A hidden zero-size
 * control serves as the marshaling target for Invoke and BeginInvoke once CreateControlHandle has
 * given it a window handle, and the shutdown flag gates BeginInvoke. EComBars_SinkHelper is a
 * COM-visible sink whose OnUpdate calls its own per-instance handlers first and then the static
 * update event here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using veltatra.Interop.Documents;
using veltatra.Office.Outlook;
using veltatra.UI.MAPI;
using veltatra.WinAPI;
using veltatra.Windows.Panes;
using veltatra.Windows.Sidbar;
using veltatra.Windows.Splt;

namespace veltatra.Interop.Office
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public static class E_ModuleControl
    {
        public static event ICommandBarsEvents_OnUpdate E_BarCtrlEvent_Update;                                                                                                          //메인메뉴 업데이트
        public static event ICommandBarButtonEvents_Click E_BarCtrlEvent_Click;                                                                                                         //메인메뉴 클릭
        public static event ICommandBarComboBoxEvents_Change E_BarCtrlEvent_Change;                                                                                                     //메인메뉴 변경

        public static event CtrlEvent_GetControl E_GetUserControl;                                                                                                                      //기본 패널
        public static event CtrlEvent_OLSidebar E_GetSidebarControl;                                                                                                                    //사이드 바
        /// <summary>
        /// These three dropdown events share one delegate type that takes the control by ref, so a
        /// subscriber can supply or swap the control the caller goes on to use.
        /// </summary>
        public static event CtrlEvent_GetDropdownControl E_GetDropdownControl;
        public static event CtrlEvent_GetDropdownControl E_BeforeDropdownClose;
        public static event CtrlEvent_GetDropdownControl E_BeforeDropdownOpen;
        public static event TCategoryClickEvent E_CategoryClick;                                                                                                                        //MAPI 패널
        public static event CtrlEvent_OLSidebar E_SidebarStateChanged;                                                                                                                  //기본 패널 상태 --> 확장메뉴등에 반영
        public static event OLEvent_ItemSend E_OLItemSend;                                                                                                                              //Outlook Item Send
        public static event TOpusPane E_NewOpusView;                                                                                                                                    //BL컨텐츠 패널 추가
        public static event TFrame E_DocWidnowClose;
        public static event E_getpassword E_getpassword;                                                                                                                                //구서버 비밀번호 가져오기


        public static event E_filepreprocess E_Ondocpreprocess;
        public static event MethodInvoker E_MAPIReload;

        public static string AppName = "";
        /// <summary>
        /// Created without a window handle; Invoke and BeginInvoke only run after
        /// CreateControlHandle, and the delegates then run on the thread that created the handle.
        /// </summary>
        internal static readonly Control InvokeControl = new Control() { Size = new Size(0, 0), Visible = false };
        internal static void RaiseCommandBarSink_OnUpdate(EComBars_SinkHelper ctrl)
        {
            if (E_BarCtrlEvent_Update != null) E_BarCtrlEvent_Update.Invoke(ctrl);
        }

        /// <summary>
        /// Handled is passed by ref so a subscriber can mark the click as consumed, and the caller
        /// reads the value after this returns.
        /// </summary>
        internal static  void RaiseCommandBarBtnSink_OnClick(EComBtn_SinkHelper ctrl, object CommandBaryButton, ref bool Handled)
        {
            if (E_BarCtrlEvent_Click != null) E_BarCtrlEvent_Click.Invoke(ctrl, CommandBaryButton, ref Handled);
        }

        internal static void RaiseCommandBarCmbSink_OnChange(EComComboBx_SinkHelper ctrl, object CommandBarComboBox)
        {
            if (E_BarCtrlEvent_Change != null) E_BarCtrlEvent_Change.Invoke(ctrl, CommandBarComboBox);
        }

        internal static void RaiseGetUserCtrl(TPane mCtrl)
        {
            if (E_GetUserControl != null) E_GetUserControl.Invoke(mCtrl);
        }

        /// <summary>
        /// When mCtrl is null no handler runs and ctrl keeps whatever value the caller passed in.
        /// </summary>
        internal static void RaiseGetDropdownCtrl(TDrop mCtrl, ref System.Windows.Forms.Control ctrl)
        {
            if (E_GetDropdownControl != null && mCtrl != null) E_GetDropdownControl.Invoke(mCtrl, ref ctrl);
        }

        internal static void RaiseGetDropdownCtrlBeforeClose(TDrop mCtrl, ref System.Windows.Forms.Control ctrl)
        {
            if (E_BeforeDropdownClose != null && mCtrl != null) E_BeforeDropdownClose.Invoke(mCtrl, ref ctrl);
        }
        internal static void RaiseGetDropdownCtrlBeforeOpen(TDrop mCtrl, ref System.Windows.Forms.Control ctrl)
        {
            if (E_BeforeDropdownOpen != null && mCtrl != null) E_BeforeDropdownOpen.Invoke(mCtrl, ref ctrl);
        }

        internal static void RaiseCategoryItemClicked(TCtgCtrl ctrl, TCategory item, bool PinImg, ref bool handled)
        {
            if (E_CategoryClick != null) E_CategoryClick.Invoke(ctrl, item, PinImg, ref handled);
        }

        /// <summary>
        /// Asks for sidebar content only while the sidebar holds no control yet, so later calls for
        /// the same sidebar do not replace its content.
        /// </summary>
        internal static void RaiseGetSidebarCtrl(OLSidebar ctrl)
        {
            if (E_GetSidebarControl != null && ctrl.ContainedControl == null) E_GetSidebarControl.Invoke(ctrl);
        }

        internal static void RaiseSpBarStateChanged(OLSidebar ctrl)
        {
            if (E_SidebarStateChanged != null) E_SidebarStateChanged.Invoke(ctrl);
        }

        internal static void RaiseOLItemSendEvent(OLItem mi)
        {
            if (E_OLItemSend != null) E_OLItemSend.Invoke(mi);
        }

        internal static void RaiseNewOpusView(TOpusView ctrl)
        {
            if (E_NewOpusView != null) E_NewOpusView.Invoke(ctrl);
        }

        internal static void Raise_DocWidnowClosed(IntPtr hwnd)
        {
            if (E_DocWidnowClose != null) E_DocWidnowClose.Invoke(hwnd);
        }

        internal static void RaiseMAPIReload()
        {
            if (E_MAPIReload != null) E_MAPIReload.Invoke();
        }


        /// <summary>
        /// Returns the cancel flag, which stays false when no handler is attached; the handler may
        /// rewrite pstr and isEncreted in place, and the caller should read them only when the
        /// result is false.
        /// </summary>
        internal static bool RaisePassword(IntPtr hl, ref string pstr,ref bool isEncreted)
        {
            bool bCancel = false;
            if (E_getpassword != null) E_getpassword.Invoke(hl, ref pstr, ref bCancel, ref isEncreted);
            return bCancel;
        }

        internal static void RaiseDocPreprocess(String str)
        {
            if (E_Ondocpreprocess != null) E_Ondocpreprocess.Invoke(str);
        }

        /// <summary>
        /// Reading Handle forces the window handle to be created on the calling thread, and
        /// ShowWindow with SW_HIDE keeps it hidden; the whole step is skipped once a handle already
        /// exists.
        /// </summary>
        internal static void CreateControlHandle()
        {
            if (!InvokeControl.IsHandleCreated)
                USER32.ShowWindow(InvokeControl.Handle, SW.SW_HIDE);
        }

        /// <summary>
        /// Written both by Shutdown and by the FLAG_SHUTDOWN setter, so either path has the same
        /// effect.
        /// </summary>
        private static bool _FLAG_SHUTDOWN = false;
        public static void Shutdown(bool flag)
        {
            _FLAG_SHUTDOWN = flag;
        }

        public static bool FLAG_SHUTDOWN
        {
            get { return _FLAG_SHUTDOWN; }
            set { _FLAG_SHUTDOWN = value; }
        }

        /// <summary>
        /// True only when shutdown is not flagged and the control is alive and has a handle; for
        /// example, before CreateControlHandle runs IsHandleCreated is false, so this returns
        /// false.
        /// </summary>
        public static bool FLAG_MODULE_AVAILABLE {
            get 
                {
                    return 
                        !FLAG_SHUTDOWN &&
                        !InvokeControl.IsDisposed &&
                        !InvokeControl.Disposing &&
                        InvokeControl.IsHandleCreated;
                }
        }
        /// <summary>
        /// Queues the delegate asynchronously and returns at once; when the module is unavailable
        /// the call is dropped without any error.
        /// </summary>
        public static void BeginInvoke(Delegate dlg, object[] args) { if (FLAG_MODULE_AVAILABLE)  InvokeControl.BeginInvoke(dlg, args); }
        /// <summary>
        /// Ignores FLAG_SHUTDOWN, so synchronous calls still run during shutdown while the control
        /// has a live handle; the call blocks until the delegate finishes on the handle's thread.
        /// </summary>
        public static void Invoke(Delegate dlg, object[] args) { if (!InvokeControl.IsDisposed && !InvokeControl.Disposing && InvokeControl.IsHandleCreated) InvokeControl.Invoke(dlg, args); }

    }
    //Module에서 Control을 소통하기 위한 Helper
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(ICommandBarsEvents))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class EComBars_SinkHelper : global::System.IDisposable, ICommandBarsEvents
    {
        /// <summary>
        /// Set once by Dispose; later Dispose calls change nothing.
        /// </summary>
        private bool disposed;
        private ICommandBarsEvents_OnUpdate _ICommandBarsEvents_OnUpdateEventHandlers;
        private MSOCommandBarsSinkHelper m_parent;
        /// <summary>
        /// Keeps the Parent property off the COM interface that this class exposes.
        /// </summary>
        [global::System.Runtime.InteropServices.ComVisible(false)]
        public MSOCommandBarsSinkHelper Parent { get { return m_parent; } set { m_parent = value; } }
        public void Dispose()
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// DispId 1 binds OnUpdate to the first member of ICommandBarsEvents, so the COM event
        /// source dispatches to this method.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        public void OnUpdate()
        {
            // Copying the field into a local means a handler removed on another thread between the
            // check and the call cannot leave a null to invoke.
            ICommandBarsEvents_OnUpdate handler = _ICommandBarsEvents_OnUpdateEventHandlers;
            if (handler != null)
                handler(this);
            // Runs after the per-instance handlers, so hub subscribers see the update last.
            E_ModuleControl.RaiseCommandBarSink_OnUpdate(this);
        }
        public event ICommandBarsEvents_OnUpdate E_CommandBars_OnUpdate
        {
            add
            {
                // Lock-free add: combine, then publish with CompareExchange only if the field
                // still holds the list that was read. If another thread adds a handler in between,
                // CompareExchange returns that thread's list, which differs from previous, so the
                // loop recombines from it and neither subscription is lost.
                ICommandBarsEvents_OnUpdate current = _ICommandBarsEvents_OnUpdateEventHandlers;
                ICommandBarsEvents_OnUpdate previous;
                do
                {
                    previous = current;
                    ICommandBarsEvents_OnUpdate updated = (ICommandBarsEvents_OnUpdate)global::System.Delegate.Combine(previous, value);
                    current = global::System.Threading.Interlocked.CompareExchange<ICommandBarsEvents_OnUpdate>(ref _ICommandBarsEvents_OnUpdateEventHandlers, updated, previous);
                } while (current != previous);
            }
            remove
            {
                ICommandBarsEvents_OnUpdate current = _ICommandBarsEvents_OnUpdateEventHandlers;
                ICommandBarsEvents_OnUpdate previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last occurrence of value; removing a handler that
                    // is not present leaves the list unchanged, and removing the only handler
                    // leaves null.
                    ICommandBarsEvents_OnUpdate updated = (ICommandBarsEvents_OnUpdate)global::System.Delegate.Remove(previous, value);
                    current = global::System.Threading.Interlocked.CompareExchange<ICommandBarsEvents_OnUpdate>(ref _ICommandBarsEvents_OnUpdateEventHandlers, updated, previous);
                } while (current != previous);
            }
        }

    }
}
