/*
 * Holds an ordered set of menu actions, each keyed by a string, and turns them into Windows Forms
 * tool strip items. Callers fill the Actions dictionary through the add, insert, separator and
 * just-in-time methods. They then call GenerateItemsCollection with a target
 * ToolStripItemCollection, a ToolStripType and a source value that each action's Condition is
 * tested against. Item order follows the dictionary's enumeration order, which is why insertion
 * rebuilds the whole dictionary. Submenus are expanded recursively from each action's
 * SubMenu.Actions, and Dispose disposes every held action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static AlriTia.Extra.More.Generics;

namespace AlriTia.Data.Menus.Abstracts
{
	#region MenuActions

	public abstract class MenuActions : IHaveMenu, IDisposable
	{
		public const string HeaderMenu = "HeaderMenu";
		public const string ItemMenu = "ItemMenu";
		public class MenuActionsDefault : MenuActions
		{
			public MenuActionsDefault() : base() { }
			public MenuActionsDefault(Dictionary<string, MenuAction> actions) : base(actions) { }
			public MenuActionsDefault(IHaveMenu menuActions) : base(menuActions) { }
		}
		/// <summary>
		/// One instance shared by every caller of Empty, so actions added through Empty are seen by
		/// all of them.
		/// </summary>
		private static readonly MenuActionsDefault defaultMenu = new MenuActionsDefault();
		public static MenuActions Empty { get { return defaultMenu; } }

		/// <summary>
		/// Window handle that derived menus use as the owner when they show dialogs; it is only
		/// stored here.
		/// </summary>
		private nint parenthandle;
		public nint ParentHandle
		{
			get { return parenthandle; }
			set { parenthandle = value; }
		}

		private Dictionary<string, MenuAction> _actions;
		public Dictionary<string, MenuAction> Actions { get => _actions; private set => _actions = value; }
		/// <summary>
		/// Copies the entries into a new dictionary, keying each one by its Label when that is not
		/// null and by its source key otherwise; two entries that end up with the same key make
		/// Dictionary.Add throw ArgumentException, which is not caught here.
		/// </summary>
		protected MenuActions(IHaveMenu menuActions)
		{
			this.Actions = new Dictionary<string, MenuAction>();
			foreach (KeyValuePair<string, MenuAction> helper in menuActions.Actions)
			{
				this.Actions.Add(helper.Value.Label ?? helper.Key, helper.Value);
			}
		}

		private static MenuAction Separator { get { return MenuAction.Separator; } }
		/// <summary>
		/// The key ends with the current count so each separator gets its own key: with three
		/// actions present the key is "|Separator3".
		/// </summary>
		public void AddSeparator() { this.Actions.Add("|Separator" + this.Actions.Count, Separator); }

		protected MenuActions()
		{
			this.Actions = new Dictionary<string, MenuAction>();
		}
		/// <summary>
		/// Keeps the given dictionary itself rather than a copy, so later changes made through
		/// either reference show up in both.
		/// </summary>
		protected MenuActions(Dictionary<string, MenuAction> actions)
		{
			this.Actions = actions;
		}
		/// <summary>
		/// Null actions are ignored, and a second action with an existing Name is reported to
		/// Diagnostic.Errors.OnError instead of throwing, so the first one stays.
		/// </summary>
		public void AddMenuAction(MenuAction action)
		{
			if (action == null)
			{
				return;
			}
			try { this.Actions.Add(action.Name, action); }
			catch (ArgumentException exc) { Diagnostic.Errors.OnError(this, exc); }
		}
		/// <summary>
		/// Places the action at a position in enumeration order: an index at or past the end
		/// appends through AddMenuAction, and a negative index is clamped to 0.
		/// </summary>
		public void InsertMenuAction(MenuAction action, int index)
		{
			try
			{
				int count = this.Actions.Count;
				if (index >= count)
				{
					this.AddMenuAction(action);
					return;
				}

				if (index < 0) index = 0;
				if (this.Actions.ContainsKey(action.Name))
				{
					Diagnostic.Errors.OnError(this, new ArgumentException("An item with the same key has already been added.", nameof(action)));
					return;
				}

				// Copies the keys and values aside, clears the dictionary, then re-adds them with
				// the new action spliced in; for keys A, B, C and index 1 the result is A, new, B,
				// C.
				int i = 0;
				string[] keys = new string[this.Actions.Keys.Count];
				this.Actions.Keys.CopyTo(keys, 0);

				MenuAction[] actions = new MenuAction[this.Actions.Values.Count];
				this.Actions.Values.CopyTo(actions, 0);
					
				this.Actions.Clear();

				for (i = 0; i < index; i++)
				{
					this.Actions.Add(keys[i], actions[i]);
				}
				this.Actions.Add(action.Name, action);
				for (i = index; i < count; i++)
				{
					this.Actions.Add(keys[i], actions[i]);
				}
			}
			catch (ArgumentException exc) { Diagnostic.Errors.OnError(this, exc); }
		}

		public void AddMenuActionJIT(MenuAction action)
		{
			AddMenuActionJIT(action, null);
		}
		/// <summary>
		/// Adds a placeholder that carries only the source's Label and is marked IsJIT, whose
		/// JITGenMethod builds the real item when invoked. Each invocation creates a new MenuAction
		/// from the source's label, icon, condition and submenu, copies its handler, then lets
		/// customBuilder adjust it.
		/// </summary>
		public void AddMenuActionJIT(MenuAction action, Action<MenuAction> customBuilder)
		{
			this.AddMenuAction(
				new MenuAction(
					action.Label,
					null,
					null)
					{
						IsJIT = true,
						JITGenMethod = new Func<MenuAction>(
							() =>
							{
								var genAction = new MenuAction(
													action.Label,
													action.Icon,
													null,
													action.Condition,
													action.SubMenu);
								genAction.CopyHandlerFromItem(action);
								if (customBuilder != null) customBuilder(genAction);
								return genAction;
							})
					}
				);
		}

		/// <summary>
		/// Defines the type of [ToolStripItem] to popuplate with the MenuActions
		/// when the Generate method is Called.
		/// Decides if the action will contain an Icon or not
		/// </summary>
		public enum ToolStripType
		{
			/// <summary>
			/// The default values, will create a menu with items and
			/// default actions
			/// </summary>
			Menu = 0,
			/// <summary>
			/// The ToolStrip will have Only Icons
			/// </summary>
			ToolStripOnlyIcons,
			/// <summary>
			/// The ToolStrip will have Only Text
			/// </summary>
			ToolStripOnlyText,
			/// <summary>
			/// The ToolStrip will have Icon and Text
			/// </summary>
			ToolStripTextAndIcons
		}

		public void GenerateItemsCollection(System.Windows.Forms.ToolStripItemCollection owner, ToolStripType ownerType, string source)
		{
			GenerateItemsCollection(owner, ownerType, source, this.Actions);
		}
		/// <summary>
		/// Appends one tool strip item per action to owner, in dictionary order. Separators are
		/// added without checking Condition, and an action whose Condition(source) is false is
		/// skipped together with its whole submenu.
		/// </summary>
		public static void GenerateItemsCollection(System.Windows.Forms.ToolStripItemCollection owner, ToolStripType ownerType, string source, Dictionary<string, MenuAction> actions)
		{
			if (actions.Count == 0) return;

			foreach (KeyValuePair<string, MenuAction> pair in actions)
			{
				if (pair.Value.IsSeparator)
				{
					owner.Add(new ToolStripSeparator());
					continue;
				}
				if (pair.Value.Condition(source) == false) continue;

				switch (ownerType)
				{
					case ToolStripType.ToolStripOnlyIcons:
						// Icon-only mode uses the Label as the tooltip, falling back to
						// Description, because the button shows no text; submenus recurse in this
						// same icon-only mode.
						if (pair.Value.SubMenu == null)
						{
							var item = new System.Windows.Forms.ToolStripButton(string.Empty, pair.Value.Icon, pair.Value.DropDownHandler);
							item.Checked = pair.Value.Checked;
							item.AutoToolTip = true;
							item.Enabled = pair.Value.Enabled;
							item.ToolTipText = !String.IsNullOrEmpty(pair.Value.Label) ? pair.Value.Label : pair.Value.Description;
							owner.Add(item);
						}
						else
						{
							System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem(string.Empty, pair.Value.Icon, pair.Value.DropDownHandler);
							item.Checked = pair.Value.Checked;
							item.AutoToolTip = true;
							item.ToolTipText = pair.Value.Description;
							item.Enabled = pair.Value.Enabled;
							owner.Add(item);
							GenerateItemsCollection(item.DropDownItems, ownerType, source, pair.Value.SubMenu.Actions);
						}
						break;
					case ToolStripType.ToolStripOnlyText:
						if (pair.Value.SubMenu == null)
						{
							var item = new System.Windows.Forms.ToolStripButton(pair.Value.Label, null, pair.Value.DropDownHandler);
							item.Checked = pair.Value.Checked;
							item.AutoToolTip = true;
							item.Enabled = pair.Value.Enabled;
							item.ToolTipText = !String.IsNullOrEmpty(pair.Value.Description) ? pair.Value.Description : pair.Value.Label;
							owner.Add(item);
						}
						else
						{
							System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem(pair.Value.Label, null, pair.Value.DropDownHandler);
							item.Checked = pair.Value.Checked;
							item.AutoToolTip = true;
							item.Enabled = pair.Value.Enabled;
							item.ToolTipText = !String.IsNullOrEmpty(pair.Value.Description) ? pair.Value.Description : pair.Value.Label;
							owner.Add(item);
							// Text-only and text-and-icon submenus are built as ordinary menus, so
							// their drop-down entries show both label and icon.
							GenerateItemsCollection(item.DropDownItems, ToolStripType.Menu, source, pair.Value.SubMenu.Actions);
						}
						break;
					case ToolStripType.ToolStripTextAndIcons:
						if (pair.Value.SubMenu == null)
						{
							var item = new System.Windows.Forms.ToolStripButton(pair.Value.Label, pair.Value.Icon, pair.Value.DropDownHandler);
							item.Checked = pair.Value.Checked;
							item.AutoToolTip = true;
							item.Enabled = pair.Value.Enabled;
							item.ToolTipText = !String.IsNullOrEmpty(pair.Value.Description) ? pair.Value.Description : pair.Value.Label;
							owner.Add(item);
						}
						else
						{
							System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem(pair.Value.Label, pair.Value.Icon, pair.Value.DropDownHandler);
							item.Checked = pair.Value.Checked;
							item.AutoToolTip = true;
							item.Enabled = pair.Value.Enabled;
							item.ToolTipText = !String.IsNullOrEmpty(pair.Value.Description) ? pair.Value.Description : pair.Value.Label;
							owner.Add(item);
							GenerateItemsCollection(item.DropDownItems, ToolStripType.Menu, source, pair.Value.SubMenu.Actions);
						}
						break;
					default:
						// Plain menu items get no tooltip.
						System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem(pair.Value.Label, pair.Value.Icon, pair.Value.DropDownHandler);
						menuItem.Checked = pair.Value.Checked;
						menuItem.Enabled = pair.Value.Enabled;
						owner.Add(menuItem);
						if (pair.Value.SubMenu != null)
						{
							GenerateItemsCollection(menuItem.DropDownItems, ToolStripType.Menu, source, pair.Value.SubMenu.Actions);
							// Replaces the action's Enabled value: a submenu whose children were
							// all filtered out leaves the parent disabled. For example, a submenu
							// holding only a separator ends with zero items once its trailing
							// separator is removed.
							menuItem.Enabled = menuItem.DropDownItems.Count > 0;
						}
						break;
				}
			}
			
			//remove the last separator
			ToolStripSeparator lastItemSeparator = owner.Count == 0 ? null : owner[owner.Count-1] as ToolStripSeparator;
			// Only one trailing separator is removed, even when it was already in owner before
			// this call; leading or repeated separators stay.
			if(lastItemSeparator != null)
			{
				owner.Remove(lastItemSeparator);
			}
		}

		/// <summary>
		/// Disposes every held action and empties the dictionary; on the shared Empty instance this
		/// affects every caller.
		/// </summary>
		public void Dispose()
		{
			//clean some memory
			foreach(var pair in this.Actions)
			{
				pair.Value.Dispose();
			}
			this.Actions.Clear();
		}
	}
	#endregion
}
