using System;
using System.Windows.Forms;
using lbxutl32.UI.Workspaces;

namespace lbxutl32.UI.Forms
{
    /// <summary>Shares a workspace: the people ticked in the list are linked to it on OK.</summary>
    sealed class frmShare : Form
    {
        readonly CWContact Contacts = new CWContact { Dock = DockStyle.Fill };
        readonly long m_Workspace;
        public frmShare(long Workspace)
        {
            m_Workspace = Workspace;
            Text = "Share";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 360);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            bar.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(Contacts);
            Controls.Add(bar);
            AcceptButton = ok;
            CancelButton = cancel;
            Contacts.Loadid();
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult.OK == DialogResult) Contacts.Link(m_Workspace, true);
            base.OnFormClosing(e);
        }
    }
}
