namespace AlriTia.SideBar.Header
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using QuariVia.Assistants;
    using QuariVia.Assistants.Application;
    using QuariVia.Data;
    using QuariVia.Drivers;

    using AlriTia.Extra;
    using static AlriTia.Extra.MoreQuameLia;
    using AlriTia.Proxies;
    using Diagnostic;


    /// <summary>
    /// The side bar simple header visitor manager.
    /// </summary>
    public class SideBarSimpleHeaderVisitorManager : IElementVisitorManager
    {
        /// <summary>
        /// The reciever.
        /// </summary>
        private readonly Action<SideBarSimpleHeaderItemFormat> reciever;
        
        /// <summary>
        ///    The side bar.
        /// </summary>
        private readonly ISideBarControl Sidebar;

        /// <summary>
        /// Gets or sets the side bar.
        /// </summary>
        protected ISideBarControl SideBar { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SideBarSimpleHeaderVisitorManager"/> class.
        /// </summary>
        /// <param name="recieverMethod"> The reciever method. </param>
        /// <param name="sidebar"> The sidebar. </param>
        private SideBarSimpleHeaderVisitorManager(Action<SideBarSimpleHeaderItemFormat> recieverMethod, ISideBarControl sidebar)
        {
            // Private: instances come only from the static Visit factory.
            reciever = recieverMethod;
            Sidebar = sidebar;
        }

        /// <summary>
        /// The visit.
        /// </summary>
        /// <param name="recieverMethod">
        /// The reciever method.
        /// </param>
        /// <param name="sidebar"> The sidebar. </param>
        /// <returns>
        /// A new instance of <see cref="SideBarSimpleHeaderVisitorManager"/>.
        /// </returns>
        public static SideBarSimpleHeaderVisitorManager Visit(
            Action<SideBarSimpleHeaderItemFormat> recieverMethod, ISideBarControl sidebar)
        {
            return new SideBarSimpleHeaderVisitorManager(recieverMethod, sidebar);
        }
        
        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="objectID">
        /// The object id.
        /// </param>
        /// <param name="itemID">
        /// The item id.
        /// </param>
        /// <param name="sidebar"> The sidebar. </param>
        /// <returns>
        /// The <see cref="SideBarSimpleHeaderItemFormat"/>.
        /// </returns>
        public static SideBarSimpleHeaderItemFormat Convert(long objectID, long itemID, ISideBarControl sidebar)
        {
            // A null header is logged and returned as null, so callers of Convert must handle
            // null.
            var header = Explore.Instance.GenerateHeader(objectID, itemID);

            if (header == null)
            {
                DebugT.WriteLine("Could not generate item: ObjectID = " + objectID + " | itemID = " + itemID);
                return null;
            }

            return Convert(header, sidebar);
        }

        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="host">
        /// The host.
        /// </param>
        /// /// <param name="sidebar"> The sidebar. </param>
        /// <returns>
        /// The <see cref="SideBarSimpleHeaderItemFormat"/>.
        /// </returns>
        public static SideBarSimpleHeaderItemFormat Convert(IElementVisitorHost host, ISideBarControl sidebar)
        {
            // Stays null unless host.Visit reaches an overload that invokes the receiver. Contact,
            // notification, sub-discussion, category and tag overloads do not.
            SideBarSimpleHeaderItemFormat item = null;

            // The lambda captures the local item. It is read right after host.Visit returns, so
            // this relies on the receiver being invoked synchronously.
            var visitor = Visit(obj => item = obj, sidebar);

            host.Visit(visitor);

            return item;
        }
        
        /// <summary>
        /// Visit a email class
        /// </summary>
        /// <param name="element">
        /// The wrapper.
        /// </param>
        public void Visit(EmailClass element)
        {
            // Every header gets the sidebar passed to Visit, through its own SideBar property.
            reciever.Invoke(
                new EmailHeader(element) { SideBar = this.Sidebar });
        }

        /// <summary>
        /// Visit a Task class
        /// </summary>
        /// <param name="element">
        /// The wrapper.
        /// </param>
        public void Visit(TaskClass element)
        {
            reciever.Invoke(
                new TaskHeader(element) { SideBar = this.Sidebar });
        }

        /// <summary>
        /// Visit a Meeting class
        /// </summary>
        /// <param name="element">
        /// The wrapper.
        /// </param>
        public void Visit(MeetingClass element)
        {
            reciever.Invoke(
                new MeetingHeader(element) { SideBar = this.Sidebar });
        }

        /// <summary>
        /// Visit an document class.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        public void Visit(BaseDocumentClass element)
        {
            reciever.Invoke(
            new DocumentHeader(element) { SideBar = this.Sidebar });

        }

        /// <summary>
        ///     The visit contact class.
        /// </summary>
        /// <param name="element">
        ///     The wrapper.
        /// </param>
        public void Visit(ContactClass element)
        {
            // Contacts get no header: the receiver is not invoked.
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        /// <summary>
        ///     The visit thin contact class.
        /// </summary>
        /// <param name="element">
        ///     The wrapper.
        /// </param>
        public void Visit(ThinContactClass element)
        {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        /// <summary>
        ///     The visit comment class.
        /// </summary>
        /// <param name="element">
        ///     The wrapper.
        /// </param>
        public void Visit(CommentClass element)
        {
            // A comment shows the header of the item it belongs to. Convert may return null, and
            // the receiver is then invoked with null.
            reciever.Invoke(Convert(element.SourceItem, this.Sidebar));
        }

        /// <summary>
        /// Visit a NotificationClass class.
        /// </summary>
        /// <param name="notificationClass">
        /// The notification class.
        /// </param>
        public void Visit(NotificationClass notificationClass)
        {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        /// <summary>
        /// The visit sub discussion class.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        public void Visit(SubDiscussionClass element)
        {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        /// <summary>
        /// The visit category class.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        public void Visit(CategoryClass element)
        {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        /// <summary>
        /// The visit tag class
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        public void Visit(TagClass element)
        {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        #region Custom Implementations of SideBarHeaderItemFormat

        /// <summary>
        /// The email header.
        /// </summary>
        private class EmailHeader : SideBarSimpleHeaderItemFormat
        {
            private readonly EmailClass element;

            /// <summary>
            /// The conversation started.
            /// </summary>
            private const string conversationStarted = "Conversation started by {0} {1}";

            /// <summary>
            /// The comment sent.
            /// </summary>
            private const string commentSent = "Comment added by {0} {1}";

            /// <summary>
            /// The email visit method.
            /// </summary>
            /// <param name="element">
            /// The element.
            /// </param>
            public EmailHeader(EmailClass element)
            {
                this.element = element;
            }

            /// <summary>
            /// Gets the title icon.
            /// </summary>
            public override Image TitleIcon
            {
                get
                {
                    return UIProxyIconsLibrary.Instance.GetIcon(this.element.IconID);
                }
            }

            /// <summary>
            /// Gets the id.
            /// </summary>
            public override long ID
            {
                get
                {
                    return this.element.ID;
                }
            }

            /// <summary>
            /// Gets the title.
            /// </summary>
            public override string Title
            {
                get
                {
                    return this.element.Caption;
                }
            }

            /// <summary>
            /// Gets the first line.
            /// </summary>
            public override string FirstLine
            {
                get
                {
                    // ThreadID 0 selects the "started" text; any other value selects the "comment"
                    // text. {0} is "you" when the sender is the current user, else SenderName. {1}
                    // is Time lower-cased.
                    return string.Format(
                            this.element.ThreadID == 0 ? conversationStarted : commentSent,
                            UIConfigurationProxy.IsItMe(element.SenderID) ? "you" : element.SenderName, this.Time.ToLower());
                }
            }

            /// <summary>
            /// Gets the time.
            /// </summary>
            public string Time
            {
                get
                {
                    // DateTime.MinValue marks a missing received date; the creation date is shown
                    // instead.
                    var blankDataTime = DateTime.MinValue;
                    if (blankDataTime.Equals(this.element.RecievedDate))
                        return TextTransformer.DateToFriendlyDateString(this.element.CRDate);

                    return TextTransformer.DateToFriendlyDateString(this.element.RecievedDate);
                }
            }

            /// <summary>
            /// Gets a value indicating whether confidential.
            /// </summary>
            public override bool Confidential
            {
                get
                {
                    return this.element.Confidential;
                }

                set
                {
                    // An unchanged value returns early, so CommitChanges runs only on a real
                    // change.
                    if (this.element.Confidential == value) return;

                    this.element.Confidential = value;
                    this.element.CommitChanges();
                }
            }

            /// <summary>
            /// Gets the shadow workspace id.
            /// </summary>
            public override long ShadowWorkspaceID
            {
                get
                {
                    return this.element.ShadowOf;
                }
            }

            /// <summary> 
            /// Title click event handler
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            public override void TitleAction(object sender, EventArgs e)
            {
                // A positive ShadowOf opens that workspace page instead of the email. Zero or less
                // opens the email externally.
                if (this.element.ShadowOf > 0)
                {
                    LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(this.element.ShadowOf);
                    return;
                }

                ExternalOpenVisitorManager.ExternalOpen(this.element);
            }
        }
        /// <summary>
        /// The task visit.
        /// </summary>
        private class TaskHeader : SideBarSimpleHeaderItemFormat
        {
            private readonly TaskClass element;

            /// <summary>
            /// The task created.
            /// </summary>
            private const string TaskCreated = "Task created by {0} {1}";

            /// <summary>
            /// The task visit.
            /// </summary>
            /// <param name="element">
            /// The element.
            /// </param>
            public TaskHeader(TaskClass element)
            {
                this.element = element;
            }

            /// <summary>
            /// Gets the title icon.
            /// </summary>
            public override Image TitleIcon
            {
                get
                {
                    return UIProxyIconsLibrary.Instance.GetIcon(this.element.IconID);
                }
            }

            /// <summary>
            /// Gets the id.
            /// </summary>
            public override long ID
            {
                get
                {
                    return this.element.ID;
                }
            }

            /// <summary>
            /// Gets the title.
            /// </summary>
            public override string Title
            {
                get
                {
                    return this.element.Caption;
                }
            }

            /// <summary>
            /// Gets the first line.
            /// </summary>
            public override string FirstLine
            {
                get
                {
                    return string.Format(TaskCreated, UIConfigurationProxy.IsItMe(element.SenderID) ? "you" : element.SenderName, this.Time.ToLower());
                }
            }

            /// <summary>
            /// Gets the time.
            /// </summary>
            public string Time
            {
                get
                {
                    var blankDataTime = DateTime.MinValue;
                    if (blankDataTime.Equals(this.element.RecievedDate))
                        return TextTransformer.DateToFriendlyDateString(this.element.CRDate);
                    return TextTransformer.DateToFriendlyDateString(this.element.RecievedDate);
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether confidential.
            /// </summary>
            public override bool Confidential
            {
                get
                {
                    return this.element.Confidential;
                }

                set
                {
                    if (this.element.Confidential == value) return;

                    this.element.Confidential = value;
                    this.element.CommitChanges();
                }
            }

            /// <summary>
            /// Gets the shadow workspace id.
            /// </summary>
            public override long ShadowWorkspaceID
            {
                get
                {
                    return this.element.ShadowOf;
                }
            }

            /// <summary> 
            /// Title click event handler
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            public override void TitleAction(object sender, EventArgs e)
            {
                // With no shadow workspace, clicking a task title does nothing.
                if (this.element.ShadowOf > 0)
                {
                    LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(this.element.ShadowOf);
                }
            }
        }

        /// <summary>
        /// The meeting visit.
        /// </summary>
        private class MeetingHeader : SideBarSimpleHeaderItemFormat
        {
            private readonly MeetingClass element;

            /// <summary>
            /// The meeting created.
            /// </summary>
            private const string MeetingCreated = "Meeting set up by {0} {1}";

            /// <summary>
            /// The meeting visit.
            /// </summary>
            /// <param name="element">
            /// The element.
            /// </param>
            public MeetingHeader(MeetingClass element)
            {
                // MeetingHeader has no TitleAction override, so clicking a meeting title does
                // nothing.
                this.element = element;
            }

            /// <summary>
            /// Gets the title icon.
            /// </summary>
            public override Image TitleIcon
            {
                get
                {
                    return UIProxyIconsLibrary.Instance.GetIcon(this.element.IconID);
                }
            }

            /// <summary>
            /// Gets the id.
            /// </summary>
            public override long ID
            {
                get
                {
                    return this.element.ID;
                }
            }

            /// <summary>
            /// Gets the title.
            /// </summary>
            public override string Title
            {
                get
                {
                    return this.element.Caption;
                }
            }

            /// <summary>
            /// Gets the first line.
            /// </summary>
            public override string FirstLine
            {
                get
                {
                    return string.Format(
                            MeetingCreated, UIConfigurationProxy.IsItMe(element.SenderID) ? "you" : element.SenderName, this.Time.ToLower());
                }
            }

            /// <summary>
            /// Gets the time.
            /// </summary>
            public string Time
            {
                get
                {
                    var blankDataTime = DateTime.MinValue;
                    if (blankDataTime.Equals(this.element.RecievedDate))
                        return TextTransformer.DateToFriendlyDateString(this.element.CRDate);
                    return TextTransformer.DateToFriendlyDateString(this.element.RecievedDate);
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether confidential.
            /// </summary>
            public override bool Confidential
            {
                get
                {
                    return this.element.Confidential;
                }

                set
                {
                    if (this.element.Confidential == value) return;

                    this.element.Confidential = value;
                    this.element.CommitChanges();
                }
            }

            /// <summary>
            /// Gets the shadow workspace id.
            /// </summary>
            public override long ShadowWorkspaceID
            {
                get
                {
                    return this.element.ShadowOf;
                }
            }
        }
        /// <summary>
        /// The document visit.
        /// </summary>
        private class DocumentHeader : SideBarSimpleHeaderItemFormat
        {
            private readonly BaseDocumentClass element;

            /// <summary>
            /// The document open.
            /// </summary>
            private const string documentOpen = "{0} is working on this document since {1}";

            /// <summary>
            /// The document open multiple.
            /// </summary>
            private const string documentOpenMultiple = "{0} have been working on this document since {1}";

            /// <summary>
            /// The document latest version string.
            /// </summary>
            private const string documentLatestVersionString = "This is the newest version";

            /// <summary>
            /// The document not latest version.
            /// </summary>
            private const string documentNotLatestVersion = "A newer version was shared by {0} {1}";

            /// <summary>
            /// _document latest version.
            /// </summary>
            private string _documentLatestVersion;
            
            /// <summary>
            /// Gets the document latest version. Executes the query only if required.
            /// </summary>
            private string DocumentLatestVersion
            {
                get
                {
                    // The lookup runs at most once per header instance. Later reads use the cached
                    // values.
                    if (!this._documentLatestVersionLoaded)
                    {
                        this.LoadDocumentLatetestVersion();
                    }

                    return _documentLatestVersion;
                }
            }
            
            /// <summary>
            /// _document latest version loaded.
            /// </summary>
            private bool _documentLatestVersionLoaded;

            /// <summary>
            /// _document is latest version.
            /// </summary>
            private bool _documentIsLatestVersion;
            
            /// <summary>
            /// The load document latetest version.
            /// </summary>
            private void LoadDocumentLatetestVersion()
            {
                // The loaded flag is set before the query. A query that throws is then not
                // retried, and the fields keep null/false. FirstLine then shows the newest-version
                // text.
                if (_documentLatestVersionLoaded) return;
                _documentLatestVersionLoaded = true;

                // One call fills three fields: the first-line text, the tooltip through the first
                // out parameter, and the is-latest flag.
                _documentLatestVersion = Explore.Instance.GetDocumentLatestVersion(this.element.ID, out documentLatestVersionToolTipText, out _documentIsLatestVersion);
            }
            
            /// <summary>
            /// The document latest version tool tip text.
            /// </summary>
            private string documentLatestVersionToolTipText;

            /// <summary>
            /// The async download obj.
            /// </summary>
            private LinkLabelAndDocID asyncDownloadObj;

            /// <summary>
            /// The document visit.
            /// </summary>
            /// <param name="element">
            /// The element.
            /// </param>
            public DocumentHeader(BaseDocumentClass element)
            {
                this.element = element;
            }

            /// <summary>
            /// Gets the title icon.
            /// </summary>
            public override Image TitleIcon
            {
                get
                {
                    return UIProxyIconsLibrary.Instance.GetIcon(this.element.IconID);
                }
            }

            /// <summary>
            /// Gets the id.
            /// </summary>
            public override long ID
            {
                get
                {
                    return this.element.ID;
                }
            }

            /// <summary>
            /// Gets the title.
            /// </summary>
            public override string Title
            {
                get
                {                    
                    return this.element.DocumentName;
                }
            }

            /// <summary>
            /// Gets a value indicating whether first line load async.
            /// </summary>
            public override bool FirstLineLoadAsync
            {
                get
                {
                    return false;
                }
            }
            
            /// <summary>
            /// Gets the first line tool tip.
            /// </summary>
            public override string FirstLineToolTip
            {
                get
                {
                    if (!_documentLatestVersionLoaded)
                    {
                        this.LoadDocumentLatetestVersion();
                    }

                    // With no tooltip from the lookup, the base falls back to FirstLine.
                    return documentLatestVersionToolTipText ?? base.FirstLineToolTip;
                }
            }

            /// <summary>
            /// Gets a value indicating whether first line is link.
            /// </summary>
            public override bool FirstLineIsLink
            {
                get
                {
                    // If the lookup has run, the cached flag decides. Otherwise reading
                    // DocumentLatestVersion performs the lookup first, and the flag is read after
                    // it.
                    return _documentLatestVersionLoaded
                        ? !_documentIsLatestVersion
                        :  !string.IsNullOrEmpty(this.DocumentLatestVersion) && !_documentIsLatestVersion;
                }
            }

            /// <summary>
            /// Gets a value indicating whether first line is bold.
            /// </summary>
            public override bool FirstLineIsBold
            {
                get
                {
                    return _documentLatestVersionLoaded
                        ? !_documentIsLatestVersion
                        : !string.IsNullOrEmpty(this.DocumentLatestVersion) && !_documentIsLatestVersion;
                }
            }

            /// <summary>
            /// Gets the first line link active color.
            /// </summary>
            public override Color FirstLineLinkActiveColor
            {
                get
                {
                    // A document's link uses the new-version color instead of the default link
                    // color.
                    return Theme.Colors.LinkColor_NewVersionAvailable;
                }
            }

            /// <summary>
            /// The first line action.
            /// </summary>
            /// <param name="sender">
            /// The sender.
            /// </param>
            /// <param name="e">
            /// The e.
            /// </param>
            public override void FirstLineAction(object sender, EventArgs e)
            {
                var lbl = sender as LinkLabel;
                // Only LinkLabel senders are handled, because the label's text and link area are
                // changed below.
                if (lbl == null) return;

                var name = this.Title;
                
                // This can return the current document's own ID. That case is handled below.
                var lastVersionId = VersionsEngine.Instance.GetLastVersionID(this.element.ID);

                // The original text and link area are kept here so they can be restored once the
                // document has opened.
                asyncDownloadObj =  new LinkLabelAndDocID {
                                                            DocID = lastVersionId,
                                                            InitialText = lbl.Text,
                                                            LinkLabel = lbl, 
                                                            LinkArea = lbl.LinkArea
                                                      };

                lbl.Text = "Opening.. " + name;
                // An empty LinkArea leaves no clickable region, so the label cannot be clicked
                // again while the document opens.
                lbl.LinkArea = new LinkArea();

                // listen
                CrossAppCommunication.AfterDocumentOpened
                    += new CrossAppCommunication.AfterDocumentOpenedDelegate(this.CrossAppCommunication_AfterDocumentOpened);

                // The AfterDocumentOpened subscription above is made before the open request, so
                // an event raised during the open is not missed. When the IDs match, nothing is
                // opened. The handler is then removed and the label is restored at once.
                if (lastVersionId == this.element.ID)
                {
                    System.Diagnostics.Debug.WriteLine("The latest version is the same as current version");
                    CrossAppCommunication.AfterDocumentOpened
                        -= new CrossAppCommunication.AfterDocumentOpenedDelegate(this.CrossAppCommunication_AfterDocumentOpened);
                    this.OnDocumentOpened(asyncDownloadObj);
                }
                else
                {
                    General.Instance.OpenDocument(lastVersionId);
                }
            }

            /// <summary>
            /// The cross app communication_ after document opened.
            /// </summary>
            /// <param name="documentId">
            /// The document id.
            /// </param>
            private void CrossAppCommunication_AfterDocumentOpened(long documentId)
            {
                try
                {
                    // With no pending open, the handler just removes itself.
                    if (asyncDownloadObj == null)
                    {
                        CrossAppCommunication.AfterDocumentOpened
                            -= new CrossAppCommunication.AfterDocumentOpenedDelegate(
                                this.CrossAppCommunication_AfterDocumentOpened);
                        return;
                    }

                    // Events for other documents are ignored, and the handler stays subscribed for
                    // the one it is waiting for.
                    if (asyncDownloadObj.DocID != documentId) return;

                    // Unsubscribing before the label is restored makes the restore happen once per
                    // matching event.
                    CrossAppCommunication.AfterDocumentOpened
                        -= new CrossAppCommunication.AfterDocumentOpenedDelegate(
                            this.CrossAppCommunication_AfterDocumentOpened);

                    // call init after acting!
                    this.OnDocumentOpened(asyncDownloadObj);
                }
                catch (Exception exp)
                {
                    // The handler also removes itself on failure, so a failing restore is not
                    // repeated on every later event.
                    CrossAppCommunication.AfterDocumentOpened
                        -= new CrossAppCommunication.AfterDocumentOpenedDelegate(
                            this.CrossAppCommunication_AfterDocumentOpened);

                    Errors.OnError(this, exp);
                }
            }

            /// <summary>
                /// The on document opened.
                /// </summary>
                /// <param name="linkLabelAndDocID">
                /// The link label and doc id.
                /// </param>
                private void OnDocumentOpened(LinkLabelAndDocID linkLabelAndDocID)
                {
                    try
                    {
                        // The panel may have closed while the document was opening. A disposed
                        // label is left alone.
                        if (linkLabelAndDocID.LinkLabel.Disposing || linkLabelAndDocID.LinkLabel.IsDisposed) return;

                        // The event may arrive off the UI thread. Invoke re-enters this method on
                        // the label's thread, and the disposed check runs again there.
                        if (linkLabelAndDocID.LinkLabel.InvokeRequired)
                        {
                            Action<LinkLabelAndDocID> action = this.OnDocumentOpened;
                            linkLabelAndDocID.LinkLabel.Invoke(action, new object[] { linkLabelAndDocID });
                            return;
                        }

                        // Restores the text and link area saved in FirstLineAction.
                        linkLabelAndDocID.LinkLabel.Text = linkLabelAndDocID.InitialText;
                        linkLabelAndDocID.LinkLabel.LinkArea = linkLabelAndDocID.LinkArea;
                    }
                    catch (Exception exp)
                    {
                        Errors.OnError(this, exp);
                    }
                }

                /// <summary>
                /// The link label and doc id.
                /// </summary>
                public class LinkLabelAndDocID
                {
                    /// <summary>
                    /// The doc id.
                    /// </summary>
                    public long DocID;

                    /// <summary>
                    /// The initial text.
                    /// </summary>
                    public string InitialText;

                    /// <summary>
                    /// The link label.
                    /// </summary>
                    public LinkLabel LinkLabel;

                    /// <summary>
                    /// The link area.
                    /// </summary>
                    public LinkArea LinkArea;
                }

            /// <summary>
            /// Gets the first line.
            /// </summary>
            public override string FirstLine
            {
                get
                {
                    // A null lookup result, including after a failed query, shows the fixed
                    // newest-version text.
                    return this.DocumentLatestVersion ?? documentLatestVersionString;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether confidential.
            /// </summary>
            public override bool Confidential
            {
                get
                {
                    return this.element.Confidential;
                }

                set
                {
                    // An unchanged value returns early, so CommitChanges runs only on a real
                    // change.
                    if (value == this.element.Confidential) return;

                    this.element.Confidential = value;
                    this.element.CommitChanges();
                }
            }

            /// <summary>
            /// Gets the shadow workspace id.
            /// </summary>
            public override long ShadowWorkspaceID
            {
                get
                {
                    return this.element.ShadowOf;
                }
            }

            /// <summary> 
            /// Title click event handler
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            public override void TitleAction(object sender, EventArgs e)
            {
                try
                {
                    // Order matters: a shadow workspace wins, ordinary files open externally, and
                    // links or videos start only when DocumentName is an http or https address.
                    // Any other link or video name does nothing on click.
                    if (this.element.ShadowOf > 0)
                    {
                        LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(this.element.ShadowOf);
                    }
                    else if (!UIConfigurationProxy.IsLinkOrVideo(element))
                    {
                        ExternalOpenVisitorManager.ExternalOpen(this.element);
                    }
                    else if (IsWebAddress(this.element.DocumentName)) // if it is a link or video, open it in the default application
                    {
                        ProcessAssistant.Instance.Start(this.element.DocumentName);
                    }
                }
                catch (Exception exp)
                {
                    Errors.OnError(this, exp);
                }
            }

            /// <summary>
            /// Determines whether the text is an absolute http or https address.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>True if the text is a web address.</returns>
            private static bool IsWebAddress(string text)
            {
                Uri uri;
                // Text is trimmed before parsing. Null, empty or whitespace-only text returns
                // false, and so does relative text such as "folder/file.txt".
                if (string.IsNullOrWhiteSpace(text) || !Uri.TryCreate(text.Trim(), UriKind.Absolute, out uri))
                {
                    return false;
                }

                return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
            }
        }
        #endregion
    }
}
