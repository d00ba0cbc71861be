/*
 * A user control that lets the user write a comment on the data provider's current element and
 * send it, optionally as email, to contacts picked in a search strip built in code.
 * LoadDataProvider has to be called before LoadUI. LoadUI resets the fields, fills the recipient
 * list from the element and refreshes the share button's text and tooltip. The email toggle shows
 * or hides the recipient strip and resizes the text box. Done passes the selected contacts and the
 * typed text to Discussions.Instance.SendComment, then resets the control and raises Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using Diagnostic;
using UIInfrastructure.Strategies;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Extra;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia.Proxies;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    [ToolboxItem(true)]
    public partial class ConversationItemCreator : UserControl, IContentItemCreator, IUseUIFacade
    {

        /// <summary>
        /// Passed as the condition to every Debug.WriteLineIf trace in LoadUI, so those progress
        /// lines are only written when this is true.
        /// </summary>
        private const bool SideBarDebugging = false;

        /// <summary>
        /// Created in LoadShareWithField during construction and handed to shareWithField; its
        /// ContactsSelected is what Done sends to, and its events tell this control when the user
        /// edits the recipients.
        /// </summary>
        HyperSearchContactsOps ops;

        /// <summary>
        /// Raised through InvokeClose, which DoClose calls after Reset, including at the end of
        /// every Done.
        /// </summary>
        public event EventHandler Close;

        public string PlaceHolderText
        {
            get { return "Click to post a comment."; }
        }

        /// <summary>
        /// Matches the 94-pixel height the designer gives the control.
        /// </summary>
        public int PreferedHeight
        {
            get { return 94; }
        }

        public void DoClose()
        {
            // Reset runs first so the control is already empty when Close listeners react.
            Reset();
            InvokeClose(EventArgs.Empty);
        }

        public bool TopDown
        {
            // True only when the provider exposes no base-document element; the visibility handler
            // uses the opposite test to decide whether the text box takes focus.
            get { return DataProvider.ElementAsBaseDocumentClass == null; }
        }

        #region UI Facade Implementations

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            // The strip is created in the constructor while UIFacade is still null, so the real
            // facade is forwarded to it here.
            UIFacade = facade;
            if (shareWithField != null) shareWithField.SetUIFacade(facade);
        }

        #endregion

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Raises the <see cref="E:Close"/> event
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/> containing event data</param>
        public void InvokeClose(EventArgs e)
        {
            // Copied into a local so a handler removed between the null check and the call cannot
            // leave a null delegate being invoked.
            EventHandler handler = Close;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        private void Reset()
        {
            buttonShare.Text = "Share";
            // The button stays disabled until the text-changed handler sees at least one
            // character.
            buttonShare.Enabled = false;
            textBox1.Clear();

            if (shareWithField != null)
            {
                // Drops the chosen contacts, restores the strip's placeholder and unloads its
                // element, so nothing carries over to the next element.
                shareWithField.CurrentItems.Clear();
                shareWithField.TryStandBy();
                shareWithField.LoadElement(null);
            }
        }

        public void LoadHeader(BaseContentClass element)
        {
            //DO nothing
        }

        /// <summary>
        /// Set only through LoadDataProvider; LoadUI does nothing while it is null.
        /// </summary>
        private IQuameLiaCoreDataProvider DataProvider
        {
            get;
            set;
        }

        public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }

        /// <summary>
        /// Set when the user closes the extended contact picker; after that UpdateRecipients no
        /// longer overwrites the selection.
        /// </summary>
        private bool userChangedRecipients = false;
        /// <summary>
        /// Guards Done against running again while a send is in progress.
        /// </summary>
        private bool sending = false;

        [Updated("Dev", "21/8/2012")]
        [Updated("Dev", "31/12/2012", Comment = "added Disposed check.")]
        public void LoadUI()
        {
            //if the side bar is disposed no reason to load
            if (Disposing || IsDisposed) return;

            if (DataProvider == null) return;

            try
            {
                Debug.WriteLineIf(SideBarDebugging,
                                  "Test Side Bar ConversationItemCreator 1/6 "
                    );
                // Clears the previous element's text and selection before the new element is read.
                Reset();
                BaseContentClass element = DataProvider.CurrentElement;
                Debug.WriteLineIf(SideBarDebugging,
                                  "Test Side Bar ConversationItemCreator 2/6 "
                    );
                ContactClass sender = DataProvider.GenerateContact(element.SenderID);
                Debug.WriteLineIf(SideBarDebugging,
                                  "Test Side Bar ConversationItemCreator 3/6 "
                    );
                // Holds the element's sender unless the sender is the current user.
                recipientsPrivate = new List<IThinContact>();
                if (!UIConfigurationProxy.IsItMe(sender)) recipientsPrivate.Add(sender);
                Debug.WriteLineIf(SideBarDebugging,
                                  "Test Side Bar ConversationItemCreator 4/6 "
                    );
                // E-mail elements take this branch; every other element is handled as a share.
                if (element.ObjectID == (long)SystemObjects.EMails)
                //Private Message
                {
                    // The toggle is set and its layout applied while still unlocked; Lock is
                    // raised only afterwards, because DualModeSendEmailClick returns at once when
                    // the toggle is locked.
                    exDualModeSendEmail.Set(true);
                    DualModeSendEmailClick(false);

                    exDualModeSendEmail.Lock = true;

                    //I'm the element sender, I'm sending to the recipients
                    if (DataProvider.GetElementCommunicatedWith != null)
                        recipients =
                            DataProvider.GetElementCommunicatedWith.FindAll(UIConfigurationProxy.IsItNotMe).ConvertAll(
                                Converters.ContactToThinContact
                                );
                    else
                        recipients = new List<IThinContact>();
                    Debug.WriteLineIf(SideBarDebugging,
                                      "Test Side Bar ConversationItemCreator 4.1/6 "
                        );
                    reciepientsString =
                        TextTransformer.BuildListString<IThinContact>(
                            recipientsPrivate, Converters.ContactToNameString, null, null
                            );
                    Debug.WriteLineIf(SideBarDebugging,
                                      "Test Side Bar ConversationItemCreator 4.2/6 "
                        );
                    // Preselects the computed recipients in the strip.
                    ops.LoadContactsSelected(recipients, shareWithField);
                    Debug.WriteLineIf(SideBarDebugging,
                                      "Test Side Bar ConversationItemCreator 4.3/6 "
                        );
                }
                else
                {
                    // Starts empty so a missing collaborator list still leaves a usable list.
                    recipients = new List<IThinContact>();
                    if (DataProvider.GetElementCollaborators != null)
                    {
                        recipients.AddRange(
                        DataProvider.GetElementCollaborators.ConvertAll(
                        Converters.ContactToThinContact
                        )
                        );
                    }

                    collaboratorsString =
                        TextTransformer.BuildListString<ContactClass>(
                            DataProvider.GetElementCollaborators, Converters.ContactToNameString, null, null
                            );
                    // Unlocked before Set and DualModeSendEmailClick, otherwise the layout update
                    // would be skipped for a toggle locked by an earlier e-mail element.
                    exDualModeSendEmail.Lock = false;
                    // Elements other than e-mails start in share-only mode.
                    exDualModeSendEmail.Set(false);
                    DualModeSendEmailClick(false);
                }
                Debug.WriteLineIf(SideBarDebugging,
                                  "Test Side Bar ConversationItemCreator 5/6 "
                    );
                // Passing false refreshes the tooltip text without popping it.
                UpdateSendText(false);
                Debug.WriteLineIf(SideBarDebugging,
                                  "Test Side Bar ConversationItemCreator 6/6 "
                    );
            }
            catch (Exception exp)
            {
                // Failures are reported through Errors.OnError instead of being thrown to the
                // caller.
                Errors.OnError(this, exp);
            }
        }

        public bool ControlVisible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        /// <summary>
        /// collaboratorsString is built only in LoadUI's non-email branch; reciepientsString is
        /// also rebuilt when the picker closes. UpdateSendText composes the tooltip from both.
        /// </summary>
        private string collaboratorsString;
        private string reciepientsString;

        private List<IThinContact> recipientsPrivate; //Represents the exDualModeSendEmail
        private List<IThinContact> recipients;//Generally collaborators or other.

        [Updated("Dev", "20/3/2013")]
        private void UpdateRecipients()
        {
            // Keeps a selection the user made by hand.
            if (userChangedRecipients) return; //If the user changed the recipients, do nothing

            if (ops == null || 
                (Disposing || IsDisposed) || 
                shareWithField == null) return;

            try
            {
                // Reloads the strip from recipients, then rebuilds the name string from whatever
                // ops now holds as selected.
                ops.LoadContactsSelected(recipients, shareWithField);
                reciepientsString = TextTransformer.BuildListString(ops.ContactsSelected, Converters.ContactToNameString, null, null);
            }
            catch (Exception exp)
            {
                Errors.OnError(this, exp);
            }
        }

        public ConversationItemCreator()
        {
            InitializeComponent();
            // Backgrounds are applied after InitializeComponent, once the designer has created the
            // controls.
            shareFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219));
            textBox1.SetBackground(FactoryBackgrounds.BoundedBox(Color.Silver, Color.White), Color.White);
            LoadShareWithField();
        }

        public void ForceLoad()
        {
            // Calls the load handler directly; because of the _loaded guard, a later Load event
            // then does nothing.
            ConversationItemCreator_Load(null, EventArgs.Empty);
            PerformLayout();
        }

        private void LoadShareWithField()
        {
            // Dock Fill overrides the 546x18 size: inside the 187x20 border panel with 1-pixel
            // padding the strip ends up 185x18.
            shareWithField = new HyperSearchBoxStrip {
                                                        Dock = DockStyle.Fill,
                                                        DropDownButtonVisible = true,
                                                        DropDownItemsLimit = 10,
                                                        ExecuteButtonEnabled = false,
                                                        ExecuteButtonVisible = false,
                                                        InsideText = "",
                                                        Location = new Point(1, 1),
                                                        MaximumNumberOfItems = -1,
                                                        Name = "shareWithField",
                                                        SearchConstraint = AlriTia.Proxies.SearchProxy.SearchConstraints.All,
                                                        SearchMode = HyperSearchBoxStrip.SearchModes.CreateNewTags,
                                                        Size = new Size(546, 18),
                                                        TabIndex = 1,
                                                        TextBoxStandByText = "Select recipients"
                                                     };

            // Hosted in shareFieldBorder, which is hidden until the e-mail toggle is set.
            shareFieldBorder.Controls.Add(shareWithField);
            shareWithField.SetUIFacade(UIFacade);
            ops = new HyperSearchContactsOps { NoItemsLabel = "Send to.." };
            ops.BeforeExtendedOpen += ops_BeforeExtendedOpen;
            ops.ExtendedClosed += ops_ExtendedClosed;
            ops.WindowClosed += ops_WindowClosed;
            shareWithField.SetOps(ops);
            // Each change in the number of chosen items refreshes the button text and tooltip.
            shareWithField.ItemsNumberChangeEvent += shareWithField_ItemsNumberChangeEvent;
        }

        private bool _loaded;

        [Updated("Dev", "12/9/2012")]
        private void ConversationItemCreator_Load(object sender, EventArgs e)
        {
            if (_loaded) return;
            // Set before the design-mode check, so the handler's body runs at most once, whether
            // it is reached through Load or ForceLoad.
            _loaded = true;
            if (DesignMode) return;

            SuspendLayout();
            ((ISupportInitialize)(exDualModeSendEmail)).BeginInit();
            exDualModeSendEmail.ImageDisabled1 = null;
            exDualModeSendEmail.ImageDisabled2 = null;
            exDualModeSendEmail.ImageDown2ResName = @"EmailIcon_False.png";
            exDualModeSendEmail.ImageNormal2ResName = @"EmailIcon_False.png";
            exDualModeSendEmail.ImageDown1ResName = @"EmailIcon_True.png";
            exDualModeSendEmail.ImageNormal1ResName = @"EmailIcon_True.png";
            // Both hover slots use the same image.
            exDualModeSendEmail.ImageOver2ResName = @"EmailIcon_hover.png";
            exDualModeSendEmail.ImageOver1ResName = @"EmailIcon_hover.png";
            exDualModeSendEmail.BorderStyle = BorderStyle.None;
            ((ISupportInitialize)(exDualModeSendEmail)).EndInit();

            // The toggle starts unset, in share-only mode.
            exDualModeSendEmail.Set(false);

            // Falls back to the default sender picture when the cache has no picture for the
            // current user.
            pictureBox1.Image = PicturesCache.Instance.GetPicture(UIConfigurationProxy.MyID) ?? 
                                Properties.Resources.WallDefaultSenderPicture;

            // Subscribed here rather than in the constructor, so focus handling only starts after
            // loading.
            VisibleChanged += ConversationItemCreator_VisibleChanged;
            ResumeLayout();
        }

        [Updated("Dev", "21/8/2012")]
        private void shareWithField_ItemsNumberChangeEvent(object sender, EventArgs e)
        {
            // Ignored before loading and while there is no current element.
            if (_loaded && DataProvider.CurrentElement!=null) UpdateSendText(false);//Refresh the button text
        }

        private void ConversationItemCreator_VisibleChanged(object sender, EventArgs e)
        {
            if (Disposing || IsDisposed) return;
            if (!_loaded) return;

            //focus when showing and we are not in multi mode
            if (Visible)
            {
                //when showing Side Bar Items Creator, if not in multi mode set the focus to its top text box.
                if (DataProvider != null && DataProvider.ElementAsBaseDocumentClass != null)
                {
                    // Only a provider with a base-document element gets the text box focused on
                    // show.
                    textBox1.Focus();
                }
            }
        }

        private void ops_BeforeExtendedOpen(object sender, EventArgs e)
        {
            LockSideBar();
        }

        private void ops_ExtendedClosed(object sender, EventArgs e)
        {
            // Closing the extended picker marks the recipients as user-chosen and rebuilds the
            // name string from the current selection.
            userChangedRecipients = true;
            reciepientsString = TextTransformer.BuildListString(ops.ContactsSelected, Converters.ContactToNameString, null, null);
            UpdateSendText(false);
        }

        private void ReleaseSideBar()
        {

        }

        private void LockSideBar()
        {

        }

        private void ops_WindowClosed(object sender, FormClosedEventArgs e)
        {
            ReleaseSideBar();
        }

        private void buttonShare_Click(object sender, EventArgs e)
        {
            Done();
        }

        [Updated("Dev","21/8/2012")]
        private void Done()
        {
            //Prevent double sending
            if (sending) return;
            // Set before any work, so a second click during the send returns at once.
            sending = true;

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Each selected contact is cast to IShareWith, and entries that are null are
                // dropped.
                List<IShareWith> sharewithList = new List<IShareWith>();
                if (ops.ContactsSelected != null && ops.ContactsSelected.Count > 0)
                    sharewithList.AddRange(
                        ops.ContactsSelected.ConvertAll(item => (IShareWith)item).FindAll(item=>item!=null)
                        );

                // The toggle's IsSet state is what requests e-mail delivery.
                Discussions.Instance.SendComment(DataProvider.CurrentElement, textBox1.Text, sharewithList, false,
                                                 exDualModeSendEmail.IsSet, false, false, null);
            }
            catch (Exception exp)
            {
                Errors.OnError(this, exp);
            }

            // Also runs after a reported failure, so the flag and cursor are restored and the
            // control resets and closes either way.
            sending = false;
            Cursor.Current = Cursors.Default;
            DoClose();
        }

        private void textBox1_TextChangedEvent(object sender, EventArgs e)
        {
            // Share is enabled only while the text box holds at least one character.
            buttonShare.Enabled = textBox1.TextLength > 0;
        }

        private void exDualModeSendEmail_Click(object sender, EventArgs e)
        {
            // true marks a user action, so the updated tooltip pops up.
            DualModeSendEmailClick(true);
        }

        private void DualModeSendEmailClick(bool userClick)
        {
            // A locked toggle, as on e-mail elements, keeps its layout.
            if (exDualModeSendEmail.Lock) return;
            SuspendLayout();
            if (exDualModeSendEmail.IsSet)
            {
                shareFieldBorder.Visible = true;
                // The text box starts at y=4: 4+41=45 leaves room for the border panel at y=47; in
                // share mode 4+63=67 fills down to just above the button at y=69.
                textBox1.Height = 41;
            }
            else
            {
                shareFieldBorder.Visible = false;
                textBox1.Height = 63;
            }
            // Only user clicks pop the tooltip; calls from LoadUI pass false.
            UpdateSendText(userClick);
            ResumeLayout();
        }

        [Updated("Dev", "20/3/2013")]
        private void UpdateSendText(bool popToolTip)
        {
            // Skipped before designer setup, after disposal, or without a provider.
            if (toolTip1 == null ||
                (Disposing || IsDisposed) || 
                DataProvider == null) return;

            try
            {
                StringBuilder shareTip = new StringBuilder();
                if (exDualModeSendEmail.IsSet)
                {
                    if (!string.IsNullOrEmpty(reciepientsString))
                    {
                        shareTip.AppendFormat(" will be sent as email to: {0}", reciepientsString);
                    }
                    buttonShare.Text = "Send";
                    // Prefixed after the append so the clause reads as one sentence. For example,
                    // with recipient A and no collaborators the text is "Comment will be sent as
                    // email to: A" followed by a new line and "And will be shared via AllaVel."
                    shareTip.Insert(0, "Comment");
                }
                else
                {
                    buttonShare.Text = "Share";
                    // When collaborators exist, "\nIt" is appended to the fixed sentence so the
                    // later " will be shared with" clause reads as a new sentence; with
                    // collaborator B and no recipients the tip ends "\nIt will be shared with B".
                    shareTip.Insert(0, "Comment will be shared only via AllaVel. No email will be sent." + ((!string.IsNullOrEmpty(collaboratorsString))?("\nIt"):(""))
                        );
                }

                if (!string.IsNullOrEmpty(collaboratorsString))
                {
                    // With a recipient clause present, the collaborator clause starts a new line
                    // with "And"; otherwise it continues straight after "Comment" or "It", giving,
                    // for example, "Comment will be shared with B".
                    if (!string.IsNullOrEmpty(reciepientsString))
                    {
                        shareTip.AppendFormat("\nAnd will be shared with {0}", collaboratorsString);
                    }
                    else
                        shareTip.AppendFormat(" will be shared with {0}", collaboratorsString);

                }
                else
                {
                    shareTip.Append("\nAnd will be shared via AllaVel.");
                }

                if (popToolTip)
                {
                    // Shows the tip under the button for 4000 ms; SetToolTip below keeps the same
                    // text for hovering.
                    toolTip1.Show(shareTip.ToString(), buttonShare, 4000);
                }
                toolTip1.SetToolTip(buttonShare, shareTip.ToString());

            }
            catch (Exception exp)
            {
                Errors.OnError(this,exp);
            }

        }

        #region IContentItemCreator Members


        public void FocusTextBox()
        {
            // Checked because the method can be called on a creator whose designer fields are not
            // set.
            if (textBox1 != null) textBox1.Focus();
        }
        #endregion
    }
}
