// BaseTagMenu.cs
using System.Collections.Generic;
using QuariVia.Data;
using AlriTia.SideBar;

namespace AlriTia.Data.Menus.Abstracts
{
	public abstract class BaseTagMenu : MenuActions
	{
		/// <summary>
		/// Reads through UIFacade on every access, so it follows the facade given to the
		/// constructor.
		/// </summary>
		public SideBar.ISideBarControl Sidebar
		{
			get
			{
				return this.UIFacade.SideBar;
			}
		}


		public UIFacade UIFacade { get; private set; }
		protected readonly ITag element;
		/// <summary>
		/// Looks up the category through the shared Tagging instance and returns its
		/// DefaultStagesList; returns null when no category matches, so callers must handle null.
		/// </summary>
		protected static List<string> GetStagesList(long Category)
		{
			CategoryClass cat = QuariVia.Assistants.Tagging.Instance.GetCategory(Category);
			return cat == null ? null : cat.DefaultStagesList;
		}
		
		protected BaseTagMenu(ITag element, UIFacade uiFacade)
		{
			this.element = element;
			this.UIFacade = uiFacade;
		}
	}
}
