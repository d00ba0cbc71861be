/*
 * Receives notifications from the inter-process event source, checks their shape, dispatches them
 * to a TEventStack by code, and raises static events that let the host supply and release
 * controls. BindToWindow must run first: it stores the form used for Invoke and BeginInvoke and
 * subscribes OnClientRequest once. Shutdown sets FLAG_SUSPENDED, which stops all invokes, before
 * releasing the source. The internal methods at the end forward calls from the event stack to the
 * public events.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.OLE32;
using veltatra.WinAPI;

namespace veltatra.Windows.Remote
{
    /// <summary>
    /// Instance of this class is an inter-process event source.
    /// </summary> 
    [ComVisible(false)]
    public static class CCHRNServer
    {
        public static readonly veltatra.OLE32.wnchrnESource32 ESource32 = new wnchrnESource32(true);

        internal static readonly TEventStack EventStack = new TEventStack();

        private static Form m_Window;

        #region Event
        public static event veltatra.Windows.Remote.e_localctrl E_GETUSERCONTROL;
        public static event veltatra.Windows.Remote.e_uiactivate E_OnUIActivate;
        public static event veltatra.Windows.Remote.e_uirelease E_BeforeControlRelease;
        public static event veltatra.Windows.Remote.e_ptr1 E_FrameReleased;
        #endregion

        #region Flag Thing Ctrl
        /// <summary>
        /// Declare the FLAG_SUSPENDED variable and associated methods.
        /// </summary>
        private static bool flag_suspended;
        public static bool FLAG_SUSPENDED { get { return flag_suspended; } set { flag_suspended = value; } }
        #endregion

        #region Properties
        /// <remarks>
        /// caution!
        /// This property must not be accessed from other than a main thread.
        /// </remarks>
        public static Form Window { get { return m_Window; } }
        private static void WMV_Window(Form va) { m_Window = va; }

        public static int BindToWindow(Form Window)
        {
            // A second call keeps the first form and returns 1; a null form, or one without a
            // handle, returns -1 and is not stored.
            if (CCHRNServer.Window != null) { return 1; }
            if (Window == null ||
                !Window.IsHandleCreated) { return -1; }

            // The form is stored before the connection check, so a -1 from a disconnected source
            // still leaves it bound, and later calls return 1.
            WMV_Window(Window);

            // m_is_connected guards the subscription, so repeated binds never add OnClientRequest
            // twice.
            if (!m_is_connected)
            {
                ESource32.E_NextCall += new veltatra.OLE32.InterProcessNotification(OnClientRequest);
                m_is_connected = true;
            }

            if (!ESource32.Connected)
                return -1;
            else
                return 0;
        }
        #endregion
        private static bool m_is_connected;

        #region Shutdown
        public static void Shutdown()
        {
            // Suspending first makes Caninvokeui false before the source is released, so this
            // class queues no further delegates to the form.
            CCHRNServer.FLAG_SUSPENDED = true;

            ESource32.Release();
        }
        #endregion


        #region Invoke methods
        //
        // Make sure that the method you use for invoke call
        // might be handled by the thread that has created the window handle.
        //
        // caution!   
        // DO NOT handle/create windows at the method which is used for
        // Control.BeginInvoke()/Invoke() calls.
        //

        public static void BeginInvoke(Delegate f, object[] va)
        {
            if (Caninvokeui == true)
                Window.BeginInvoke(f, va);
        }

        public static void Invoke(Delegate f, object[] va)
        {
            if (Caninvokeui == true)
                Window.Invoke(f, va);
        }
        #endregion

        /// <summary>
        /// Handles a notification received via the inter-process connection.
        /// </summary>
        private static void OnClientRequest(object[] va)
        {
            if (va == null) { return; }
            if (va.Length < 2) { return; }

            if (va[0] is String == false) { return; }

            if (StringComparer.InvariantCultureIgnoreCase.Compare(va[0], "TODO") != 0)
            {
                return;
            }

            // An array that is not object[], such as int[], passes this check but yields null from
            // the cast below and is dropped.
            if (va[1] is Array == false) { return; }
            object[] ARG = (va[1] as System.Object[]);
            if (ARG == null) { return; }

            // A payload holds the code plus one to five arguments; each case then checks the exact
            // length for its code, and a mismatched length does nothing.
            if (ARG.Length < 2) { return; }
            if (ARG.Length > 6) { return; }

            if (ARG[0] is int == false) { return; }

            // Arguments are unboxed with direct casts, so an element of another type, such as a
            // long where an int is expected, throws InvalidCastException.
            switch ((int)ARG[0])
            {
                case 0x7FFFFFFE:
                    if (ARG.Length == 5)
                        EventStack.OnActivate((int)ARG[1],
                                              (int)ARG[2],
                                              (int)ARG[3],
                                              (bool)ARG[4]);
                    break;
                case 0x7FFFFFFD:
                    if (ARG.Length == 6)
                        EventStack.OnLayout((int)ARG[1],
                                            (int)ARG[2],
                                            (int)ARG[3],
                                            (int)ARG[4],
                                            (int)ARG[5]);
                    break;
                case 0x7FFFFFFC:
                    if (ARG.Length == 5)
                        EventStack.OnDataChanged((int)ARG[1],
                                                 (int)ARG[2],
                                                 (int)ARG[3],
                                                 (ARG[4] as System.Object[]));
                    break;
                case 0x7FFFFFFB:
                    if (ARG.Length == 4)
                        EventStack.OnDeactivate((int)ARG[1],
                                                (int)ARG[2],
                                                (int)ARG[3]);

                    break;
                // This is what CCHRNClient.Close(IntPtr) sends: {0x7FFFFFFA, handle} has length 2
                // and releases that frame. The stack count is written to debug output even when
                // the length check fails.
                case 0x7FFFFFFA:
                    if (ARG.Length == 2)
                        EventStack.ReleaseFrame((int)ARG[1]);
                    KERNEL32.OutputDebugString("EventStack: " + EventStack.Count.ToString());

                    break;
                // Matches CCHRNClient.Close(IntPtr, Enum), whose three elements carry the code,
                // the handle and the enum's integer value.
                case 0x7FFFFFF9:
                    if (ARG.Length == 3)
                        EventStack.ReleaseControl((int)ARG[1],
                                                  (int)ARG[2]);
                    KERNEL32.OutputDebugString("EventStack: " + EventStack.Count.ToString());
                    break;
                case 0x7FFFFFF8:
                    if (ARG.Length == 5)
                        EventStack.OnDataChangedAsync((int)ARG[1],
                                                      (int)ARG[2],
                                                      (int)ARG[3],
                                                      (ARG[4] as System.Object[]));
                    break;
            }
        }


        public static bool Caninvokeui
        {
            get
            {
                return ((Window != null) &&
                        Window.Disposing == false &&
                        Window.IsDisposed == false &&
                        Window.IsHandleCreated == true &&
                        !CCHRNServer.FLAG_SUSPENDED);
            }
        }

        #region Methods called by OnClientRequest()
        internal static void OnUIActivate(IntPtr Frame, int T, bool IsData, Control ContentsView, object[] AA)
        {
            if (E_OnUIActivate != null)
                E_OnUIActivate(Frame, T, IsData, ContentsView, AA);
        }


        internal static void GetUserCtrl(IntPtr Frame, int ID, ref Control theObject)
        {
            // Every subscriber receives the same ref variable, so with several handlers the last
            // one to assign wins; with no handler an empty Control is returned.
            if (E_GETUSERCONTROL != null)
                E_GETUSERCONTROL(Frame, ID, ref theObject);
            else
                theObject = new Control();
        }

        internal static void OnControlRelease(IntPtr pHFRAME, int ID)
        {
            if (E_BeforeControlRelease != null)
                E_BeforeControlRelease(pHFRAME, ID);
        }

        internal static void OnFrameReleased(IntPtr ps)
        {
            if (E_FrameReleased != null)
                E_FrameReleased(ps);
        }
        #endregion
    }
}
