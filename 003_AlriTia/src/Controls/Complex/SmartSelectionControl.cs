/*
 * Combines a filter text box with a checkbox tree (NiceTree4) and keeps a group at the top of the
 * tree that lists a copy of every checked item. Each Load method clears the tree, rebuilds it from
 * tags, a business-tree cache or category and root folder data, and then calls
 * UpdateSelectedItemsGroup to fill that group. Text typed into the box reaches OnFilterExecute
 * through searchHandler and filters the tree. Enter-style searches raise ExecuteEvent instead.
 * Keyboard navigation in the tree is handled by niceTree_KeyDown, which moves a separate cursor
 * (currentFocusedItem) with GoNext, GoBack and GotoItem. Copies in the selected group carry the
 * negated UniqueID of their original, which is how unchecking a copy finds the item to uncheck.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using QuariVia.Presentations;
using AlriTia.Controls.Search;
using AlriTia.Controls.General;
using AlriTia.Controls.General.NiceTreeFormats;
using QuariVia.Extentions;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Controls.Tagging.Categories;
using AlriTia.Controls.Tagging;
using AlriTia.Proxies;
using ImperaHyperSearch = AlriTia.Controls.Search.HyperSearch;
using ImperaSuperSearchBox = AlriTia.Controls.Search.SuperSearchBox;
using AlriTiaGeneral = AlriTia.Controls.General;
using Diagnostic;

namespace AlriTia.Controls.Complex
{
    [ToolboxItem(false)]
    public partial class SmartSelectionControl : UserControl
    {
        /// <summary>
        /// Raised from OnFilterExecute only for search events whose UserPressedEnter is set, such
        /// as the one sent by the execute button; other search events filter the tree instead.
        /// </summary>
        public event SearchHandler.ExecuteSearchDelegate ExecuteEvent;
        /// <summary>
        /// Wraps textBox1 and is created in the constructor. Its SearchExecuteEvent is the only
        /// path from the text box to OnFilterExecute.
        /// </summary>
        private readonly SearchHandler searchHandler;
        /// <summary>
        /// Keyboard cursor used by niceTree_KeyDown, GoNext, GoBack and GotoItem; it is separate
        /// from the checked state and is dropped when its Parent becomes null.
        /// </summary>
        private NiceItem currentFocusedItem;
        /// <summary>
        /// Group at index 0 that holds the copies of checked items; it is null until
        /// CreateSelectedItemsGroup runs, and the loaders set it back to null before clearing the
        /// tree so that a new group gets inserted.
        /// </summary>
        private NiceItemCheckGroup _selectedItemsGroup;
        /// <summary>
        /// Loaded lazily by SelectedItemsGroupIcon and disposed in Dispose.
        /// </summary>
        private Image _selectedItemsGroupIcon;
        private string _selectedItemsGroupCaption;

        /// <summary>
        /// Hands the flag to searchHandler, whose SearchExecuteEvent is handled by OnFilterExecute;
        /// there UserPressedEnter decides between raising ExecuteEvent and filtering the tree.
        /// </summary>
        public void FireExecuteSearch(bool userPressedEnter)
        {
            searchHandler.FireExecuteSearch(userPressedEnter);
        }

        /// <summary>
        /// Read only by LoadTagsWithRoots, so it must be set before that load to make category
        /// groups checkable.
        /// </summary>
        public bool CategoriesAreSelectable { get; set; }

        /// <summary>
        /// Appends to whatever text is already in the box, and does nothing for null or empty
        /// input. A SelectionLength of 0 leaves the caret after the appended text with nothing
        /// selected.
        /// </summary>
        public void SetInitialString(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                textBox1.AppendText(str);
                textBox1.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Subscribers are attached straight to textBox1.TextChanged, so the sender they receive is
        /// the text box, not this control.
        /// </summary>
        public event EventHandler UserInputTextChanged
        {
            add { textBox1.TextChanged += value; }
            remove { textBox1.TextChanged -= value; }
        }

        public string UserInputText
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }

        /// <summary>
        /// Write-only; the image only changes the execute button's graphics.
        /// </summary>
        public Image Icon
        {
            set { exTaggingToolBarExecutionButton1.UpdateGraphics(value); }
        }
        
        /// <summary>
        /// When false, niceTree31_ItemSelected keeps at most one item checked.
        /// </summary>
        public bool MultiSelect { get { return niceTree.MultiSelectEnabled; } set { niceTree.MultiSelectEnabled = value; } }

        public NiceTree4 Tree
        {
            get { return niceTree; }
        }

        public bool DropDownButtonVisible { get { return exToolbarDropDownButton1.Visible; } set { exToolbarDropDownButton1.Visible = value; } }

        public bool ExecuteButtonVisible { get { return exTaggingToolBarExecutionButton1.Visible; } set { exTaggingToolBarExecutionButton1.Visible = value; } }

        public event EventHandler DropDownButtonClick
        {
            add { exToolbarDropDownButton1.Click += value; }
            remove { exToolbarDropDownButton1.Click -= value; }
        }

        /// <summary>
        /// Acts like pressing Enter, so ExecuteEvent is raised rather than the tree being filtered.
        /// </summary>
        private void exTaggingToolBarExecutionButton1_Click(object sender, EventArgs e)
        {
            searchHandler.FireExecuteSearch(true);
        }

        /// <summary>
        /// Type-ahead state for niceTree_KeyDown: the last letter or digit typed and how many times
        /// in a row it was typed, which picks the Nth matching caption.
        /// </summary>
        private char lastCharClicked = ' ';
        private int numberOfTimesClicked = 0;
        /// <summary>
        /// Backing field for ShowSelectedFolderAnyway; true matches its DefaultValue attribute.
        /// </summary>
        private bool showSelectedFolderAnyway = true;
        /// <summary>
        /// While false, UpdateSelectedItemsGroup returns at once;
        /// newDuplicateForSelected_CheckChangedEvent clears it while it unchecks originals.
        /// </summary>
        private bool _canUpdateGroupOfSelected = true;
        /// <summary>
        /// Set before each navigation step and always cleared in niceTree_KeyDown's finally block,
        /// so it only stops a nested call made while a step is still running.
        /// </summary>
        private bool keyDownNotReleased;
        /// <summary>
        /// True for the whole of niceTree_KeyDown, so niceTree_ItemSelectionChanged ignores
        /// selection changes caused by keyboard navigation.
        /// </summary>
        private bool holdSelectionChangeEvent;

        /// <summary>
        /// InitializeComponent must run first because SearchHandler is built around textBox1.
        /// ItemSelectionChanged is already wired to niceTree_ItemSelectionChanged in
        /// InitializeComponent, so both handlers run for each change.
        /// </summary>
        public SmartSelectionControl()
        {
            InitializeComponent();

            searchHandler = new SearchHandler(textBox1)
            {
                ExecuteOnTextChanged = true,
            };

            backgroundPanel1.Background = Backgrounds.ContourBackground;
            searchHandler.SearchExecuteEvent += OnFilterExecute;
            niceTree.ItemSelectionChanged += niceTree31_ItemSelected;
        }

        /// <summary>
        /// Emulates single selection: when MultiSelect is off, every checked item whose UniqueID
        /// differs from the first item in the event is unchecked. Empty event lists are ignored.
        /// </summary>
        private void niceTree31_ItemSelected(object sender, NiceTree4.NiceTreeItemsEventArgs e)
        {
            if (MultiSelect) return;
            if (e.Items.Count == 0) return;
            niceTree.GetCheckedTreeItems().ForEach(item =>
            {
                if (item.UniqueID == e.Items[0].UniqueID) return;
                item.IsChecked = false;
            });

        }

        /// <summary>
        /// With Enter, the event is forwarded to ExecuteEvent subscribers. Otherwise the text is
        /// applied as a filter, with the IgnoreChecked and IgnoreGroups flags set, between
        /// BeginUpdate and EndUpdate, and the tree is then refreshed so the result is painted.
        /// </summary>
        private void OnFilterExecute(object sender, SearchHandler.SearchEventArgs e)
        {
            if (e.UserPressedEnter)
            {
                if (ExecuteEvent != null) ExecuteEvent(sender, e);
            }
            else
            {
                niceTree.BeginUpdate();
                niceTree.OnApplyFilter(sender, new NiceTree4.NiceTreeFilterTextEventArgs
                {
                    Text = e.Text,
                    IgnoreChecked = true,
                    IgnoreGroups = true,
                });
                niceTree.EndUpdate();
                niceTree.Refresh();
            }
        }
        public Action<NiceVirtualItem> UpdateItems { get; set; }

        /// <summary>
        /// Shows each list grouped by category, with workspaces expanded into their folders. Null
        /// or empty input leaves the tree empty, without even the selected group. Exceptions are
        /// passed to Errors.OnError, and the cursor is reset to the default either way.
        /// </summary>
        public void LoadWorkspacesAndFoldersItemsWithCheckboxes<T>(List<List<T>> tagsLists, NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormat, NiceTree4.IUseExternalBuilder<T, NiceItemCheckGroup> workspaceGroupBuilder,
            NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat) where T : class, IData
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                niceTree.BeginUpdate();
                // The old group belonged to the tree that is about to be cleared; nulling it makes
                // CreateSelectedItemsGroup insert a new one.
                _selectedItemsGroup = null;
                niceTree.Clear();
                UpdateItems = null;
                if (tagsLists == null || tagsLists.Count == 0)
                {
                    niceTree.EndUpdate();
                    return;
                }
                // Creating the group before the items are loaded puts it first;
                // UpdateSelectedItemsGroup then fills it from items that were loaded already
                // checked.
                if (ShowSelectedFolderAnyway)
                {
                    _selectedItemsGroup = null;
                    CreateSelectedItemsGroup();
                }
                LoadWorkspaceAndFolders(tagsLists, categoryFormat, workspaceGroupBuilder, tagFormat);
                UpdateSelectedItemsGroup();

                niceTree.EndUpdate();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Each list is split by category separately, so a category that appears in two lists
        /// produces two separate top-level groups.
        /// </summary>
        private void LoadWorkspaceAndFolders<T>(IEnumerable<List<T>> tagsLists, NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryBuilder,
            NiceTree4.IUseExternalBuilder<T, NiceItemCheckGroup> workspaceGroupBuilder, NiceTree4.IUseExternalBuilder<T, NiceItem> tagBuilder) where T : class, IData
        {
            var rootItem = niceTree.RootItem;
            rootItem.BeginUpdate();
            foreach (var tagList in tagsLists)
            {
                var itemsByCategory = LoadItemsWithCategories(tagList);
                foreach (var kv in itemsByCategory)
                {
                    var category = kv.Key;
                    var group = new NiceItemCheckGroup();
                    categoryBuilder.Build(category, group);
                    // Set after Build so that a category group is never checkable, whatever the
                    // builder sets.
                    group.IsCheckItem = false;
                    rootItem.AddGroup(group);

                    var items = kv.Value;
                    // GetItemsFolders decides which items become groups; only workspaces with at
                    // least one resolvable folder do.
                    AddNiceItemsToParent(group, items, workspaceGroupBuilder, tagBuilder, GetItemsFolders);
                }
            }
            rootItem.EndUpdate();
        }

        /// <summary>
        /// Same clear-and-rebuild sequence as the tag loaders, but the structure comes from
        /// cache.LoadToBusinessTree. A null cache throws at cache.IsEmpty, and that exception goes
        /// to Errors.OnError.
        /// </summary>
        [Updated("Avery", "16/1/2013")]
        public void LoadItemsFromBusinessTree(BusinessTreeCacheBase cache)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                niceTree.BeginUpdate();
                _selectedItemsGroup = null;
                niceTree.Clear();
                UpdateItems = null;
                if (cache.IsEmpty)
                {
                    niceTree.EndUpdate();
                    return;
                }
                if (ShowSelectedFolderAnyway)
                {
                    _selectedItemsGroup = null;
                    CreateSelectedItemsGroup();
                }

                cache.LoadToBusinessTree(niceTree);

                UpdateSelectedItemsGroup();

                niceTree.EndUpdate();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        [Updated("Avery", "15/1/2013")]
        [Obsolete]
        private void LoadWorkspaceAndFoldersInBusinessTree(BusinessTreeCacheBase cache)
        {
            var rootItem = niceTree.RootItem;
            rootItem.BeginUpdate();
            if (!cache.StructureLoaded) cache.LoadStructure();
            var treeRootNode = cache.TreeRootNode;
            var subNodes = treeRootNode.SubNodes;
            foreach (var node in subNodes)
            {
                var group = new NiceItemCheckGroup();
                cache.TryBuildGroup(node, group);
                group.IsCheckItem = false;
                rootItem.AddGroup(group);
                AddNiceItemsToParent(cache, node, group);
            }
            rootItem.EndUpdate();
        }

        [Obsolete]
        [Updated("Avery", "15/1/2013")]
        private void AddNiceItemsToParent(BusinessTreeCacheBase cache, BusinessTreeCacheBase.Node currentNode, NiceItemCheckGroup groupItem)
        {
            groupItem.BeginUpdate();
            foreach (var node in currentNode.SubNodes)
            {
                var subNodes = node.SubNodes;
                if (subNodes != null && subNodes.Count > 0)
                {
                    var group = new NiceItemCheckGroup();
                    group.IsCheckItem = true;
                    groupItem.AddGroup(group);
                    cache.TryBuildGroup(node, group);
                    AddNiceItemsToParent(cache, node, group);
                }
                else
                {
                    var item = new NiceItem();
                    item.IsCheckItem = true;
                    cache.TryBuildLeaf(node, item);
                    groupItem.AddItem(item);
                }
            }
            groupItem.EndUpdate();
        }

        [Updated("Avery", "14/1/2013")]
        /// <summary>
        /// The folders under a workspace, as items of the tree's type; other items have none.
        /// </summary>
        private static List<T> GetItemsFolders<T>(NiceItemCheckGroup parent, T item) where T : class, IData
        {
            // Anything that is not an ITag workspace returns null, which makes the caller add it
            // as a plain leaf.
            var tag = item as ITag;
            if (tag == null || !tag.IsWorkspace) return null;
            var tagging = QuariVia.Assistants.Tagging.Instance;
            // Folder IDs are turned back into tags; IDs that do not resolve, or whose tag is not a
            // T, are dropped. A workspace with no folders left gives an empty list and so also
            // becomes a leaf.
            return tagging.GetFoldersIDs(tag.ID, 0).ConvertAll(id => tagging.GetTag(id) as T).FindAll(folder => folder != null);
        }

        /// <summary>
        /// Recursive builder: getSubItems is called for each item, and items with sub-items become
        /// checkable groups that recurse into those sub-items, while the rest become checkable
        /// leaves. The parent is held in BeginUpdate/EndUpdate during its own loop.
        /// </summary>
        private void AddNiceItemsToParent<T>(NiceItemCheckGroup groupItem, IEnumerable<T> items, NiceTree4.IUseExternalBuilder<T, NiceItemCheckGroup> groupBuilder,
            NiceTree4.IUseExternalBuilder<T, NiceItem> tagBuilder, Func<NiceItemCheckGroup, T, List<T>> getSubItems) where T : class, IData
        {
            groupItem.BeginUpdate();
            foreach (var item in items)
            {
                var subItems = getSubItems(groupItem, item);
                if (subItems != null && subItems.Count > 0)
                {
                    var group = new NiceItemCheckGroup();
                    group.IsCheckItem = true;
                    groupItem.AddGroup(group);
                    groupBuilder.Build(item, group);
                    AddNiceItemsToParent(group, subItems, groupBuilder, tagBuilder, getSubItems);
                }
                else
                {
                    var tagItem = new NiceItem();
                    tagItem.IsCheckItem = true;
                    tagBuilder.Build(item, tagItem);
                    groupItem.AddItem(tagItem);
                }
            }
            groupItem.EndUpdate();
        }

        /// <summary>
        /// haveCategories chooses between the root-folder/category layout and flat lists. The
        /// clearing, error handling and selected-group steps are the same as in
        /// LoadWorkspacesAndFoldersItemsWithCheckboxes.
        /// </summary>
        public void LoadAllTagsItemsWithCheckboxes<T>(List<List<T>> tagsLists, bool haveCategories, NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormat,
            NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat) where T : class, IData
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                niceTree.BeginUpdate();
                _selectedItemsGroup = null;
                niceTree.Clear();
                UpdateItems = null;
                if (tagsLists == null || tagsLists.Count == 0)
                {
                    niceTree.EndUpdate();
                    return;
                }
                if (ShowSelectedFolderAnyway)
                {
                    _selectedItemsGroup = null;
                    CreateSelectedItemsGroup();
                }
                if (haveCategories)
                {
                    LoadTagsWithRoots(tagsLists, categoryFormat, tagFormat);
                }
                else
                {
                    LoadTagsWithoutRoots(tagsLists, categoryFormat, tagFormat);
                }

                UpdateSelectedItemsGroup();

                niceTree.EndUpdate();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void LoadTagsWithoutRoots<T>(IEnumerable<List<T>> tagsLists, NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormat, NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat)
            where T : class, IData
        {
            // Setting it to null drops any handler added with += in LoadTagsWithRoots when the
            // same builder object was passed there; the flat lists loaded below do not use the
            // category builder.
            categoryFormat.AppendTextAfterBuild = null;
            foreach (var tagsList in tagsLists)
            {
                niceTree.LoadCheckItems(tagsList, tagFormat);
            }
        }

        /// <summary>
        /// Merges the categories of all lists, orders them by OrderIndex, groups them under their
        /// root folder, and builds root, category and tag levels. Tags with no category go at the
        /// top, and categories without a root go last through LoadCheckItems.
        /// </summary>
        private void LoadTagsWithRoots<T>(IEnumerable<List<T>> tagsLists, NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormat,
            NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat) where T : IData
        {
            var itemsWitoutCategories = new List<T>();
            var categoriesDictionary = new Dictionary<CategoryClass, List<T>>();
            foreach (var tagsList in tagsLists)
            {
                var itemsByCategory = LoadItemsWithCategories(tagsList);
                foreach (var kv in itemsByCategory)
                {
                    // Only negative category IDs land here, for example the "<no category>" bucket
                    // with ID -2; "<Others>" has ID 0 and stays a normal category.
                    if (kv.Key.ID < 0)
                    {
                        itemsWitoutCategories.AddRange(kv.Value);
                    }
                    else if (categoriesDictionary.TryGetValue(kv.Key, out var existItems))
                    {
                        existItems.AddRange(kv.Value);
                    }
                    else
                    {
                        // The first list for a category is stored as is, and later lists with an
                        // equal key are appended to it with AddRange.
                        categoriesDictionary[kv.Key] = kv.Value;
                    }
                }
            }
            var roots = new Dictionary<RootFolderClass, List<CategoryClass>>();
            var noRoot = new RootFolderClass(0, string.Empty, 0, true);
            var noRootCategories = new List<CategoryClass>();
            // Groups categories by OrderIndex so the loops below see them in ascending order.
            // Categories with equal indexes keep the order in which the dictionary listed them.
            var sortedCategories = new SortedList<int, List<CategoryClass>>();
            foreach (var category in categoriesDictionary.Keys)
            {
                if (sortedCategories.TryGetValue(category.OrderIndex, out var orderList))
                {
                    orderList.Add(category);
                }
                else sortedCategories.Add(category.OrderIndex, new List<CategoryClass> { category });
            }
            foreach (var orderGroup in sortedCategories)
            {
                foreach (var category in orderGroup.Value)
                {
                    var root = category.RootFolder ?? noRoot;
                    if (roots.TryGetValue(root, out var rootToCategories))
                    {
                        rootToCategories.Add(category);
                    }
                    else roots[root] = new List<CategoryClass>() { category };
                }
            }
            // TryGetValue overwrites noRootCategories with null when no category lacks a root,
            // which is why it is null-checked further down.
            if (roots.TryGetValue(noRoot, out noRootCategories))
            {
                roots.Remove(noRoot);
            }
            
            niceTree.BeginUpdate();
            // A composite builder is reused if one was passed in, so the handler added below stays
            // on that object after this call.
            var categoryBuilderComposite = categoryFormat as CategoryNiceItemCompositeBuilder ?? new AlriTia.Controls.General.NiceTreeFormats.CategoryNiceItemCompositeBuilder(categoryFormat);
            // Suffix for category headers: with NotExcludedByFilterNumber at 3 the header ends in
            // "(3)"; when that number is -1 the full tag count is used, so 12 tags give "(12)".
            // Keys not found in categoriesDictionary get no suffix.
            categoryBuilderComposite.AppendTextAfterBuild += (item, toBuild) => categoriesDictionary.TryGetValue(item, out var list) ? string.Format("({0})", toBuild.NotExcludedByFilterNumber > -1 ? toBuild.NotExcludedByFilterNumber : categoriesDictionary[item].Count) : string.Empty;
            
            // Only when CategoriesAreSelectable is true is a category made checkable, and then
            // only if its CanBeSelected is true.
            if (CategoriesAreSelectable)
                categoryBuilderComposite.AfterBuild = (item, toBuild) =>
                { toBuild.IsCheckItem = item.CanBeSelected; };
            // Each uncategorized tag becomes a top-level checkable entry with no expander but with
            // the expander's space kept, so it lines up with the groups.
            foreach (var tag in itemsWitoutCategories)
            {
                var statusToAdd = new NiceItemCheckGroup()
                {
                    IsCheckItem = true,
                    ShowPlusMinus = false,
                    ShowPlusMinusPlace = true,
                };

                niceTree.AddItem(statusToAdd);
                tagFormat.Build(tag, statusToAdd);
                // A tag whose ID is 0 is shown but cannot be selected.
                statusToAdd.Selectable = tag.ID != 0;
            }
            foreach (var item in roots)
            {
                var root = item.Key;
                // Root groups are not checkable. The synthetic CategoryClass built from the root's
                // ID, title and icon lets the composite builder format the header; its count
                // suffix only appears if that category is also a key of categoriesDictionary.
                var rootGroup = new NiceItemCheckGroup()
                {
                    Text = root.Title,
                    Icon = UIProxyIconsLibrary.Instance.GetIcon(root.IconID),
                    IsCheckItem = false,
                    Height = 17,
                    Tag = root
                };
                categoryBuilderComposite.Build(new CategoryClass(root.ID, root.Title, true, RootFolderENUM.nonRoot) { IconID = root.IconID }, rootGroup);
                niceTree.AddGroup(rootGroup);
                rootGroup.BeginUpdate();
                var categories = item.Value;
                foreach (var category in categories)
                {
                    var categoryGroup = new NiceItemCheckGroup();
                    categoryBuilderComposite.Build(category, categoryGroup);
                    // Every category in roots came from categoriesDictionary's keys, so this
                    // lookup finds a list.
                    var categoryTags = categoriesDictionary[category];
                    rootGroup.AddGroup(categoryGroup);
                    categoryGroup.BeginUpdate();
                    foreach (var tag in categoryTags)
                    {
                        var tagItem = new NiceItemCheckGroup()
                        {
                            IsCheckItem = true
                        };
                        categoryGroup.AddItem(tagItem);
                        tagFormat.Build(tag, tagItem);
                        // Selectability follows the root's ID, not the tag's: every tag under a
                        // root whose ID is 0 is unselectable.
                        tagItem.Selectable = item.Key.ID != 0;
                    }
                    categoryGroup.EndUpdate();
                }
                rootGroup.EndUpdate();
            }

            // These categories keep their OrderIndex order and are handed to the tree's own
            // LoadCheckItems with the same composite builder, so their headers also get count
            // suffixes.
            if (noRootCategories != null && noRootCategories.Count > 0)
            {
                var noRootCategoryToItems = new Dictionary<CategoryClass, List<T>>();
                noRootCategories.ForEach(cat => noRootCategoryToItems[cat] = categoriesDictionary[cat]);
                niceTree.LoadCheckItems(noRootCategoryToItems, categoryBuilderComposite, tagFormat);
            }
            niceTree.EndUpdate();
        }

        /// <summary>
        /// Buckets tags by category: a positive ObjectID is looked up with GetCategory, falling
        /// back to "&lt;Others&gt;"; 0 goes to "&lt;Others&gt;" (ID 0); a negative value goes to
        /// "&lt;no category&gt;" (ID -2). For example, ObjectIDs 5, 5, 0 and -1 give a bucket of
        /// two tags for category 5's category and one tag each in "&lt;Others&gt;" and "&lt;no
        /// category&gt;".
        /// </summary>
        private static Dictionary<CategoryClass, List<T>> LoadItemsWithCategories<T>(IEnumerable<T> tags) where T : IData
        {
            var preCategoryOthers = new PreCategoryDataContainer(0, "<Others>");
            var preCategoryNoCategory = new PreCategoryDataContainer(-2, "<no category>");

            var itemIdToItems = new Dictionary<long, List<T>>();
            var categoryToItems = new Dictionary<CategoryClass, List<T>>();
            foreach (var tag in tags)
            {
                // Each distinct ObjectID is resolved once; later tags with the same ObjectID reuse
                // the cached bucket.
                if (!itemIdToItems.TryGetValue(tag.ObjectID, out var items))
                {
                    if (tag.ObjectID > 0)
                        items = GetOrAddBucket(categoryToItems, QuariVia.Assistants.Tagging.Instance.GetCategory(tag.ObjectID) ?? preCategoryOthers);
                    else
                    {
                        if (tag.ObjectID == 0)
                        {
                            items = GetOrAddBucket(categoryToItems, preCategoryOthers);
                        }
                        else items = GetOrAddBucket(categoryToItems, preCategoryNoCategory);
                    }
                    itemIdToItems[tag.ObjectID] = items;
                }
                items.Add(tag);
            }
            return categoryToItems;
        }

        /// <summary>
        /// Returns the list stored under key, first storing a new empty list if the key is absent,
        /// so different ObjectIDs that resolve to equal categories share one list.
        /// </summary>
        private static List<T> GetOrAddBucket<T>(Dictionary<CategoryClass, List<T>> map, CategoryClass key)
        {
            if (!map.TryGetValue(key, out var list)) map[key] = list = new List<T>();
            return list;
        }

        public NiceItem FindItem<T>(T itemValueToFind, NiceTree4.INiceTreeItemFormat<T> format)
        {
            return niceTree.FindTreeItem(itemValueToFind, format);
        }

        [Updated("Avery", "16/1/2013")]
        public NiceItem FindItem(long uniqueIdToFind)
        {
            return niceTree.FindTreeItem(uniqueIdToFind);
        }

        [Updated("Avery", "16/1/2013")]
        public List<NiceItem> FindItems(List<long> uniqueIdToFind)
        {
            return niceTree.FindTreeItems(uniqueIdToFind);
        }

        public void ExpandFirstLevel()
        {
            niceTree.ExpandFirstLevel();
        }

        /// <summary>
        /// Passes straight to the tree; calls must be paired with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            niceTree.BeginUpdate();
        }

        public void EndUpdate()
        {
            niceTree.EndUpdate();
        }

        internal TNiceTypeGroup AddCheckGroup<TGroup, TNiceTypeGroup>(TGroup group, NiceTree4.IUseExternalBuilder<TGroup, TNiceTypeGroup> formatGroup) where TNiceTypeGroup : NiceItemCheckGroup, new()
        {
            return niceTree.AddCheckGroup(group, formatGroup);
        }

        /// <summary>
        /// Returns null rather than an empty list when the tree does not exist.
        /// </summary>
        public List<T> GetCheckedItems<T>() where T : class
        {
            if (niceTree == null) return null;
            return niceTree.GetCheckedItems<T>();
        }
        
        /// <summary>
        /// Focuses the filter box, not the tree.
        /// </summary>
        public void ForceFocus()
        {
            textBox1.Focus();
        }

        private static T GetItem<T>(ITag tag) where T : class, IData
        {
            return tag as T;
        }
        /// <summary>
        /// Down arrow moves focus from the text box into the tree's ControlsContainer through
        /// backgroundPanel1; every other key is left to the text box.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Down:
                    ActiveControl = backgroundPanel1;
                    backgroundPanel1.ActiveControl = niceTree.ControlsContainer;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// A mouse press on the tree moves focus the same way as Down in the text box, so that
        /// later keys reach the tree.
        /// </summary>
        private void niceTree_MouseDown(object sender, MouseEventArgs e)
        {
            ActiveControl = backgroundPanel1;
            backgroundPanel1.ActiveControl = niceTree.ControlsContainer;
        }

        /// <summary>
        /// Only the tree is cleared; _selectedItemsGroup is left as it is.
        /// </summary>
        public void Clear()
        {
            niceTree.Clear();
        }

        /// <summary>
        /// Attached to the tree's TreeKeyUp event in InitializeComponent. Letters and digits jump
        /// by caption, and the other keys move the cursor, check, expand or collapse. The finally
        /// block always marks the key as handled, refreshes the tree and resets the two flags.
        /// </summary>
        private  void niceTree_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                holdSelectionChangeEvent = true;
                // Type-ahead: typing the same letter or digit again moves to the next caption that
                // starts with it, ignoring case.
                if (Char.IsLetterOrDigit((char)e.KeyValue))
                {
                    if (lastCharClicked == e.KeyValue) 
                        numberOfTimesClicked++;
                    else 
                    {
                        lastCharClicked = (char)e.KeyValue;
                        numberOfTimesClicked = 1;
                    }
                    int matchCount = 0;
                    // The predicate counts matches in the order FindTreeItem visits items and
                    // accepts the Nth one. With captions "Apple" and "Avocado", pressing A three
                    // times gives Apple, Avocado, then no match.
                    var item = niceTree.FindTreeItem(obj =>
                    {
                        var tag = obj.Tag as IData;
                        if (tag != null && tag.Caption.ToLower().StartsWith(lastCharClicked.ToString().ToLower()))
                            matchCount++;
                        return matchCount == numberOfTimesClicked;
                    });

                    if (item != null)
                    {
                        GotoItem(item);
                    }
                    else
                    {
                        // On no match after repeats, the count is reset to 0 and the handler calls
                        // itself; the same key then raises the count to 1 and wraps to the first
                        // match, Apple in the example. A single press with no match does nothing.
                        if (numberOfTimesClicked > 1)
                        {
                            numberOfTimesClicked = 0;
                            niceTree_KeyDown(sender, e);
                        }
                    }
                    return;
                }
                // A cursor whose Parent is null no longer belongs to the tree, for example after a
                // reload, so it is dropped.
                if (currentFocusedItem != null && currentFocusedItem.Parent == null)
                {
                    currentFocusedItem = null;
                }
                switch (e.KeyCode)
                {
                    // Enter on a checked item raises CallbackMethod; on an unchecked item it
                    // checks it and sets ValidationNeeded.
                    case Keys.Return:
                        if (currentFocusedItem != null)
                        {
                            if (currentFocusedItem.IsChecked)
                            {
                                CloseCallback();
                            }
                            else
                            {
                                currentFocusedItem.IsChecked = true;
                                currentFocusedItem.ValidationNeeded = true;
                            }  
                        }
                        break;
                    // Space opens or closes a group; on an item it toggles the check.
                    // UpdateSelectedItemsGroup is called directly here because
                    // holdSelectionChangeEvent blocks the usual selection-change path.
                    case Keys.Space:
                        if (currentFocusedItem != null)
                        {
                            if (currentFocusedItem.IsGroup)
                            {
                                currentFocusedItem.ToggleOpen();
                                return;
                            }
                            currentFocusedItem.IsChecked = !currentFocusedItem.IsChecked;
                            currentFocusedItem.Select();
                            currentFocusedItem.Invalidate();
                            UpdateSelectedItemsGroup();
                        }
                        break;
                    // PageDown moves seven rows; any steps GoNext could not take are scrolled
                    // instead.
                    case Keys.PageDown:
                        if (keyDownNotReleased) { return; }
                        keyDownNotReleased = true;
                        var delta = GoNext(7);
                        if (delta > 0)
                        {
                            niceTree.ScrollByDelta(delta);
                        }
                        break;
                    case Keys.Right:
                    case Keys.Down:
                        // Right on a closed group expands it without moving; otherwise Right acts
                        // like Down.
                        if (e.KeyCode == Keys.Right && currentFocusedItem != null)
                        {
                            if (currentFocusedItem.IsGroup && !currentFocusedItem.Opened)
                            {
                                currentFocusedItem.Expand();
                                return;
                            }
                        }
                        if (keyDownNotReleased) { return; }
                        keyDownNotReleased = true;
                        var deltaDown = GoNext(1);
                        if (deltaDown > 0)
                        {
                            niceTree.ScrollByDelta(1);
                        }
                        break;
                    case Keys.Left:
                    case Keys.Up:
                        // Left on an open group collapses it without moving; otherwise Left acts
                        // like Up.
                        if (e.KeyCode == Keys.Left && currentFocusedItem != null)
                        {
                            if (currentFocusedItem.IsGroup && currentFocusedItem.Opened)
                            {
                                currentFocusedItem.Collapse();
                                return;
                            }
                        }
                        if (keyDownNotReleased) { return; }
                        keyDownNotReleased = true;
                        GoBack(1);
                        break;
                    case Keys.PageUp:
                        if (keyDownNotReleased) { return; }
                        keyDownNotReleased = true;
                        GoBack(7);
                        break;
                    case Keys.End:
                        break;
                    case Keys.Home:
                        break;
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            finally
            {
                keyDownNotReleased = false;
                e.Handled = true;
                e.SuppressKeyPress = true;
                niceTree.Refresh();
                holdSelectionChangeEvent = false;
            }
        }

        /// <summary>
        /// Walks the visible rows from FirstVisibleItem and returns the last row whose bottom stays
        /// strictly below the tree height rounded down to a multiple of the first row's height.
        /// With Height 201 and 20-pixel rows starting at 0, the limit is 200, rows ending at 20
        /// through 180 are accepted, and the ninth row is returned. It returns null when nothing is
        /// visible and stops early on a zero-height row.
        /// </summary>
        private static NiceVirtualItem FindLastVisible(NiceTree4 tree)
        {
            var firstVisibleItem = tree.FirstVisibleItem;
            if (firstVisibleItem == null) return null;
            var alreadyUsedHeightPart = tree.Height % firstVisibleItem.Height;
            var notCompleteHeight = tree.Height - alreadyUsedHeightPart;
            NiceVirtualItem lastVisible = null;
            var currentItem = firstVisibleItem.Inst;
            var current = currentItem.Bounds.Bottom;
            while (firstVisibleItem != null && currentItem.Height > 0 && current < notCompleteHeight)
            {
                lastVisible = firstVisibleItem;
                currentItem = lastVisible.Inst;
                current += currentItem.Bounds.Height;
                firstVisibleItem = currentItem.GetNextVisibleItem();
            }
            return lastVisible;
        }

        /// <summary>
        /// Moves the keyboard cursor to item, opening its closed ancestors. The two comparisons
        /// with the first and last visible rows are taken before any ancestors are opened.
        /// </summary>
        private void GotoItem(NiceVirtualItem item)
        {
            if (item == null) return;

            var lastVisibleItem = FindLastVisible(niceTree);

            // With no last visible row, before is -1.
            var before = lastVisibleItem == null ? -1 : NiceVirtualItem.Compare(item, lastVisibleItem);
            var after = NiceVirtualItem.Compare(item, niceTree.FirstVisibleItem);
            var sideSum = before + after;

            var targetItem = item.Inst;
            if (!item.Visible)
            {
                var parentItem = item.Parent;
                while (parentItem != null && !parentItem.Opened)
                {
                    parentItem.Opened = true;
                    parentItem = parentItem.Parent;
                }
            }
            // Only sums of -2 and 2 ask the tree to navigate to the item; any other sum leaves the
            // scroll position as it is, and targetItem stays item.Inst.
            switch (sideSum)
            {
                case -2:
                    niceTree.GotoItem(item.UniqueID, out targetItem);
                    break;
                case -1:
                    break;
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    niceTree.GotoItem(item.UniqueID, out targetItem);
                    break;
            }
            // If navigation gave no target, the cursor is not moved.
            if (targetItem == null) return;
            currentFocusedItem = item.Inst;
            // Selection for the keyboard cursor is done with CheckStateLocked set; Space and
            // Return change IsChecked explicitly instead.
            currentFocusedItem.CheckStateLocked = true;
            currentFocusedItem.Select();
            currentFocusedItem.CheckStateLocked = false;
            currentFocusedItem.Invalidate();
            niceTree.Refresh();
        }

        /// <summary>
        /// Recursively moves the cursor down i visible rows and returns the steps it could not
        /// take. For example, PageDown with three rows left below returns 4, which the caller
        /// scrolls. With no cursor, the first item is focused, and that counts as one step.
        /// </summary>
        private int GoNext(int i)
        {
            if (i == 0) return 0;
            if (currentFocusedItem == null)
            {
                currentFocusedItem = niceTree.FirstItem.Inst;
                currentFocusedItem.Select();
                currentFocusedItem.Invalidate();
                return GoNext(i - 1);
            }
            // At the last visible row, the cursor stays selected and all remaining steps are
            // returned.
            var nextItem = currentFocusedItem.GetNextVisibleItem();
            if (nextItem == null)
            {
                return i;
            }
            currentFocusedItem.CheckStateLocked = true;
            currentFocusedItem.UnSelect();
            currentFocusedItem.CheckStateLocked = false;
            var nextBounds = nextItem.Inst.Bounds;
            // Scrolls one row when the next row would reach the tree's bottom edge, either by its
            // own bounds or by being stacked under the current row.
            if (nextBounds.Bottom >= niceTree.Height ||
                currentFocusedItem.Bounds.Bottom + nextBounds.Height >=
                niceTree.Height)
            {
                niceTree.ScrollByDelta(1);
            }
            // A next row without a parent is not focused; the steps left are returned with the
            // current row already unselected.
            if (nextItem.Parent == null) return i;
            currentFocusedItem = nextItem.Inst;
            currentFocusedItem.CheckStateLocked = true;
            currentFocusedItem.Select();
            currentFocusedItem.Invalidate();
            currentFocusedItem.CheckStateLocked = false;
            return GoNext(i - 1);
        }

        /// <summary>
        /// Moves the cursor up i visible rows and returns the steps it could not take; callers
        /// ignore the result. With no cursor nothing moves. Errors are reported and give 0.
        /// </summary>
        private int GoBack(int i)
        {
            try
            {
                if (i == 0) return 0;
                if (currentFocusedItem == null)
                {
                    return i;
                }
                // At the top, the view is scrolled up one row, and the step count is returned
                // after unselecting the current row.
                var prevItem = currentFocusedItem.GetPreviousVisibleItem();
                if (prevItem == null)
                {
                    niceTree.ScrollByDelta(-1);
                }
                currentFocusedItem.CheckStateLocked = true;
                currentFocusedItem.UnSelect();
                currentFocusedItem.Invalidate();
                currentFocusedItem.CheckStateLocked = false;
                // Scrolls up one row when the cursor is at or above the first visible row, so that
                // the row it moves to comes into view.
                var firstVisibleIndex = niceTree.FirstVisibleItem._internalIndex;
                if (!(currentFocusedItem._internalIndex > firstVisibleIndex))
                {
                    niceTree.ScrollByDelta(-1);
                }

                if (prevItem == null) return i;
                currentFocusedItem = prevItem.Inst;
                currentFocusedItem.CheckStateLocked = true;
                currentFocusedItem.Select();
                currentFocusedItem.Invalidate();
                currentFocusedItem.CheckStateLocked = false;
                return GoBack(i - 1);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
                return 0;
            }
        }

        /// <summary>
        /// Raised by Enter on an item that is already checked.
        /// </summary>
        public event EventHandler CallbackMethod;
        private void CloseCallback()
        {
            if (CallbackMethod == null) return;
            CallbackMethod(this, EventArgs.Empty);
        }

        /// <summary>
        /// Skipped while a key is being handled; otherwise it rebuilds the selected group and
        /// selects the whole filter text, so new typing replaces it.
        /// </summary>
        private void niceTree_ItemSelectionChanged(object sender, NiceTree4.NiceTreeItemsEventArgs e)
        {
            if (holdSelectionChangeEvent) return;
            UpdateSelectedItemsGroup();
            textBox1.SelectAll();
        }
        
        /// <summary>
        /// When true, the selected group stays visible with a "(0)" count; when false, it exists
        /// only while something is checked.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowSelectedFolderAnyway { get { return showSelectedFolderAnyway; } set { showSelectedFolderAnyway = value; } }

        public NiceItemCheckGroup SelectedItemsGroup { get { return _selectedItemsGroup; } }

        /// <summary>
        /// Fetched once from the icon library and cached; Dispose releases it.
        /// </summary>
        private System.Drawing.Image SelectedItemsGroupIcon { get { if (_selectedItemsGroupIcon == null) { _selectedItemsGroupIcon = UIProxyIconsLibrary.Instance.GetIcon(899); } return _selectedItemsGroupIcon; } }

        /// <summary>
        /// Fetched once from the text resources, with "Selected" used when no title is found.
        /// </summary>
        private string SelectedItemsGroupCaption{get { if (_selectedItemsGroupCaption == null) { _selectedItemsGroupCaption = TextsResources.Instance.GetTitleText(TitlesENUM.Selected) ?? "Selected"; } return _selectedItemsGroupCaption; }}

        /// <summary>
        /// Inserts the group at index 0 with ID -3 only when none exists, so callers null the field
        /// first to force a new group. Indent is -14 for the insertion and becomes 2 once the group
        /// is in the tree.
        /// </summary>
        [Updated("Avery", "16/1/2013")]
        private void CreateSelectedItemsGroup()
        {
            if (_selectedItemsGroup == null)
            {
                _selectedItemsGroup = new NiceItemCheckGroup(-3)
                {
                    Text = SelectedItemsGroupCaption,
                    Height = 20,
                    Icon = SelectedItemsGroupIcon,
                    Indent = -14,
                    Selectable = true,
                    ShowSelectionRect = true,
                    IsCheckItem = false,
                    CannotBeFiltered = true,
                    CheckRectangleSavePlace = false
                };
                niceTree.InsertItem(_selectedItemsGroup, 0);
                _selectedItemsGroup.Indent = 2;
            }
        }

        /// <summary>
        /// Rebuilds the selected group from the checked items: old copies are removed, and each
        /// distinct checked item with a non-negative UniqueID gets one checked copy. The header
        /// shows the caption and the copy count, for example "Selected (3)".
        /// </summary>
        [Updated("Avery", "16/1/2013")]
        public void UpdateSelectedItemsGroup()
        {
            // Returns while originals are being unchecked from a copy, so that loop does not
            // rebuild the group it is iterating for.
            if (!_canUpdateGroupOfSelected) return;

            niceTree.BeginUpdate();
            
            var selected = niceTree.GetCheckedTreeItems();
            // In the always-show mode the group is ensured even with nothing checked; otherwise it
            // is created only when something is checked.
            if (ShowSelectedFolderAnyway) CreateSelectedItemsGroup();
            var selectedCount = selected.Count;
            if (selectedCount > 0)
            {
                if (!ShowSelectedFolderAnyway)
                {
                    CreateSelectedItemsGroup();
                }
                _selectedItemsGroup.BeginUpdate();

                var selectedGroupItems = _selectedItemsGroup.GetItems();
                foreach (var item in selectedGroupItems)
                {
                    item.Remove();
                }

                var insertedUniqueIds = new List<long>(selectedCount);
                var textToNiceTree = new Dictionary<string, NiceItem>(selectedCount);
                var textToParentText = new Dictionary<string, string>(selectedCount);
                foreach (var item in selected)
                {
                    // Negative IDs are skipped, which covers the group itself (-3) and the copies
                    // it holds (negated IDs), so copies are never copied again.
                    if (item.UniqueID < 0) { continue; }
                    if (insertedUniqueIds.Contains(item.UniqueID)) { continue; }
                    insertedUniqueIds.Add(item.UniqueID);
                    var checkedItem = item.Inst;
                    var checkedItemText = checkedItem.Text;
                    // The copy's ID is the original's ID negated, for example 42 becomes -42;
                    // newDuplicateForSelected_CheckChangedEvent reverses this to find the
                    // original.
                    var newDuplicateForSelected = new NiceItem(item.UniqueID * -1)
                    {
                        Text = checkedItemText,
                        Icon = checkedItem.Icon,
                        Height = 20,
                        IsCheckItem = true,
                        IsChecked = true,
                        ShowSelectionRect = true,
                        Tag = checkedItem.Tag
                    };
                    newDuplicateForSelected.CheckChangedEvent += newDuplicateForSelected_CheckChangedEvent;
                    NiceItem sameTextExists;
                    // Same captions are told apart by parent: when a second "Draft" appears, it
                    // gets " (Home)" and the first copy gets " (Work)" added. The map entry is
                    // then set to null, so a third "Draft" only adds its own parent and the first
                    // copy is not extended twice.
                    if (textToNiceTree.TryGetValue(checkedItemText, out sameTextExists))
                    {
                        newDuplicateForSelected.Text += string.Format(" ({0})", item.Parent.Text);
                        if (sameTextExists != null)
                        {
                            sameTextExists.Text += string.Format(" ({0})", textToParentText[checkedItemText]);
                            textToNiceTree[checkedItemText] = null;
                        }
                    }
                    else
                    {
                        textToNiceTree[checkedItemText] = newDuplicateForSelected;
                        textToParentText[checkedItemText] = checkedItem.Parent.Text;
                    }
                    _selectedItemsGroup.AddItem(newDuplicateForSelected);
                }
                textToNiceTree.Clear();
                textToParentText.Clear();
                _selectedItemsGroup.Text = string.Format("{0} ({1})", SelectedItemsGroupCaption, insertedUniqueIds.Count);
                _selectedItemsGroup.EndUpdate();
            }
            else
            {
                // With nothing checked, the copies are removed and disposed; the group is then
                // either removed and disposed, or kept with a zero count, depending on
                // ShowSelectedFolderAnyway.
                if (_selectedItemsGroup != null)
                {
                    var childItems = _selectedItemsGroup.GetItems();
                    if (childItems.Count > 0)
                    {
                        foreach (var item in childItems)
                        {
                            item.Remove();
                            item.Dispose();
                        }
                    }
                    if (!ShowSelectedFolderAnyway)
                    {
                        _selectedItemsGroup.Remove();
                        _selectedItemsGroup.Dispose();
                        _selectedItemsGroup = null;
                    }
                    else
                    {
                        _selectedItemsGroup.Text = string.Format("{0} (0)", SelectedItemsGroupCaption);
                        _selectedItemsGroup.Invalidate();

                    }
                }
            }
            niceTree.EndUpdate();
        }

        /// <summary>
        /// Only an uncheck of a copy is acted on; it unchecks every tree item whose UniqueID is the
        /// copy's ID negated back. The items are changed with SystemCheckStateChange while
        /// _canUpdateGroupOfSelected is false.
        /// </summary>
        private void newDuplicateForSelected_CheckChangedEvent(object sender, NiceVirtualItem.CheckEventArgs e)
        {
            if (e.NewCheckState != CheckState.Unchecked || !_canUpdateGroupOfSelected) return;
            var originalTreeItems = niceTree.FindTreeItems(treeItem => treeItem.UniqueID == e.Item.UniqueID * -1);
            if (originalTreeItems == null || originalTreeItems.Count == 0) return;
            _canUpdateGroupOfSelected = false;
                foreach (var item in originalTreeItems)
                {
                    item.SystemCheckStateChange(CheckState.Unchecked);
                    item.Invalidate();
                }
                _canUpdateGroupOfSelected = true;
        }

        /// <summary>
        /// Clears the text and sends a non-Enter search, so OnFilterExecute reapplies the filter
        /// with the cleared text instead of raising ExecuteEvent.
        /// </summary>
        public void ClearTextInput()
        {
            searchHandler.Clear();
            searchHandler.FireExecuteSearch(false);
        }
    }
}
