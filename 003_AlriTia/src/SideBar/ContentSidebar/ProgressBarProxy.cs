/*
 * Forwards start, reset, step and finish notifications from an IConnectToProgressBar source to a
 * WinForms ProgressBar. ConnectToService subscribes one handler to each of the connector's four
 * events. Each handler checks InvokeRequired and, when called from another thread, re-invokes
 * itself through ProgressBar.Invoke so the call runs on the thread that owns the control. The
 * reset handler also reads InProgress before any thread switch.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;
using AlriTia.Extra;

namespace AlriTia.SideBar.ContentSidebar
{
    public class ProgressBarProxy
    {
        /// <summary>
        /// Read only by the reset handler. While false, reset notifications are ignored.
        /// </summary>
        private bool InProgress = false;

        private ProgressBar progressBar;
        public ProgressBar ProgressBar
        {
            get { return progressBar; }
            private set { progressBar = value; }
        }

        /// <summary>
        /// Each call adds another subscription. Connecting the same connector twice makes every
        /// handler run twice per notification.
        /// </summary>
        public void ConnectToService(IConnectToProgressBar connector)
        {
            connector.Start += new EventHandler(connector_Start);
            connector.Reset += new EventHandler(connector_Reset);
            connector.Step += new EventHandler(connector_Step);
            connector.Finish += new EventHandler(connector_Finish);
        }

        private void connector_Start(object sender, EventArgs e)
        {
            // Invoke blocks the raising thread until the re-entered handler finishes on the
            // control's thread, where InvokeRequired is false.
            if (ProgressBar.InvokeRequired)
            {
                EventHandler d = new EventHandler(connector_Start);
                ProgressBar.Invoke(d, new object[] { sender, e });
            }
        }

        private void connector_Finish(object sender, EventArgs e)
        {
            if (ProgressBar.InvokeRequired)
            {
                EventHandler d = new EventHandler(connector_Finish);
                ProgressBar.Invoke(d, new object[] { sender, e });
            }
        }

        private void connector_Step(object sender, EventArgs e)
        {
            if (ProgressBar.InvokeRequired)
            {
                EventHandler d = new EventHandler(connector_Step);
                ProgressBar.Invoke(d, new object[] { sender, e });
            }

        }

        private void connector_Reset(object sender, EventArgs e)
        {
            // Checked before marshalling, so a reset that arrives while idle never causes a
            // cross-thread Invoke.
            if (!InProgress) return;
            if (ProgressBar.InvokeRequired)
            {
                EventHandler d = new EventHandler(connector_Reset);
                ProgressBar.Invoke(d, new object[] { sender, e });
            }
        }
        
    }

}
