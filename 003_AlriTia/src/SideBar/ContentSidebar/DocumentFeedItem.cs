/*
 * Builds a sidebar row for one document version: a file-type icon, a subject link that opens that
 * version, a "Shared On" date and, for rows shown inside a document, a right-margin save button, a
 * published marker and a right-click menu. Clicking the subject requests the open, marks the row
 * as downloading or opening and prefixes the caption. The AfterDocumentOpened event later clears
 * that state and redraws the caption, possibly from a non-UI thread. The click handler and the
 * event handler share the downloading and opening flags under documentOpenCaptionLock. The event
 * subscription is removed when a matching ID arrives, when the row is found gone, when the open
 * request fails, or in Dispose. The row for the current element is painted with the unread color,
 * reads "Current Version" with its link disabled, and gets no save button.
 */
namespace AlriTia.SideBar.ContentSidebar
{
    #region using directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using QuariVia.Assistants;
    using QuariVia.Assistants.Application;
    using QuariVia.Data;
    using QuariVia.Outlook;
    using AlriTia.Controls.Wall.Tech;
    using AlriTia.Controls.Wall.Tech2;
    using AlriTia.Data.Menus.Abstracts;
    using static AlriTia.Data.Menus.DocumentMenu;
    using static AlriTia.Data.Menus.MainMenu;
    using static AlriTia.Extra.MoreQuameLia.Theme;
    using static AlriTia.Extra.MoreQuameLia;
    using AlriTia.Proxies;
    using AlriTia.SideBar.ContentSidebar.FeedStrategies;
    using AlriTia.SimpleControls.Buttons;
    using AlriTia.Windows;
    using AlriTia.Data.Menus;
    using Diagnostic;
    using AlriTia.SideBar.ContentSidebar;
    #endregion

    public class DocumentFeedItem : ConversationFeedItemBase<DocumentConversationItem>
    {
        public const int DocumentFeedItem_DefaultHeight = 32;

        //layout properties
        private const int publishedIndicatorWidth = 16;
        private const int saveButtonWidth = 16;

        //layout controls
        private HotSpot2 publishedIndicator;
        private HotSpot2 saveButtonSpot;

        //states
        private bool downloading = false;
        private bool opening = false;
        /// <summary>
        /// Guards the check-and-set of the two flags against the event handler running on another
        /// thread.
        /// </summary>
        private object documentOpenCaptionLock = new object();
        /// <summary>
        /// Stops a second save click from opening another dialog while one is already in progress.
        /// </summary>
        private bool saving = false;

        public DocumentFeedItem()
        {

        }

        public override void Init(DocumentConversationItem item)
        {
            // Set before base.Init and before the indicator and save button are initialised,
            // because both of those return early without it.
            hasRightMargin = IsInDocument;
            // Keeps any highlight already set and adds one for the current element.
            Highlighted = Highlighted || DataProvider.CurrentElement.ID == item.ID;
            
            base.Init(item);
            InitPublishedIndicator();
            InitSaveButton();
        }

        #region colors
        public override Color BackgroundBrushColor
        {
            get
            {
                // The current version is painted in the unread color, and the subject link and
                // margin controls pick it up through BackgroundBrushColor.
                if (DataProvider.CurrentElement.ID == item.ID)
                {
                    return Theme.Colors.WallItemUnread;
                }
                return base.BackgroundBrushColor;
            }
        }
        #endregion

