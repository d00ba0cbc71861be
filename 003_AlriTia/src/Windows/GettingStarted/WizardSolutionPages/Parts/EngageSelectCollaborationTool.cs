using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Windows.Tagging;

namespace AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts
{
    /// <summary>
    /// First step of the team wizard page: create the workspace the team collaborates in. Valid
    /// turns true once a workspace has been created here.
    /// </summary>
    [ToolboxItem(false)]
    public class EngageSelectCollaborationTool : UserControl
    {
        private const string createText = "Click here to create a collaboration space";

        private readonly Label labelTitle;
        private readonly LinkLabel linkCreate;
        private bool valid;

        public EngageSelectCollaborationTool()
        {
            SuspendLayout();
            labelTitle = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold), Location = new Point(3, 3) };
            linkCreate = new LinkLabel { AutoSize = true, Location = new Point(20, 26), Text = createText, TabIndex = 0 };
            linkCreate.LinkClicked += linkCreate_LinkClicked;
            Controls.Add(labelTitle);
            Controls.Add(linkCreate);
            Name = "EngageSelectCollaborationTool";
            Size = new Size(403, 56);
            ResumeLayout(false);
        }

        public string Title
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        public bool Valid
        {
            get { return valid; }
            private set
            {
                if (valid == value) return;
                valid = value;
                EventHandler handler = ValidChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValidChanged;

        private void linkCreate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogsAssistant.CreateWorkspaceDialog(Handle, PointToScreen(linkCreate.Location), string.Empty, (s, args) =>
            {
                if (args.DialogResult != DialogResult.OK || args.CreatedItem == null) return;
                linkCreate.Text = "Collaboration space \"" + args.CreatedItem.Caption + "\" created. Click here to create another one.";
                Valid = true;
            });
        }
    }
}
