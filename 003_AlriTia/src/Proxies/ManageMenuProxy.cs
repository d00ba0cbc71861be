/*
 * Builds the management menu for an element and can then extend it. ManageMenusVisitorManager uses
 * the same double dispatch as the other menu managers: Convert passes the element a manager whose
 * receiver lambda stores the result. The Visit overload for the element's type then creates a
 * WallMenu, or a ManageMenu for tags and categories. ManageMenuProxy.GenerateMenu runs that step.
 * Its EnhanceMenu runs a second pass through ManageEnhancedMenusVisitorManager, which returns the
 * given actions unchanged for every type except tags, where it can add a Remove entry tied to the
 * owner.
 */
using System.Drawing;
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
	public class ManageMenusVisitorManager : IElementVisitorManager
	{
		private readonly Action<MenuActions> reciever;
		public UIFacade UIFacade { get; set; }

		private ManageMenusVisitorManager(Action<MenuActions> recieverMethod, UIFacade uiFacade)
		{
			this.UIFacade = uiFacade;
			reciever = recieverMethod;
		}

		public static ManageMenusVisitorManager Visit(Action<MenuActions> recieverMethod, UIFacade uiFacade)
		{
			return new ManageMenusVisitorManager(recieverMethod, uiFacade);
		}

		/// <summary>
		/// host must not be null, since host.Visit is called directly. item stays null unless one
		/// of the overloads is called before host.Visit returns.
		/// </summary>
		public static MenuActions Convert(IElementVisitorHost host, UIFacade uiFacade)
		{
			MenuActions item = null;
			host.Visit(Visit(obj => item = obj, uiFacade));
			return item;
		}

		public void Visit(EmailClass element)
		{
			reciever(new AlriTia.Data.Menus.EmailMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(BaseDocumentClass element)
		{
			reciever(new AlriTia.Data.Menus.DocumentMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(MeetingClass element)
		{
			reciever(new AlriTia.Data.Menus.MeetingMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(TagClass element)
		{
			reciever(new AlriTia.Data.Menus.TagMenu.ManageMenu(element, this.UIFacade));
		}

		public void Visit(ContactClass element)
		{
			reciever(new AlriTia.Data.Menus.ContactMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(ThinContactClass element)
		{
            Visit(ElementsFactory.Instance.GenerateContact(element.ID));
		}

		/// <summary>
		/// A comment takes the management menu of its source item.
		/// </summary>
		public void Visit(CommentClass element)
		{
			reciever(Convert(element.SourceItem, this.UIFacade));
		}

		public void Visit(NotificationClass notificationClass)
		{
			MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// A sub-discussion reuses its source item's menu but removes the two completion entries by
		/// label before passing it on, so these actions are not offered for sub-discussions.
		/// </summary>
		public void Visit(SubDiscussionClass element)
		{
			MenuActions sourceMenu = Convert(element.SourceItem, this.UIFacade);

			sourceMenu.Actions.Remove("Mark as Completed");
			sourceMenu.Actions.Remove("Mark as Not Completed");

			reciever(sourceMenu);
		}

		public void Visit(TaskClass element)
		{
			reciever(new AlriTia.Data.Menus.TaskMenu.WallMenu(element, this.UIFacade));
		}

		/// <summary>
		/// The category management menu is built from the category alone, without the facade.
		/// </summary>
		public void Visit(CategoryClass category)
		{
			reciever(new AlriTia.Data.Menus.CategoryMenu.ManageMenu(category));
		}

		/// <summary>
		/// The proxy class to return ElementVisitor menus.
		/// </summary>
		public class ManageMenuProxy : IMenuVisitorProxy
		{
			public UIFacade UIFacade { get; set; }

			public void SetUIFacade(UIFacade facade)
			{
				UIFacade = facade;
			}

            public ManageMenuProxy(UIFacade uiFacade)
			{
				this.UIFacade = uiFacade;
			}

			public MenuActions GenerateMenu(IElementVisitorHost element)
			{
                return Convert(element, this.UIFacade);
			}

			/// <summary>
			/// Second pass after GenerateMenu: actions is the menu to extend, and owner is the item
			/// a tag would be removed from.
			/// </summary>
			public MenuActions EnhanceMenu(IElementVisitorHost element, MenuActions actions, IBaseData owner)
			{
				return ManageEnhancedMenusVisitorManager.Convert(element, actions, owner);
			}
		}
	}

	/// <summary>
	/// This class is the basic element visitor manager. The element menus are built by visitor manager using this class.
	/// </summary>
    internal class ManageEnhancedMenusVisitorManager : IElementVisitorManager
	{
		private readonly Action<MenuActions> reciever;
		/// <summary>
		/// Menu being extended. The same instance goes to the receiver after any change, so callers
		/// see the edit on the object they passed in.
		/// </summary>
		private readonly MenuActions actions;
		private readonly IBaseData owner;


		private ManageEnhancedMenusVisitorManager(Action<MenuActions> recieverMethod, MenuActions actions, IBaseData owner)
		{
			reciever = recieverMethod;
			this.owner = owner;
			this.actions = actions;
		}

		public static ManageEnhancedMenusVisitorManager Visit(Action<MenuActions> recieverMethod, MenuActions actions, IBaseData owner)
		{
			return new ManageEnhancedMenusVisitorManager(recieverMethod, actions, owner);
		}

		/// <summary>
		/// Same receiver-capture pattern as the other Convert methods. It returns the actions
		/// passed in, possibly with one added entry; host must not be null.
		/// </summary>
		public static MenuActions Convert(IElementVisitorHost host, MenuActions actions, IBaseData owner)
		{
			MenuActions item = null;
			host.Visit(Visit(obj => item = obj, actions, owner));
			return item;
		}

		public void Visit(EmailClass element)
		{
			reciever(actions);
		}

		public void Visit(BaseDocumentClass element)
		{
			reciever(actions);
		}

		public void Visit(MeetingClass element)
		{
			reciever(actions);
		}

		/// <summary>
		/// With an owner present, inserts a Remove action at position 2 of the existing menu. Its
		/// handler untags this tag from the owner identified by ObjectID and ID. Without an owner
		/// the menu is passed on unchanged, since there is nothing to untag from.
		/// </summary>
		public void Visit(TagClass element)
		{
			if (owner != null)
			{
				Bitmap deleteImage = Resources.actions_menu_reject;
				// Turns the icon's magenta pixels transparent before the icon is used in the menu.
				deleteImage.MakeTransparent(Color.Magenta);
				// The lambda captures owner and element, so the untag runs when the action is
				// chosen, not when the menu is built.
				actions.InsertMenuAction(new MenuAction("Remove", deleteImage,
														() => Tagging.Instance.UnTag(owner.ObjectID, owner.ID, element)), 2);
			}
			reciever(actions);
		}

		public void Visit(ContactClass element)
		{
			reciever(actions);
		}

		public void Visit(ThinContactClass element)
		{
			reciever(actions);
		}

		public void Visit(CommentClass element)
		{
			reciever(actions);
		}

		public void Visit(NotificationClass notificationClass)
		{
			reciever(actions);
		}

		public void Visit(SubDiscussionClass element)
		{
			reciever(actions);
		}

		public void Visit(TaskClass element)
		{
			reciever(actions);
		}

		public void Visit(CategoryClass categoryClass)
		{
			reciever(actions);
		}
	}
}