        #region subject
        protected override void InitSubjectControl()
        {

            if (SubjectVisible && subjectSpot == null)
            {
                subjectSpot = new HotSpot2(this)
                {
                    ControlType = typeof(LinkBoldOver),
                    InstantiateStrategy = subjectInst
                };
                if (RTL)
                    subjectSpot.Bounds = new Rectangle(DateWidth + 2 + (hasRightMargin ? RightMarginWidth : 0), 1, PicLeftPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                else
                    subjectSpot.Bounds = new Rectangle(PicRightPosition + 2, 1, Width - PicRightPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                AddHotSpot(subjectSpot);
            }
            else
            {
                if (SubjectVisible)
                {
                    if (RTL)
                        subjectSpot.Bounds = new Rectangle(DateWidth + 2 + (hasRightMargin ? RightMarginWidth : 0), 1, PicLeftPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                    else
                        subjectSpot.Bounds = new Rectangle(PicRightPosition + 2, 1, Width - PicRightPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                    AddHotSpot(subjectSpot);
                }
            }
        }

        /// <summary>
        /// The caption prefix reflects the pending action. For example, while downloading, a
        /// subject of "Spec" reads "Downloading: Spec", and it reads plain "Spec" again once both
        /// flags clear.
        /// </summary>
        protected override string Subject
        {
            get
            {
                if (opening)
                    return "Opening: " + base.Subject;
                return !downloading ? base.Subject : "Downloading: " + base.Subject;
            }
        }

        protected override void subjectInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILink linkLabel = obj as ILink;
            if (linkLabel == null || linkLabel.control.IsDisposed || linkLabel.control.Disposing) return;
            linkLabel.BackColor = BackgroundBrushColor;

            string linkText = Subject;
            string toolTipText = null;
            // The current version shows a fixed caption with the same tooltip, and its link is
            // disabled because it is already open.
            bool isCurrent = DataProvider.CurrentElement.ID == item.ID;
            if (isCurrent)
            {
                linkText = "Current Version";
                toolTipText = linkText;
            }

            linkLabel.SetTextAndToolTip(linkText, toolTipText);
            linkLabel.RightToLeft = RTL ? RightToLeft.Yes : RightToLeft.No;
            linkLabel.ActiveLinkColor = Theme.Colors.LinkFontColor;
            linkLabel.LinkColor = Theme.Colors.LinkFontColor;
            linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            // Wired to this class's own handler instead of the base OnSubjectMouseClick.
            linkLabel.LinkClicked += OnDocSubjectMouseClick;
            ((LinkLabel)linkLabel).Enabled = !isCurrent;
        }

        private void OnDocSubjectMouseClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Debug.WriteLine("Allavel UI: version clicked. id = " + item.ID + " . SynchExt: " + item.SynchExt + " Downloaded: " + item.Downloaded);
                // The lock makes the busy check and the flag update atomic, so a repeated click
                // while an open is pending returns without a second request.
                lock (documentOpenCaptionLock)
                {
                    //while downloading/opening we do nothing.
                    if (downloading || opening)
                    {
                        Debug.WriteLine("Allavel UI: already downloading/opening.");
                        return;
                    }
                    //subscribe to the after open event and request for open.
					CrossAppCommunication.AfterDocumentOpened += CrossAppCommunication_AfterDocumentOpened;
                    Debug.WriteLine("Allavel UI: Calling Open Document");
					// Subscribing before the request means an event raised during or right after
					// OpenDocument still reaches this row.
					var resOpenDocument = QuariVia.Assistants.General.Instance.OpenDocument(item.ID);

                    //if something went really wrong, we stop.
                    if (!resOpenDocument)
                    {
                        // On failure no flag is set and the subscription is dropped, so the row
                        // stays clickable.
                        CrossAppCommunication.AfterDocumentOpened -= CrossAppCommunication_AfterDocumentOpened;
                        MessageBox.Show("File is not available. Try again later.");
                        return;
                    }

                    //file will either download or open now.
                    if (item.SynchExt && !item.Downloaded)
                    {
                        // An item with SynchExt set that is not yet Downloaded is marked as
                        // downloading, and any other item is marked as opening.
                        downloading = true;
                    }
                    else
                    {
                        opening = true;
                    }

                    LinkLabel clickedLink = sender as LinkLabel;
                    if (clickedLink != null)
                    {
                        // The clicked link shows the prefixed caption at once rather than waiting
                        // for the next repaint.
                        clickedLink.Text = Subject;
                    }
                }
            }
        }

        private void CrossAppCommunication_AfterDocumentOpened(long documentId)
        {
            // This check runs before the ID check, so a row that is gone unsubscribes on the first
            // event of any document.
            if (disposed || disposing || !IsConnectedToRoot || Manager.IsDisposed || Tree == null || Tree.IsDisposed || Tree.Disposing)
            {
				CrossAppCommunication.AfterDocumentOpened -= CrossAppCommunication_AfterDocumentOpened;
                Debug.WriteLine("Allavel UI: AfterDocumentOpened return. target is already disposed.");
                return;
            }

            // Events for other documents are ignored and keep the subscription alive.
            if (documentId != item.ID)
                return;
			CrossAppCommunication.AfterDocumentOpened -= CrossAppCommunication_AfterDocumentOpened;
            lock (documentOpenCaptionLock)
            {
                // If neither flag is set there is no state to clear, and the caption is not
                // redrawn.
                if (!downloading && !opening)
                    return;

                Debug.WriteLine("Allavel UI: AfterDocumentOpened returned with matching documentId. (id = " + documentId + ")");
                downloading = false;
                opening = false;
            }
            // Outside the lock: it may wait on the UI thread through Invoke, whose click handler
            // takes the same lock.
            UpdateSubjectControl();
        }

        /// <summary>
        /// Refreshes the caption on the UI thread. When the subject spot is active, its live
        /// control gets the new Subject directly. Otherwise the method forces an instantiation
        /// through Manager. Each branch calls itself again through Invoke when needed, and that
        /// repeated call checks for disposal once more.
        /// </summary>
        private void UpdateSubjectControl()
        {
            if (disposed || disposing || !IsConnectedToRoot || Manager.IsDisposed || Tree == null || Tree.IsDisposed || Tree.Disposing)
            {
                Debug.WriteLine("Allavel UI: UpdateSubjectControl return.");
                return;
            }


            try
            {
                if (subjectSpot.Active)
                {
                    if (subjectSpot.Control != null && subjectSpot.Control.control != null)
                    {
                        if (subjectSpot.Control.control.InvokeRequired)
                        {
                            subjectSpot.Control.control.Invoke(new MethodInvoker(UpdateSubjectControl));
                            return;
                        }
                        subjectSpot.Control.control.Text = Subject;
                    }
                    Invalidate();
                    return;
                }

                if (Tree.InvokeRequired)
                {
                    Tree.Invoke(new MethodInvoker(UpdateSubjectControl));
                    return;
                }
                //basically forcing the instantiate.

                try
                {
                    // Deactivates the last active spot, takes a LinkBoldOver control, sets its
                    // text and reinitialises and repaints the subject spot with the new caption.
                    Manager.DeactivateLastActive();
                    IComeToLife linkControl = Manager.GetControl(typeof(LinkBoldOver));
                    // An unusable control skips the update, but the row and tree are still
                    // invalidated below.
                    if ((linkControl == null) || (linkControl.control == null) || (linkControl.control.IsDisposed) || linkControl.control.Disposing)
                    {
                    }
                    else
                    {
                        ((ILink)linkControl).SetTextAndToolTip(Subject, null);
                        ReInitSpot(subjectSpot);
                        Manager.RepaintSpot(subjectSpot);
                    }
                }
                catch (Exception exc)
                {
                    Errors.OnError(this, exc);
                }


                Invalidate();
                Tree.Invalidate();
                // Refresh paints the tree immediately instead of waiting for the queued
                // invalidation.
                Tree.Refresh();
            }
            catch (Exception exc)
            {
                Errors.OnError(this, exc);
            }
        }

        #endregion

        #region recieved date
        protected override string RecievedDateFormatString
        {
            // Replaces the base format string for this row's date label.
            get { return "Shared On: {0}"; }
        }
        #endregion

        #region mouse click
        public override void OnClick(object sender, MouseEventArgs e)
        {
            base.OnClick(sender, e);
            // The menu appears only for rows inside a document and only when GenerateDocument
            // returns a document. CanCompareVersions decides the compare options.
            if (e.Button == MouseButtons.Right)
            {
                if (IsInDocument)
                {
                    var doc = ElementsFactory.Instance.GenerateDocument(item.ID);
                    if (doc != null)
                    {
						MenuActions menu = new DocumentConversationMenu(doc, DataProvider.UIFacade, item.CanCompareVersions);

                        ContextMenusManager.OpenMenu(Cursor.Position, menu, "DocumentFeedItem");
                    }
                }
            }
        }
        #endregion

        #region date
        protected override int DateWidth
        {
            get { return 35; }
        }

        protected override Rectangle DateRectangle
        {
            get
            {
                if (RTL)
                    return new Rectangle(1 + RightMarginWidth, 1, DateWidth, 13);
                return new Rectangle(Width - 1 - DateWidth - RightMarginWidth, 1, DateWidth, 13);
            }
        }
        #endregion

        #region ico
        /// <summary>
        /// The icon is always 16 pixels, and the setter ignores assignments.
        /// </summary>
        protected override int PicDim
        {
            get
            {
                return 16;
            }
            set
            {
            }
        }


        protected override Image PicImage
        {
            get
            {
                // The icon is looked up once from the file name and cached in picImage. A thrown
                // lookup and a null result both fall back to the default file icon.
                if (picImage == null)
                {
                    try
                    {
                        picImage = UIProxyIconsLibrary.Instance.GetFileIcon(item.DocumentName);
                    }
                    catch(Exception )
                    {
                    }
                    if (picImage == null)
                        picImage = UIProxyIconsLibrary.Instance.DefaultFileIcon;
                }
                return picImage;
            }
        }
        #endregion

        #region sender name
        /// <summary>
        /// Left empty, so no sender control is created for document rows.
        /// </summary>
        protected override void InitSenderControl()
        {

        }
        #endregion

        #region text
        /// <summary>
        /// Left empty: no line count is calculated, and the text area stays at one line.
        /// </summary>
        protected override void CalcTextRequiredLines(int maxLines)
        {
        }

        public override int TextAreaDefaultNumberOfLines
        {
            get
            {
                return 1;
            }
        }
        #endregion 

        #region hasRightMargin & publishedIndicator
        private Rectangle PublishedIndicatorRect
        {
            get
            {
                // Same 16-pixel column as the save button, but placed at y = 34 instead of y = 1.
                if  (RTL)
                    return new Rectangle(2, 34, publishedIndicatorWidth, publishedIndicatorWidth);
                return new Rectangle(Width - 2 - publishedIndicatorWidth, 34, publishedIndicatorWidth, publishedIndicatorWidth);
            }
        }

        protected void InitPublishedIndicator()
        {
            // Only rows inside a document whose item is published get the marker.
            if (!hasRightMargin || !item.IsPublished)
                return;
            
            if (publishedIndicator == null)
            {
                publishedIndicator = new HotSpot2(this)
                {
                    ControlType = typeof(ExPublishedOver),
                    Bounds = PublishedIndicatorRect,
                    InstantiateStrategy = publishedIndicatorInst,
                    DeactivateOnLostFocus = false,
                    DeactivateOnMouseLeave = true
                };
                AddHotSpot(publishedIndicator);
                InitSpot(publishedIndicator);
            }
            else
            {
                publishedIndicator.Bounds = PublishedIndicatorRect;
                ReInitSpot(publishedIndicator);
            }
        }

        private void publishedIndicatorInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            // Only the background color is set here, and no click handler is attached.
            IComeToLife btn = control;
            if (btn == null) return;

            btn.BackColor = BackgroundBrushColor;
        }

