using System;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Windows.Abstracts;

namespace AlriTia.Windows.Manage
{
    /// <summary>
    /// Special options of a company workspace: whether it is shared with the company, and the
    /// e-mail domains of the company. The values start from the workspace's custom values.
    /// </summary>
    [NoNeedForUIFacade]
    public class WorkspaceCompanyAdvancedOptionsDialog : DialogBase
    {
        private readonly CheckBox checkBoxShared;
        private readonly TextBox textBoxDomains;

        public WorkspaceCompanyAdvancedOptionsDialog()
        {
            ContentPane.SuspendLayout();
            checkBoxShared = new CheckBox { AutoSize = true, Location = new Point(8, 8), Text = "Share this company workspace with the company" };
            var label = new Label { AutoSize = true, Location = new Point(8, 36), Text = "Company e-mail domains (separated by ;):" };
            textBoxDomains = new TextBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(8, 54), Size = new Size(264, 20) };
            var ok = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.OK, Location = new Point(116, 86), Size = new Size(75, 23), Text = "OK" };
            var cancel = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel, Location = new Point(197, 86), Size = new Size(75, 23), Text = "Cancel" };
            ContentPane.Controls.AddRange(new Control[] { checkBoxShared, label, textBoxDomains, ok, cancel });
            ContentPane.ResumeLayout(false);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(290, 150);
            StartPosition = FormStartPosition.CenterParent;
            Title = Text = "Company Options";
        }

        public bool IsShared
        {
            get { return checkBoxShared.Checked; }
        }

        public string Domains
        {
            get { return textBoxDomains.Text.Trim(); }
        }

        public void LoadWorkspace(ITag workspace)
        {
            if (workspace == null) return;
            object shared, domains;
            checkBoxShared.Checked = workspace.CustomValues.TryGetValue("IsShared", out shared) && Convert.ToBoolean(shared);
            textBoxDomains.Text = workspace.CustomValues.TryGetValue("Domains", out domains) ? Convert.ToString(domains) : string.Empty;
        }
    }
}
