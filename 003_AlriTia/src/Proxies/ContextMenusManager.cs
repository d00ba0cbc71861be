/*
 * Owns one shared ContextMenuStrip and fills toolstrips from one or more MenuActions sets. Every
 * path runs through GenerateMultiItemMenu, which merges the sets into a single MenuActions. It
 * collapses separator runs, expands just-in-time entries and, in merge mode, keeps only entries
 * that allow multiple targets. Entries with the same key are combined so that their conditions are
 * ORed and their parameters accumulated, and submenus are merged recursively by label. OpenMenu
 * lazily calls Init, refills the shared strip and shows it. Terminate closes and disposes the
 * strip on its owning thread and resets the availability flag so that Init can run again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Auxilliary;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Extra.MoreQuameLia.Theme.Renderers;
using AlriTia.Proxies;
using Errors = Diagnostic.Errors;

namespace AlriTia.Proxies
{
    [UpdateNeeded("Alex",
        "6/9/2012",
        Comment = "Need to make not static.")]
    [NoNeedForUIFacade]
    public static class ContextMenusManager
    {
        /// <summary>
        /// Identifiers that callers pass as the source argument. OpenMenu and BuildMenu forward
        /// them unchanged to GenerateItemsCollection.
        /// </summary>
        public const string DocumentsList = "DocumentsList";
        public const string ActionsExplorer = "ActionsExplorer";
        public const string SmartTreeSelection = "SmartTreeSelection";
        public const string OutlookControl = "OutlookControl";
        public const string ElementRightClick = "ElementRightClick";
        public const string WallItem = "WallItem";
        public const string WallFilterItem = "WallFilterItem";
        public const string WallAttachment = "WallAttachmentItem";
        public const string WallProfileDocumentItem = "WallProfileDocumentItem";
        public const string CrowdControl = "CrowdControl";
        /// <summary>
        /// The one strip reused by every OpenMenu call. It is created by Init and released by
        /// Terminate.
        /// </summary>
        private static ContextMenuStrip menu;
        /// <summary>
        /// Becomes true after Init and false after Terminate, which makes both of them no-ops when
        /// repeated.
        /// </summary>
        private static bool available = false;

        /// <summary>
        /// Kept in step with the strip's visibility by OnMenuVisibleChanged.
        /// </summary>
        public static bool Opened { get; set; }

        /// <summary>
        /// Idempotent. The renderer and visibility handler are attached once per strip instance.
        /// </summary>
        public static void Init()
        {
            if (available)
                return;

            menu = new ContextMenuStrip();
            menu.VisibleChanged += OnMenuVisibleChanged;
            menu.Renderer = new ImperaMenuRenderer();

            available = true;
        }

        #region MenuLifeCycleHandlers

        private static void OnMenuVisibleChanged(object sender, EventArgs e)
        {
            Opened = menu.Visible;
        }

        #endregion MenuLifeCycleHandlers

        public static void OpenMenu(System.Drawing.Point location, MenuActions items, string source)
        {
            OpenMenu(location, items, source, true);
        }

        /// <summary>
        /// Wraps a single set in a list. A null set opens nothing, and the overloads without LTR
        /// default it to true.
        /// </summary>
        public static void OpenMenu(System.Drawing.Point location, MenuActions items, string source, Boolean LTR)
        {
            if (items == null)
                return;

            OpenMenu(location, new List<MenuActions> { items }, source, LTR);

        }

        public static void OpenMenu(System.Drawing.Point location, List<MenuActions> items, string source)
        {
            OpenMenu(location, items, source, true);
        }

        /// <summary>
        /// Does nothing for a null or empty list, and creates the strip on first use. The strip is
        /// cleared before refilling because it is shared between calls. Any exception is reported
        /// through Errors.OnError and is not rethrown.
        /// </summary>
        public static void OpenMenu(System.Drawing.Point location, List<MenuActions> items, string source, Boolean LTR)
        {
            if (items == null || items.Count == 0)
                return;

            if (!available)
                Init();

            try
            {
                MenuActions menuItem = GenerateMultiItemMenu(items, true);

                menu.Items.Clear();
                menuItem.GenerateItemsCollection(menu.Items,
                    MenuActions.ToolStripType.Menu, source);

                // For right-to-left display the point is moved left by the strip's width, measured
                // after it has been filled. For example, (500,200) with a width of 180 shows at
                // (320,200), so the menu's right edge sits at the requested point.
                if (!LTR)
                    location.Offset(-menu.Width, 0);

                menu.Show(location);
            }
            catch (Exception ex)
            {
                Errors.OnError(typeof(ContextMenusManager), ex);
            }
        }

        /// <summary>
        /// Merges in merge mode and appends to the given toolstrip without clearing it. It never
        /// touches the shared strip, so Init is not needed.
        /// </summary>
        public static void BuildMenu(ToolStrip toolstrip,
                                     MenuActions.ToolStripType ownerType,
                                     List<MenuActions> items,
                                     string source)
        {
            MenuActions menuItem = GenerateMultiItemMenu(items, true);
            menuItem.GenerateItemsCollection(toolstrip.Items, ownerType, source);
        }

        /// <summary>
        /// Runs with merge off, so every non-separator entry is kept whether or not CanBeMulti is
        /// set.
        /// </summary>
        public static void BuildMultiMenu(ToolStrip toolstrip,
                                   MenuActions.ToolStripType ownerType,
                                   List<MenuActions> items,
                                   string source)
        {
            MenuActions menuItem = GenerateMultiItemMenu(items, false);
            menuItem.GenerateItemsCollection(toolstrip.Items, ownerType, source);
        }

        public static void BuildMenu(ToolStrip toolstrip,
                                     MenuActions.ToolStripType ownerType,
                                     MenuActions menu,
                                     string source)
        {
            BuildMenu(toolstrip, ownerType, new List<MenuActions> { menu }, source);
        }

        //Aux
        private class MenuActionBuilderDictionaries
        {
            public Dictionary<string, MenuAction> items { get; set; }
            public Dictionary<string, List<MenuAction.ConditionD>> conditions { get; set; }

            public MenuActionBuilderDictionaries(Dictionary<string, MenuAction> items, Dictionary<string, List<MenuAction.ConditionD>> conditions)
            {
                this.items = items;
                this.conditions = conditions;
            }
        }

        /// <summary>
        /// Exists only to build a MenuActions directly from an already merged dictionary.
        /// </summary>
        private class MultiMenuActions : MenuActions
        {
            public MultiMenuActions(Dictionary<string, MenuAction> actions)
                : base(actions)
            {

            }
        }

        /// <summary>
        /// Combines entries by key across all sets. With merge on and two sets, each holding a key
        /// "Delete", the entry is skipped unless CanBeMulti is set. If it is set, the first
        /// occurrence creates the merged entry and the second adds its condition. Errors are
        /// reported and whatever was gathered up to that point is still returned.
        /// </summary>
        public static MenuActions GenerateMultiItemMenu(IList<MenuActions> items, bool merge)
        {
            Dictionary<string, MenuAction> itemsDictionary = new Dictionary<string, MenuAction>();
            try
            {
                Dictionary<string, List<MenuAction.ConditionD>> condDictionary = new Dictionary<string, List<MenuAction.ConditionD>>();

                Dictionary<string, MenuActionBuilderDictionaries> subMenusBuilders =
                    new Dictionary<string, MenuActionBuilderDictionaries>();

                // A placeholder so the separator test below has a previous item on the first pass.
                // It carries over between sets, so separator collapsing works across set
                // boundaries.
                MenuAction menuItemBefore = new MenuAction(string.Empty, null, null);

                foreach (var actions in items)
                {
                    if (actions == null)
                        continue;

                    foreach (var action in actions.Actions)
                    {
                        var menuItem = action.Value;

                        if (menuItem.IsSeparator)
                        {
                            // A separator is kept only when the previous item was not a separator,
                            // so consecutive separators collapse into the first.
                            if (!menuItemBefore.IsSeparator)
                                itemsDictionary[action.Key] = action.Value;

                            menuItemBefore = menuItem;
                            continue;
                        }

                        if (menuItem.IsJIT)
                        {
                            // Just-in-time entries are replaced by the action their generator
                            // returns, and that generated action is what gets filtered and merged.
                            menuItem = menuItem.JITGenMethod();
                        }

                        // An entry is kept when merging is off, when it allows multiple targets,
                        // or when only one set was passed, since a single set has nothing to merge
                        // with.
                        if (!merge || menuItem.CanBeMulti || items.Count == 1)
                        {
                            if (menuItem.SubMenu != null)
                            {
                                MenuActionBuilderDictionaries dictionaries;
                                // Submenu builders are keyed by label, not by entry key. The item
                                // that is stored is the rebuilt one whose submenu holds the merged
                                // content.
                                if (!subMenusBuilders.TryGetValue(menuItem.Label, out dictionaries))
                                {
                                    subMenusBuilders[menuItem.Label] = dictionaries = new MenuActionBuilderDictionaries(new Dictionary<string, MenuAction>(),
                                                                                                                        new Dictionary<string, List<MenuAction.ConditionD>>());
                                }

                                menuItem =
                                    ProcessMultiMenuSubMenu(menuItem, dictionaries.items, dictionaries.conditions);
                            }

                            ProcessMultiMenuItem(action, menuItem, itemsDictionary, condDictionary);
                        }

                        // Updated even for entries that the filter skipped, so a separator
                        // following a skipped entry is still kept.
                        menuItemBefore = menuItem;
                    }
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(typeof(ContextMenusManager), ex);
            }

            return new MultiMenuActions(itemsDictionary);
        }

        /// <summary>
        /// Merges one submenu's entries into the dictionaries collected for its label and returns a
        /// copy of the item that points at the merged submenu. Unlike the top level, every
        /// non-separator entry is added. Only nested submenus of CanBeMulti entries are merged
        /// recursively, and the other entries keep their submenus as they are.
        /// </summary>
        private static MenuAction ProcessMultiMenuSubMenu(MenuAction menuItem,
                                                   Dictionary<string, MenuAction> itemsDictionarySub,
                                                   Dictionary<string, List<MenuAction.ConditionD>> condDictionarySub)
        {
            Dictionary<string, MenuActionBuilderDictionaries> subMenusBuilders =
                new Dictionary<string, MenuActionBuilderDictionaries>();

            MenuAction menuItemBefore = new MenuAction(string.Empty, null, null);

            foreach (var action in menuItem.SubMenu.Actions)
            {
                var subMenuItem = action.Value;

                if (subMenuItem.IsSeparator)
                {
                    if (!menuItemBefore.IsSeparator)
                        itemsDictionarySub[action.Key] = action.Value;

                    menuItemBefore = subMenuItem;
                    continue;
                }

                if (subMenuItem.CanBeMulti)
                {
                    if (subMenuItem.SubMenu != null)
                    {
                        MenuActionBuilderDictionaries dictionaries;
                        if (!subMenusBuilders.TryGetValue(subMenuItem.Label, out dictionaries))
                        {
                            subMenusBuilders[subMenuItem.Label] = dictionaries = new MenuActionBuilderDictionaries(
                                                                                       new Dictionary<string, MenuAction>(),
                                                                                       new Dictionary<string, List<MenuAction.ConditionD>>());
                        }

                        subMenuItem =
                            ProcessMultiMenuSubMenu(subMenuItem, dictionaries.items, dictionaries.conditions);
                    }
                }

                ProcessMultiMenuItem(action, subMenuItem, itemsDictionarySub, condDictionarySub);

                menuItemBefore = subMenuItem;
            }

            // When nothing was collected the rebuilt item gets no submenu instead of an empty one.
            MultiMenuActions mergedSubMenu = itemsDictionarySub.Count == 0 ? null : new MultiMenuActions(itemsDictionarySub);
            // Built with no handler, which CopyHandlerFromItem then takes from the source item.
            // State flags and description are copied across.
            var rebuiltItem =
                new MenuAction(menuItem.Label, menuItem.Icon, null,
                                    menuItem.ConditionTarget, mergedSubMenu) {
                                                                                CanBeMulti = menuItem.CanBeMulti,
                                                                                Checked = menuItem.Checked,
                                                                                Enabled = menuItem.Enabled,
                                                                                Description = menuItem.Description
                                                                            };

            rebuiltItem.CopyHandlerFromItem(menuItem);

            return rebuiltItem;
        }

        /// <summary>
        /// On the first occurrence of a key, creates a copy of the entry and starts its condition
        /// list. Each later occurrence appends its condition and replaces Condition with an OR over
        /// the whole list. Multi-target entries also accumulate each occurrence's Param and
        /// paramsList into the copy that was created first.
        /// </summary>
        private static void ProcessMultiMenuItem(KeyValuePair<string, MenuAction> action,
                                          MenuAction menuItem,
                                          Dictionary<string, MenuAction> itemsDictionary,
                                          Dictionary<string, List<MenuAction.ConditionD>> condDictionary)
        {
            var multiMenuItem = menuItem as MenuActionMulti;

            if (multiMenuItem != null)
            {
                MenuAction value;
                if (!itemsDictionary.TryGetValue(action.Key, out value))
                {
                    itemsDictionary[action.Key] = value =
                                                  new MenuActionMulti(menuItem.Label, menuItem.Icon, null,
                                                                      menuItem.ConditionTarget,
                                                                      menuItem.SubMenu, multiMenuItem.multiParamsHandler)
                                                      {
                                                          Enabled = menuItem.Enabled,
                                                          CanBeMulti = menuItem.CanBeMulti,
                                                          Checked = menuItem.Checked
                                                      };

                    // The condition list starts with this occurrence's ConditionTarget. Later
                    // occurrences append to it in the else branch.
                    condDictionary[action.Key] = new List<MenuAction.ConditionD> { menuItem.ConditionTarget };

                    var mergedMultiItem = (value as MenuActionMulti);
                    if (multiMenuItem.Param != null)
                        mergedMultiItem.AddParam(multiMenuItem.Param);
                    if (multiMenuItem.paramsList != null)
                        mergedMultiItem.paramsList.AddRange(multiMenuItem.paramsList);
                }
                else
                {
                    condDictionary[action.Key].Add(menuItem.ConditionTarget);
                    var label = action.Key;
                    // The lambda looks up the list by key each time it runs, so conditions added
                    // later still count. It returns true as soon as any condition is true. For
                    // example, with [c1 false, c2 true] the loop stops at i=1 and returns 1<2,
                    // which is true. If all conditions are false, i reaches Count and it returns
                    // false.
                    value.Condition = (strings =>
                    {
                        int i = 0;
                        var conditionDs = condDictionary[label];
                        for (int j = conditionDs.Count; i < j &&
                                                        !conditionDs[i](strings)
                            ; i++)
                        {
                        }
                        return i < conditionDs.Count;
                    });
                    var mergedMultiItem = (value as MenuActionMulti);
                    if (multiMenuItem.Param != null)
                        mergedMultiItem.AddParam(multiMenuItem.Param);
                    if (multiMenuItem.paramsList != null)
                        mergedMultiItem.paramsList.AddRange(multiMenuItem.paramsList);
                }

            }
            else
            {
                MenuAction value;
                if (!itemsDictionary.TryGetValue(action.Key, out value))
                {
                    // Description is copied here but not in the multi-target branch above.
                    itemsDictionary[action.Key] = value =
                                                  new MenuAction(menuItem.Label, menuItem.Icon, null,
                                                                 menuItem.ConditionTarget,
                                                                 menuItem.SubMenu)
                                                      {
                                                          Enabled = menuItem.Enabled,
                                                          CanBeMulti = menuItem.CanBeMulti,
                                                          Checked = menuItem.Checked,
                                                          Description = menuItem.Description
                                                      };

                    condDictionary[action.Key] = new List<MenuAction.ConditionD> { menuItem.ConditionTarget };
                }
                else
                {
                    condDictionary[action.Key].Add(menuItem.ConditionTarget);
                    var label = action.Key;
                    value.Condition = (strings =>
                    {
                        int i = 0;
                        var conditionDs = condDictionary[label];
                        for (int j = conditionDs.Count; i < j &&
                                                        !conditionDs[i](strings)
                            ; i++)
                        {
                        }
                        return i < conditionDs.Count;
                    });
                }

                // Runs for every occurrence of a non-multi entry, including the first, so the
                // merged entry always has a handler copied from a source item.
                value.CopyHandlerFromItem(menuItem);
            }
        }

        /// <summary>
        /// Does nothing unless Init has run. When called off the strip's thread it re-invokes
        /// itself through Invoke and returns, and that inner call does the cleanup and clears the
        /// flag. Errors are reported with no owning type, and the flag is still cleared afterwards.
        /// </summary>
        public static void Terminate()
        {
            if (!available)
                return;

            Debug.WriteLine("QuameLiaUI: ContextMenusManager Terminate");

            try
            {
                if (menu != null)
                {
                    if (menu.InvokeRequired)
                    {
                        MethodInvoker invokeTerminate =
                            Terminate;
                        menu.Invoke(invokeTerminate);
                        return;
                    }

                    menu.Close();
                    menu.Dispose();
                    menu = null;
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(null, ex);
            }

            available = false;
        }
    }
}
