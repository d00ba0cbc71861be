/*
 * A WinForms control bound to one frame handle and one user type, which forwards activation,
 * redraw and data changes to Methods while it has a live window on its own thread. Data that
 * arrives before the handle exists is kept in ORGs and replayed once HandleCreated fires, after
 * activation and a redraw. When the handle is destroyed, or Release is called, the control sends a
 * close for its frame and user type to the server through CCHRNClient.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using veltatra.WinAPI;

namespace veltatra.Windows.Remote
{
    [ToolboxItem(false), ComVisible(false)]
    public class TCHRNCtrl : System.Windows.Forms.Control
    {

        #region clean up resource
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// To Release the ESink instance
        /// </summary> 
        public void Release()
        {
            if (FLAG_RELEASED)
            {
                return;
            }
            // Sends the same control release message as HandleDestroyed, so the server's
            // ReleaseControl gets this frame and the user type's integer value.
            CCHRNClient.Close(HFRAME, UserType);
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public TCHRNCtrl(IntPtr hFrame, System.Enum userType)
        {
            InitializeComponent();
            WMV_HFRAME(hFrame);
            WMV_UserType(userType);
            this.HandleCreated += new EventHandler(TCHRNCtrl_HandleCreated);
            this.HandleDestroyed += new EventHandler(TCHRNCtrl_HandleDestroyed);
            this.Paint += new PaintEventHandler(TCHRNCtrl_Paint);
            this.BindingContextChanged += new EventHandler(TCHRNCtrl_BindingContextChanged);
            this.Disposed += new EventHandler(TCHRNCtrl_Disposed);
        }

        public IntPtr HFRAME { get { return m_HFRAME; } }
        private void WMV_HFRAME(IntPtr p) { m_HFRAME = p; }
        private IntPtr m_HFRAME;

        public System.Enum UserType { get { return m_UserType; } }
        private void WMV_UserType(System.Enum p) { m_UserType = p; }
        private System.Enum m_UserType;

        /// <summary>
        /// Returns false for a disposed or disposing control and for calls from another thread. On
        /// the owning thread, reading Handle creates the window if it does not exist yet, and
        /// IsWindow then confirms it.
        /// </summary>
        private bool FLAG_HANDLE_CREATED()
        {
            if (this.IsDisposed == true)
            {
                return false;
            }

            if (this.Disposing == true)
            {
                return false;
            }

            if (this.InvokeRequired == true)
            {
                return false;
            }

            return USER32.IsWindow(this.Handle);
        }

        /// <param name="flag"></param>
        public void OnUIActivate(bool flag)
        {
            if (FLAG_HANDLE_CREATED() == true)
                Methods.UIActivate(this, flag);

        }

        public void OnUIDeactivate()
        {
            if (FLAG_HANDLE_CREATED() == true)
                Methods.UIDeactivate(this);
        }

        public void OnDataChanged(params object[] va)
        {
            if (va == null) { return; }
            // Off the UI thread with a live handle, the call is marshalled and the caller waits.
            // va is wrapped in a new array so that Invoke passes it as the single argument instead
            // of spreading its elements.
            if (this.InvokeRequired == true && this.IsHandleCreated == true)
            {
                this.Invoke(new Action<object[]>(OnDataChanged), new object[] { va });
                return;
            }
            // Kept so that a handle created later still receives the latest data through
            // DataChangedAfterHandleCreated.
            ORGs = va;
            if (FLAG_HANDLE_CREATED() == true)
                Methods.DataChanged(this, va);
        }

        public void OnDataChangedAsync(params object[] va)
        {
            if (va == null) { return; }
            if (this.InvokeRequired == true && this.IsHandleCreated == true)
            {
                // Same as OnDataChanged, but queued with BeginInvoke so the caller does not wait.
                this.BeginInvoke(new Action<object[]>(OnDataChangedAsync), new object[] { va });
                return;
            }
            ORGs = va;
            if (FLAG_HANDLE_CREATED() == true)
                Methods.DataChangedAsync(this, va);
        }

        private object[] ORGs;
        private bool FLAG_RELEASED;
        private delegate void fp(TCHRNCtrl p0);

        /// <summary>
        /// Handles the BindingContextChanged event of the TCHRNCtrl control.
        /// </summary> 
        private void TCHRNCtrl_BindingContextChanged(object sender, EventArgs e)
        { }

        /// <summary>
        /// Handles the Paint event of the TCHRNCtrl control.
        /// </summary> 
        private void TCHRNCtrl_Paint(object sender, EventArgs e)
        {
            if (FLAG_HANDLE_CREATED() == true)
                Methods.Redraw(this);

        }

        /// <summary>
        /// Handles the HandleDestroyed event of the TCHRNCtrl control.
        /// </summary> 
        private void TCHRNCtrl_HandleDestroyed(object sender, EventArgs e)
        {
            CCHRNClient.Close(HFRAME, UserType);
        }


        private void TCHRNCtrl_HandleCreated(object sender, EventArgs e)
        {
            OnUIActivate(true);
            Methods.Redraw(this);
            DataChangedAfterHandleCreated();
        }

        private void DataChangedAfterHandleCreated()
        {
            if (ORGs != null)
            {
                // The replay uses the asynchronous path whichever method stored the data, and ORGs
                // is cleared so the data is sent only once.
                Methods.DataChangedAsync(this, ORGs);
            }
            ORGs = null;
        }


        private void TCHRNCtrl_Disposed(object sender, EventArgs e)
        {
            // The handler removes itself; delegates compare equal by target and method, so this
            // new delegate matches the one added in the constructor.
            this.Disposed -= new EventHandler(TCHRNCtrl_Disposed);
        }
    }
}
