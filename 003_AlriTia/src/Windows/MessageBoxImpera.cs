using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Windows
{
    /// <summary>
    /// A message box with two captioned buttons: the first answers Cancel, the second OK. It can
    /// show a check box (CheckBoxChecked holds its state after ShowDialog).
    /// </summary>
    public class MessageBoxImpera : Form
    {
        private readonly CheckBox checkBox = new CheckBox { AutoSize = true, Visible = false };

        public static MessageBoxImpera CreateMessage(string title, string text, string cancelButton, string okButton)
        {
            return new MessageBoxImpera(title, text, cancelButton, okButton, null, false);
        }

        public static MessageBoxImpera CreateMessage(string title, string text, string cancelButton, string okButton, string checkBoxText, bool checkBoxChecked)
        {
            return new MessageBoxImpera(title, text, cancelButton, okButton, checkBoxText, checkBoxChecked);
        }

        private MessageBoxImpera(string title, string text, string cancelButton, string okButton, string checkBoxText, bool checkBoxChecked)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(0, 0, 0, 12) });
            if (checkBoxText != null)
            {
                checkBox.Text = checkBoxText;
                checkBox.Checked = checkBoxChecked;
                checkBox.Visible = true;
                layout.Controls.Add(checkBox);
            }
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Anchor = AnchorStyles.Right };
            var ok = new Button { Text = okButton, DialogResult = DialogResult.OK, AutoSize = true };
            var cancel = new Button { Text = cancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool CheckBoxChecked
        {
            get { return checkBox.Checked; }
        }
    }
}
