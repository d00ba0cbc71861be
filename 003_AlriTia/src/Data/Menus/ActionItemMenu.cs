/*
 * Builds the context menu for one action item in a list. The constructor adds the entries in a
 * fixed order, and each entry comes from a property that loads a resource image, keys out its
 * magenta background and binds a handler. Each handler acts on the stored element, list item or
 * facade. Tagging opens the workspaces dialog, Modify opens the item editor, the drill-down
 * entries send a header or the element's shadow workspace to the context bar, Delete asks for
 * confirmation first, and Mark as Done commits the change before updating the list item.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Proxies;

namespace AlriTia.Data.Menus
{
    public class ActionItemMenu : MenuActions
    {
        #region Members

        protected readonly ActionItemClass element;
        private readonly ActionItemListItem listItem;
        protected readonly UIFacade UIFacade;

        #endregion

        #region Constructors

        public ActionItemMenu(ActionItemClass element, ActionItemListItem listItem, UIFacade uiFacade)
        {
            this.element = element;
            this.listItem = listItem;
            UIFacade = uiFacade;

            AddMenuAction(AddToWorkspaceAction);

            var workspaceSubMenu = WorkspaceSubMenu;
            AddMenuAction(workspaceSubMenu);

            // The context-bar entries are added only when a facade exists, because their handlers
            // call into it; without one, their properties would return null anyway.
            if (uiFacade != null) AddMenuAction(ShowInSidebarAction);
            if (uiFacade != null) AddMenuAction(ShowWorkspaceInSidebarAction);

            AddMenuAction(ModifyAction);
            AddMenuAction(CommentAction);
            AddMenuAction(MarkAsCompletedAction);
            // The separator sets Delete apart from the non-destructive entries above it.
            AddSeparator();
            AddMenuAction(DeleteAction);
        }

        #endregion

        #region ShadowWorkspace

        protected MenuAction WorkspaceSubMenu
        {
            get
            {
                // Without a shadow workspace the submenu stays null, and the HasShadowWorkspace
                // condition is passed with the entry.
                MenuActions menuActions = null;
                if (element.ShadowWorkspace != null)
                {
                    menuActions = new TagMenu.SideBarMenu(element.ShadowWorkspace, UIFacade);
                }
                return new MenuAction("Workspace Actions", null, null, HasShadowWorkspace, menuActions);
            }
        }

        /// <summary>
        /// Ignores its arguments; it only matches the condition delegate's string-parameter
        /// signature.
        /// </summary>
        private bool HasShadowWorkspace(params string[] strings)
        {
            return element.ShadowWorkspace != null;
        }

        #endregion

        #region Tag Navigation

        protected MenuAction AddToWorkspaceAction
        {
            get
            {
                var image = Properties.Resources.actions_menu_tag;
                image.MakeTransparent(Color.Magenta);
                return new MenuAction("Add to workspace", image, Tag);
            }
        }

        public void Tag()
        {
            // Passes a one-entry map from the element's object id to a list holding only its id, a
            // zero window handle, 0 and true.
            UIFacade.Dialogs.OpenTaggingTagsAndWorkspacesWindow(System.IntPtr.Zero, new Dictionary<long, List<long>>() { { element.ObjectID, new List<long>() { element.ID } } }, 0, true);
        }

        #endregion

        #region Modify Navigation

        protected MenuAction ModifyAction
        {
            get
            {
                Bitmap image = Properties.Resources.edit;
                image.MakeTransparent(Color.Magenta);
                return new MenuAction("Modify", image, Modify);
            }
        }

        private void Modify()
        {
            listItem.OpenItemEditor();
        }

        #endregion

        #region DrillDown Navigation

        protected MenuAction ShowInSidebarAction
        {
            get
            {
                if (UIFacade == null) return null;
                Bitmap image = Properties.Resources.actions_menu_drilldown;
                image.MakeTransparent(Color.Magenta);
                // The condition compares the first string with HeaderMenu and accepts only when
                // they differ, so callers must pass at least one string.
                return new MenuAction("Show in Context Bar", image, DrillDown, strings => strings[0] != HeaderMenu);
            }
        }

        private void DrillDown()
        {
            UIFacade.DrillDown(QuariVia.Assistants.Explore.Instance.GenerateHeader(element.ObjectID, element.ID));
        }

        protected MenuAction ShowWorkspaceInSidebarAction
        {
            get
            {
                if (UIFacade == null) return null;
                Bitmap image = Properties.Resources.actions_menu_drilldown;
                image.MakeTransparent(Color.Magenta);
                return new MenuAction("Show Workspace in Context Bar", image, DrillDownWorkspace, strings => strings[0] != HeaderMenu);
            }
        }

        private void DrillDownWorkspace()
        {
            if (UIFacade != null) UIFacade.DrillDown(element.ShadowWorkspace);
        }

        #endregion

        #region Delete Navigation

        protected MenuAction DeleteAction
        {
            get
            {
                Bitmap image = Properties.Resources.actions_menu_delete;
                image.MakeTransparent(Color.Magenta);
                return new MenuAction("Delete", image, Delete);
            }
        }

        public void Delete()
        {
            // Any answer other than Yes, including closing the box, leaves the item untouched.
            if (DialogResult.Yes != ConfirmationProxy.DeleteItem(element.Caption)) return;
            QuariVia.Assistants.General.Instance.DeleteItem(element);
        }

        #endregion

        #region Comment

        protected MenuAction CommentAction
        {
            get
            {
                Bitmap image = Properties.Resources.Comment;
                image.MakeTransparent(Color.Magenta);
                return new MenuAction("Comment", image, WriteComment);
            }
        }

        private void WriteComment()
        {
        }

        #endregion

        #region MarkAsCompletedAction

        protected MenuAction MarkAsCompletedAction
        {
            // Offered only while the element is not done; this image is used as loaded, with no
            // magenta keying.
            get { return new MenuAction("Mark as Done", Properties.Resources.WallItemCompleted, MarkAsCompleted, () => !element.Done); }
        }

        /// <summary>
        /// The flag is persisted first; only then is the list item checked and notified, so its
        /// view matches the committed state.
        /// </summary>
        public void MarkAsCompleted()
        {
            element.Done = true;
            element.CommitChanges();
            listItem.Checked = true;
            listItem.OnExternalDoneUpdated();
        }
        #endregion
    }
}
