/*
 * Builds the menus shown for a task element. TaskQuickActions holds a single Open entry.
 * SideBarMenu and WallMenu fill themselves in their constructors from actions the base menu
 * exposes. Both variants start with Open Task, follow/unfollow, workspace, quicktag and completion
 * entries, and end with Delete; they differ in between.
 */
using AlriTia.Properties;
using QuariVia.Data;
using AlriTia.Data.Menus.Abstracts;
using QuariVia.Assistants;

namespace AlriTia.Data.Menus {
	class TaskMenu: BaseContentMenu {
		internal class TaskQuickActions : MenuActions {
			public TaskQuickActions(TaskClass element) {
				// Open passes the task to ExternalOpenVisitorManager, and the separator after it
				// ends this short list.
				AddMenuAction(new MenuAction( "Open", Resources.actions_menu_preview, (() => ExternalOpenVisitorManager.ExternalOpen(element)) ));
				AddSeparator();
			}
		}

		public class SideBarMenu: TaskMenu {
			public SideBarMenu(TaskClass element, UIFacade uiFacade) : base(element,uiFacade) {
				// A 1x1 bitmap with magenta made transparent serves as the image for Open Task, so
				// the entry gets an image without a visible icon.
				var transparentBmp = new System.Drawing.Bitmap(1,1);
				transparentBmp.MakeTransparent(System.Drawing.Color.Magenta);
				AddMenuAction(
					new MenuAction(
						"Open Task",
						transparentBmp,
						OpenExternal
					)
				);
				AddMenuAction(FollowAction);
				AddMenuAction(UnfollowAction);
				AddMenuAction(AddToWorkspaceAction);
				AddQuicktagSubMenuAction();

				AddMenuAction(MarkAsCompletedAction);
				AddMenuAction(MarkAsNotCompletedAction);
				// Here the sidebar variant offers drill-down, where the wall variant offers
				// ShowInSidebar and a discussion, comment and reply group.
				AddMenuAction(DrillDownAction);
				AddSeparator();

				AddMenuAction(DeleteAction);
			}
		}
		public class WallMenu: TaskMenu {
			public WallMenu(TaskClass element, UIFacade uiFacade) : base(element,uiFacade) {
				var transparentBmp = new System.Drawing.Bitmap(1,1);
				transparentBmp.MakeTransparent(System.Drawing.Color.Magenta);
				AddMenuAction(
					new MenuAction(
						"Open Task",
						transparentBmp,
						OpenExternal
					)
				);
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

	/// <summary>
	/// The constructor is private, so only code inside TaskMenu, such as the nested SideBarMenu and
	/// WallMenu, can create instances; it keeps its own reference to the element.
	/// </summary>
	TaskMenu(TaskClass element, UIFacade uiFacade): base(element,uiFacade) {
			this.element = element;
		}

		readonly TaskClass element;
	}
}
