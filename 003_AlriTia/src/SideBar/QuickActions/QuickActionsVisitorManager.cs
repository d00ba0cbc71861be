/*
 * Turns a data element into the quick-actions menu object for its type by double dispatch. Convert
 * accepts IDs or an element. The ID form builds a header first and logs and returns null on
 * failure. The element is given a one-shot visitor whose receiver captures the menu, and each
 * Visit overload builds the matching QuickActions object and hands it to that receiver. Comments,
 * notifications and sub-discussions are passed to MoreQuameLia.NotImplemented instead of the
 * receiver.
 */
using System;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Data.Menus;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Data.Menus.CategoryMenu;
using static AlriTia.Data.Menus.ContactMenu;
using static AlriTia.Data.Menus.DocumentMenu;
using static AlriTia.Data.Menus.EmailMenu;
using static AlriTia.Data.Menus.MeetingMenu;
using static AlriTia.Data.Menus.TagMenu;
using static AlriTia.Data.Menus.TaskMenu;
using AlriTia.Extra;

namespace AlriTia.SideBar.QuickActions
{
    internal class QuickActionsVisitorManager : IElementVisitorManager
    {
        /// <summary>
        /// Callback that receives the built menu; Convert's lambda uses it to capture the result.
        /// </summary>
        private readonly Action<MenuActions> reciever;
        private readonly UIFacade UIFacade;


        private QuickActionsVisitorManager(Action<MenuActions> recieverMethod, UIFacade uiFacade)
        {
            reciever = recieverMethod;
            this.UIFacade = uiFacade;
        }

        /// <summary>
        /// Factory used by Convert; each call makes a new visitor bound to one receiver.
        /// </summary>
        public static QuickActionsVisitorManager Visit(Action<MenuActions> recieverMethod, UIFacade uiFacade)
        {
            return new QuickActionsVisitorManager(recieverMethod, uiFacade);
        }

        public static MenuActions Convert(long objectID, long itemID, UIFacade uiFacade)
        {
            IData item = Explore.Instance.GenerateHeader(objectID, itemID);
            if (item == null)
            {
                DebugT.WriteLine("Could not generate item: ObjectID = " + objectID + " | itemID = " + itemID);
                return null;
            }
            return Convert(item, uiFacade);
        }

        public static MenuActions Convert(IElementVisitorHost host, UIFacade uiFacade)
        {
            MenuActions item = null;

            // The lambda captures the local variable, so after host.Visit it holds whatever the
            // receiver last stored, or null if no overload called it.
            host.Visit(Visit(_item => item = _item, uiFacade));

            return item;
        }

        #region IElementVisitorManager

        public void Visit(EmailClass element)
        {
            reciever(new EmailQuickActions(element));
        }

        public void Visit(TaskClass element)
        {
            reciever(new TaskQuickActions(element));
        }

        /// <summary>
        /// Only the tag and document menus are given the UIFacade.
        /// </summary>
        public void Visit(TagClass element)
        {
            reciever(new TagQuickActions(element, UIFacade));
        }

        public void Visit(MeetingClass element)
        {
            reciever(new MeetingQuickActions(element));
        }

        public void Visit(BaseDocumentClass element)
        {
            reciever(new DocumentQuickActions(element, this.UIFacade));
        }

        public void Visit(ContactClass element)
        {
            reciever(new ContactQuickActions(element));
        }

        public void Visit(ThinContactClass element)
        {
            // A thin contact is reloaded in full from its ID, and Visit runs again on the result.
            this.Visit(ElementsFactory.Instance.GenerateContact(element.ID));
        }

        public void Visit(CommentClass element)
        {
            // No menu is built here, and the receiver is not called.
            MoreQuameLia.NotImplemented(this, System.Reflection.MethodBase.GetCurrentMethod().ToString());
        }

        public void Visit(NotificationClass notificationClass)
        {
            MoreQuameLia.NotImplemented(this, System.Reflection.MethodBase.GetCurrentMethod().ToString());
        }

        public void Visit(SubDiscussionClass subDiscussionClass)
        {
            MoreQuameLia.NotImplemented(this, System.Reflection.MethodBase.GetCurrentMethod().ToString());
        }


        public void Visit(CategoryClass element)
        {
            reciever(new CategoryQuickActions(element));
        }
        #endregion
    }
}
