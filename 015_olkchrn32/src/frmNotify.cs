using System;
using System.Drawing;
using System.Windows.Forms;
using lbxutl32;

namespace olkchrn32
{
	/// <summary>
	/// The notice shown once (Module.Events_E_MAPILogonComplete) when Outlook has IMAP accounts and the
	/// add-in has therefore disabled itself. It names the accounts OXAPPUTIL found (LModule.RPC_E_VAOLKACC).
	/// </summary>
	internal sealed class frmNotify : Form
	{
		public frmNotify()
		{
			Text = "Allavel";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			ClientSize = new Size(380, 150);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(295, 115) };
			ok.Click += (s, e) => Close();
			Controls.Add(new Label
			{
				Location = new Point(12, 12), Size = new Size(356, 95),
				Text = "Allavel has been disabled: it does not work with IMAP accounts, and Outlook has these:\n\n" +
					string.Join(", ", LModule.RPC_E_VAOLKACC)
			});
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}
