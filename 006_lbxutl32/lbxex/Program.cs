using System;
using System.Drawing;
using System.Windows.Forms;
using lbxutl32;
using lbxutl32.Remote;
using veltatra.Windows.Remote;

namespace lbxex
{
    static class Program
    {
        /// <summary>
        /// The app server "lbxex": its hidden window is the server end of the event source (CCHRNServer), and the logon
        /// binds LocalServer32's command table and queues E_Initialize (registration and database state, LBoxReq,
        /// the tray, the sign-in form or the worker).
        /// </summary>
        [STAThread]
        static void Main()
        {
            using (var form = new Form { Text = "lbxex", ShowInTaskbar = false, Opacity = 0, FormBorderStyle = FormBorderStyle.None, ClientSize = new Size(10, 10) })
            {
                form.Load += (s, e) => form.Hide();
                IntPtr handle = form.Handle;
                CCHRNServer.BindToWindow(form);
                LModule.E_LogonComplete(handle, LSENVIRONMENT.APPLICATION_SERVER);
                Application.Run(form);
            }
        }
    }
}
