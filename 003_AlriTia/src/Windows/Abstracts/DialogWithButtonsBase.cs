/*
 * Extends DialogBase with a bottom-docked panel that holds OK and Cancel buttons, while content
 * goes in ContentPane. Clicking either button sets the form's DialogResult to OK or Cancel and
 * then closes the form. The properties and events forward straight to the two buttons, so callers
 * can relabel, hide or subscribe to them without reaching into the designer fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace AlriTia.Windows.Abstracts
{
    public class DialogWithButtonsBase : DialogBase
    {
        public const int MarginsHeight = 65;

        public DialogWithButtonsBase()
        {
            InitializeComponent();
            // Runs after InitializeComponent because buttonsPanel is only created there.
            buttonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.SimpleColor(205, 221, 245);
        }
        private void exButton1_Click(object sender, EventArgs e)
        {
            // Sets the form's result directly; the button's own DialogResult is None from the
            // designer and is not consulted.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void exButton2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Properties
        public string OKText
        {
            get { return exButton1.Text; }
            set { exButton1.Text = value; }
        }
        public string CancelText
        {
            get { return exButton2.Text; }
            set { exButton2.Text = value; }
        }

        /// <summary>
        /// Exposes the button's own DialogResult; the click handler still assigns OK to the form
        /// whatever this holds.
        /// </summary>
        public DialogResult OKResult
        {
            get { return exButton1.DialogResult; }
            set { exButton1.DialogResult = value; }
        }
        public DialogResult CancelResult
        {
            get { return exButton2.DialogResult; }
            set { exButton2.DialogResult = value; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Handlers added here attach to exButton1.Click after the designer's handler, so they run
        /// after DialogResult is set and Close is called.
        /// </summary>
        public event EventHandler OKClick
        {
            add { exButton1.Click += value; }
            remove { exButton1.Click -= value; }
        }
        public event EventHandler CancelClick
        {
            add { exButton2.Click += value; }
            remove { exButton2.Click -= value; }
        }
        #endregion

        /// <summary>
        /// Hiding the cancel button leaves only OK as a way to close through the panel.
        /// </summary>
        public bool CancelVisible { get { return exButton2.Visible; } set { exButton2.Visible = value; } }
        /// <summary>
        /// Browsable(false) keeps these button accessors out of the designer's property grid.
        /// </summary>
        [Browsable(false)] public SimpleControls.Buttons.Abstracts.ExTextButton ButtonOK { get { return exButton1; } }
        [Browsable(false)] public SimpleControls.Buttons.Abstracts.ExTextButton ButtonCancel { get { return exButton2; } }

        #region Designer generated code
        private void InitializeComponent()
        {
            this.buttonsPanel = new SimpleControls.BackgroundPanel();
            this.exButton2 = new SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exButton1 = new SimpleControls.Buttons.Abstracts.ExTextButton();
            this.backgroundPanel1.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.Controls.Add(this.buttonsPanel);
            this.backgroundPanel1.Controls.SetChildIndex(this.buttonsPanel, 0);
            this.backgroundPanel1.Controls.SetChildIndex(this.ContentPane, 0);
            this.ContentPane.Size = new System.Drawing.Size(290, 208);
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonsPanel.Controls.Add(this.exButton2);
            this.buttonsPanel.Controls.Add(this.exButton1);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(1, 236);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(290, 36);
            this.buttonsPanel.TabIndex = 0;
            this.buttonsPanel.Text = "backgroundPanel2";
            // 
            // exButton2
            // 
            this.exButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exButton2.BackColor = System.Drawing.Color.Transparent;
            this.exButton2.Caption = "button";
            this.exButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exButton2.Location = new System.Drawing.Point(220, 6);
            this.exButton2.Name = "exButton2";
            this.exButton2.ShowFocus = false;
            this.exButton2.Size = new System.Drawing.Size(67, 24);
            this.exButton2.TabIndex = 1;
            this.exButton2.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exButton2.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.exButton2.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exButton2.Click += new System.EventHandler(this.exButton2_Click);
            // 
            // exButton1
            // 
            this.exButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exButton1.BackColor = System.Drawing.Color.Transparent;
            this.exButton1.Caption = "button";
            this.exButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exButton1.Location = new System.Drawing.Point(147, 6);
            this.exButton1.Name = "exButton1";
            this.exButton1.ShowFocus = false;
            this.exButton1.Size = new System.Drawing.Size(67, 24);
            this.exButton1.TabIndex = 0;
            this.exButton1.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exButton1.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.exButton1.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exButton1.Click += new System.EventHandler(this.exButton1_Click);
            // 
            // DialogWithButtonsBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "DialogWithButtonsBase";
            this.backgroundPanel1.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private SimpleControls.Buttons.Abstracts.ExTextButton exButton2;
        private SimpleControls.Buttons.Abstracts.ExTextButton exButton1;
        private SimpleControls.BackgroundPanel buttonsPanel;
        #endregion
    }

}
