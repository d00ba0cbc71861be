using System;
using veltatra.WinAPI;
using veltatra.OLE32;
using veltatra.Office.Outlook;
using System.Runtime.InteropServices;

namespace veltatra.Windows.Remote
{
    /// <summary>
    /// This class is an event sink
    /// </summary>
    [ComVisible(false)]
    public static class CCHRNClient
    {
        #region Initialize
        public static readonly veltatra.OLE32.wnchrnESource32 ESource32;

        static CCHRNClient()
        {
            ESource32 = new wnchrnESource32(true);
            Interop.Office.E_ModuleControl.E_DocWidnowClose += new Interop.Office.TFrame(Close);
        }
        #endregion

        #region Flag Thing Ctrl
        /// <summary>
        /// Declare the FLAG_SUSPENDED variable and associated methods.
        /// </summary>
        private static bool m_suspended;
        public static bool FLAG_SUSPENDED { get { return m_suspended; } set { m_suspended = value; } }
        #endregion

        #region Properties
        /// <remarks>
        /// caution!
        /// This property must not be accessed from other than a main thread.
        /// </remarks>
        public static System.Windows.Forms.Control Window { get { return Interop.Office.E_ModuleControl.InvokeControl; } }

        public static bool Caninvokeui
        {
            get
            {
                // All conditions must hold, so once FLAG_SUSPENDED is set, BeginInvoke and Invoke
                // silently drop every delegate.
                return ((Window != null) &&
                        Window.Disposing == false &&
                        Window.IsDisposed == false &&
                        Window.IsHandleCreated == true &&
                        !CCHRNClient.FLAG_SUSPENDED);
            }
        }
        #endregion

        #region Shutdown
        public static void Shutdown(bool flag)
        {
            // Passing true suspends invokes and passing false resumes them.
            CCHRNClient.FLAG_SUSPENDED = flag;
        }
        #endregion

        #region Methods
        public static bool BindToObject()
        {
            return ESource32.Connected;
        }

        public static void Close(OLExplorer va)
        {
            if (va == null) { return; }
            Close(va.Handle);
        }

        public static void Close(OLInspector va)
        {
            if (va == null) { return; }
            Close(va.Handle);
        }

        public static void Close(IntPtr H)
        {
            // The two-element payload {0x7FFFFFFA, handle} is what the server maps to
            // EventStack.ReleaseFrame; ToInt32 throws OverflowException if the handle does not fit
            // in 32 bits.
            ESource32.Notify(new object[] { "TODO", new object[] { 0x7FFFFFFA, H.ToInt32() } });
        }

        public static void Close(IntPtr H, System.Enum T)
        {
            // The enum is sent as its integer value in a three-element payload, which the server
            // passes to EventStack.ReleaseControl.
            ESource32.Notify(new object[] { "TODO", new object[] { 0x7FFFFFF9, H.ToInt32(), Convert.ToInt32(T) } });
        }

        public static TCHRNCtrl CreateControl(IntPtr hFrame, System.Enum UserType)
        {
            return new TCHRNCtrl(hFrame, UserType);
        }
        #endregion

        #region Global Methods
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
    }
}
