using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Tagging;
using AlriTia.SimpleControls;
using UIInfrastructure.Strategies;
using static AlriTia.Windows.DialogsAssistant;

namespace AlriTia.Windows.Abstracts
{
    /// <summary>
    /// Borderless dialog window: a title line (drag to move, close button) over ContentPane, which
    /// holds the dialog's content, all inside a one-pixel frame.
    /// </summary>
    public class DialogBase : Form, IAddControl, IContainDialogProxyPane
    {
        protected BackgroundPanel backgroundPanel1;
        private readonly CustomDialogLineLiteControl titleLine;
        private BackgroundPanel contentPane;
        private bool resizable;

        public DialogBase()
        {
            titleLine = new CustomDialogLineLiteControl { Dock = DockStyle.Top, Height = 24, Who = this };
            titleLine.RegisterToCloseEvent((sender, e) => CloseClicked(sender, e));
            contentPane = new BackgroundPanel { Dock = DockStyle.Fill, Name = "ContentPane" };
            backgroundPanel1 = new BackgroundPanel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(1),
                Name = "backgroundPanel1",
                Background = FactoryBackgrounds.BoundedBox(Color.White)
            };
            SuspendLayout();
            backgroundPanel1.Controls.Add(contentPane);
            backgroundPanel1.Controls.Add(titleLine);
            Controls.Add(backgroundPanel1);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }

        /// <summary>
        /// The panel that holds the dialog's content.
        /// </summary>
        public BackgroundPanel ContentPane
        {
            get { return contentPane; }
        }

        /// <summary>
        /// The text of the title line (also the window text).
        /// </summary>
        public virtual string Title
        {
            get { return titleLine.Title; }
            set
            {
                titleLine.Title = value;
                Text = value;
                titleLine.Invalidate();
            }
        }

        /// <summary>
        /// A resizable dialog gets a sizing frame.
        /// </summary>
        public bool Resizable
        {
            get { return resizable; }
            set
            {
                resizable = value;
                FormBorderStyle = value ? FormBorderStyle.SizableToolWindow : FormBorderStyle.None;
            }
        }

        public IDialogPaneProxy Proxy { get; set; }

        public void AddControl(Control control)
        {
            contentPane.Controls.Add(control);
        }

        /// <summary>
        /// The close button of the title line; closes the window.
        /// </summary>
        public virtual void CloseClicked(object sender, EventArgs e)
        {
            Close();
        }
    }
}