        #endregion

        #region save button
        private Rectangle SaveButtonRect 
        { 
            get 
            {
                if (RTL)
                    return new Rectangle(2, 1, saveButtonWidth, saveButtonWidth);
                return new Rectangle(Width - 2 - saveButtonWidth, 1, saveButtonWidth, saveButtonWidth);
            }
        }

        protected void InitSaveButton()
        {
            // No save button for rows outside a document or for the current version.
            if (!hasRightMargin || item.ID == DataProvider.CurrentElement.ID)
                return;

            if (saveButtonSpot == null)
            {
                saveButtonSpot = new HotSpot2(this)
                {
                    ControlType = typeof(ExSaveOver),
                    Bounds = SaveButtonRect,
                    InstantiateStrategy = saveButtonInst,
                    DeactivateOnLostFocus = false,
                    DeactivateOnMouseLeave = true
                };
                AddHotSpot(saveButtonSpot);
                InitSpot(saveButtonSpot);
            }
            else
            {
                saveButtonSpot.Bounds = SaveButtonRect;
                ReInitSpot(saveButtonSpot);
            }
        }

        private void saveButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            IButton btn = control as IButton;
            if (btn == null) return;
            btn.Click += saveButton_Click;
            btn.BackColor = BackgroundBrushColor;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (saving)
                return;

            saving = true;
            // The spot stays deactivated while the modal dialog is open and is reactivated after
            // the request.
            saveButtonSpot.Deactivate();

            string savePath;
            if (DialogResult.OK == DialogsAssistant.SaveAsDialog(item.DocumentName, System.IO.Path.GetExtension(item.DocumentName), out savePath))
                OutlookRequestsGateway.Instance.FireSaveAsDocument(item.ID, savePath);

            Invalidate();
            saving = false;
            saveButtonSpot.Activate();
        }

        #endregion

        #region dispose
        public override void Dispose()
        {
            // Setting disposing first makes a concurrent AfterDocumentOpened return early.
            // Unsubscribing stops the shared event from calling into this row.
            disposing = true;
			CrossAppCommunication.AfterDocumentOpened -= CrossAppCommunication_AfterDocumentOpened;
            base.Dispose();
        }
        #endregion
    }
}
