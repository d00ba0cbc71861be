/*
 * A small dialog pane that asks for one email address and turns it into a contact. Pressing OK, or
 * Return in the field, runs one check. Empty text cancels the hosting form. An invalid address
 * shows an error and leaves the dialog open. A valid address is looked up or created, and the pane
 * records whether it was new and closes its parent form with OK. Callers read ContactCreated and
 * IsNew once the form has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Tagging;
using AlriTia.SimpleControls.Buttons;
using AlriTia.SimpleControls;
using static AlriTia.Extra.ErrorMessages.Dialogs;
using QuariVia.Assistants;
using AlriTia.Extra;
using QuariVia.Data;
using AlriTia.Auxilliary;
namespace AlriTia.Controls
{
    /// <summary>
    /// Dialog UI for creating a new contact from its email address.
    /// </summary>
    [NoNeedForUIFacade()]
    public class CreateSimpleContactControl : UserControl, IDialogPaneProxy
    {
        private BackgroundPanel buttonsPanel;
        public AlriTia.Controls.Simple.Buttons.ExCancelButton exCancelButton;
        public ExOKButton exOKButton1;
        private Label labelTaskType;
        private BackgroundPanel emailFieldBorder;
        private TextBox emailField;
        private IContainer components = null;

        public CreateSimpleContactControl()
        {
            InitializeComponent();
            // The panels only exist after InitializeComponent, so the backgrounds must be assigned
            // after that call.
            this.buttonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;
            this.emailFieldBorder.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219));
        }
        #region IDialogPaneProxy Members

        public bool CanParentCloseOnDeactivate
        {
            get { return false; }
        }
        public bool HoldCloseOnDeactivate
        {
            get { return holdCloseOnDeactivate; }
            set { holdCloseOnDeactivate = value; }
        }
        private bool holdCloseOnDeactivate = false;

        #endregion
        #region Properties
        /// <summary>
        /// If a contact was selected or created, this
        /// property stores the result. The property may
        /// be set to null if no contact was chosen.
        /// </summary>
        public ContactClass ContactCreated { get { return contactCreated; } set { contactCreated = value; } }
        /// <summary>
        /// Stays null after Cancel or an empty submit; it is only set once a valid address is
        /// accepted.
        /// </summary>
        private ContactClass contactCreated = null;
        /// <summary>
        /// If a contact was selected or created, this
        /// property flags whether contact was selected
        /// or created.
        /// </summary>
        public bool IsNew { get { return isNew; } private set { isNew = value; } }
        /// <summary>
        /// Stays false unless a valid submit finds no existing contact for the address.
        /// </summary>
        private bool isNew = false;
        #endregion
        #region Events
        private void exCancelButton_Click(object sender, EventArgs e)
        {
            // Closing only happens when the control is hosted in a form; without one the click
            // does nothing.
            if (this.ParentForm != null)
            {
                this.ParentForm.DialogResult = DialogResult.Cancel;
                this.ParentForm.Close();
            }
        }

        private void exOKButton1_Click(object sender, EventArgs e)
        {
            // An empty field counts as a cancel, not as an error.
            if (String.IsNullOrEmpty(emailField.Text))
            {
                this.exCancelButton_Click(sender, e);
            }
            else if (!TextTransformer.IsInputValidEmail(this.emailField.Text))
            {
                // The dialog stays open and ContactCreated keeps its previous value, so the user
                // can correct the address.
                CreateSimpleContact.InvalidEmailAddress();
            }
            else
            {
                bool isAnewContact;
                // The address was already validated above, so the null return for bad input cannot
                // occur here.
                this.ContactCreated = CreateSimpleContactControl.GetContactByEmail(this.emailField.Text, out isAnewContact);
                this.IsNew = isAnewContact;
                if (this.ParentForm != null)
                {
                    this.ParentForm.DialogResult = DialogResult.OK;
                    this.ParentForm.Close();
                }
            }
        }
        /// <summary>
        /// Gets the contact at a given email address
        /// </summary>
        /// <param name="email">The email address to try and find</param>
        /// <param name="isNew">A flag sent to the caller saying that the email address is
        /// a new contact or not.</param>
        /// <returns>The found or created contact if the email address was proper, null otherwise.</returns>
        public static ContactClass GetContactByEmail(string email, out bool isNew)
        {
            // The out parameter must be set before any return; invalid input therefore yields null
            // with isNew false.
            isNew = false;
            if (!TextTransformer.IsInputValidEmail(email))
                return null;

            // The check runs before FindOrCreateContact, so it reflects the state before any
            // contact is created. For example, an ID of 0 or -1 means no existing contact, and
            // isNew becomes true.
            isNew = (QuariVia.Assistants.General.Instance.GetContactIDByMail(email) <= 0);

            return QuariVia.Assistants.General.Instance.FindOrCreateContact(email);
        }
        #endregion

        private void emailField_KeyUp(object sender, KeyEventArgs e)
        {
            // Return goes through the same checks as the OK button.
            if (e.KeyCode == Keys.Return)
            {
                this.exOKButton1_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The border panel draws a frame around the borderless text box, which is docked inside it
        /// with padding. The Return key handler is also wired up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTaskType = new Label();
            this.emailFieldBorder = new BackgroundPanel();
            this.emailField = new TextBox();
            this.buttonsPanel = new BackgroundPanel();
            this.exCancelButton = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
            this.exOKButton1 = new ExOKButton();
            this.emailFieldBorder.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTaskType
            // 
            this.labelTaskType.AutoSize = true;
            this.labelTaskType.Font = new Font("Tahoma", 8F);
            this.labelTaskType.ForeColor = Color.FromArgb(30, 54, 88);
            this.labelTaskType.Location = new Point(15, 8);
            this.labelTaskType.Name = "labelTaskType";
            this.labelTaskType.Size = new Size(35, 13);
            this.labelTaskType.TabIndex = 0;
            this.labelTaskType.Text = "Email:";
            // 
            // emailFieldBorder
            // 
            this.emailFieldBorder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.emailFieldBorder.BackColor = Color.White;
            this.emailFieldBorder.Controls.Add(this.emailField);
            this.emailFieldBorder.Location = new Point(69, 6);
            this.emailFieldBorder.Name = "emailFieldBorder";
            this.emailFieldBorder.Padding = new Padding(2, 3, 2, 2);
            this.emailFieldBorder.Size = new Size(218, 20);
            this.emailFieldBorder.TabIndex = 1;
            this.emailFieldBorder.Text = "subjectFieldBorder";
            // 
            // emailField
            // 
            this.emailField.BorderStyle = BorderStyle.None;
            this.emailField.Dock = DockStyle.Fill;
            this.emailField.Location = new Point(2, 3);
            this.emailField.Name = "emailField";
            this.emailField.Size = new Size(214, 13);
            this.emailField.TabIndex = 0;
            this.emailField.KeyUp += new KeyEventHandler(this.emailField_KeyUp);
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = Color.Transparent;
            this.buttonsPanel.Controls.Add(this.exCancelButton);
            this.buttonsPanel.Controls.Add(this.exOKButton1);
            this.buttonsPanel.Dock = DockStyle.Bottom;
            this.buttonsPanel.Location = new Point(0, 28);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new Size(302, 28);
            this.buttonsPanel.TabIndex = 2;
            this.buttonsPanel.Text = "backgroundPanel1";
            // 
            // exCancelButton
            // 
            this.exCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.exCancelButton.BackColor = Color.Transparent;
            this.exCancelButton.Caption = "Cancel";
            this.exCancelButton.DialogResult = DialogResult.Cancel;
            this.exCancelButton.Location = new Point(232, 1);
            this.exCancelButton.MaximumSize = new Size(55, 24);
            this.exCancelButton.MinimumSize = new Size(55, 24);
            this.exCancelButton.Name = "exCancelButton";
            this.exCancelButton.ShowFocus = true;
            this.exCancelButton.Size = new Size(55, 24);
            this.exCancelButton.TabIndex = 1;
            this.exCancelButton.Click += new EventHandler(this.exCancelButton_Click);
            // 
            // exOKButton1
            // 
            this.exOKButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.exOKButton1.BackColor = Color.Transparent;
            this.exOKButton1.Caption = "OK";
            this.exOKButton1.DialogResult = DialogResult.OK;
            this.exOKButton1.Location = new Point(174, 1);
            this.exOKButton1.MaximumSize = new Size(55, 24);
            this.exOKButton1.MinimumSize = new Size(55, 24);
            this.exOKButton1.Name = "exOKButton1";
            this.exOKButton1.ShowFocus = true;
            this.exOKButton1.Size = new Size(55, 24);
            this.exOKButton1.TabIndex = 0;
            this.exOKButton1.Click += new EventHandler(this.exOKButton1_Click);
            // 
            // CreateSimpleContactControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.emailFieldBorder);
            this.Controls.Add(this.labelTaskType);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "CreateSimpleContactControl";
            this.Size = new Size(302, 56);
            this.emailFieldBorder.ResumeLayout(false);
            this.emailFieldBorder.PerformLayout();
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
