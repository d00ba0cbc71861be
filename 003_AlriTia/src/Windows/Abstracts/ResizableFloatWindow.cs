/*
 * Provides a borderless, topmost form that stays out of the taskbar and hosts controls added
 * through AddControl. It closes itself with a Cancel result when it loses activation, unless its
 * dialog proxy forbids or holds that close.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Controls.Tagging;
using System;
using static AlriTia.Windows.DialogsAssistant;

namespace AlriTia.Windows.Abstracts
{

    public class ResizableFloatWindow : Form, IAddControl, IContainDialogProxyPane
    {
        private IDialogPaneProxy proxy;

        private IContainer components = null;

        public ResizableFloatWindow()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;

                // In Win32 terms, 0x00040000 is WS_THICKFRAME, which gives the otherwise
                // borderless form a sizing frame. 512 (0x200) in ExStyle is WS_EX_CLIENTEDGE.
                baseParams.ExStyle |= 512;
                baseParams.Style |= 0x00040000;

                return baseParams;
            }
        }

        private void DeactivateDialog(object sender, EventArgs e)
        {
            // Proxy must be assigned before the window loses activation, since both of its flags
            // are read here.
            if (Proxy.CanParentCloseOnDeactivate == false || Proxy.HoldCloseOnDeactivate) return;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public void AddControl(Control control)
        {
            Controls.Add(control);
        }

        public IDialogPaneProxy Proxy
        {
            get { return this.proxy; }
            set { this.proxy = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(284, 262);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ResizableFloatWindow";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "ResizableFloatWindow";
            TopMost = true;
            Deactivate += DeactivateDialog;

            ResumeLayout(false);

        }
    }

}
