/*
 * Builds the wall menu for an element and, in a second pass, extends it.
 * WallItemMenusVisitorManager uses double dispatch: Convert gives the element a manager whose
 * receiver lambda keeps the result. The Visit overload for the element's type then creates that
 * type's WallMenu with the stored UIFacade. Comments reuse their source item's menu,
 * sub-discussions reuse it without the completion actions, and thin contacts are loaded in full
 * first. WallMenuProxy ties both passes together. WallItemEnhancedMenusVisitorManager adds a tag
 * Remove action when an owner is given and otherwise returns the menu it received.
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
	[UsingUIFacade(true)]
	public class WallItemMenusVisitorManager : IElementVisitorManager
	{
		/// <summary>
		/// Callback that each Visit overload hands its finished menu to; Convert points it at a
		/// local variable.
		/// </summary>
		private readonly Action<MenuActions> reciever;
		public UIFacade UIFacade { get; set; }

		private WallItemMenusVisitorManager(Action<MenuActions> recieverMethod, UIFacade uiFacade)
		{
            this.UIFacade = uiFacade;
            this.reciever = recieverMethod;
		}

		public static WallItemMenusVisitorManager Visit(Action<MenuActions> recieverMethod, UIFacade uiFacade)
		{
            
            return new WallItemMenusVisitorManager(recieverMethod, uiFacade);
		}

        /// <summary>
        /// host must not be null. item stays null unless host.Visit calls one of the overloads
        /// before returning, and ends as the last menu given to the receiver.
        /// </summary>
        public static MenuActions Convert(IElementVisitorHost host, UIFacade uiFacade)
		{
			MenuActions item = null;
			host.Visit(Visit(obj => item = obj, uiFacade));
			return item;
		}

		public void Visit(EmailClass element)
		{
            this.reciever(new AlriTia.Data.Menus.EmailMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(BaseDocumentClass element)
		{
            this.reciever(new AlriTia.Data.Menus.DocumentMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(MeetingClass element)
		{
            this.reciever(new AlriTia.Data.Menus.MeetingMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(TagClass element)
		{
            this.reciever(new AlriTia.Data.Menus.TagMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(ContactClass element)
		{
            this.reciever(new AlriTia.Data.Menus.ContactMenu.WallMenu(element, this.UIFacade));
		}

		/// <summary>
		/// Loads the full contact for this ID and sends it back into Visit, so a thin contact gets
		/// the same wall menu as the full contact.
		/// </summary>
		public void Visit(ThinContactClass element)
		{
            Visit(ElementsFactory.Instance.GenerateContact(element.ID));
		}

		public void Visit(CommentClass element)
		{
            // A comment gets the wall menu of the item it belongs to.
            this.reciever(Convert(element.SourceItem, this.UIFacade));
		}

		public void Visit(NotificationClass notificationClass)
		{
            MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// Starts from the source item's wall menu and removes the two completion entries by label,
		/// so a sub-discussion does not offer completing its source item. If the source is itself a
		/// comment or sub-discussion, Convert recurses until it reaches an item with its own wall
		/// menu.
		/// </summary>
		public void Visit(SubDiscussionClass element)
		{
			MenuActions sourceMenu = Convert(element.SourceItem, this.UIFacade);

			sourceMenu.Actions.Remove("Mark as Completed");
			sourceMenu.Actions.Remove("Mark as Not Completed");

			this.reciever(sourceMenu);
		}

		public void Visit(TaskClass element)
		{
            this.reciever(new AlriTia.Data.Menus.TaskMenu.WallMenu(element, this.UIFacade));
		}

		public void Visit(CategoryClass categoryClass)
		{
			DebugT.WriteLine("CategoryClass Doesn't Have wall Menu.");
			MoreQuameLia.NotImplemented(this, MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// The proxy class to return ElementVisitor menus.
		/// </summary>
		[UsingUIFacade(true)]
		public class WallMenuProxy : IMenuVisitorProxy, IUseUIFacade
		{
			/// <summary>
			/// The setter is private, so outside code changes the facade only through SetUIFacade
			/// or the constructor.
			/// </summary>
			public UIFacade UIFacade { get; private set; }

			public void SetUIFacade(UIFacade facade)
			{
				UIFacade = facade;
			}
			
			public WallMenuProxy(UIFacade uiFacade)
			{
				this.UIFacade = uiFacade;
			}

		    public MenuActions GenerateMenu(IElementVisitorHost element)
		    {
                return Convert(element, this.UIFacade);
		    }

		    /// <summary>
		    /// Unlike the side-bar proxy, wall menus are enhanced: a tag can gain a Remove action
		    /// for its owner.
		    /// </summary>
		    public MenuActions EnhanceMenu(IElementVisitorHost element, MenuActions actions, IBaseData owner)
		    {
                return WallItemEnhancedMenusVisitorManager.Convert(element, actions, owner);
		    }
		}
	}

	/// <summary>
	/// This class is the basic element visitor manager. The element menus are built by visitor manager using this class.
	/// </summary>
    internal class WallItemEnhancedMenusVisitorManager : IElementVisitorManager
	{
		private readonly Action<MenuActions> reciever;
		/// <summary>
		/// Menu being extended. It is edited in place and passed on as the same instance.
		/// </summary>
		private readonly MenuActions actions;
		private readonly IBaseData owner;

		private WallItemEnhancedMenusVisitorManager(Action<MenuActions> recieverMethod, MenuActions actions, IBaseData owner)
		{
			this.reciever = recieverMethod;
			this.owner = owner;
			this.actions = actions;
		}

		public static WallItemEnhancedMenusVisitorManager Visit(Action<MenuActions> recieverMethod, MenuActions actions, IBaseData owner)
		{
			return new WallItemEnhancedMenusVisitorManager(recieverMethod, actions, owner);
		}

		/// <summary>
		/// Returns the actions passed in, possibly with one added entry, using the same receiver
		/// capture as the other Convert methods.
		/// </summary>
		public static MenuActions Convert(IElementVisitorHost host, MenuActions actions, IBaseData owner)
		{
			MenuActions item = null;
			host.Visit(Visit(obj => item = obj, actions, owner));
			return item;
		}

		public void Visit(EmailClass element)
		{
			this.reciever(actions);
		}

		public void Visit(BaseDocumentClass element)
		{
			this.reciever(actions);
		}

		public void Visit(MeetingClass element)
		{
			this.reciever(actions);
		}

		/// <summary>
		/// Only tags are changed in this pass; every other overload passes the menu straight
		/// through.
		/// </summary>
		public void Visit(TagClass element)
		{
            // Without an owner there is nothing to untag from, so no Remove action is added.
            if (this.owner != null)
            {
                Bitmap deleteImage = Resources.actions_menu_reject;
                deleteImage.MakeTransparent(Color.Magenta);
                // Inserts the action at position 2 of the existing menu. The lambda captures owner
                // and element, so UnTag runs only when the action is chosen.
                this.actions.InsertMenuAction(new MenuAction("Remove", deleteImage, () => Tagging.Instance.UnTag(this.owner.ObjectID, this.owner.ID, element)), 2);
            }
            
            // Runs in both branches, so the receiver gets the same actions instance it was given.
            this.reciever(this.actions);
		}

		public void Visit(ContactClass element)
		{
			this.reciever(actions);
		}

		public void Visit(ThinContactClass element)
		{
			this.reciever(actions);
		}

		public void Visit(CommentClass element)
		{
			this.reciever(actions);
		}

		public void Visit(NotificationClass notificationClass)
		{
			this.reciever(actions);
		}

		public void Visit(SubDiscussionClass element)
		{
			this.reciever(actions);
		}

		public void Visit(TaskClass element)
		{
			this.reciever(actions);
		}

		public void Visit(CategoryClass categoryClass)
		{
			this.reciever(actions);
		}
	}
}
