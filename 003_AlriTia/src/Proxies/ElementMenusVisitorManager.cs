/*
 * Builds the side-bar menu for an element by double dispatch. Convert hands the element a manager
 * whose receiver lambda captures the result, and the element calls back the Visit overload for its
 * own type. That overload creates the matching menu with the stored UIFacade. Comments and
 * sub-discussions reuse the menu of their source item by calling Convert again, and thin contacts
 * are loaded as full contacts first. SideBarMenuProxy exposes this through IMenuVisitorProxy and
 * holds the facade it passes to Convert.
 */
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Data.Menus.CategoryMenu;
using static AlriTia.Data.Menus.ContactMenu;
using static AlriTia.Data.Menus.DocumentMenu;
using static AlriTia.Data.Menus.EmailMenu;
using static AlriTia.Data.Menus.MeetingMenu;
using static AlriTia.Data.Menus.TagMenu;
using static AlriTia.Data.Menus.TaskMenu;
using AlriTia.Extra;
using AlriTia.Properties;
using System;
using System.Reflection;
using AlriTia.Auxilliary;


namespace AlriTia.Proxies
{
    /// <summary>
    /// This class is the basic element visitor manager. The element menus are built by visitor manager using this class.
    /// </summary>
	[UsingUIFacade(true)]
    public class ElementMenusVisitorManager : IElementVisitorManager
    {
        /// <summary>
        /// Callback that each Visit overload hands its finished menu to; in Convert it writes into
        /// a local variable.
        /// </summary>
        private readonly Action<MenuActions> reciever;
        public UIFacade UIFacade { get; set; }
        private ElementMenusVisitorManager(Action<MenuActions> recieverMethod, UIFacade uiFacade)
        {
            this.UIFacade = uiFacade;
            this.reciever = recieverMethod;
        }
        public static ElementMenusVisitorManager Visit(Action<MenuActions> recieverMethod, UIFacade uiFacade)
        {

            return new ElementMenusVisitorManager(recieverMethod, uiFacade);
        }


        /// <summary>
        /// Returns null for a null host. Otherwise the result is the last menu the receiver got
        /// during host.Visit, so a host that does not call back before returning yields null.
        /// </summary>
        public static MenuActions Convert(IElementVisitorHost host, UIFacade uiFacade)
        {
            if (host == null) return null;
            MenuActions item = null;
            host.Visit(ElementMenusVisitorManager.Visit(obj => item = obj, uiFacade));
            return item;
        }
        public void Visit(EmailClass element)
        {
            this.reciever(new AlriTia.Data.Menus.EmailMenu.SideBarMenu(element, this.UIFacade));
        }

        public void Visit(BaseDocumentClass element)
        {
            this.reciever(new AlriTia.Data.Menus.DocumentMenu.SideBarMenu(element, this.UIFacade));
        }

        public void Visit(MeetingClass element)
        {
            this.reciever(new AlriTia.Data.Menus.MeetingMenu.SideBarMenu(element, this.UIFacade));
        }

        public void Visit(TagClass element)
        {
            this.reciever(new AlriTia.Data.Menus.TagMenu.SideBarMenu(element, this.UIFacade));
        }

        public void Visit(ContactClass element)
        {
            this.reciever(new AlriTia.Data.Menus.ContactMenu.SideBarMenu(element, this.UIFacade));
        }

        /// <summary>
        /// Loads the full contact for this ID through ElementsFactory and sends it back into Visit,
        /// so a thin contact gets the same menu as the full contact.
        /// </summary>
        public void Visit(ThinContactClass element)
        {
            Visit(ElementsFactory.Instance.GenerateContact(element.ID));
        }

        /// <summary>
        /// A comment has no menu of its own: it gets the side-bar menu of its source item, or null
        /// when that item is null, because Convert returns null for a null host.
        /// </summary>
        public void Visit(CommentClass element)
        {
            this.reciever(ElementMenusVisitorManager.Convert(element.SourceItem, this.UIFacade));
        }

        public void Visit(NotificationClass notificationClass)
        {
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
        }

        public void Visit(SubDiscussionClass element)
        {
            this.reciever(ElementMenusVisitorManager.Convert(element.SourceItem, this.UIFacade));
        }

        public void Visit(TaskClass element)
        {
            this.reciever(new AlriTia.Data.Menus.TaskMenu.SideBarMenu(element, this.UIFacade));
        }

        /// <summary>
        /// A category uses the CategoryMenu type itself rather than a nested SideBarMenu like the
        /// other types.
        /// </summary>
        public void Visit(CategoryClass categoryClass)
        {
            this.reciever(new AlriTia.Data.Menus.CategoryMenu(categoryClass, this.UIFacade));
        }

        /// <summary>
        /// The proxy class to return ElementVisitor menus.
        /// </summary>
		[UsingUIFacade(true)]
		internal class SideBarMenuProxy : IMenuVisitorProxy, IUseUIFacade
		{
			public UIFacade UIFacade { get; set; }

			/// <summary>
			/// Replaces the facade that later GenerateMenu calls pass to Convert.
			/// </summary>
			public void SetUIFacade(UIFacade facade)
			{
				UIFacade = facade;
			}

			public SideBarMenuProxy(UIFacade uiFacade)
			{
				this.UIFacade = uiFacade;
			}

            public MenuActions GenerateMenu(IElementVisitorHost element)
            {
                return Convert(element, this.UIFacade);
            }

            public MenuActions EnhanceMenu(IElementVisitorHost element, MenuActions actions, IBaseData owner)
            {
                return actions; // Side bar menu should be unenhanced.
            }
		}
    }
}
