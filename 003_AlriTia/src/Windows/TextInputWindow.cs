/*
 * Shows a small dialog that asks for one line of text. Label sets the prompt, DefaultInput seeds
 * the text box, and UserInput reads it back after the dialog closes. Pressing Return in the text
 * box takes the same path as OK, which sets the OK result and closes the dialog. The Close button
 * empties the text box first, so a cancelled dialog reports an empty UserInput.
 */
using System.Windows.Forms;

using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;
using AlriTia.Windows.Abstracts;
using UIInfrastructure.Strategies;

using AlriTia.Controls.Simple.Buttons; using System;

namespace AlriTia.Windows
{
    public class TextInputWindow : DialogBase
    {
        public TextInputWindow()
        {
            InitializeComponent();

            backgroundPanel.Background = FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
            windowButtonsPanel.Background = FactoryBackgrounds.NoBackground;
        }

        public string Label
        {
            get
            {
                return labelName.Text;
            }
            set
            {
                labelName.Text = value;
            }
        }

        public string DefaultInput
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
            }
        }

        public string UserInput
        {
            get
            {
                return textBox.Text;
            }
        }

        private void exCloseButton1_Click(object sender, System.EventArgs e)
        {
            // Because the text is cleared before closing, callers that check only UserInput still
            // see no input after a cancel.
            textBox.Text=string.Empty;
            Close();
        }

        private void nameField_KeyUp(object sender, KeyEventArgs e)
        {
            // Return is caught on KeyUp and sent to the OK handler, with the key event arguments
            // passed as its EventArgs.
            if (e.KeyCode == Keys.Return) exOKButton_Click(sender, e);
        }

        private void exOKButton_Click(object sender, System.EventArgs e)
        {
            // An explicit OK result tells callers of ShowDialog that the input was accepted, as
            // opposed to the Cancel result of the Close button.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Inicialización de componentes

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.windowButtonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exOKButton = new AlriTia.SimpleControls.Buttons.ExOKButton();
            this.exCancelButton = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.textBox = new AlriTia.SimpleControls.ExTextBox();
            this.backgroundPanel1.SuspendLayout();
            this.ContentPane.SuspendLayout();
            this.windowButtonsPanel.SuspendLayout();
            this.backgroundPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.Size = new System.Drawing.Size(298, 140);
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.backgroundPanel);
            this.ContentPane.Controls.Add(this.windowButtonsPanel);
            this.ContentPane.Size = new System.Drawing.Size(296, 111);
            this.ContentPane.TabIndex = 0;
            // 
            // windowButtonsPanel
            // 
            this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.windowButtonsPanel.Controls.Add(this.exOKButton);
            this.windowButtonsPanel.Controls.Add(this.exCancelButton);
            this.windowButtonsPanel.Location = new System.Drawing.Point(112, 78);
            this.windowButtonsPanel.Name = "windowButtonsPanel";
            this.windowButtonsPanel.Size = new System.Drawing.Size(175, 24);
            this.windowButtonsPanel.TabIndex = 1;
            this.windowButtonsPanel.Text = "backgroundPanel2";
            // 
            // exOKButton
            // 
            this.exOKButton.BackColor = System.Drawing.Color.Transparent;
            this.exOKButton.Caption = "OK";
            this.exOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exOKButton.Location = new System.Drawing.Point(59, 0);
            this.exOKButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.Name = "exOKButton";
            this.exOKButton.ShowFocus = true;
            this.exOKButton.Size = new System.Drawing.Size(55, 24);
            this.exOKButton.TabIndex = 0;
            this.exOKButton.Click += new System.EventHandler(this.exOKButton_Click);
            // 
            // exCancelButton
            // 
            this.exCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton.Caption = "Close";
            this.exCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.exCancelButton.Location = new System.Drawing.Point(120, 0);
            this.exCancelButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.Name = "exCancelButton";
            this.exCancelButton.ShowFocus = true;
            this.exCancelButton.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton.TabIndex = 1;
            this.exCancelButton.Click += new System.EventHandler(this.exCloseButton1_Click);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.labelName);
            this.backgroundPanel.Controls.Add(this.textBox);
            this.backgroundPanel.Location = new System.Drawing.Point(11, 9);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(276, 63);
            this.backgroundPanel.TabIndex = 0;
            this.backgroundPanel.Text = "backgroundPanel2";
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelName.Location = new System.Drawing.Point(14, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(245, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "&Input";
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.AutoStandBy = false;
            this.textBox.BackColor = System.Drawing.Color.Transparent;
            this.textBox.Location = new System.Drawing.Point(15, 26);
            this.textBox.MinimumSize = new System.Drawing.Size(20, 20);
            this.textBox.Multiline = false;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = false;
            this.textBox.SelectedText = "";
            this.textBox.SelectionLength = 0;
            this.textBox.SelectionStart = 0;
            this.textBox.Size = new System.Drawing.Size(244, 21);
            this.textBox.StandByText = "Click here to enter name.";
            this.textBox.TabIndex = 1;
            this.textBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nameField_KeyUp);
            // 
            // TextInputWindow
            // 
            this.AcceptButton = this.exOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.exCancelButton;
            this.ClientSize = new System.Drawing.Size(298, 140);
            this.Name = "TextInputWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Text";
            this.Title = "Text";
            this.backgroundPanel1.ResumeLayout(false);
            this.ContentPane.ResumeLayout(false);
            this.windowButtonsPanel.ResumeLayout(false);
            this.backgroundPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel;
        private AlriTia.SimpleControls.BackgroundPanel windowButtonsPanel;
        private AlriTia.Controls.Simple.Buttons.ExCancelButton exCancelButton;
        private System.Windows.Forms.Label labelName;
        private AlriTia.SimpleControls.ExTextBox textBox;
        private AlriTia.SimpleControls.Buttons.ExOKButton exOKButton;

        #endregion

    }
}
