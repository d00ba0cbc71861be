using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVia.Assistants;

namespace lbxutl32.UI.Forms
{
    /// <summary>Runs one synchronization with the server while a progress window shows; it closes when done.</summary>
    sealed class ExchangeSynchronizeProgressForm : Form
    {
        readonly BackgroundWorker m_Worker = new BackgroundWorker();
        ExchangeSynchronizeProgressForm()
        {
            Text = "Synchronizing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ControlBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 44);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Left = 12, Top = 12, Width = 276, Height = 20 });
            m_Worker.DoWork += (s, e) => ServiceCommunication.Instance.SynchronizeCollaboration();
            m_Worker.RunWorkerCompleted += (s, e) => Close();
        }
        protected override void OnShown(EventArgs e) { base.OnShown(e); m_Worker.RunWorkerAsync(); }
        /// <summary>Shown over its owner when H is a window of this process, else unowned in the centre of the screen.</summary>
        public static void Show(IntPtr H)
        {
            var form = new ExchangeSynchronizeProgressForm();
            Control owner = Control.FromHandle(H);
            if (owner == null) form.StartPosition = FormStartPosition.CenterScreen;
            form.Show(owner);
        }
    }
}
