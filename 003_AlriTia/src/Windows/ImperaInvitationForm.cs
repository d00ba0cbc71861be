/*
 * Builds an invitation dialog in which the user picks contacts, up to the number of invitations
 * stored in the configuration, and sees how many remain. The constructor reads that number,
 * creates the contact-search ops and attaches them to the search strip, caps the strip's item
 * count and fills both labels. Each change in the number of chosen contacts re-enables Send, trims
 * any excess and updates the remaining count. A static Active flag is shared by all instances: it
 * is set on construction and cleared when either button closes the dialog.
 */
#region Using Directives
using System.Windows.Forms;
using AlriTia.SimpleControls;
#endregion

using AlriTia.Controls.Complex.Groups;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Auxilliary;
using AlriTia.Windows.Abstracts;
using System.Diagnostics;

namespace AlriTia.Windows
{
    /// <summary>
    /// Form for inviting other people
    /// </summary>
    [UsingUIFacade(true)]
    public partial class ImperaInvitationForm : DialogBase, IUseUIFacade
    {
        #region Private Fields

        private HyperSearchContactsOps ops;

        #endregion

        #region Private Fields

        private UIFacade uiFacade;

        #endregion

        public UIFacade UIFacade
        {
            get { return this.uiFacade; }
            private set { this.uiFacade = value; }
        }

        #region Public Methods

        /// <summary>
        /// Passes the facade on to the contact-search ops as well as keeping it here; ops is
        /// created in the constructor, so the call needs a constructed form.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
            ops.SetUIFacade(facade);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ImperaInvitationForm()
        {
            // Set before the controls are built, so Active reads true for as long as any instance
            // is open.
            Active = true;
            InitializeComponent();
            this.backgroundPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
            this.windowButtonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;
            this.shareFieldBorder.Background = Extra.MoreQuameLia.Theme.Backgrounds.ContourBackground;

            // The configured count replaces the designer default of 10 before it is used below for
            // the cap and the labels.
            this.invitesTotalNumber = QuariVia.Assistants.Configuration.Instance.Invitations;

            this.shareWithField.SetOps(this.ops = new HyperSearchContactsOps());
            this.ops.ExcludeUser = true;
            this.shareWithField.ItemsNumberChangeEvent += new System.EventHandler(shareWithField_ItemsNumberChangeEvent);
            this.shareWithField.MaximumNumberOfItems = this.invitesTotalNumber;

            this.labelInvitesTotal.Text = string.Format("You can invite {0} people.", this.invitesTotalNumber);
            this.labelInvitesLeft.Text = string.Format("You can invite {0} more people.", this.invitesTotalNumber);

            this.Load += new System.EventHandler(this.OnFormLoad);
        }

        #endregion

        #region Private Methods

        private void OnFormLoad(object sender, System.EventArgs e)
        {
            // Only writes a debug line; loading continues even when the form is already open.
            if (QuariVia.Assistants.General.IsFormOpened(this))
                Debug.WriteLine(this.GetType().Name + " already opened", "Load");
        }

        private void shareWithField_ItemsNumberChangeEvent(object sender, System.EventArgs e)
        {
            int count = shareWithField.Items.Count;
            // Send is enabled only when at least one contact is chosen.
            this.exSendInvitationsButton1.Enabled = (count > 0);
            if (count > this.invitesTotalNumber)
            {
                // With a cap of 10 and 12 chosen, the first 10 current items are reloaded into the
                // strip, which drops the other two.
                this.ops.LoadElement(new FakeElementContainer()
                {
                    Contacts = this.ops.CurrentItems.GetRange(0, this.invitesTotalNumber).ConvertAll<QuariVia.Data.ContactClass>(delegate(object item) { return item as QuariVia.Data.ContactClass; })
                }, this.shareWithField);
                MessageBox.Show("You do not have enough invitations to invite all the people you chose.\nTo get more invitations contact us at invites@vendor.example .", "No enough invitations");

                // The count is read again after the reload, so the label reflects the trimmed
                // list.
                count = this.shareWithField.Items.Count;
            }

            // For example, 10 invitations with 3 chosen shows "7 more".
            this.labelInvitesLeft.Text = string.Format("You can invite {0} more people.", this.invitesTotalNumber - count);
        }
        #endregion

        #region Button Actions

        private void exCloseButton1_Click(object sender, System.EventArgs e)
        {
            this.Close();
            ImperaInvitationForm.Active = false;
        }

        private void exSendInvitationsButton1_Click(object sender, System.EventArgs e)
        {
            this.Close();
            ImperaInvitationForm.Active = false;
        }

        #endregion // Button Actions

        #region Public Fields

        public static bool Active { get; private set; }

        #endregion  // Public Fields
    }
}
