/*
 * Hosts a searchable tree of data items in which the user checks entries, then hands the checked
 * list to a caller's callback and closes the parent form. Each Load… method clears and fills a
 * search cache of "search text + delimiter + ID" keys, rebuilds the inner selection tree between
 * BeginUpdate/EndUpdate, expands groups either from a saved state string or at the first level,
 * and applies the favourites/all filter. Typed text is matched against that cache to switch
 * between the Manage and Create links, and Enter or OK routes through CloseCallBack.
 * CloseRequested and showingAll are shared flags that decide whether a finished create closes the
 * form and whether the filter toggles actually run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using QuariVia.Data;
using QuariVia.Extentions;

using AlriTia.Controls.Complex;
using AlriTia.Controls.General.NiceTreeFormats;
using AlriTia.Controls.Search;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Extra;
using static AlriTia.Extra.More;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Proxies;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;
using AlriTia.Windows.Tagging;
using Diagnostic;

namespace AlriTia.Controls.Tagging
{
    /// <summary>
    /// Wraps a SmartSelectionControl with an OK button, Create/Manage links and a "subscribed &amp;
    /// recent / show all" filter drop-down; T must be a reference type implementing IData so its
    /// ID, SearchText and Caption can drive searching and deduplication.
    /// </summary>
    [Auxilliary.UsingUIFacade(true)]
    [ToolboxItem(false)]
    public class SmartDataItemsSelection<T> : UserControl, IDialogPaneProxy, IUseUIFacade
        where T : class, QuariVia.Data.IData
    {

        #region Members

        /// <summary>
        /// Read in CloseCallBack to decide whether the result callback is posted to the side bar's
        /// thread; it must be set through SetUIFacade before a non-modal close reaches that check.
        /// </summary>
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        /// <summary>
        /// Separates an item's search text from its ID inside a cache key, so a split on this
        /// character gives back both parts as separate search terms.
        /// </summary>
        private const char searchTermDelimiter = 'ÿ';
        /// <summary>
        /// Guards the Load handler so its one-time toolbar styling runs once even if Load fires
        /// again.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// Maps each cache key to the item ID it was built from; keys embed the ID, so two items
        /// with the same search text still get distinct keys.
        /// </summary>
        private Dictionary<string, long> searchTextCache = new Dictionary<string, long>();
        /// <summary>
        /// Holds the same keys as searchTextCache in insertion order, so a Find over it returns the
        /// earliest-added matching item.
        /// </summary>
        private List<string> searchTextCacheKeys = new List<string>();
        /// <summary>
        /// Receives the checked items when the selection is completed; when it is null,
        /// CloseCallBack skips building and passing the list.
        /// </summary>
        public EventHandler<EventArgs<List<T>>> CallbackMethod;
        /// <summary>
        /// Runs just before CallbackMethod with a CancelEventArgs; setting Cancel aborts the close
        /// and leaves the form open.
        /// </summary>
        public EventHandler<CancelEventArgs<List<T>>> BeforeCloseCallbackMethod;
        /// <summary>
        /// Set when Enter, OK or a create request should end with the form closing;
        /// NewTagItemCreated checks it to close after a new item is added.
        /// </summary>
        public bool CloseRequested = false;

        private bool supportsCreateItem;
        private bool supportsManageItems;
        /// <summary>
        /// True while the tree is unfiltered; the two filter toggles return early unless this flag
        /// is in the opposite state, so loaders flip it first to force a toggle.
        /// </summary>
        private bool showingAll = true;
        /// <summary>
        /// Chooses which filter state the loaders apply after filling the tree when VisibleIDsList
        /// is non-empty.
        /// </summary>
        private bool showAllOnStart = true;
        /// <summary>
        /// Called with the inner control when the user asks to create an item from typed text; set
        /// via SetCreateAction or the CreateAction event.
        /// </summary>
        private Action<SmartSelectionControl> createItemAction;
        public Image Icon { set { smartSelectionControl1.Icon = value; } }
        private Action<List<T>> CallbackDelegate;

        public bool ExecuteButtonVisible
        {
            get { return smartSelectionControl1.ExecuteButtonVisible; }
            set { this.smartSelectionControl1.ExecuteButtonVisible = value; }
        }
        public bool MultiSelect
        {
            get { return smartSelectionControl1.MultiSelect; }
            set { this.smartSelectionControl1.MultiSelect = value; }
        }

        /// <summary>
        /// The setter can only hide a Create link that is currently visible; showing the link is
        /// left to UserIstryingToCreateNewTag, which reads this flag.
        /// </summary>
        public bool SupportsCreateItem
        {
            get { return supportsCreateItem; }
            set
            {
                supportsCreateItem = value;
                if (linkCreate.Visible)
                    linkCreate.Visible = value;
            }
        }

        /// <summary>
        /// Keeps the Manage link's visibility in step with the flag, touching Visible only when it
        /// differs.
        /// </summary>
        public bool SupportsManageItems
        {
            get { return supportsManageItems; }
            set
            {
                supportsManageItems = value;
                if (linkManage.Visible != value)
                    linkManage.Visible = value;
            }
        }

        public bool CategoriesAreSelectable
        {
            get { return smartSelectionControl1.CategoriesAreSelectable; }
            set { smartSelectionControl1.CategoriesAreSelectable = value; }
        }

        /// <summary>
        /// Called with the tree by TryInvokeSaveTreeStateMethod when SaveTreeStateOnClose is on, so
        /// the caller can persist which groups were open.
        /// </summary>
        public Action<NiceTree4> SaveTreeStateMethod;

        /// <summary>
        /// IDs of items (or of their parent groups) that stay visible under the favourites filter;
        /// null or empty hides the filter toolbar entirely.
        /// </summary>
        private List<long> visibleIDsList;

        #endregion
        #region Constructor

        /// <summary>
        /// The designer setup must run first because the following lines use its child controls;
        /// setting VisibleIDsList to null at the end hides the filter toolbar and docks the links
        /// left.
        /// </summary>
        public SmartDataItemsSelection()
        {

            InitializeComponent();

            CanParentCloseOnDeactivate = true;

            buttonsPanel.Background = Backgrounds.DialogBackground;
            ImperaQuickViewManager.RegisterNiceTree(smartSelectionControl1.Tree);
            Tree.MouseDoubleClick += Tree_MouseDoubleClick;
            Tree.TreeMouseDown += Tree_TreeMouseDown;

            CallbackDelegate = InvokeCallBack;

            CategoriesAreSelectable = false;

            SaveTreeStateOnClose = false;
            LoadTreeStateString = null;

            VisibleIDsList = null;
        }

        #endregion
        #region Functions

        /// <summary>
        /// Runs its styling on the UI thread by re-invoking itself through Invoke when called from
        /// another thread, then marks the control loaded so later Load events do nothing.
        /// </summary>
        private void SmartDataItemsSelection_Load(object sender, EventArgs e)
        {
            if (_loaded)
                return;

            if (InvokeRequired)
            {
                System.Action<object, EventArgs> load = SmartDataItemsSelection_Load;
                Invoke(load, new object[] { sender, e });
                return;
            }
            _loaded = true;

            toolStrip1.Renderer = new General.QuickActionsStrip.QuickActionsRenderer();
            toolStrip1.BackColor = Color.FromArgb(205, 221, 245);
            toolStripSplitButton1.DropDown.Padding = new Padding();

            //Next fix needed to complete size
            //when it is first loaded
            smartSelectionControl1.Tree.ForceUpdateScrollMaximum();

        }

        /// <summary>
        /// Only a right-click on a real group row opens the Select all/Unselect all menu; leaf
        /// rows, empty space and the "selected items" group are ignored.
        /// </summary>
        private void Tree_TreeMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            NiceVirtualItem item = Tree.GetItemAt(e.Location);

            if (item == null || ReferenceEquals(item, smartSelectionControl1.SelectedItemsGroup) || !item.IsGroup)
                return;

            ContextMenusManager.OpenMenu(Control.MousePosition, new NiceGroupMenu(item.Inst, smartSelectionControl1), "SmartTreeSelection");
        }

        /// <summary>
        /// A left double-click acts exactly like pressing OK, including the create-item checks in
        /// exOKButton1_Click.
        /// </summary>
        private void Tree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            exOKButton1.PerformClick();
        }

        /// <summary>
        /// Returns the inner control's checked items cast to T, or null if the inner control is
        /// gone.
        /// </summary>
        public List<T> GetCheckedItems()
        {
            if (smartSelectionControl1 == null)
                return null;
            return smartSelectionControl1.GetCheckedItems<T>();
        }

        #region All Tags

        /// <summary>
        /// Copied into every DataItemBuilder the loaders create, so items matching it are built
        /// with this condition applied.
        /// </summary>
        private Predicate<T> lockItemsCondition;

        public Predicate<T> LockItemsCondition
        {
            get { return lockItemsCondition; }
            set { lockItemsCondition = value; }
        }

        /// <summary>
        /// Loads a single list through the checkbox loader with the default category and item
        /// builders, then repaints.
        /// </summary>
        public void LoadAllTagsItems(List<T> tags, List<T> itemsToCheck, bool haveCategories, bool showCheckboxes)
        {
            LoadAllTagsItemsWithCheckboxes(tags, itemsToCheck, haveCategories);
            Invalidate();
        }

        /// <summary>
        /// Fills the tree from a prebuilt business tree cache, taking the search cache from it
        /// instead of building it item by item.
        /// </summary>
        [Updated("Jordan", "15/1/2013")]
        public void LoadBusinessTreeWithCache(BusinessTreeCacheBase businessTreeCache)
        {
            try
            {
                SearchTextCacheClear();

                smartSelectionControl1.BeginUpdate();
                smartSelectionControl1.Clear();

                // With nothing to show, the tree stays cleared; the selected-items group is still
                // refreshed when ShowSelectedFolderAnyway is set, and EndUpdate must still be
                // called to balance BeginUpdate.
                if (businessTreeCache.IsEmpty)
                {
                    if (ShowSelectedFolderAnyway)
                        smartSelectionControl1.UpdateSelectedItemsGroup();
                    smartSelectionControl1.EndUpdate();
                    return;
                }

                // Replaces the search cache with the one the business tree supplies, built with
                // the same delimiter this control splits on.
                LoadSearchTextCache(businessTreeCache);

                smartSelectionControl1.LoadItemsFromBusinessTree(businessTreeCache);

                // A saved expansion state, when one is in use, takes the place of the default
                // first-level expansion.
                if (!(SaveTreeStateOnClose && !string.IsNullOrEmpty(LoadTreeStateString)))
                    smartSelectionControl1.ExpandFirstLevel();
     
                smartSelectionControl1.UpdateSelectedItemsGroup();


                smartSelectionControl1.EndUpdate();


                // Forces the requested filter state: setting showingAll to the opposite value
                // first makes the toggle method pass its early-return guard and reapply or clear
                // the filter.
                if (visibleIDsList != null && visibleIDsList.Count > 0)
                    if (!ShowAllOnStart)
                    {
                        showingAll = true;
                        showFavoritesRecentToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                    else
                    {
                        showingAll = false;
                        showAllToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                smartSelectionControl1.Refresh();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }

        }

        /// <summary>
        /// Wraps a single list for the multi-list loader and supplies builders for categories,
        /// workspace groups and items, all marking itemsToCheck as checked.
        /// </summary>
        public void LoadWorkspacesAndFoldersItems(List<T> tags, List<T> itemsToCheck)
        {
            var tagsLists = new List<List<T>>();
            tagsLists.Add(tags);

            LoadWorkspacesAndFoldersItemsWithCheckboxes(tagsLists,
                                                          new CategoryNiceItemBuilder(),
                                                          new DataGroupNiceItemBuilder<T>(itemsToCheck),
                                                         new DataItemBuilder<T>(itemsToCheck) { LockItemsCondition = LockItemsCondition }
                );
            Invalidate();
        }

        /// <summary>
        /// Same load sequence as the category loader, but with a separate builder for workspace
        /// groups; errors are reported through Errors.OnError rather than thrown.
        /// </summary>
        private void LoadWorkspacesAndFoldersItemsWithCheckboxes(List<List<T>> tagsLists, NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormatBuilder, NiceTree4.IUseExternalBuilder<T, NiceItemCheckGroup> workspaceGroupBuilder, NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormatBuilder)
        {
            try
            {
                SearchTextCacheClear();

                // Every item is cached before the tree is cleared, so the Create/Manage decision
                // works for all loaded items even if building the tree later fails.
                if (tagsLists != null)
                    foreach (var tags in tagsLists)
                        CacheMoreItems(tags);

                smartSelectionControl1.BeginUpdate();
                smartSelectionControl1.Clear();

                if (tagsLists == null || tagsLists.Count == 0)
                {
                    if (ShowSelectedFolderAnyway)
                        smartSelectionControl1.UpdateSelectedItemsGroup();
                    smartSelectionControl1.EndUpdate();
                    return;
                }

                CategoryNiceItemCompositeBuilder compositeBuilder = null;
                // Only when a saved state is both enabled and present is the category builder
                // wrapped so that each group it builds can be expanded from that state.
                if (SaveTreeStateOnClose && !string.IsNullOrEmpty(LoadTreeStateString))
                {
                    compositeBuilder = new CategoryNiceItemCompositeBuilder(categoryFormatBuilder);
                    compositeBuilder.AfterBuild = (item, toBuild) =>
                    {
                        if (toBuild.IsGroup)
                        {
                            // Each saved group is stored as ";ID+Caption;", e.g. ID 7 with caption
                            // "Finance" must appear as ";7Finance;" for that group to open.
                            if (LoadTreeStateString.Contains(string.Format(";{0}{1};", item.ID, item.Caption)))
                                toBuild.Expand();
                            toBuild.FirstChild.Inst.Invalidate();
                        }
                    };
                }

                // Falls back to the plain category builder when no saved-state wrapper was
                // created.
                smartSelectionControl1.LoadWorkspacesAndFoldersItemsWithCheckboxes(tagsLists, compositeBuilder ?? categoryFormatBuilder, workspaceGroupBuilder, tagFormatBuilder);

                if (!(SaveTreeStateOnClose && !string.IsNullOrEmpty(LoadTreeStateString)))
                    smartSelectionControl1.ExpandFirstLevel();

                smartSelectionControl1.UpdateSelectedItemsGroup();

                smartSelectionControl1.EndUpdate();


                if (visibleIDsList != null && visibleIDsList.Count > 0)
                    if (!ShowAllOnStart)
                    {
                        showingAll = true;
                        showFavoritesRecentToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                    else
                    {
                        showingAll = false;
                        showAllToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                smartSelectionControl1.Refresh();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }

        }

        /// <summary>
        /// Loads several lists into one tree, marking itemsToCheck as checked, then repaints.
        /// </summary>
        public void LoadAllTagsItems(List<List<T>> tagsLists, List<T> itemsToCheck, bool haveCategories)
        {
            LoadAllTagsItemsWithCheckboxes(tagsLists, itemsToCheck, haveCategories);
            Invalidate();
        }

        /// <summary>
        /// Loads one list with a caller-supplied item builder and the default category builder,
        /// without repainting afterwards.
        /// </summary>
        public void LoadAllTagsItems(List<T> tags, bool haveCategories, NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat)
        {
            LoadAllTagsItemsWithCheckboxes(tags, haveCategories, tagFormat);
        }

        #endregion

        #endregion
        #region LoadAllTagsTreeItems

        /// <summary>
        /// These overloads only pick default builders and wrap single lists; all of them end in the
        /// multi-list loader below.
        /// </summary>
        private void LoadAllTagsItemsWithCheckboxes(List<List<T>> tagsLists, List<T> itemsToCheck, bool haveCategories)
        {
            LoadAllTagsItemsWithCheckboxes(tagsLists, haveCategories, new CategoryNiceItemBuilder(), new DataItemBuilder<T>(itemsToCheck) { LockItemsCondition = LockItemsCondition });
        }

        private void LoadAllTagsItemsWithCheckboxes(List<T> tags, List<T> itemsToCheck, bool haveCategories)
        {
            LoadAllTagsItemsWithCheckboxes(tags, haveCategories, new CategoryNiceItemBuilder(), new DataItemBuilder<T>(itemsToCheck) { LockItemsCondition = LockItemsCondition });
        }

        private void LoadAllTagsItemsWithCheckboxes(List<T> tags, bool haveCategories, NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat)
        {
            LoadAllTagsItemsWithCheckboxes(tags, haveCategories, new CategoryNiceItemBuilder(), tagFormat);
        }

        public void LoadAllTagsItemsWithCheckboxes(List<T> tags, bool haveCategories,
                                                   NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormat,
                                                   NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat)
        {
            LoadAllTagsItemsWithCheckboxes(new List<List<T>>{tags}, haveCategories, categoryFormat,tagFormat);
        }

        /// <summary>
        /// Clears and refills the search cache and tree, applies saved or first-level expansion,
        /// refreshes the selected-items group, then applies the start filter.
        /// </summary>
        private void LoadAllTagsItemsWithCheckboxes(List<List<T>> tagsLists, bool haveCategories,
                                                   NiceTree4.IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> categoryFormat,
                                                   NiceTree4.IUseExternalBuilder<T, NiceItem> tagFormat)
        {
            try
            {
                SearchTextCacheClear();

                if (tagsLists != null)
                    foreach (var tags in tagsLists)
                        CacheMoreItems(tags);

                smartSelectionControl1.BeginUpdate();
                smartSelectionControl1.Clear();
                if (tagsLists == null || tagsLists.Count == 0)
                {
                    if (ShowSelectedFolderAnyway)
                        smartSelectionControl1.UpdateSelectedItemsGroup();
                    smartSelectionControl1.EndUpdate();
                    return;
                }

                // Without categories a fresh default category builder is passed and the caller's
                // categoryFormat is not used.
                if (!haveCategories)
                {
                    //Creating tree structure
                    smartSelectionControl1.LoadAllTagsItemsWithCheckboxes(tagsLists, false, new CategoryNiceItemBuilder(), tagFormat);
                }
                else
                {
                    CategoryNiceItemCompositeBuilder categoryFormatBuilder = null;
                    if (SaveTreeStateOnClose && !string.IsNullOrEmpty(LoadTreeStateString))
                    {
                        categoryFormatBuilder = new CategoryNiceItemCompositeBuilder(categoryFormat);
                        categoryFormatBuilder.AfterBuild = (item, toBuild) =>
                        {
                            if (toBuild.IsGroup)
                            {
                                if (LoadTreeStateString.Contains(string.Format(";{0}{1};", item.ID, item.Caption)))
                                    toBuild.Expand();
                                toBuild.FirstChild.Inst.Invalidate();
                            }
                        };
                    }
                    smartSelectionControl1.LoadAllTagsItemsWithCheckboxes(tagsLists, true, categoryFormatBuilder ?? categoryFormat, tagFormat);

                }

                if (!(SaveTreeStateOnClose && !string.IsNullOrEmpty(LoadTreeStateString)))
                    smartSelectionControl1.ExpandFirstLevel();


                smartSelectionControl1.UpdateSelectedItemsGroup();

                smartSelectionControl1.EndUpdate();


                if (visibleIDsList != null && visibleIDsList.Count > 0)
                    if (!ShowAllOnStart)
                    {
                        showingAll = true;
                        showFavoritesRecentToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                    else
                    {
                        showingAll = false;
                        showAllToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                smartSelectionControl1.Refresh();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }
        #endregion
        #region Searching

        /// <summary>
        /// Rebuilds the search cache from a single list, discarding earlier entries.
        /// </summary>
        private void CacheItems(List<T> tags)
        {
            SearchTextCacheClear();
            CacheMoreItems(tags);
        }

        /// <summary>
        /// Both collections are cleared together so the key list and the dictionary stay in step.
        /// </summary>
        private void SearchTextCacheClear()
        {
            searchTextCache.Clear();
            searchTextCacheKeys.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key; the catch logs it, and because the try encloses
        /// the whole loop, caching stops at that item. Example: search text "budget" with ID 42
        /// gives the key "budgetÿ42".
        /// </summary>
        private void CacheMoreItems(List<T> items)
        {
            try
            {
                if (items != null)
                    foreach (T item in items)
                    {
                        string keyTest = item.SearchText + searchTermDelimiter + item.ID;
                        searchTextCache.Add(keyTest, item.ID);
                        searchTextCacheKeys.Add(keyTest);
                    }
            }
            catch (Exception e)
            {
                DebugT.WriteLine(e.Message);
                DebugT.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Caches one newly created item; a null item is ignored and a repeated key is logged
        /// rather than thrown.
        /// </summary>
        [Updated("Jordan", "16/1/2013")]
        private void CacheMoreItems(T item)
        {
            if (item == null)
                return;

            try
            {
                string keyTest = item.SearchText + searchTermDelimiter + item.ID;
                searchTextCache.Add(keyTest, item.ID);
                searchTextCacheKeys.Add(keyTest);
            }
            catch (Exception e)
            {
                DebugT.WriteLine(e.Message);
                DebugT.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Swaps in the dictionary returned by the business tree cache, then copies its keys into
        /// the ordered key list used for lookups.
        /// </summary>
        [Updated("Jordan", "16/1/2013")]
        private void LoadSearchTextCache(BusinessTreeCacheBase businessTreeCache)
        {
            SearchTextCacheClear();

            searchTextCache = businessTreeCache.GetSearchTextCache(searchTermDelimiter);
            searchTextCacheKeys.AddRange(searchTextCache.Keys);
        }

        /// <summary>
        /// Matches input against each part of each key, so "Budget" or "42" both find the key
        /// "budgetÿ42"; the first match in key order wins and gives its ID, otherwise the ID is 0.
        /// </summary>
        [Updated("Jordan", "16/1/2013")]
        private bool TryGetFindInSearchTextCache(string userInput, out long id)
        {
            string key = searchTextCacheKeys.Find(
                key_ => key_.ToLower()
                            .Split(searchTermDelimiter)
                            .Any(s => string.Equals(s, userInput, StringComparison.OrdinalIgnoreCase)));
            if (!string.IsNullOrEmpty(key) && searchTextCache.TryGetValue(key, out id))
            {
                return true;
            }

            id = 0;
            return false;
        }

        /// <summary>
        /// Empty input never matches; otherwise this is the same whole-part, case-insensitive test
        /// as TryGetFindInSearchTextCache, without returning an ID.
        /// </summary>
        [Updated("Jordan", "16/1/2013")]
        private bool HasMatchInSearchTextCache(string userInput)
        {
            if (String.IsNullOrEmpty(userInput))
                return false;
            return searchTextCacheKeys.Exists(key => key.ToLower()
                                                         .Split(searchTermDelimiter)
                                                         .Any(s => string.Equals(s, userInput, StringComparison.OrdinalIgnoreCase)));
        }
        #endregion

        #region UI Related Stuff
        /// <summary>
        /// Typing clears the favourites filter first so matching covers all items; empty or
        /// matching text shows Manage, anything else offers Create.
        /// </summary>
        private void smartSelectionControl1_UserInputTextChanged(object sender, EventArgs e)
        {
            if (!showingAll)
            {
                ShowAll();
            }

            string userInput = smartSelectionControl1.UserInputText;
            bool texMatchesItem = string.IsNullOrEmpty(userInput) || HasMatchInSearchTextCache(userInput);

            if (texMatchesItem)
                ThereIsAMatchForUserInput();
            else
                UserIstryingToCreateNewTag();
        }

        /// <summary>
        /// Shows Create only if creating is supported, and always hides Manage.
        /// </summary>
        public void UserIstryingToCreateNewTag()
        {
            linkManage.Visible = false;
            linkCreate.Visible = SupportsCreateItem;
        }

        /// <summary>
        /// Shows Manage only if managing is supported, and always hides Create.
        /// </summary>
        public void ThereIsAMatchForUserInput()
        {
            linkManage.Visible = SupportsManageItems;
            linkCreate.Visible = false;
        }

        /// <summary>
        /// Replaces any create handler outright, unlike the CreateAction event, which combines
        /// handlers.
        /// </summary>
        public void SetCreateAction(Action<SmartSelectionControl> createAction)
        {
            createItemAction = createAction;
        }

        public string CreateLinkCaption
        {
            get { return linkCreate.Text; }
            set { linkCreate.Text = value; }
        }

        [DefaultValue(true)]
        public bool ManageLinkVisible
        {
            get
            {
                return linkManage.Visible;
            }
            set
            {
                linkManage.Visible = value;
            }
        }

        public string ManageLinkCaption
        {
            get { return linkManage.Text; }
            set { linkManage.Text = value; }
        }

        public string UserInputText
        {
            get { return smartSelectionControl1.UserInputText; }
            set { smartSelectionControl1.UserInputText = value; }
        }

        public void SetInitialString(string str)
        {
            smartSelectionControl1.SetInitialString(str);
        }

        /// <summary>
        /// Adds or removes handlers without a lock: each pass combines against the value just read
        /// and retries if another thread changed createItemAction before the swap.
        /// </summary>
        private event Action<SmartSelectionControl> CreateAction
        {
            add
            {
                Action<SmartSelectionControl> current = createItemAction;
                Action<SmartSelectionControl> initial;
                do
                {
                    initial = current;
                    Action<SmartSelectionControl> combined = (Action<SmartSelectionControl>)Delegate.Combine(initial, value);

                    // CompareExchange returns the value it found; if that is not the one combined
                    // against, the loop repeats with the newer value.
                    current = Interlocked.CompareExchange(ref createItemAction, combined, initial);

                } while (current != initial);
            }
            remove
            {
                Action<SmartSelectionControl> current = createItemAction;
                Action<SmartSelectionControl> initial;

                do
                {
                    initial = current;
                    Action<SmartSelectionControl> combined = (Action<SmartSelectionControl>)Delegate.Remove(initial, value);

                    current = Interlocked.CompareExchange(ref createItemAction, combined, initial);

                } while (current != initial);

            }
        }

        /// <summary>
        /// Forwards subscriptions straight to the inner control's text-changed event.
        /// </summary>
        public event EventHandler UserInputTextChanged
        {
            add
            {
                smartSelectionControl1.UserInputTextChanged += value;
            }
            remove
            {
                smartSelectionControl1.UserInputTextChanged -= value;
            }
        }

        /// <summary>
        /// Subscribers are attached to the Manage link's Click, so they run when that link is
        /// clicked.
        /// </summary>
        public event EventHandler ManageAction
        {
            add
            {
                linkManage.Click += value;
            }
            remove
            {
                linkManage.Click -= value;
            }
        }

        /// <summary>
        /// Nothing happens when no create handler has been set.
        /// </summary>
        private void linkCreate_Click(object sender, EventArgs e)
        {
            if (createItemAction != null)
                createItemAction(smartSelectionControl1);
        }

        /// <summary>
        /// Handles the end of an item-creation dialog: on any result but Cancel, the new item is
        /// cached, placed checked under its category group, and the form is closed if a close was
        /// requested.
        /// </summary>
        [Updated("Jordan", "16/1/2013")]
        public void NewTagItemCreated(object sender, CreateDataItemEventArgs<T> e)
        {
            CanParentCloseOnDeactivate = true;

            if (e.DialogResult != DialogResult.Cancel)
            {
                try
                {
                    CategoryClass category = QuariVia.Assistants.Tagging.Instance.GetCategory(e.CreatedItem.ObjectID);
                    CacheMoreItems(e.CreatedItem);
                    ThereIsAMatchForUserInput();

                    // The category group is created and opened when the tree does not yet contain
                    // one with that ID.
                    NiceItem parent = smartSelectionControl1.FindItem(category.ID);
                    if (parent == null)
                    {
                        parent = smartSelectionControl1.AddCheckGroup(category, CategoryNiceItemBuilder.Instance);
                        parent.Opened = true;
                    }

                    NiceItem item = parent.AddItem(e.CreatedItem, new DataItemBuilder<T>(e.CreatedItem));
                    item.IsChecked = true;
                    item.Invalidate();

                    // The tree is refreshed only when staying open; a close is about to follow
                    // otherwise.
                    if (!CloseRequested)
                    {
                        smartSelectionControl1.UpdateSelectedItemsGroup();
                        smartSelectionControl1.Tree.Refresh();
                    }
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }

                // Sits outside the try, so a requested close still happens even if adding the item
                // failed.
                if (CloseRequested)
                {
                    CloseCallBack();
                }
            }
        }

        /// <summary>
        /// The inner drop-down button dismisses the parent form as a cancel, without invoking any
        /// callback.
        /// </summary>
        private void smartSelectionControl1_DropDownButtonClick(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.Cancel;
                ParentForm.Close();
            }
        }

        public NiceTree4 Tree
        {
            get
            {
                return smartSelectionControl1.Tree;
            }
        }

        public void ForceFocus()
        {
            smartSelectionControl1.ForceFocus();
        }
        #endregion
        #region Callback
        /// <summary>
        /// Acts only on Enter; empty text closes with the current checks, a match selects the item
        /// or closes if it is already checked, and unknown text goes to the create handler or
        /// closes.
        /// </summary>
        private void smartSelectionControl1_ExecuteEvent(object source, SearchHandler.SearchEventArgs e)
        {
            if (IsDisposed || Disposing)
                return;

            if (!e.UserPressedEnter)
                return;

            if (String.IsNullOrEmpty(e.Text))
            {
                CloseRequested = true;
                CloseCallBack();
                return;
            }

            string userInput = smartSelectionControl1.UserInputText;
            long id;

            if (TryGetFindInSearchTextCache(userInput, out id))
            {
                ThereIsAMatchForUserInput();

                NiceItem item = smartSelectionControl1.FindItem(id);

                // Enter on an already checked match confirms and closes; on an unchecked match it
                // only selects and repaints that row.
                if (item != null)
                    if (item.IsChecked)
                    {
                        CloseRequested = true;
                        CloseCallBack();
                    }
                    else
                    {
                        item.Select();
                        item.Invalidate();
                        item.Tree.Refresh();
                    }
            }
            else if (createItemAction != null)
            {
                // Marked before creating so NewTagItemCreated closes the form once the new item is
                // added.
                CloseRequested = true;
                createItemAction(smartSelectionControl1);
            }
            else
            {
                // With no create handler, unknown text is ignored and the current checks are
                // returned.
                CloseCallBack();
            }
        }

        /// <summary>
        /// Set to true in the constructor and after each creation dialog.
        /// </summary>
        public bool CanParentCloseOnDeactivate { get; set; }
        public bool HoldCloseOnDeactivate { get; set; }

        /// <summary>
        /// Completes the selection: saves tree state, collects checked items, lets
        /// BeforeCloseCallbackMethod veto, calls CallbackMethod and closes the parent form.
        /// </summary>
        private void CloseCallBack()
        {
            // Tree state is saved only when there is a callback to receive a result.
            if (CallbackMethod != null)
                TryInvokeSaveTreeStateMethod();
            // The form path applies only while the parent form is alive with a handle; without
            // one, the callback still runs but no close message is sent.
            if (ParentForm != null && !ParentForm.Disposing && !ParentForm.IsDisposed && ParentForm.IsHandleCreated)
            {
                ParentForm.DialogResult = DialogResult.OK;
                if (CallbackMethod != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var checkedItems = GetCheckedItems();
                    // Checked items sharing an ID keep only the first, e.g. IDs 5, 8, 5 give two
                    // items.
                    var uniqueItems = new List<T>();
                    var seenIds = new List<long>();
                    foreach (T item in checkedItems)
                        if (!seenIds.Contains(item.ID))
                        {
                            seenIds.Add(item.ID);
                            uniqueItems.Add(item);
                        }

                    var args = new CancelEventArgs<List<T>>(uniqueItems, false);
                    if (BeforeCloseCallbackMethod != null)
                    {
                        BeforeCloseCallbackMethod(null, args);
                        if (args.Cancel)
                        {
                            Cursor.Current = Cursors.Default;
                            // Clearing the DialogResult keeps a veto from leaving OK behind on the
                            // still-open form.
                            ParentForm.DialogResult = DialogResult.None;
                            return;
                        }
                    }

                    // The callback runs synchronously when the form is modal or the side bar has
                    // no handle. Otherwise it is posted to the side bar's thread, and the posted
                    // call receives the same deduplicated list in a plain EventArgs rather than
                    // args.
                    if (ParentForm.Modal || !UIFacade.SideBarCreated || !UIFacade.SideBar.IsHandleCreated)
                        CallbackMethod(null, args);
                    else
                        UIFacade.SideBar.BeginInvoke(CallbackMethod, new object[] { null, new EventArgs<List<T>>(uniqueItems) });
                    Cursor.Current = Cursors.Default;
                }
                // WM_CLOSE is sent synchronously, so it runs after the callback has returned or
                // been posted.
                Win32API.SendMessage(ParentForm.Handle, (int)Win32API.WindowMessages.WM_CLOSE, 0, 0);
            }
            else
            {
                // Without a usable parent form the checked list is passed as returned, without
                // removing repeated IDs.
                if (CallbackMethod != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var checkedItems = GetCheckedItems();

                    var args = new CancelEventArgs<List<T>>(checkedItems, false);
                    if (BeforeCloseCallbackMethod != null)
                    {
                        BeforeCloseCallbackMethod(null, args);
                        if (args.Cancel)
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }

                    CallbackMethod(null, args);
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// OK always marks a close as requested; when creating is supported the typed text is first
        /// run through the execute-search path so unknown text can become a new item.
        /// </summary>
        private void exOKButton1_Click(object sender, EventArgs e)
        {
            try
            {

                CloseRequested = true;
                string userInput = smartSelectionControl1.UserInputText;

                if (supportsCreateItem)
                {
                    if (!String.IsNullOrEmpty(smartSelectionControl1.UserInputText))
                    {
                        var items = smartSelectionControl1.GetCheckedItems<T>();
                        if (items.Count > 0)
                        {
                            userInput = userInput.ToLower();
                            // Text already covered by a checked item's caption or search text is
                            // cleared, e.g. input "fin" with "Finance" checked, so it is not
                            // treated as a new item.
                            if (items.Exists(item => item.Caption.ToLower().Contains(userInput) ||
                                                     item.SearchText.ToLower().Contains(userInput)))
                                smartSelectionControl1.UserInputText = String.Empty;
                        }
                    }
                    // Passing true lets the search fire as an execute, which routes into
                    // smartSelectionControl1_ExecuteEvent.
                    smartSelectionControl1.FireExecuteSearch(true);
                    // Text still present afterwards is dropped and the selection is closed; when
                    // the input is empty here, this handler does not call CloseCallBack itself.
                    if (!String.IsNullOrEmpty(smartSelectionControl1.UserInputText))
                    {
                        smartSelectionControl1.UserInputText = String.Empty;
                        CloseCallBack();
                    }
                }
                else
                    CloseCallBack();
                


            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Calls CallbackMethod with a plain EventArgs wrapping the list, skipping
        /// BeforeCloseCallbackMethod and any deduplication.
        /// </summary>
        private void InvokeCallBack(List<T> list)
        {
            if (CallbackMethod != null)
                CallbackMethod(null, new EventArgs<List<T>>(list));

        }

        /// <summary>
        /// The inner control's own completion event is handled like OK or Enter.
        /// </summary>
        private void smartSelectionControl1_CallbackMethod(object sender, EventArgs e)
        {
            CloseCallBack();
        }

        /// <summary>
        /// This Will Show Selected Folder even if none of the items in it ar relevant
        /// So you will always see all the items that have been selected
        /// </summary>
        [DefaultValue(true)]
        public bool ShowSelectedFolderAnyway
        {
            get { return smartSelectionControl1.ShowSelectedFolderAnyway; }
            set { smartSelectionControl1.ShowSelectedFolderAnyway = value; }
        }

        /// <summary>
        /// When true, loaders expand groups from LoadTreeStateString instead of the first level,
        /// and closing calls SaveTreeStateMethod.
        /// </summary>
        private bool saveTreeStateOnClose = false;
        public bool SaveTreeStateOnClose
        {
            get { return saveTreeStateOnClose; }
            set { saveTreeStateOnClose = value; }
        }

        /// <summary>
        /// Holds the ";ID+Caption;" tokens of groups to open; null or empty disables state-based
        /// expansion even when saving is on.
        /// </summary>
        private string loadTreeStateString;
        public string LoadTreeStateString
        {
            get { return loadTreeStateString; }
            set { loadTreeStateString = value; }
        }

        /// <summary>
        /// Does nothing unless saving is on, a save method exists and the tree is still alive.
        /// </summary>
        public void TryInvokeSaveTreeStateMethod()
        {
            if (!SaveTreeStateOnClose || SaveTreeStateMethod == null || Tree == null || Tree.Disposing || Tree.IsDisposed)
                return;
            SaveTreeStateMethod(Tree);
        }

        /// <summary>
        /// Applies the visible-ID filter and relabels the drop-down; does nothing if already
        /// filtered.
        /// </summary>
        private void showFavoritesRecentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showingAll) return;
            showingAll = false;
            toolStripSplitButton1.Text = showFavoritesRecentToolStripMenuItem.Text;
            Tree.ApplyFilter(FilterInvisibleIDs);
            Tree.Refresh();
        }

        /// <summary>
        /// Renames the favourites menu item and also the drop-down caption when that filter is the
        /// active one.
        /// </summary>
        public string ShowPartString
        {
            get { return showFavoritesRecentToolStripMenuItem.Text; }
            set
            {
                showFavoritesRecentToolStripMenuItem.Text = value;
                if (!showingAll)
                {
                    toolStripSplitButton1.Text = value;
                }
            }
        }

        /// <summary>
        /// Setting this immediately shows or hides the filter toolbar; the filter itself is applied
        /// on the next load or toggle.
        /// </summary>
        public List<long> VisibleIDsList
        {
            get { return visibleIDsList; }
            set
            {
                visibleIDsList = value;
                _UpdateUIAfterVisibleIDsList(value);
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed; a non-empty list shows the toolbar and moves the
        /// links right, otherwise the toolbar hides and the links dock left.
        /// </summary>
        private void _UpdateUIAfterVisibleIDsList(List<long> value)
        {
            if (InvokeRequired)
            {
                Action<List<long>> update = _UpdateUIAfterVisibleIDsList;
                Invoke(update, new object[] { value });
                return;
            }

            if (value != null && value.Count > 0)
            {
                toolStrip1.Visible = true;
                toolStrip1.BringToFront();
                linkManage.Dock = DockStyle.Right;
                linkCreate.Dock = DockStyle.Right;

            }
            else
            {
                toolStrip1.Visible = false;
                linkManage.Dock = DockStyle.Left;
                linkCreate.Dock = DockStyle.Left;
            }
        }

        /// <summary>
        /// Read only when VisibleIDsList is non-empty at the end of a load.
        /// </summary>
        public bool ShowAllOnStart
        {
            get { return showAllOnStart; }
            set { showAllOnStart = value; }
        }

        /// <summary>
        /// Rows whose tag is not IData are hidden; a group stays visible if any child survives the
        /// filter, and an item stays if its own ID or its parent's ID is listed.
        /// </summary>
        private bool FilterInvisibleIDs(NiceVirtualItem obj)
        {
            var data = obj.Inst.Tag as IData;
            if (data == null) return false;
            if (obj.IsGroup) return obj.NotExcludedByFilterNumber > 0;

            long parentId = obj.Parent.UniqueID;

            return visibleIDsList.Exists(id => id == obj.UniqueID || id == parentId);

        }

        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAll();
        }

        /// <summary>
        /// Removes the filter and relabels the drop-down; does nothing if already unfiltered.
        /// </summary>
        private void ShowAll()
        {
            if (showingAll) return;
            showingAll = true;
            toolStripSplitButton1.Text = showAllToolStripMenuItem.Text;
            Tree.ApplyFilter(null);
            Tree.Refresh();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposed with the control when non-null.
        /// </summary>
        private IContainer components = null;

        private SmartSelectionControl smartSelectionControl1;
        private BackgroundPanel buttonsPanel;
        private ExOKButton exOKButton1;
        private LinkLabel linkManage;
        private Panel panelManage;
        private LinkLabel linkCreate;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripSplitButton1;
        private ToolStripMenuItem showFavoritesRecentToolStripMenuItem;
        private ToolStripMenuItem showAllToolStripMenuItem;

        /// <summary>
        /// Disposes designer components only on explicit disposal, then lets the base class release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the inner selection control filling the area above a bottom panel that holds the
        /// OK button, the filter drop-down and the Create/Manage links, and wires their events to
        /// the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.smartSelectionControl1 = new SmartSelectionControl();
            this.buttonsPanel = new BackgroundPanel();
            this.exOKButton1 = new ExOKButton();
            this.toolStrip1 = new ToolStrip();
            this.toolStripSplitButton1 = new ToolStripDropDownButton();
            this.showFavoritesRecentToolStripMenuItem = new ToolStripMenuItem();
            this.showAllToolStripMenuItem = new ToolStripMenuItem();
            this.panelManage = new Panel();
            this.linkCreate = new LinkLabel();
            this.linkManage = new LinkLabel();
            this.buttonsPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelManage.SuspendLayout();
            this.SuspendLayout();
            // 
            // smartSelectionControl1
            // 
            this.smartSelectionControl1.CategoriesAreSelectable = false;
            this.smartSelectionControl1.Dock = DockStyle.Fill;
            this.smartSelectionControl1.DropDownButtonVisible = true;
            this.smartSelectionControl1.ExecuteButtonVisible = true;
            this.smartSelectionControl1.Location = new Point(0, 0);
            this.smartSelectionControl1.MultiSelect = true;
            this.smartSelectionControl1.Name = "smartSelectionControl1";
            this.smartSelectionControl1.Size = new Size(231, 170);
            this.smartSelectionControl1.TabIndex = 0;
            this.smartSelectionControl1.UpdateItems = null;
            this.smartSelectionControl1.UserInputText = "";
            this.smartSelectionControl1.UserInputTextChanged += new EventHandler(this.smartSelectionControl1_UserInputTextChanged);
            this.smartSelectionControl1.DropDownButtonClick += new EventHandler(this.smartSelectionControl1_DropDownButtonClick);
            this.smartSelectionControl1.ExecuteEvent += new SearchHandler.ExecuteSearchDelegate(this.smartSelectionControl1_ExecuteEvent);
            this.smartSelectionControl1.CallbackMethod += new EventHandler(this.smartSelectionControl1_CallbackMethod);
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = Color.Transparent;
            this.buttonsPanel.Controls.Add(this.exOKButton1);
            this.buttonsPanel.Controls.Add(this.toolStrip1);
            this.buttonsPanel.Controls.Add(this.panelManage);
            this.buttonsPanel.Dock = DockStyle.Bottom;
            this.buttonsPanel.Location = new Point(0, 170);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new Size(231, 35);
            this.buttonsPanel.TabIndex = 2;
            this.buttonsPanel.Text = "backgroundPanel1";
            // 
            // exOKButton1
            // 
            this.exOKButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.exOKButton1.BackColor = Color.Transparent;
            this.exOKButton1.Caption = "OK";
            this.exOKButton1.DialogResult = DialogResult.OK;
            this.exOKButton1.Location = new Point(171, 5);
            this.exOKButton1.MaximumSize = new Size(55, 24);
            this.exOKButton1.MinimumSize = new Size(55, 24);
            this.exOKButton1.Name = "exOKButton1";
            this.exOKButton1.ShowFocus = true;
            this.exOKButton1.Size = new Size(55, 24);
            this.exOKButton1.TabIndex = 3;
            this.exOKButton1.Click += new EventHandler(this.exOKButton1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripSplitButton1});
            this.toolStrip1.Location = new Point(2, 4);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(165, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButton1.DropDownItems.AddRange(new ToolStripItem[] {
            this.showFavoritesRecentToolStripMenuItem,
            this.showAllToolStripMenuItem});
            this.toolStripSplitButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripSplitButton1.Margin = new Padding(0);
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new Size(162, 25);
            this.toolStripSplitButton1.Text = "Show Subscribed && Recent";
            // 
            // showFavoritesRecentToolStripMenuItem
            // 
            this.showFavoritesRecentToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.showFavoritesRecentToolStripMenuItem.Name = "showFavoritesRecentToolStripMenuItem";
            this.showFavoritesRecentToolStripMenuItem.ShowShortcutKeys = false;
            this.showFavoritesRecentToolStripMenuItem.Size = new Size(209, 22);
            this.showFavoritesRecentToolStripMenuItem.Text = "Show Subscribed && Recent";
            this.showFavoritesRecentToolStripMenuItem.Click += new EventHandler(this.showFavoritesRecentToolStripMenuItem_Click);
            // 
            // showAllToolStripMenuItem
            // 
            this.showAllToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
            this.showAllToolStripMenuItem.ShowShortcutKeys = false;
            this.showAllToolStripMenuItem.Size = new Size(209, 22);
            this.showAllToolStripMenuItem.Text = "Show All";
            this.showAllToolStripMenuItem.Click += new EventHandler(this.showAllToolStripMenuItem_Click);
            // 
            // panelManage
            // 
            this.panelManage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelManage.AutoSize = true;
            this.panelManage.Controls.Add(this.linkCreate);
            this.panelManage.Controls.Add(this.linkManage);
            this.panelManage.Location = new Point(3, 9);
            this.panelManage.Name = "panelManage";
            this.panelManage.RightToLeft = RightToLeft.Yes;
            this.panelManage.Size = new Size(165, 17);
            this.panelManage.TabIndex = 1;
            // 
            // linkCreate
            // 
            this.linkCreate.AutoSize = true;
            this.linkCreate.Dock = DockStyle.Right;
            this.linkCreate.LinkColor = Color.FromArgb(25, 93, 186);
            this.linkCreate.Location = new Point(81, 0);
            this.linkCreate.Name = "linkCreate";
            this.linkCreate.Size = new Size(38, 13);
            this.linkCreate.TabIndex = 1;
            this.linkCreate.TabStop = true;
            this.linkCreate.Text = "Create";
            this.linkCreate.Visible = false;
            this.linkCreate.Click += new EventHandler(this.linkCreate_Click);
            // 
            // linkManage
            // 
            this.linkManage.AutoSize = true;
            this.linkManage.Dock = DockStyle.Right;
            this.linkManage.LinkColor = Color.FromArgb(25, 93, 186);
            this.linkManage.Location = new Point(119, 0);
            this.linkManage.Name = "linkManage";
            this.linkManage.Size = new Size(46, 13);
            this.linkManage.TabIndex = 1;
            this.linkManage.TabStop = true;
            this.linkManage.Text = "Manage";
            // 
            // SmartDataItemsSelection
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.smartSelectionControl1);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "SmartDataItemsSelection";
            this.Size = new Size(231, 205);
            this.Load += new EventHandler(this.SmartDataItemsSelection_Load);
            this.buttonsPanel.ResumeLayout(false);
            this.buttonsPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelManage.ResumeLayout(false);
            this.panelManage.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested class: NiceGroupMenu

        /// <summary>
        /// Context menu for a group row offering to check or uncheck all of its direct children.
        /// </summary>
        [Auxilliary.NoNeedForUIFacade]
        private class NiceGroupMenu : MenuActions
        {
            /// <summary>
            /// The group whose children the two actions change.
            /// </summary>
            private readonly NiceItem item;
            /// <summary>
            /// Used to refresh the selected-items group after children are checked or unchecked.
            /// </summary>
            private readonly SmartSelectionControl selection;

            public NiceGroupMenu(NiceItem item, SmartSelectionControl selection)
            {
                this.item = item;
                this.selection = selection;

                // A 1×1 bitmap serves as the image for both menu actions.
                var dummyImage = new Bitmap(1, 1);
                AddMenuAction(new MenuAction("Select all", dummyImage, SelectAll));
                AddMenuAction(new MenuAction("Unselect all", dummyImage, UnselectAll));
            }

            /// <summary>
            /// Expands the group, unchecks each checked direct child (grandchildren are untouched),
            /// then refreshes the selected-items group and repaints.
            /// </summary>
            private void UnselectAll()
            {
                item.Expand();
                for (NiceVirtualItem child = item.FirstChild; child != null; child = child.NextSibling)
                {
                    if (!child.IsChecked) continue;
                    child.Inst.IsChecked = false;
                    child.Inst.Invalidate();
                }
                selection.UpdateSelectedItemsGroup();
                item.Tree.Refresh();
            }

            /// <summary>
            /// Mirror of UnselectAll: checks each unchecked direct child, then refreshes the
            /// selected-items group and repaints.
            /// </summary>
            private void SelectAll()
            {
                item.Expand();
                for (NiceVirtualItem child = item.FirstChild; child != null; child = child.NextSibling)
                {
                    if (child.IsChecked) continue;
                    child.Inst.IsChecked = true;
                    child.Inst.Invalidate();
                }
                selection.UpdateSelectedItemsGroup();
                item.Tree.Refresh();
            }
        }
        #endregion
    }
}
