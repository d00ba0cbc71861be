/*
 * Builds the context menus for an email item on the side bar and the wall, plus a quick-access
 * menu. The two EmailMenu subclasses add their entries in display order through inherited helpers.
 * Unlike the document menus, they add AddToWorkspace and the quicktag submenu with no condition
 * and have no Save entry.
 */
using System.Drawing;
using AlriTia.Data.Menus.Abstracts;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Properties;

namespace AlriTia.Data.Menus
{
  #region Menus

  internal class EmailMenu : BaseContentMenu
  {
    private readonly EmailClass element;

    /// <summary>
    /// Private, so only the nested SideBarMenu and WallMenu can derive from EmailMenu.
    /// </summary>
    private EmailMenu(EmailClass element, UIFacade uiFacade)
      : base(element, uiFacade)
    {
      this.element = element;
    }

    public class SideBarMenu : EmailMenu
    {
      public SideBarMenu(EmailClass element, UIFacade uiFacade)
        : base(element, uiFacade)
      {
        Bitmap transparentIcon = new Bitmap(1, 1);
        transparentIcon.MakeTransparent(Color.Magenta);

        // The predicate receives a string array and returns false when its first element equals
        // HeaderMenu.
        AddMenuAction(new MenuAction("Open Email", transparentIcon, OpenExternal,strings => strings[0] != HeaderMenu));
        AddMenuAction(FollowAction);
        AddMenuAction(UnfollowAction);
        AddMenuAction(AddToWorkspaceAction);
        AddQuicktagSubMenuAction();
        AddMenuAction(MarkAsCompletedAction);
        AddMenuAction(MarkAsNotCompletedAction);
        AddMenuAction(DrillDownAction);

        AddSeparator();

        AddMenuAction(DeleteAction);

      }
    }

    public class WallMenu : EmailMenu
    {
      public WallMenu(EmailClass element, UIFacade uiFacade)
        : base(element, uiFacade)
      {
        Bitmap transparentIcon = new Bitmap(1, 1);
        transparentIcon.MakeTransparent(Color.Magenta);

        AddMenuAction(new MenuAction("Open Email", transparentIcon, OpenExternal, strings => strings[0] != HeaderMenu));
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

    #region Quick Access Menus

        /// <summary>
        /// Derives from MenuActions rather than EmailMenu, so it needs no UIFacade; its one Open
        /// entry hands the email to ExternalOpenVisitorManager.ExternalOpen.
        /// </summary>
        public class EmailQuickActions : MenuActions
        {
            public EmailQuickActions(EmailClass element)
      {
                AddMenuAction(new MenuAction("Open", Resources.actions_menu_preview, () => ExternalOpenVisitorManager.ExternalOpen( element)));
        AddSeparator();
      }
    }

    #endregion
  }
}
