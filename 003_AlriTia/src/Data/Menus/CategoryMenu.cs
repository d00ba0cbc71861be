/*
 * Builds the context menu for a category, offering Manage and Create Workspace entries that open
 * dialogs through a UIFacade. The actions come from properties bound to this instance's handlers,
 * so the category and UIFacade are read only when an action runs. The nested menu classes store a
 * category and start with no actions.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using QuariVia.Data;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Auxilliary;

namespace AlriTia.Data.Menus
{
	[UsingUIFacade(true)]
	[UIFacadeAssigned(true)]
	public class CategoryMenu : MenuActions
	{
		protected CategoryClass category;

		private UIFacade uiFacade;
		public UIFacade UIFacade
		{
			get { return uiFacade; }
			set { uiFacade = value; }
		}

		public CategoryMenu(CategoryClass category, UIFacade uiFacade) : base()
		{
			this.UIFacade = uiFacade;
			this.category = category;
			this.AddMenuAction(this.ManageAction);
			this.AddMenuAction(this.CreateWorkspaceAction);
			// GenerateItemsCollection drops this separator when nothing follows it.
			this.AddSeparator();
		}
		protected CategoryMenu() : base() { }

		public class NavigationMenu : MenuActions
		{
			private readonly CategoryClass category;
			public NavigationMenu(CategoryClass category) : base()
			{
				this.category = category;
			}
		}
		public class ManageMenu : MenuActions
		{
			private readonly CategoryClass category;
			public ManageMenu(CategoryClass category) : base()
			{
				this.category = category;
			}
		}

		public class CategoryQuickActions : CategoryMenu
		{
			/// <summary>
			/// Uses the protected constructor and adds the same two actions without a trailing
			/// separator.
			/// </summary>
			public CategoryQuickActions(CategoryClass category) : base() 
			{
				this.category = category;
				this.AddMenuAction(this.ManageAction);
				this.AddMenuAction(this.CreateWorkspaceAction);
			}
		}

		/// <summary>
		/// Each read returns a new MenuAction bound to this instance's CreateWorkspace.
		/// </summary>
		protected MenuAction CreateWorkspaceAction { get { return new MenuAction("Create Workspace", Properties.Resources.AddWorkspace, this.CreateWorkspace); } }
		protected void CreateWorkspace()
		{
			Windows.CreateWorkspaceDialog dialog = this.UIFacade.ManageFacade.CreateTagDialog(null, this.category, null);
			// ParentHandle is read here as the owner of the modal dialog, so it needs to be set
			// before the action is invoked.
			dialog.ShowDialog(new Windows.DialogsAssistant.DialogParent(this.ParentHandle));
		}

		/// <summary>
		/// A 1x1 bitmap is passed as the icon.
		/// </summary>
		protected MenuAction ManageAction { get { return new MenuAction("Manage", new System.Drawing.Bitmap(1, 1), this.Manage);  } }
		private void Manage()
		{
			// The wait cursor covers the blocking call and is set back to the default after it
			// returns.
			Cursor.Current = Cursors.WaitCursor;
			this.UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(false, category, false, true);
			Cursor.Current = Cursors.Default;
		}
	}
}
