/*
 * Collects a task's text, one assignee, a due date, private and email flags and an optional
 * document bookmark, then sends them through Discussions.Instance.SendTask. LoadDataProvider has
 * to run before the Load event, LoadUI, Done or LoadExternalTask, because all of them read
 * DataProvider. Load builds the recipient search strip once, sets the toggle images and hooks
 * focus on show. Typing enables the Assign button, whose click runs Done. Done sends the task,
 * then DoClose resets every input and raises Close. LoadExternalTask and LoadExternalTaskAssignee
 * let other code prefill the text, the bookmark and the assignee.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex.FloatControls;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Extra;
using UIInfrastructure.Strategies;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Creator class for a Task v3.0.
    /// </summary>
    [ToolboxItem(false)]
    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public partial class TaskItemCreator : UserControl, IContentItemCreator, IUseUIFacade
    {
        public TaskItemCreator()
        {
            InitializeComponent();

            // The panels and text box exist only after InitializeComponent, so their backgrounds
            // are set here; all three get the same silver-bordered white box.
            shareFieldBorder.Background = FactoryBackgrounds.BoundedBox(Color.Silver, Color.White);
            backgroundDueDate.Background = FactoryBackgrounds.BoundedBox(Color.Silver, Color.White);
            textBox1.SetBackground(FactoryBackgrounds.BoundedBox(Color.Silver, Color.White), Color.White);
        }

        public Control Control
        {
            get { return this; }
        }

        #region IContentItemCreator impl...

        public event EventHandler Close;

        public string PlaceHolderText
        {
            get { return "Click to create a task."; }
        }

        /// <summary>
        /// Matches the 230x94 size set in InitializeComponent.
        /// </summary>
        public int PreferedHeight
        {
            get { return 94; }
        }

        /// <summary>
        /// _loaded makes the body run once, even if Load is raised again. It is set before the
        /// DesignMode check, so the designer also stops early and never touches DataProvider.
        /// </summary>
        [Updated("Alex", "12/9/2012")]
        private void TaskItemCreator_Load(object sender, EventArgs e)
        {
            if (_loaded)
                return;

            _loaded = true;

            if (DesignMode)
                return;

            var now = DateTime.Now;
            // A due date earlier than the moment the control loaded cannot be picked. The hidden
            // hour picker still receives the current time.
            dateTimePicker1.MinDate = now;
            dateTimePicker2.Value = now;

            // Built here rather than in InitializeComponent. Dock Fill inside shareFieldBorder
            // overrides the Size given here, and the strip's unlimited item count is narrowed by
            // ops below.
            shareWithField = new HyperSearchBoxStrip
            {
                Dock = DockStyle.Fill,


                DropDownButtonVisible = true,
                DropDownItemsLimit = 10,
                ExecuteButtonEnabled = false,
                ExecuteButtonVisible = false,
                InsideText = string.Empty,
                Location = new System.Drawing.Point(1, 1),
                MaximumNumberOfItems = -1,
                Name = "shareWithField",
                SearchConstraint = Proxies.SearchProxy.SearchConstraints.All,
                SearchMode = HyperSearchBoxStrip.SearchModes.CreateNewTags,
                Size = new System.Drawing.Size(546, 18),
                TabIndex = 1,
                TextBoxStandByText = "Select recipients"
            };

            shareFieldBorder.Controls.Add(shareWithField);


            // UIFacade may still be null at this point; SetUIFacade forwards a later facade to the
            // strip because the strip is no longer null.
            shareWithField.SetUIFacade(UIFacade);

            // Kept in a field so LoadExternalTaskAssignee can push a contact into the strip;
            // MaximumNumberOfItems 1 matches Done, which uses only the first recipient.
            ops = new HyperSearchContactsOps
            {
                NoItemsLabel = "Assign to..",
                MaximumNumberOfItems = 1
            };

            shareWithField.SetOps(ops);



            ((ISupportInitialize)exDualModePrivate).BeginInit();
            exDualModePrivate.ImageDisabled1 = null;
            exDualModePrivate.ImageDisabled2 = null;
            exDualModePrivate.ImageDown1ResName = "ConfidentialFalse.png";
            exDualModePrivate.ImageDown2ResName = "ConfidentialTrue.png";
            exDualModePrivate.ImageNormal1ResName = "ConfidentialTrue.png";
            exDualModePrivate.ImageNormal2ResName = "ConfidentialFalse.png";
            exDualModePrivate.ImageOver1ResName = "ConfidentialHover.png";
            exDualModePrivate.ImageOver2ResName = "ConfidentialHover.png";
            exDualModePrivate.BorderStyle = BorderStyle.None;
            ((ISupportInitialize)exDualModePrivate).EndInit();

            ((ISupportInitialize)exDualModeSendEmail).BeginInit();
            exDualModeSendEmail.ImageDisabled1 = null;
            exDualModeSendEmail.ImageDisabled2 = null;
            exDualModeSendEmail.ImageDown2ResName = "EmailIcon_False.png";
            exDualModeSendEmail.ImageDown1ResName = "EmailIcon_True.png";
            exDualModeSendEmail.ImageNormal2ResName = "EmailIcon_False.png";
            exDualModeSendEmail.ImageNormal1ResName = "EmailIcon_True.png";
            exDualModeSendEmail.ImageOver2ResName = "EmailIcon_hover.png";
            exDualModeSendEmail.ImageOver1ResName = "EmailIcon_hover.png";
            exDualModeSendEmail.BorderStyle = BorderStyle.None;
            ((ISupportInitialize)exDualModeSendEmail).EndInit();


            // Both toggles start unset, which Done reads as a non-private task with no email.
            exDualModePrivate.Set(false);
            exDualModeSendEmail.Set(false);


            // The bookmark button is shown only inside a Word document. One handler serves both
            // BeforeDown and BeforeOver, so hovering and pressing are cancelled alike when there
            // is nothing to bookmark.
            if (DataProvider.IsInWordDocument)
            {
                exBookmarkAddButton1.Visible = true;
                exBookmarkAddButton1.BeforeDown += new CancelEventHandler(exBookmarkAddButton1_BeforeOver);
                exBookmarkAddButton1.BeforeOver += new CancelEventHandler(exBookmarkAddButton1_BeforeOver);
                exBookmarkAddButton1.Set(false);
            }
            else
            {
                exBookmarkAddButton1.Visible = false;
            }


            pictureBox1.Image = More.GetImage("Task_Done.png");

            // Subscribed at the end of Load, so focus handling starts only once setup is complete.
            VisibleChanged += new EventHandler(TaskItemCreator_VisibleChanged);
        }

        /// <summary>
        /// On becoming visible, focuses textBoxFloat when it is set, otherwise textBox1.
        /// </summary>
        void TaskItemCreator_VisibleChanged(object sender, EventArgs e)
        {
            if (!_loaded)
                return;

            if (Visible)
            {
                if (textBoxFloat != null)
                    textBoxFloat.Activate();
                else
                {
                    textBox1.Focus();
                }
            }
        }


        /// <summary>
        /// Does nothing when there is no document, or when LoadExternalTask already set a bookmark,
        /// so its tooltip is kept. Otherwise the document's bookmark text is trimmed. For example,
        /// text that is only "\r\n" trims to empty, which clears the tooltip, locks the button and
        /// cancels the event.
        /// </summary>
        void exBookmarkAddButton1_BeforeOver(object sender, CancelEventArgs e)
        {
            if (DataProvider.ElementAsBaseDocumentClass == null)
                return;

            if (bookmarkWasSet)
                return;

            string toolTip = DataProvider.ElementAsBaseDocumentClass.GetDataToBookmark() ?? string.Empty;
            toolTip = toolTip.Trim(' ', '\r', '\n');

            if (!string.IsNullOrEmpty(toolTip))
            {
                toolTip1.SetToolTip(exBookmarkAddButton1, toolTip);
                exBookmarkAddButton1.Lock = false;
                e.Cancel = false;
            }
            else
            {
                toolTip1.SetToolTip(exBookmarkAddButton1, null);
                exBookmarkAddButton1.Lock = true;
                e.Cancel = true;
            }
        }

        private void buttonShare_Click(object sender, EventArgs e)
        {
            Done();
        }

        /// <summary>
        /// Guards Done against re-entry while a send is in progress.
        /// </summary>
        private bool sending = false;

        /// <summary>
        /// Non-IShareWith items from the strip are dropped, and only the first contact's ID is
        /// sent, or 0 when there is none. Bookmark text comes first from drag and drop, then from
        /// the current document. A failed send is reported, yet the flag, the cursor and DoClose
        /// still run, so the form is cleared either way.
        /// </summary>
        [Updated("Alex", "21/8/2012")]
        private void Done()
        {
            if (sending)
                return;

            sending = true;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                List<IShareWith> shareWithContacts = new List<IShareWith>();

                if (shareWithField.CurrentItems != null && shareWithField.CurrentItems.Count > 0)
                    shareWithContacts.AddRange(shareWithField.CurrentItems.ConvertAll<IShareWith>(delegate(object item)
                                               { return item as IShareWith; }).FindAll(delegate(IShareWith item) { return item != null; }));


                // Only the day is kept: picking 14/03 at 16:30 sends 14/03 at 00:00. The hour
                // picker is not read.
                DateTime dueDate = dateTimePicker1.Value.Date;

                string bookmarkdata = null;

                if (exBookmarkAddButton1.IsSet)
                {
                    if (!String.IsNullOrEmpty(bookmarkSetByDragAndDrop))
                    {
                        bookmarkdata = bookmarkSetByDragAndDrop;
                    }
                    else
                    {
                        BaseDocumentClass document = DataProvider.ElementAsBaseDocumentClass;
                        if (document != null)
                            bookmarkdata = document.GetDataToBookmark();
                    }
                }
                    

                Discussions.Instance.SendTask(DataProvider.CurrentElement, textBox1.Text,
                                              shareWithContacts.Count > 0 ? shareWithContacts[0].ID : 0,
                                              exDualModePrivate.IsSet, //private
                                              exDualModeSendEmail.IsSet, //send email
                                              dueDate,
                                              null, //imc path
                                              exBookmarkAddButton1.IsSet, // bookmark
                                              bookmarkdata  // book mark data
                    );
            }
            catch (Exception exc)
            {
                Errors.OnError(this, exc);
            }

            // Reached after the catch as well, so a failure does not leave the guard stuck.
            sending = false;

            Cursor.Current = Cursors.Default;

            DoClose();
        }

        /// <summary>
        /// Reset runs before Close is raised, so handlers see an empty creator.
        /// </summary>
        public void DoClose()
        {
            try
            {
                Reset();

                InvokeClose(EventArgs.Empty);
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
            }
        }

        public bool TopDown
        {
            get { return false; }
        }

        /// <summary>
        /// Copying the delegate to a local means the null check and the call use the same
        /// subscriber list.
        /// </summary>
        public void InvokeClose(EventArgs e)
        {
            EventHandler handler = Close;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Returns the toggles, the bookmark state, the text and the recipients to their starting
        /// values for the next task.
        /// </summary>
        private void Reset()
        {
            exDualModePrivate.Set(false);
            exDualModeSendEmail.Set(false);
            exBookmarkAddButton1.ResetMode();
            bookmarkSetByDragAndDrop = null;
            bookmarkWasSet = false;
            textBox1.Clear();

            if (textBoxFloat != null)
                textBoxFloat.Clear();

            // Null until Load has run, so the reset skips the strip in that case.
            if (shareWithField != null)
            {
                shareWithField.CurrentItems.Clear();
                shareWithField.TryStandBy();
                shareWithField.LoadElement(null);
            }
        }

        private Proxies.IQuameLiaCoreDataProvider DataProvider { get; set; }

        public void LoadDataProvider(Proxies.IQuameLiaCoreDataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }

        /// <summary>
        /// The bookmark button is enabled only when the current element is a document, and is
        /// locked outside Word. A BCC element forces the private toggle on and locks it. Any
        /// exception, including an unset DataProvider, goes to Errors.OnError.
        /// </summary>
        [Updated("Alex", "21/8/2012")]
        public void LoadUI()
        {
            try
            {
                exBookmarkAddButton1.ResetMode();

                var current = DataProvider.CurrentElement;
                var doc = DataProvider.ElementAsBaseDocumentClass;
                if (doc != null)
                {
                    bool inWord = DataProvider.IsInWordDocument;
                    exBookmarkAddButton1.Lock = !inWord;
                    exBookmarkAddButton1.Enabled = true;
                }
                else
                {
                    exBookmarkAddButton1.Enabled = false;
                }

                //In Imp-462 the server returns an error when sending a private task of super private BaseDocument (bathlon)
                if (current.IsBCC())
                {
                    exDualModePrivate.Set(true);
                    exDualModePrivate.Lock = true;
                }
                else
                {
                    exDualModePrivate.Lock = false;
                }
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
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

        #endregion

        /// <summary>
        /// Assign is enabled only while there is text; deleting the last character disables it
        /// again.
        /// </summary>
        private void textBox1_TextChangedEvent(object sender, EventArgs e)
        {
            if (textBoxFloat != null)
                buttonShare.Enabled = textBoxFloat.TextLength > 0;
            else
                buttonShare.Enabled = textBox1.TextLength > 0;
        }

        /// <summary>
        /// bookmarkWasSet stops the hover handler from replacing the tooltip set here. Assign is
        /// enabled even when data is empty.
        /// </summary>
        public void LoadExternalTask(string data, bool bookmark)
        {
            textBox1.Text = data;
            exBookmarkAddButton1.Enabled = true;
            bookmarkWasSet = bookmark;
            exBookmarkAddButton1.SetMode();

            if (bookmark)
            {
                if (!String.IsNullOrEmpty(data))
                {
                    // The trimmed text becomes the bookmark data that Done sends; the tooltip
                    // shows it untrimmed.
                    bookmarkSetByDragAndDrop = data.Trim(' ', '\r', '\n');
                    toolTip1.SetToolTip(exBookmarkAddButton1, data);
                }
                else
                {
                    // With no dropped text, the tooltip only previews the document's bookmark
                    // text. bookmarkSetByDragAndDrop stays null, so Done reads the document again
                    // when sending.
                    if (DataProvider.IsInWordDocument && DataProvider.ElementAsBaseDocumentClass != null)
                    {
                        var text = DataProvider.ElementAsBaseDocumentClass.GetDataToBookmark() ?? string.Empty;
                        text = text.Trim(' ', '\r', '\n');

                        if (!string.IsNullOrEmpty(text))
                        {
                            toolTip1.SetToolTip(exBookmarkAddButton1, text);
                        }
                    }
                }
            }

            buttonShare.Enabled = true;
        }

        private System.ComponentModel.IContainer components = null;
        #region members

        private bool _loaded;

        HyperSearchContactsOps ops;
        private ExTextBoxFloat textBoxFloat;

        /// <summary>
        /// Set by LoadExternalTask; while true, the hover handler leaves the bookmark button
        /// unchanged.
        /// </summary>
        private bool bookmarkWasSet = false;

        /// <summary>
        /// Drag-and-drop bookmark text; when non-empty, Done sends it in place of the document's
        /// current text.
        /// </summary>
        private string bookmarkSetByDragAndDrop = null;
        #endregion

        /// <summary>
        /// ops and shareWithField are created in Load, so this needs Load to have run first.
        /// </summary>
        public void LoadExternalTaskAssignee(IThinContact value)
        {
            ops.LoadContactsSelected(new List<IThinContact> { value }, shareWithField);
        }
    }
}
