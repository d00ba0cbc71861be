using System.Drawing;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Properties;
using QuariVia.Data;
using QuariVia.Drivers;

namespace AlriTia.Data.Menus
{
    #region Menus

    /// <summary>
    /// Context menus of a contact: open the contact's page, follow, show it in the side bar.
    /// </summary>
    internal class ContactMenu : BaseContentMenu
    {
        private readonly ContactClass element;

        private ContactMenu(ContactClass element, UIFacade uiFacade)
            : base(element, uiFacade)
        {
            this.element = element;
        }

        protected MenuAction OpenContactPageAction
        {
            get
            {
                Bitmap transparentIcon = new Bitmap(1, 1);
                transparentIcon.MakeTransparent(Color.Magenta);
                return new MenuAction("Open Contact", transparentIcon, OpenContactPage);
            }
        }

        public void OpenContactPage()
        {
            LocalDriversEngine.Instance.OpenContactPage(element.ID);
        }

        public class SideBarMenu : ContactMenu
        {
            public SideBarMenu(ContactClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
                AddMenuAction(OpenContactPageAction);
                AddMenuAction(FollowAction);
                AddMenuAction(UnfollowAction);
                AddMenuAction(DrillDownAction);
            }
        }

        public class WallMenu : ContactMenu
        {
            public WallMenu(ContactClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
                AddMenuAction(OpenContactPageAction);
                AddMenuAction(FollowAction);
                AddMenuAction(UnfollowAction);
                AddMenuAction(ShowInSidebarAction);
            }
        }

        public class NavigationMenu : ContactMenu
        {
            public NavigationMenu(ContactClass element, UIFacade uiFacade)
                : base(element, uiFacade)
            {
                AddMenuAction(OpenContactPageAction);
            }
        }

        #endregion

        #region Quick Access Menus

        public class ContactQuickActions : MenuActions
        {
            public ContactQuickActions(ContactClass element)
            {
                AddMenuAction(new MenuAction("Open", Resources.actions_menu_preview,
                    () => LocalDriversEngine.Instance.OpenContactPage(element.ID)));
                AddSeparator();
            }
        }

        #endregion
    }
}
