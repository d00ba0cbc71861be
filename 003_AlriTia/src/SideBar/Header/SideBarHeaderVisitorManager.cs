/*
 * Builds the header model that the side bar shows for a data element, using double dispatch. A
 * caller passes an element that accepts visitors, and the element calls the Visit overload for its
 * own kind. That overload wraps the element in a matching private header class and hands the
 * result to a stored callback. The static Convert helpers hide the callback: they capture the
 * produced header in a local and return it, so a caller gets back one header or null. Each header
 * class reads its wrapped element on demand and caches icons, pictures, info lines and quick
 * actions in private fields on first get.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Drivers;
using AlriTia.Controls.Indi.Extra.ToolstripRenderers;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Extra;
using AlriTia.Properties;
using AlriTia.Proxies;
using AlriTia.SideBar.QuickActions;

namespace AlriTia.SideBar.Header
{
    /// <summary>
    /// Each Visit overload is expected to call the receiver once at most, because Convert keeps
    /// only the last header the receiver was given.
    /// </summary>
    public class SideBarHeaderVisitorManager : IElementVisitorManager
    {
        /// <summary>
        /// Takes each header built by a Visit overload. Convert sets it to a lambda that writes the
        /// header into a captured local variable.
        /// </summary>
        private readonly Action<SideBarHeaderItemFormat> reciever;

        /// <summary>
        /// Handed to every header built here, so headers can drill down, build drillable share
        /// lines and build quick actions. It is also passed to the nested Convert calls used for
        /// comment and sub-discussion sources.
        /// </summary>
        private readonly UIFacade UIFacade;

        /// <summary>
        /// Kept private so that instances are only made through the static Visit factory. Neither
        /// argument is checked, and invoking a null receiver inside any overload would throw.
        /// </summary>
        private SideBarHeaderVisitorManager(Action<SideBarHeaderItemFormat> recieverMethod, UIFacade uiFacade)
        {
            reciever = recieverMethod;
            UIFacade = uiFacade;
        }

        /// <summary>
        /// Returns a fresh manager with no shared state, so each conversion gets its own receiver
        /// and facade pair.
        /// </summary>
        public static SideBarHeaderVisitorManager Visit(Action<SideBarHeaderItemFormat> recieverMethod, UIFacade uiFacade)
        {
            return new SideBarHeaderVisitorManager(recieverMethod, uiFacade);
        }

        /// <summary>
        /// Looks up the element by object and item id through Explore, then delegates to the
        /// host-based Convert. For example, if GenerateHeader returns null for objectID 5 and
        /// itemID 12, it logs "Could not generate item: ObjectID = 5 | itemID = 12" and returns
        /// null without visiting anything.
        /// </summary>
        public static SideBarHeaderItemFormat Convert(long objectID, long itemID, UIFacade uiFacade)
        {
            IData host = Explore.Instance.GenerateHeader(objectID, itemID);
            if (host == null)
            {
                DebugT.WriteLine("Could not generate item: ObjectID = " + objectID + " | itemID = " + itemID);
                return null;
            }

            // This is an explicit cast rather than an `as`, so a generated element that does not
            // accept visitors throws InvalidCastException here instead of yielding null.
            return Convert((IElementVisitorHost)host, uiFacade);
        }

        /// <summary>
        /// The lambda given to Visit assigns each header into item. After host.Visit returns, item
        /// holds whatever the matching overload passed to the receiver. It stays null when no
        /// overload calls the receiver, which is the case for notifications.
        /// </summary>
        public static SideBarHeaderItemFormat Convert(IElementVisitorHost host, UIFacade uiFacade)
        {
            SideBarHeaderItemFormat item = null;
            var visitor = Visit(obj => item = obj, uiFacade);
            host.Visit(visitor);
            return item;
        }

        public void Visit(EmailClass element)
        {
            // The object initializer sets UIFacade only after the constructor has run, so no
            // header constructor can rely on the facade. Every header class therefore reads it
            // lazily inside its properties.
            reciever(new EmailHeader(element) { UIFacade = UIFacade });
        }

        public void Visit(TaskClass element)
        {
            reciever(new TaskHeader(element) { UIFacade = UIFacade });
        }

        public void Visit(TagClass element)
        {
            reciever(new TagHeader(element) { UIFacade = UIFacade });
        }

        public void Visit(MeetingClass element)
        {
            reciever(new MeetingHeader(element) { UIFacade = UIFacade });
        }

        public void Visit(BaseDocumentClass element)
        {
            reciever(new DocumentHeader(element) { UIFacade = UIFacade });
        }

        public void Visit(ContactClass element)
        {
            reciever(new ContactHeader(element) { UIFacade = UIFacade });
        }

        public void Visit(ThinContactClass element)
        {
            // Expands a thin contact into a full contact by its ID through ElementsFactory, then
            // visits that contact. Overload resolution uses the static type that GenerateContact
            // returns, and the header is built from the generated contact rather than from the
            // thin one.
            Visit(ElementsFactory.Instance.GenerateContact(element.ID));
        }

        public void Visit(CommentClass element)
        {
            // A comment gets the header of its source item, not a header of its own. A nested
            // Convert with a separate visitor builds that header, and its result is forwarded even
            // when it is null.
            reciever(Convert(element.SourceItem, UIFacade));
        }

        public void Visit(NotificationClass notificationClass)
        {
            // No receiver call happens here. If control returns from this method, a Convert that
            // reached this overload gives back null.
            MoreQuameLia.NotImplemented(this, System.Reflection.MethodBase.GetCurrentMethod().ToString());
        }

        public void Visit(SubDiscussionClass element)
        {
            // Like comments, a sub-discussion forwards the header of its source item, built by a
            // nested Convert and possibly null.
            reciever(Convert(element.SourceItem, UIFacade));
        }

        public void Visit(CategoryClass element)
        {
            reciever(new CategoryHeader(element) { UIFacade = UIFacade });
        }

        /// <summary>
        /// Header for an email. The first line is the sender name, the info line is the received
        /// date and time, and the extra line is the subject. Tags and contact shares come from the
        /// email's share list.
        /// </summary>
        private class EmailHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    return element.SenderID;
                }
            }

            private readonly EmailClass element;

            /// <summary>
            /// Icon cache. It is filled only when GetIcon returns non-null, so a missing icon is
            /// looked up again on every get.
            /// </summary>
            private Image firstLineIcon;

            private IList<ToolStripItemDirector> infoLine;

            private Image photo;

            private IList<ToolStripItemDirector> sharedWithLine;

            private MenuActions quickActions;

            public EmailHeader(EmailClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.SenderName;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    // A null result leaves the field null, so the icon library is asked again on
                    // the next read.
                    if (firstLineIcon == null)
                    {
                        firstLineIcon = UIProxyIconsLibrary.Instance.GetIcon(element.IconID);
                    }
                    return firstLineIcon;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // Built once from the received timestamp as short date, a space and short
                    // time, then cached for later gets.
                    return infoLine ??
                           (infoLine =
                            FactoryToolStripItemDirector.FromStrings(
                                element.RecievedDate.ToShortDateString() + " " + element.RecievedDate.ToShortTimeString()));
                }
            }

            public override string MoreInfoLine
            {
                get
                {
                    // An empty or null caption shows the fixed text "No Subject".
                    return string.IsNullOrEmpty(element.Caption) ? "No Subject" : element.Caption;
                }
            }

            public override Image Photo
            {
                get
                {
                    // Tries the picture cache by PictureID first and falls back to the default
                    // contact picture. Whichever is chosen is cached.
                    return photo ??
                           (photo =
                            PicturesCache.Instance.GetPicture(element.PictureID) ??
                            Resources.SidebarHeader_contact);
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    // A new list is built on every get with no caching, so changes to the
                    // element's tags or shares show up on the next read.
                    var tags = new List<ITag>();
                    if (element.Tags != null)
                    {
                        tags.AddRange(element.Tags);
                    }
                    if (element.ShareWith != null)
                    {
                        // Only share entries that also implement ITag are added, after the
                        // element's own tags. An entry present in both collections would appear
                        // twice.
                        tags.AddRange(element.ShareWith.FindAll(shareWith => shareWith is ITag).ConvertAll(tag => tag as ITag));
                    }
                    return tags;
                }
            }

            public override IList<ToolStripItemDirector> SharedWithLine
            {
                get
                {
                    // Keeps only share entries that are contacts (SystemObjects.Contacts). ContactHeader keeps the
                    // complement of the same test. The result is cached on first get.
                    if (element.ShareWith == null) return null;
                    // The null check comes before the cache, so a null share list returns null on
                    // every get and caches nothing.
                    return sharedWithLine ??
                           (sharedWithLine =
                            FactoryToolStripItemDirector.FromDrillables(UIFacade.SideBar,
                                                                        element.ShareWith.FindAll(
                                                                            item =>
                                                                            item.ObjectID == (long)SystemObjects.Contacts)
                                                                            .ToArray()));
                }
            }

            public override void FirstLineAction()
            {
                // Drill-down runs only once the side bar exists. Before that, clicking the first
                // line does nothing.
                if(UIFacade.SideBarCreated) UIFacade.DrillDown(element.Sender);
            }

            public override MenuActions QuickActions
            {
                get
                {
                    // Quick actions are built by a separate visitor from the same element and
                    // facade the first time they are asked for, then reused.
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }

            public override bool HasMenu
            {
                get
                {
                    // Always reports a menu for emails.
                    return true;
                }
            }

            public override bool Shared
            {
                get
                {
                    return element.Shared;
                }
            }
        }

        /// <summary>
        /// Header for a task. It shares the email layout, but its info line is chosen from start,
        /// due and received dates, and its subject can become a link to a shadow workspace.
        /// </summary>
        private class TaskHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    return element.SenderID;
                }
            }

            private readonly TaskClass element;

            private Image firstLineIcon;

            private IList<ToolStripItemDirector> infoLine;

            /// <summary>
            /// Cached discussions URL of the workspace named by ShadowOf. It stays null or empty
            /// when ShadowOf is not positive.
            /// </summary>
            private string shadowWorkspaceUrl;

            private Image photo;

            private MenuActions quickActions;

            public TaskHeader(TaskClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.SenderName;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    if (firstLineIcon == null)
                    {
                        firstLineIcon = UIProxyIconsLibrary.Instance.GetIcon(element.IconID);
                    }
                    return firstLineIcon;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // A cached line is returned first. A MinValue received date returns null
                    // without caching, so the check runs again on every read until a line is
                    // built.
                    if(infoLine != null) return infoLine;
                    if (element.RecievedDate.Equals(DateTime.MinValue))
                        return null;

                    // DateTime.MinValue marks an unset start or due date. The four combinations
                    // pick among four formats.
                    bool hasStartLabel = !element.StartDate.Equals(DateTime.MinValue);
                    bool hasDueLabel = !element.DueDate.Equals(DateTime.MinValue);
                    if (hasStartLabel)
                    {
                        // With both dates set, the line reads "<start> - <due>" in short-date
                        // form.
                        if (hasDueLabel)
                            return infoLine = FactoryToolStripItemDirector.FromStrings(
                               string.Format("{0} - {1}",
                               element.StartDate.ToShortDateString(),
                                               element.DueDate.ToShortDateString()));

                        // With only a start date, the line reads "Start: <start>".
                        return infoLine = FactoryToolStripItemDirector.FromStrings(
                            string.Format("Start: {0}", element.StartDate.ToShortDateString()));
                    }

                    // With only a due date, the line reads "Due: <due>". With neither date set,
                    // the code falls through to the received timestamp below.
                    if (hasDueLabel)
                        return infoLine = FactoryToolStripItemDirector.FromStrings(
                            string.Format("Due: {0}", element.DueDate.ToShortDateString()));
                    return infoLine = FactoryToolStripItemDirector.FromStrings(
                        string.Format("{0} {1}", element.RecievedDate.ToShortDateString(), element.RecievedDate.ToShortTimeString()));

                }
            }

            public override string MoreInfoLine
            {
                get
                {
                    // Same caption fallback as emails: an empty or null caption shows "No
                    // Subject".
                    return string.IsNullOrEmpty(element.Caption) ? "No Subject" : element.Caption;
                }
            }

            public override bool MoreInfoLineIsLink
            {
                get
                {
                    // Reading this property forces the shadow URL lookup, so rendering the link
                    // state may call Tagging.
                    return !string.IsNullOrEmpty(ShadowWorkspaceUrl);
                }
            }

            private string ShadowWorkspaceUrl
            {
                get
                {
                    // The lookup runs only for a positive ShadowOf and only while the cache is
                    // empty. An empty URL from Tagging is therefore requested again on each read.
                    if (element.ShadowOf > 0 && string.IsNullOrEmpty(shadowWorkspaceUrl))
                    {
                        shadowWorkspaceUrl = Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ShadowOf);
                    }
                    return shadowWorkspaceUrl;
                }
            }

            public override void MoreInfoLinkAction()
            {
                if (element.ShadowOf > 0)
                {
                    // Starts the shadow workspace URL through ProcessAssistant. When ShadowOf is
                    // not positive, the click does nothing.
                    ProcessAssistant.Instance.Start(ShadowWorkspaceUrl);
                }
            }

            public override Image Photo
            {
                get
                {
                    return photo ??
                           (photo =
                            PicturesCache.Instance.GetPicture(element.PictureID) ??
                            Resources.SidebarHeader_contact);
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    // Combines tags and ITag share entries into a fresh list on each get, the same
                    // way as EmailHeader.
                    var tags = new List<ITag>();
                    if (element.Tags != null)
                    {
                        tags.AddRange(element.Tags);
                    }
                    if (element.ShareWith != null)
                    {
                        tags.AddRange(element.ShareWith.FindAll(shareWith => shareWith is ITag).ConvertAll(tag => tag as ITag));
                    }
                    return tags;
                }
            }

            /// <summary>
            /// Tasks never show a shared-with line.
            /// </summary>
            public override IList<ToolStripItemDirector> SharedWithLine { get { return null; } }

            public override void FirstLineAction()
            {
                // Drill-down to the sender is guarded by SideBarCreated, as for emails.
                if (UIFacade.SideBarCreated) UIFacade.DrillDown(element.Sender);
            }

            public override MenuActions QuickActions
            {
                get
                {
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }

            public override bool Shared
            {
                get
                {
                    return element.Shared;
                }
            }
        }

        /// <summary>
        /// Header for a tag or workspace. It takes its sender from Creator and shows no icon, tags
        /// or share line. Sharing and liking are disabled, and the first line opens the workspace
        /// page.
        /// </summary>
        private class TagHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    // Uses the tag's Creator as the sender ID.
                    return element.Creator;
                }
            }

            private readonly TagClass element;

            private IList<ToolStripItemDirector> infoLine;

            private MenuActions quickActions;

            public TagHeader(TagClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.Caption;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    return null;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // The tag's header text is computed once and cached. The tooltip below is not
                    // cached and is recomputed on each read.
                    return infoLine ?? (infoLine = FactoryToolStripItemDirector.FromStrings(element.HeaderText()));
                }
            }

            public override string InfoLineToolTip
            {
                get
                {
                    return element.HeaderTextTooltip();
                }
            }

            public override bool CanShare
            {
                get
                {
                    return false;
                }
            }

            public override bool CanLike
            {
                get
                {
                    return false;
                }
            }

            public override System.Drawing.FontStyle MoreInfoLineStyle
            {
                get
                {
                    return FontStyle.Regular;
                }
            }

            public override string MoreInfoLine
            {
                get
                {
                    // Workflow categories show the stakeholder name; formatting with "{0}" turns a
                    // null name into an empty string. Other tags show Details, or "No
                    // Description." when Details is empty.
                    return element.IsWorkflowCategory ? string.Format("{0}", element.StakeHolderName) :
                        string.IsNullOrEmpty(element.Details) ? "No Description." : element.Details;
                }
            }

            public override Image Photo
            {
                get
                {
                    // Workspaces get the group picture and plain tags get the tag picture. This is
                    // a resource read on each get, with no caching field.
                    return element.IsWorkspace ? Resources.SidebarHeader_group : Resources.SidebarHeader_tag;
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    return null;
                }
            }

            public override IList<ToolStripItemDirector> SharedWithLine
            {
                get
                {
                    return null;
                }
            }

            public override void FirstLineAction()
            {
                // Opens the workspace page by the tag's own ID. Unlike the content headers, there
                // is no SideBarCreated guard here.
                LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(element.ID);
            }

            public override MenuActions QuickActions
            {
                get
                {
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }
        }

        /// <summary>
        /// Header for a meeting. The caption is both the first line and the subject line, and the
        /// info line shows the meeting's span. The shadow-workspace link works as in TaskHeader.
        /// </summary>
        private class MeetingHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    return element.SenderID;
                }
            }

            private readonly MeetingClass element;

            private Image firstLineIcon;

            private IList<ToolStripItemDirector> infoLine;

            private string shadowWorkspaceUrl;

            private Image photo;

            private IList<ToolStripItemDirector> sharedWithLine;

            private MenuActions quickActions;

            public MeetingHeader(MeetingClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.Caption;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    if (firstLineIcon == null)
                    {
                        firstLineIcon = UIProxyIconsLibrary.Instance.GetIcon(element.IconID);
                    }
                    return firstLineIcon;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // Returns the cached line first. A MinValue received date returns null
                    // uncached, so the check repeats until a line is built.
                    if(infoLine != null) return infoLine;
                    if (element.RecievedDate.Equals(DateTime.MinValue))
                        return null;
                    // Only the date parts are compared, so times are ignored. A meeting that
                    // starts and ends on the same day shows "<date> <start time> - <end time>". A
                    // meeting spanning days shows "<start date> - <end date>".
                    return element.StartDate.Date.CompareTo(element.EndDate.Date) == 0 ?
                        infoLine = FactoryToolStripItemDirector.FromStrings(
                        string.Format("{0} {1} - {2}", element.StartDate.ToShortDateString(), element.StartDate.ToShortTimeString(), element.EndDate.ToShortTimeString()))
                        :
                        infoLine =
                        FactoryToolStripItemDirector.FromStrings(
                        string.Format("{0} - {1}", element.StartDate.ToShortDateString(), element.EndDate.ToShortDateString()));
                }
            }

            public override string MoreInfoLine
            {
                get
                {
                    // FirstLine already shows the caption. Here the same caption is repeated, with
                    // "No Subject" when it is empty.
                    return string.IsNullOrEmpty(element.Caption) ? "No Subject" : element.Caption;
                }
            }

            public override bool MoreInfoLineIsLink
            {
                get
                {
                    return !string.IsNullOrEmpty(ShadowWorkspaceUrl);
                }
            }

            private string ShadowWorkspaceUrl
            {
                get
                {
                    // Looks up the discussions URL for a positive ShadowOf and caches it only when
                    // it is non-empty, the same as for tasks.
                    if (element.ShadowOf > 0 && string.IsNullOrEmpty(shadowWorkspaceUrl))
                    {
                        shadowWorkspaceUrl = Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ShadowOf);
                    }
                    return shadowWorkspaceUrl;
                }
            }

            public override void MoreInfoLinkAction()
            {
                if (element.ShadowOf > 0)
                {
                    // Starts the shadow URL when ShadowOf is positive. Otherwise the click does
                    // nothing.
                    ProcessAssistant.Instance.Start(ShadowWorkspaceUrl);
                }
            }

            public override Image Photo
            {
                get
                {
                    return photo ??
                           (photo =
                            PicturesCache.Instance.GetPicture(element.PictureID) ??
                            Resources.SidebarHeader_contact);
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    var tags = new List<ITag>();
                    if (element.Tags != null)
                    {
                        tags.AddRange(element.Tags);
                    }
                    if (element.ShareWith != null)
                    {
                        tags.AddRange(element.ShareWith.FindAll(shareWith => shareWith is ITag).ConvertAll(tag => tag as ITag));
                    }
                    return tags;
                }
            }

            public override IList<ToolStripItemDirector> SharedWithLine
            {
                get
                {
                    // Meetings never show a shared-with line.
                    return null;
                }
            }

            public override void FirstLineAction()
            {
                if (UIFacade.SideBarCreated) UIFacade.DrillDown(element.Sender);
            }

            public override MenuActions QuickActions
            {
                get
                {
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }

            public override bool Shared
            {
                get
                {
                    return element.Shared;
                }
            }
        }

        /// <summary>
        /// Header for a document. The subject line is the document name, and the link action
        /// depends on whether the document shadows a workspace, is a link or video, or is an
        /// ordinary file.
        /// </summary>
        private class DocumentHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    return element.SenderID;
                }
            }

            private readonly BaseDocumentClass element;

            private Image firstLineIcon;

            private IList<ToolStripItemDirector> infoLine;

            private string shadowWorkspaceUrl;

            private Image photo;

            private MenuActions quickActions;

            public DocumentHeader(BaseDocumentClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.SenderName;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    if (firstLineIcon == null)
                    {
                        firstLineIcon = UIProxyIconsLibrary.Instance.GetIcon(element.IconID);
                    }
                    return firstLineIcon;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // Built once from the received timestamp and cached. There is no MinValue
                    // guard here, unlike tasks and meetings.
                    return infoLine ?? (infoLine = FactoryToolStripItemDirector.FromStrings(
                         string.Format("{0} {1}", element.RecievedDate.ToShortDateString(), element.RecievedDate.ToShortTimeString())));
                }
            }

            public override bool MoreInfoLineIsLink
            {
                get
                {
                    // Reading this property may trigger the Tagging lookup through
                    // ShadowWorkspaceUrl.
                    return !string.IsNullOrEmpty(ShadowWorkspaceUrl);
                }
            }

            private string ShadowWorkspaceUrl
            {
                get
                {
                    // The lookup is skipped once a non-empty URL is cached or when ShadowOf is not
                    // positive.
                    if (element.ShadowOf > 0 && string.IsNullOrEmpty(shadowWorkspaceUrl))
                    {
                        shadowWorkspaceUrl = Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ShadowOf);
                    }
                    return shadowWorkspaceUrl;
                }
            }

            public override void MoreInfoLinkAction()
            {
                // The order matters: a shadow workspace URL wins first. Ordinary files are then
                // opened externally. Only links and videos reach the last branch, which starts the
                // document name itself as the process target.
                if (element.ShadowOf > 0)
                {
                    ProcessAssistant.Instance.Start(ShadowWorkspaceUrl);
                }
                else if (!UIConfigurationProxy.IsLinkOrVideo(element))
                {
                    ExternalOpenVisitorManager.ExternalOpen(element);
                }
                else ProcessAssistant.Instance.Start(MoreInfoLine);
            }

            public override string MoreInfoLine
            {
                get
                {
                    // The document name is returned as-is, with no "No Subject" style fallback.
                    return element.DocumentName;
                }
            }

            public override Image Photo
            {
                get
                {
                    return photo ??
                           (photo =
                            PicturesCache.Instance.GetPicture(element.PictureID) ??
                            Resources.SidebarHeader_contact);
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    // Documents that cannot be added to a workspace return null instead of an
                    // empty list, so the tags line can be told apart from "no tags".
                    if (!element.CanBeAddedToWorkspace) return null;
                    var tags = new List<ITag>();
                    if (element.Tags != null)
                    {
                        tags.AddRange(element.Tags);
                    }
                    if (element.ShareWith != null)
                    {
                        tags.AddRange(element.ShareWith.FindAll(shareWith => shareWith is ITag).ConvertAll(tag => tag as ITag));
                    }
                    return tags;
                }
            }

            public override IList<ToolStripItemDirector> SharedWithLine { get { return null; } }

            public override void FirstLineAction()
            {
                // Drill-down to the sender happens only after the side bar has been created.
                if (UIFacade.SideBarCreated) UIFacade.DrillDown(element.Sender);
            }

            public override MenuActions QuickActions
            {
                get
                {
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }

            public override bool Shared
            {
                get
                {
                    return element.Shared;
                }
            }
        }

        /// <summary>
        /// Header for a contact. It shows the contact's emails, phone numbers and a fixed picture.
        /// Its share line lists the non-contact entries, and its label reports whether there are
        /// any. The first line opens the contact externally.
        /// </summary>
        private class ContactHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    return element.SenderID;
                }
            }

            private readonly ContactClass element;

            private IList<ToolStripItemDirector> infoLine;

            private Image photo;

            private IList<ToolStripItemDirector> sharedWithLine;

            private MenuActions quickActions;

            public ContactHeader(ContactClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.Caption;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    return null;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // The email addresses are copied to an array and turned into directors once,
                    // then cached.
                    return infoLine ??
                           (infoLine =
                            FactoryToolStripItemDirector.FromEmails(element.EmailAddresses.ToArray()));
                }
            }

            public override string MoreInfoLine
            {
                get
                {
                    // Work phone and mobile are joined by one space. When both are empty, the line
                    // is a single space.
                    return string.Format("{0} {1}", element.Workphone, element.Mobile);
                }
            }

            public override Image Photo
            {
                get
                {
                    // Always the default contact picture. The cache field only stores that
                    // resource after the first get.
                    return photo ?? (photo = Resources.SidebarHeader_contact);
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    // Contacts that cannot join a workspace get null. Otherwise only their own
                    // tags are listed, and share entries are not merged in as they are for content
                    // items.
                    if (!element.CanAddToWorkspace()) return null;
                    var tags = new List<ITag>();
                    if (element.Tags != null)
                    {
                        tags.AddRange(element.Tags);
                    }
                    return tags;
                }
            }

            public override string ShareWithLabel
            {
                get
                {
                    // Reads SharedWithLine, which builds and caches the line on first use. Any
                    // non-empty list gives "Member of:". Null or empty, including a null share
                    // list, gives "Not member of any workspace.".
                    return (SharedWithLine!=null && SharedWithLine.Count > 0)? "Member of:" : "Not member of any workspace.";
                }
            }

            public override IList<ToolStripItemDirector> SharedWithLine
            {
                get
                {
                    // Keeps the entries that are not contacts, the opposite of the email
                    // filter. The result is cached on first get, and ShareWithLabel reads it too.
                    if (element.ShareWith == null) return null;
                    return sharedWithLine ??
                           (sharedWithLine =
                            FactoryToolStripItemDirector.FromDrillables(UIFacade.SideBar,
                                                                        element.ShareWith.FindAll(
                                                                            workspace =>
                                                                            workspace.ObjectID != (long)SystemObjects.Contacts).ToArray()));
                }
            }

            public override void FirstLineAction()
            {
                // Opens the contact through the external-open visitor. There is no side bar guard
                // here.
                ExternalOpenVisitorManager.ExternalOpen(element);
            }

            public override MenuActions QuickActions
            {
                get
                {
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }
        }

        /// <summary>
        /// Header for a category. It uses a fixed business-unit picture, its description as both
        /// info and subject lines, and every share entry as a drillable. Its first-line click does
        /// nothing.
        /// </summary>
        private class CategoryHeader : SideBarHeaderItemFormat
        {
            /// <summary>
            /// Gets the immutable sender ID
            /// </summary>
            public override long SenderID
            {
                get
                {
                    // The category's CreatorID serves as the sender ID.
                    return element.CreatorID;
                }
            }

            private readonly CategoryClass element;

            private IList<ToolStripItemDirector> infoLine;

            private MenuActions quickActions;

            public CategoryHeader(CategoryClass element)
            {
                this.element = element;
            }

            public override string FirstLine
            {
                get
                {
                    return element.Caption;
                }
            }

            public override Image FirstLineIcon
            {
                get
                {
                    return null;
                }
            }

            public override IList<ToolStripItemDirector> InfoLine
            {
                get
                {
                    // The description is cached as the info line without an empty fallback.
                    // MoreInfoLine below applies its own fallback.
                    return infoLine ?? (infoLine = FactoryToolStripItemDirector.FromStrings(element.Description));
                }
            }

            public override System.Drawing.FontStyle MoreInfoLineStyle
            {
                get
                {
                    return FontStyle.Regular;
                }
            }

            public override string MoreInfoLine
            {
                get
                {
                    // An empty or null description shows "No Description.".
                    return string.IsNullOrEmpty(element.Description) ? "No Description." : element.Description;
                }
            }

            public override Image Photo
            {
                get
                {
                    return Resources.icon_business_unit_big;
                }
            }

            public override List<ITag> TagsLine
            {
                get
                {
                    return null;
                }
            }

            public override IList<ToolStripItemDirector> SharedWithLine
            {
                get
                {
                    // A new list is made on each get and the result is not cached. All share
                    // entries are kept unfiltered, and an empty or null share list gives null.
                    var items = new List<IShareWith>();
                    if (element.ShareWith != null) items.AddRange(element.ShareWith);
                    return items.Count > 0 ? FactoryToolStripItemDirector.FromDrillables(UIFacade.SideBar,
                        items.ToArray()) : null;
                }
            }

            /// <summary>
            /// Clicking the first line of a category has no effect.
            /// </summary>
            public override void FirstLineAction()
            {
            }

            /// <summary>
            /// Marks categories as not being content objects, unlike the other headers, which keep
            /// the base value.
            /// </summary>
            public override bool IsContentObject { get { return false; } }

            public override MenuActions QuickActions
            {
                get
                {
                    // Quick actions are built from the category on first get and reused
                    // afterwards.
                    return quickActions ?? (quickActions = QuickActionsVisitorManager.Convert(element, UIFacade));
                }
            }
        }

    }
}
