/*
 * Builds the context menus for a meeting element. The private constructor means only the nested
 * menus can derive from it; each passes the element and facade to the base and then adds its
 * actions in display order. SideBarMenu and WallMenu share the open, follow, workspace, quicktag
 * and completion entries and both end with a separator and Delete. The sidebar adds drill-down,
 * while the wall adds show-in-sidebar and discussion, comment and reply entries.
 * MeetingQuickActions is a separate action list whose Open entry goes through
 * ExternalOpenVisitorManager.
 */
using System.Windows.Forms;

using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Properties;

namespace AlriTia.Data.Menus
{
    class MeetingMenu : BaseContentMenu
    {
        /// <summary>
        /// Holds the element typed as MeetingClass; the base constructor receives the same
        /// instance.
        /// </summary>
        readonly MeetingClass element;
        /// <summary>
        /// Private, so only the nested menu classes below can create or extend a MeetingMenu.
        /// </summary>
        private MeetingMenu(MeetingClass element,UIFacade uiFacade)
            : base(element, uiFacade)
        {
            this.element = element;
        }


        #region Submenus class
        public class SideBarMenu : MeetingMenu
        {
            public SideBarMenu(MeetingClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
                // A 1x1 bitmap with magenta set as its transparent color is used as the image for
                // the Open Meeting entry.
                var dummy = new System.Drawing.Bitmap(1, 1);
                dummy.MakeTransparent(System.Drawing.Color.Magenta);
                // Entries appear in the order they are added, so the sequence of calls here is the
                // menu layout.
                AddMenuAction(new MenuAction("Open Meeting", dummy, OpenExternal));
                AddMenuAction(FollowAction);
                AddMenuAction(UnfollowAction);
                AddMenuAction(AddToWorkspaceAction);
                // The quicktag submenu sits between the workspace entry and the completion
                // entries.
                AddQuicktagSubMenuAction();
                AddMenuAction(MarkAsCompletedAction);
                AddMenuAction(MarkAsNotCompletedAction);
                // Drill-down is specific to the sidebar menu; the wall menu offers show-in-sidebar
                // in this position.
                AddMenuAction(DrillDownAction);
                AddSeparator();
                AddMenuAction(DeleteAction);
            }
        }

        public class WallMenu : MeetingMenu
        {
            public WallMenu(MeetingClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
                var dummy = new System.Drawing.Bitmap(1, 1);
                dummy.MakeTransparent(System.Drawing.Color.Magenta);
                AddMenuAction(new MenuAction("Open Meeting", dummy, OpenExternal));
                AddMenuAction(FollowAction);
                AddMenuAction(UnfollowAction);
                AddMenuAction(AddToWorkspaceAction);
                AddQuicktagSubMenuAction();
                AddMenuAction(MarkAsCompletedAction);
                AddMenuAction(MarkAsNotCompletedAction);
                AddMenuAction(ShowInSidebarAction);
                AddSeparator();
                AddMenuAction(CreateNewDiscussionAction);
                AddMenuAction(CommentAction);
                AddMenuAction(ReplyToSenderAction);
                AddSeparator();
                AddMenuAction(DeleteAction);
            }
        }
        #endregion
        #region QuickMenu
        /// <summary>
        /// Derives from MenuActions rather than MeetingMenu, so it carries none of the base content
        /// menu actions.
        /// </summary>
        internal class MeetingQuickActions : MenuActions
        {
            public MeetingQuickActions(MeetingClass element)
            {
                // The lambda captures the element, so the external open runs only when the entry
                // is invoked.
                AddMenuAction(new MenuAction("Open", Resources.actions_menu_preview, () => ExternalOpenVisitorManager.ExternalOpen(element)));
                AddSeparator();
            }
        }
        #endregion
    }
}
