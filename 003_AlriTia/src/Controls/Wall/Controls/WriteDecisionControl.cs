using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using Diagnostic;

namespace AlriTia.Controls.Wall.Controls
{
    /// <summary>
    /// Response to a decision asked in a discussion: the chosen option and an optional text are
    /// sent as a decision comment to the item's participants, then the window closes.
    /// </summary>
    [NoNeedForUIFacade]
    [ToolboxItem(false)]
    public class WriteDecisionControl : UserControl
    {
        private readonly Label labelChoice;
        private readonly TextBox textBoxResponse;
        private readonly CheckBox checkBoxEmail;
        private readonly Button buttonSend;
        private readonly Button buttonCancel;

        private BaseContentClass discussedItem;
        private string choice;

        public WriteDecisionControl()
        {
            SuspendLayout();
            labelChoice = new Label { AutoSize = true, Location = new Point(3, 3) };
            textBoxResponse = new TextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(3, 22),
                Size = new Size(376, 180),
                TabIndex = 0
            };
            checkBoxEmail = new CheckBox
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left,
                AutoSize = true,
                Checked = true,
                Location = new Point(3, 211),
                Text = "Send by e-mail too",
                TabIndex = 1
            };
            buttonSend = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(223, 208), Size = new Size(75, 23), Text = "Send", TabIndex = 2 };
            buttonCancel = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(304, 208), Size = new Size(75, 23), Text = "Cancel", TabIndex = 3 };
            buttonSend.Click += buttonSend_Click;
            buttonCancel.Click += (sender, e) => CloseParent(DialogResult.Cancel);
            Controls.AddRange(new Control[] { labelChoice, textBoxResponse, checkBoxEmail, buttonSend, buttonCancel });
            Name = "WriteDecisionControl";
            Size = new Size(382, 238);
            ResumeLayout(false);
        }

        public void LoadDiscussedItem(BaseContentClass item, string choice)
        {
            discussedItem = item;
            this.choice = choice;
            labelChoice.Text = "Your response: " + choice;
            buttonSend.Enabled = item != null;
            textBoxResponse.Focus();
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            if (discussedItem == null) return;
            string text = string.IsNullOrEmpty(textBoxResponse.Text) ? choice : choice + Environment.NewLine + textBoxResponse.Text;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Discussions.Instance.SendComment(discussedItem, text, discussedItem.ShareWith, false, checkBoxEmail.Checked, true, false, null);
                CloseParent(DialogResult.OK);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void CloseParent(DialogResult result)
        {
            Form parent = ParentForm;
            if (parent == null) return;
            parent.DialogResult = result;
            parent.Close();
        }
    }
}
