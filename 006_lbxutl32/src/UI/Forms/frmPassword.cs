using System;
using System.Windows.Forms;

namespace lbxutl32.UI.Forms
{
    /// <summary>
    /// Password of the documents the hosts protect: on OK the choice and the password go to the
    /// shared session values (RPC_E_ENABLEOPUSPASS, RPC_E_OPUSPASS) the document host reads.
    /// </summary>
    sealed class frmPassword : Form
    {
        readonly CheckBox chkEnable = new CheckBox { Text = "Protect documents with a password", Left = 12, Top = 12, Width = 290 };
        readonly TextBox txtPass = new TextBox { UseSystemPasswordChar = true, Left = 12, Top = 40, Width = 290 };
        readonly TextBox txtConfirm = new TextBox { UseSystemPasswordChar = true, Left = 12, Top = 68, Width = 290 };
        public frmPassword()
        {
            Text = "Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(316, 132);
            var ok = new Button { Text = "OK", Left = 146, Top = 98, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Left = 227, Top = 98, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { chkEnable, txtPass, txtConfirm, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            chkEnable.Checked = LModule.RPC_E_ENABLEOPUSPASS;
            txtPass.Text = txtConfirm.Text = LModule.RPC_E_OPUSPASS;
            chkEnable.CheckedChanged += (s, e) => txtPass.Enabled = txtConfirm.Enabled = chkEnable.Checked;
            txtPass.Enabled = txtConfirm.Enabled = chkEnable.Checked;
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult.OK == DialogResult)
            {
                // Both entries must match before anything is kept.
                if (chkEnable.Checked && txtPass.Text != txtConfirm.Text) { e.Cancel = true; txtConfirm.Focus(); return; }
                LModule.RPC_E_ENABLEOPUSPASS = chkEnable.Checked;
                LModule.RPC_E_OPUSPASS = chkEnable.Checked ? txtPass.Text : string.Empty;
            }
            base.OnFormClosing(e);
        }
    }
}
