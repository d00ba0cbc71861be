/*
 * Builds the context-menu entries for one content element and carries out what each entry does.
 * Each action property creates a new MenuAction every time it is read, bundling a label, an icon,
 * a handler and, for some, an enabling condition or a submenu. Handlers forward the stored element
 * to shared services such as Tagging, General, SideBarAssistant and the UIFacade. The nested
 * QuickTagSubMenu lists the user's starred tags as one-click tagging entries and disables the ones
 * the element already has.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Drivers;
using QuariVia.Extentions;
using AlriTia.Proxies;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Data.Menus;
using static AlriTia.Extra.More;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia.Extra;

namespace AlriTia.Data.Menus.Abstracts
{
    [UsingUIFacade(true)]
    public abstract class BaseContentMenu : MenuActions
    {
        /// <summary>
        /// The single content item every action and handler targets. Condition lambdas capture it
        /// and read its state when they are evaluated, not when the action is built.
        /// </summary>
        private readonly BaseContentClass element;

        public UIFacade UIFacade { get; private set; }

        public AlriTia.SideBar.ISideBarControl SideBar
        {
            get { return UIFacade.SideBar; }
        }

        protected BaseContentMenu(BaseContentClass element, UIFacade uiFacade)
        {
            this.UIFacade = uiFacade;
            this.element = element;
        }

        protected MenuAction FollowAction
        {
            get
            {
                return null;
            }
        }
        protected MenuAction UnfollowAction
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Enabled only when the element has a nonzero SenderID and UIConfigurationProxy.IsItMe
        /// says that sender is not the current user. Magenta is made transparent on each read
        /// before the bitmap is handed to the action.
        /// </summary>
        protected MenuAction ReplyToSenderAction
        {
            get
            {
                Bitmap bmp =
                   Properties.Resources.PersonalComment_normal;
                bmp.MakeTransparent(Color.Magenta);

                return new MenuAction("Personal Comment",
                                      bmp,
                                      ReplyToSender,
                                      () => element.SenderID != 0 && !UIConfigurationProxy.IsItMe(element.SenderID));
            }
        }

        /// <summary>
        /// A blank 1x1 bitmap serves as the icon. The entry's content comes from a
        /// CreateDiscussionSubMenu built for the same element, which adds no actions of its own.
        /// </summary>
        protected MenuAction CreateNewDiscussionAction
        {
            get
            {
                Bitmap bitmap = new Bitmap(1, 1);

                return new MenuAction("Create new discussion",
                                      bitmap,
                                      DrillDown,
                                      new CreateDiscussionSubMenu(element, UIFacade));
            }
        }

        /// <summary>
        /// Returns null when the facade has no side bar. The condition compares strings[0] with
        /// HeaderMenu, so whoever evaluates it must pass an array with at least one element.
        /// </summary>
        protected MenuAction ShowInSidebarAction
        {
            get
            {
                if (SideBar == null)
                    return null;

                Bitmap bmp =
                    Properties.Resources.actions_menu_drilldown;
                bmp.MakeTransparent(Color.Magenta);

                return new MenuAction("Show in Context Bar",
                                      bmp,
                                      DrillDown,
                                      strings => strings[0] != HeaderMenu
                    );
            }
        }

        /// <summary>
        /// Matches ShowInSidebarAction in icon, handler and condition, and differs only in its
        /// label.
        /// </summary>
        protected MenuAction DrillDownAction
        {
            get
            {
                if (SideBar == null)
                    return null;

                Bitmap bmp =
                    Properties.Resources.actions_menu_drilldown;
                bmp.MakeTransparent(Color.Magenta);

                return new MenuAction("Drill Down",
                                      bmp,
                                      DrillDown,
                                      strings => strings[0] != HeaderMenu
                    );
            }
        }

        protected MenuAction CommentAction
        {
            get
            {
                Bitmap bmp =
                    Properties.Resources.Comment_normal;
                bmp.MakeTransparent(Color.Magenta);

                return new MenuAction("Comment",
                                      bmp,
                                      WriteComment);
            }
        }

        protected MenuAction DeleteAction
        {
            get
            {
                Bitmap bmp =
                    Properties.Resources.actions_menu_delete;
                bmp.MakeTransparent(Color.Magenta);

                return new MenuAction("Delete",
                                      bmp,
                                      Delete);
            }
        }

        /// <summary>
        /// The conditions here and in MarkAsNotCompletedAction are opposites, so for any Completed
        /// value exactly one of the two applies.
        /// </summary>
        protected MenuAction MarkAsCompletedAction
        {
            get
            {
                return new MenuAction("Mark as Completed",
                                      Properties.Resources.WallItemCompleted,
                                      MarkAsCompleted,
                                      () => !element.Completed);
            }
        }

        protected MenuAction MarkAsNotCompletedAction
        {
            get
            {
                return new MenuAction("Mark as Not Completed",
                                      new Bitmap(1, 1),
                                      MarkAsNotComplete,
                                      () => element.Completed);
            }
        }

        /// <summary>
        /// A multi-target action. Tag handles the single element, and TagMultipleItems receives the
        /// collected parameters. Setting Param to the element lets ContextMenusManager gather the
        /// parameters of every merged menu into one entry.
        /// </summary>
        protected MenuAction AddToWorkspaceAction
        {
            get
            {
                Bitmap bmp =
                    Properties.Resources.actions_menu_tag;
                bmp.MakeTransparent(Color.Magenta);

                var actionMulti = new MenuActionMulti("Add to workspace",
                    bmp,
                    Tag, TagMultipleItems
                    );
                actionMulti.Param = element;


                return actionMulti;
            }
        }

        protected MenuAction OpenOnlineAction
        {
            get
            {
                Bitmap bmp = new Bitmap(1, 1);
                bmp.MakeTransparent(Color.Magenta);

                return new MenuAction("Open Contact Web Page",
                                      bmp,
                                      OpenOnline);
            }
        }

        void OpenOnline()
        {
            LocalDriversEngine.Instance.OpenContactPage(element.ID);
        }

        /// <summary>
        /// Registered just-in-time, so QuickTagSubMenuAction is only evaluated when
        /// ContextMenusManager generates the menu and calls its JIT method. The starred-tag lookup
        /// in the QuickTagSubMenu constructor therefore runs at menu generation, not at
        /// registration.
        /// </summary>
        protected void AddQuicktagSubMenuAction()
        {
            AddMenuActionJIT(QuickTagSubMenuAction);
        }

        /// <summary>
        /// The entry's own handler does nothing, because the work happens in the submenu entries.
        /// The entry appears only when HasFollowedWorkspaces returns true.
        /// </summary>
        private MenuAction QuickTagSubMenuAction
        {
            get
            {
                Image icon = Properties.Resources.QuickTagSmall;
                return new MenuAction("Add to Followed Workspace"
                    , icon
                    , AlriTia.Extra.More.Generics.Nop
                    , HasFollowedWorkspaces
                    , new QuickTagSubMenu(element, UIFacade));
            }
        }

        /// <summary>
        /// Ignores its string arguments and checks only whether any followed workspaces exist.
        /// </summary>
        static bool HasFollowedWorkspaces(string[] strings)
        {
            return MoreQuameLia.Data.HasFollowedWorkspaces();
        }

        /// <summary>
        /// Adds one entry per starred tag, in the order GetStarredTags returns them.
        /// </summary>
        public class QuickTagSubMenu : BaseContentMenu
        {
            public QuickTagSubMenu(BaseContentClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
                List<ITag> userTags = new List<ITag>();

                userTags.AddRange(Tagging.Instance.GetStarredTags().ToArray());

                // Covers both a null and an empty Tags list, so the per-tag lookup below runs only
                // when there is something to search.
                bool elementAlreadyHasTags = element.Tags != null &&
                                             element.Tags.Count > 0;

                foreach (var userTag in userTags)
                {
                    var menuAction = QuickTagItemAction(userTag);

                    if (elementAlreadyHasTags)
                    {
                        bool foundTag =
                            element.Tags.Exists(existingTag => userTag.ID == existingTag.ID);

                        // Tags are matched by ID. For example, a starred tag "Design" that is
                        // already on the element is disabled and shown as "Design(already
                        // tagged)", with no space before the suffix.
                        menuAction.Enabled = !foundTag;

                        if (foundTag)
                            menuAction.Label += "(already tagged)";
                    }

                    AddMenuAction(menuAction);
                }
            }

            /// <summary>
            /// Available only while TagExists reports no tag with this caption. The label embeds
            /// the caption in quotes.
            /// </summary>
            private MenuAction QuickWorkspaceCreateAction(string caption)
            {
                string label = string.Format("Create Shared Workspace: '{0}'", caption);

                Bitmap bmp =
                    new Bitmap(1, 1);

                return new MenuAction(label,
                                      bmp,
                                      CreateQuickWorkspace,
                                      () => !Tagging.Instance.TagExists(caption, false));
            }


            /// <summary>
            /// Uses the same availability rule as QuickWorkspaceCreateAction, with a different
            /// label and handler.
            /// </summary>
            protected MenuAction QuickTagCreateAction(string caption)
            {
                string label = string.Format("Create Workspace: '{0}'", caption);

                Bitmap bmp =
                    new Bitmap(1, 1);

                return new MenuAction(label,
                                      bmp,
                                      CreateQuickTag,
                                      () => !Tagging.Instance.TagExists(caption, false));
            }

            /// <summary>
            /// Each entry's lambda captures its own tag, so clicking it tags the element with
            /// exactly that tag.
            /// </summary>
            protected MenuAction QuickTagItemAction(ITag tag)
            {
                Image icon =
                    UIProxyIconsLibrary.Instance.GetIcon(tag.IconID);

                string label = string.Format("{0}", tag.Caption);

                return new MenuAction(label, icon,
                                      () => QuickTag(tag));
            }

            void QuickTag(ITag tag)
            {
                Tagging.Instance.Tag(element.ObjectID, element.ID, tag);
            }

            void CreateQuickWorkspace()
            {
                _CreateQuickWorkspace(element);
            }

            /// <summary>
            /// Static, so it can create a workspace topic from any element's ObjectID and ID
            /// without a menu instance.
            /// </summary>
            internal static void _CreateQuickWorkspace(BaseContentClass element)
            {
                Tagging.Instance.CreateWorkspaceTopic(element.ObjectID, element.ID);
            }


            void CreateQuickTag()
            {
                _CreateQuickTag(element);
            }

            /// <summary>
            /// Creates a tag topic from the element's ObjectID, ID, Caption and UID and returns the
            /// resulting TagClass.
            /// </summary>
            internal static TagClass _CreateQuickTag(BaseContentClass element)
            {
                return Tagging.Instance.CreateTagTopic(element.ObjectID, element.ID,
                                                element.Caption, null, element.UID);
            }
        }

        public class CreateDiscussionSubMenu : BaseContentMenu
        {
            public CreateDiscussionSubMenu(BaseContentClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
            }
        }

        public void OpenExternal()
        {
            ExternalOpenVisitorManager.ExternalOpen(element);
        }

        public virtual void Follow()
        {
            Tagging.Instance.DoStar(element, true);
        }

        public virtual void UnFollow()
        {
            Tagging.Instance.DoStar(element, false);
        }

        public void Tag()
        {
            SideBarAssistant.Tag(element, UIFacade);
        }

        /// <summary>
        /// Expects the sender to be a List&lt;object&gt; of targets and silently ignores any other
        /// sender. Exactly one entry is cast to IData and tagged. An empty list, or one with
        /// several entries, goes to NotImplemented with this method's signature.
        /// </summary>
        public void TagMultipleItems(object sender, System.EventArgs e)
        {
            var param = sender as List<object>;
            if (param == null)
                return;

            if (param.Count == 1)
            {
                SideBarAssistant.Tag((IData)param[0], UIFacade);
            }
            else
                MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        /// <summary>
        /// Does nothing until the facade reports that its side bar has been created.
        /// </summary>
        public void DrillDown()
        {
            if (UIFacade.SideBarCreated)
                UIFacade.DrillDown(element);
        }

        public void ReplyToSender()
        { 
        }

        public void MarkAsCompleted()
        {
            General.Instance.MarkComplete(element, true);
        }

        public void MarkAsNotComplete()
        {
            General.Instance.MarkComplete(element, false);
        }

        public void WriteComment()
        {
        }

        /// <summary>
        /// Deletes only when the confirmation dialog, which shows the element's caption, returns
        /// Yes.
        /// </summary>
        public void Delete()
        {
            if (DialogResult.Yes == ConfirmationProxy.DeleteItem(element.Caption))
            {
                General.Instance.DeleteItem(element);
            }

        }
    }
}
