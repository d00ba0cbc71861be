using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using UIInfrastructure.Strategies;
using static AlriTia.Windows.DialogsAssistant;
using AlriTia.Controls.Tagging;
using System.Runtime.InteropServices;

namespace AlriTia.Windows.Abstracts
{
    public class FlatWindow : Form, IAddControl, IContainDialogProxyPane
    {
        [DllImport("user32.dll", EntryPoint = "PostMessageA", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = false)]
        private static extern int PostMessage(IntPtr hWnd, int dwMsg, int lParam, int wParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = false)]
        private static extern int SendMessage(IntPtr hWnd, int dwMsg, int lParam, int wParam);

        private bool closeMessageSent = false;
        private bool deactivationNotify = false;

        private const int CS_DROPSHADOW = 0x00020000;
        private bool shadow;
        private IDialogPaneProxy proxy;

        private System.ComponentModel.IContainer components = null;
        
        public FlatWindow()
        {
            InitializeComponent();

            // The button is never added to Controls. It exists only as CancelButton, so Escape
            // reaches escapeButton_Click through KeyPreview.
            Button escapeButton = new Button();
            escapeButton.DialogResult = DialogResult.Cancel;
            escapeButton.Click += new EventHandler(escapeButton_Click);
            CancelButton = escapeButton;
            ShadowVisible = true;
            
        }


        void escapeButton_Click(object sender, EventArgs e)
        {
            if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
            
            // Posted rather than sent (BeginInvoke in place of user32's PostMessage(WM_CLOSE)), so
            // the close runs after the click handling returns. It is skipped once a close was
            // already sent.
            if(!closeMessageSent)BeginInvoke(new MethodInvoker(Close));

            
        }

        /// <summary>
        /// Closes the window, unless it was deactivated while the hosted
        /// pane asks to stay open.
        /// </summary>
        private void _CloseFrame()
        {
            // While the pane wants to stay open, one deactivation is absorbed and the flag is
            // cleared. Proxy must be set before the window can lose activation.
            if (deactivationNotify && (!Proxy.CanParentCloseOnDeactivate || Proxy.HoldCloseOnDeactivate))
            {
                deactivationNotify = false;
            }
            else
            {
                if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
                if (!closeMessageSent)
                {
                    // Set before the synchronous Close (in place of user32's SendMessage(WM_CLOSE)),
                    // so any path that reaches here again during the close closes nothing twice.
                    closeMessageSent = true;
                    Close();
                }
            }
        }

        /// <summary>
        /// Closes the window when it loses activation or focus
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Base handling runs first, so the Deactivate event has set deactivationNotify before
            // _CloseFrame checks it.
            base.WndProc(ref m);

            // 0x6 is WM_ACTIVATE, where a low word of 0 means the window became inactive. 0x8 is
            // WM_KILLFOCUS.
            if (m.Msg == (int)Extra.More.Win32API.WindowMessages.WM_CLOSE)
            {
                closeMessageSent = true;
            }
            else if (m.Msg == 0x6 && ((ushort)m.WParam.ToInt32()) == 0)
            {
                bool wasNotified = deactivationNotify;
                _CloseFrame();
                if (!(wasNotified && !deactivationNotify)) closeMessageSent = !deactivationNotify;
            }
            else if (m.Msg==0x8)
            {
                _CloseFrame();
                closeMessageSent = true;
            }        
        }

        private void FlatWindow_Deactivate(object sender, EventArgs e)
        {
            // Marks the next _CloseFrame call as caused by deactivation, so the hosted pane can
            // keep the window open.
            deactivationNotify = true;
        }

        public void AddControl(Control control)
        {
            Controls.Add(control);
        }

        public bool ShadowVisible
        {
            get { return shadow; }
            set { shadow = value; }
        }

        public IDialogPaneProxy Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Read only when the window handle is created. Changing ShadowVisible afterwards
                // has no effect until the handle is recreated.
                if (!ShadowVisible) return base.CreateParams;
                else
                {
                    CreateParams cp = base.CreateParams;
                    cp.ClassStyle |= CS_DROPSHADOW;     // Turn on shadow
                    return cp;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FlatWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(165, 84);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlatWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FlatWindow";
            this.Deactivate += new System.EventHandler(this.FlatWindow_Deactivate);
            this.ResumeLayout(false);

        }
    }
}
