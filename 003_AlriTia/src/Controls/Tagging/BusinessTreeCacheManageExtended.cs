/*
 * Builds a tree of categories, workspaces and folders from three in-memory caches and fills a
 * NiceTree4 control from it. The constructor loads the input lists into SubCache instances.
 * LoadStructure joins these into a Node hierarchy of category, then workspace, then child
 * categories or sub-workspaces, then folders, taking sub-workspace and folder IDs from the Explore
 * and Tagging assistants. LoadToBusinessTree walks that hierarchy through the recursive
 * AddNiceItemsToParent, and TryBuildGroup and TryBuildLeaf look each node's ID up in the matching
 * cache to fill the visual item. The hierarchy is built once and reused until ReloadStructure
 * clears the loaded flag, so the caches must be set before the first load.
 */
using System.Collections.Generic;
using System.Drawing;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Controls.Complex;
using AlriTia.Controls.General;
using AlriTia.Proxies;
using static AlriTia.Windows.ManageFacade;
namespace AlriTia.Controls.Tagging
{
    /// <summary>
    /// Node types map to caches as follows: TopGroup and ChildGroup to Categories, Group to
    /// Workspaces, and Leaf to Folders.
    /// </summary>
    internal class BusinessTreeCacheManageExtended : BusinessTreeCacheBase
    {
        /// <summary>
        /// These caches are the only source for building visual items, so a node whose ID is
        /// missing from its cache gets a false build result.
        /// </summary>
        private SubCache<CategoryBuffer> _categories;
        private SubCache<TagProxy> _workspaces;
        private SubCache<ITag> _folders;

        [UpdateNeeded("Dev", "16/1/2013", Comment = "Deal with folder")]
        public BusinessTreeCacheManageExtended(List<CategoryClass> categories, List<ITag> workspaces,
                                               IEnumerable<ITag> folders)
        {
            // Categories and workspaces are wrapped into their buffer and proxy types before
            // caching, while folders are cached as given.
            List<CategoryBuffer> newCategories = categories.ConvertAll(inputCategory => new CategoryBuffer(inputCategory));
            List<TagProxy> newWorkspaces = workspaces.ConvertAll(inputTag => new TagProxy(inputTag as TagClass));
            Categories = new SubCache<CategoryBuffer>(newCategories);
            Workspaces = new SubCache<TagProxy>(newWorkspaces);
            Folders = new SubCache<ITag>(folders);
        }

        [Updated("Dev", "16/1/2013")]
        public override bool IsEmpty
        {
            // The cache counts as empty only when all three caches are unset or empty, so a single
            // non-empty cache makes the whole cache non-empty.
            get { return (Categories == null || Categories.IsEmpty) && (Workspaces == null || Workspaces.IsEmpty) && (Folders == null || Folders.IsEmpty); }
        }

        public SubCache<CategoryBuffer> Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }

        public SubCache<TagProxy> Workspaces
        {
            get { return _workspaces; }
            set { _workspaces = value; }
        }

        public SubCache<ITag> Folders
        {
            get { return _folders; }
            set { _folders = value; }
        }

        [UpdateNeeded("Dev", "10/2/2013", Comment = "Should load only differences.")]
        public override void ReloadStructure()
        {
            // Clearing the flag is what lets LoadStructure run again, and it then rebuilds the
            // whole tree from the caches instead of patching it.
            structureLoaded = false;
            LoadStructure();
        }

        [Updated("Dev", "23/1/2013")]
        public override void LoadStructure()
        {
            // This guard makes repeated calls reuse the existing TreeRootNode.
            if (structureLoaded) return;
            structureLoaded = true;
            // Only category nodes go into this dictionary, keyed by category ID, so that
            // workspaces can be attached to their category in the second pass.
            var nodesDict = new Dictionary<long, Node>();
            Node rootNode = new Node() { SubNodes = new List<Node>() };
            var tagging = QuariVia.Assistants.Tagging.Instance;
            var general = QuariVia.Assistants.General.Instance;
            var explore = Explore.Instance;

            Dictionary<long, TagProxy>.ValueCollection workspace = Workspaces.Items.Values;
            // The first pass creates one TopGroup per category, each with an empty SubNodes list,
            // so every top-level node has a non-null list for AddNiceItemsToParent.
            foreach (CategoryBuffer cat in Categories.Items.Values)
            {
                Node catNode;
                nodesDict[cat.ID] = catNode =
                    new Node { ID = cat.ID, NodeTypeId = NodeTypeId.TopGroup };
                catNode.SubNodes = new List<Node>();
                rootNode.SubNodes.Add(catNode);
            }


            foreach (TagProxy tagProxy in workspace)
            {
                // The workspace's ObjectID serves as the ID of its owning category, and a
                // workspace whose category has no node is dropped.
                long categoryID = tagProxy.ObjectID;
                long workspaceID = tagProxy.ID;
                Node catChild;
                if (!nodesDict.TryGetValue(categoryID, out catChild)) continue;
                var wkChild = new Node { ID = workspaceID, NodeTypeId = NodeTypeId.Group };

                CategoryBuffer cat;
                // This second lookup fetches the CategoryBuffer itself, because its child-category
                // list is needed below.
                bool sucss = Categories.TryGetItem(categoryID, out cat);
                if (!sucss) continue;

                // Sub-workspace IDs are fetched once per workspace and reused under every child
                // category.
                List<long> subWorkspacesId = explore.GetSubWorkspacesIDs(workspaceID, 0);
                var children = new List<Node>();
                // Children are built only when the category has child-category text, so if that
                // text is empty, sub-workspaces are not added at all. Each parsed child category
                // becomes a ChildGroup holding one Group per sub-workspace. For example, category
                // 5 with children 7 and 8, and workspace 20 with sub-workspaces 21 and 22, gives
                // 20 → {7 → {21, 22}, 8 → {21, 22}}.
                if (!string.IsNullOrEmpty(cat.ChildrenCategoriesIDsST))
                {
                    List<long> childrenCategoriesIDs =
                        general.ConvertTextToLong(cat.ChildrenCategoriesIDsST);
                    if (childrenCategoriesIDs != null && childrenCategoriesIDs.Count > 0)
                    {
                        foreach (long childCatID in childrenCategoriesIDs)
                        {
                            var childNode = new Node() { ID = childCatID, NodeTypeId = NodeTypeId.ChildGroup, };
                            childNode.SubNodes = new List<Node>();
                            if (subWorkspacesId != null && subWorkspacesId.Count > 0)
                            {
                                foreach (long subWorkspaceID in subWorkspacesId)
                                {
                                    var subWkNode = new Node() { ID = subWorkspaceID, NodeTypeId = NodeTypeId.Group };
                                    childNode.SubNodes.Add(subWkNode);
                                }
                            }

                            children.Add(childNode);
                        }
                    }
                    else
                    {
                        // The text is present but yields no IDs, so the sub-workspaces hang
                        // directly under the workspace as Group nodes.
                        if (subWorkspacesId != null && subWorkspacesId.Count > 0)
                        {
                            foreach (long subWorkspaceID in subWorkspacesId)
                            {
                                var subWkNode = new Node() { ID = subWorkspaceID, NodeTypeId = NodeTypeId.Group };
                                children.Add(subWkNode);
                            }
                        }
                    }
                }
                // SubNodes stays null when there are no children, and AddNiceItemsToParent treats
                // such a node as childless.
                if (children.Count > 0) wkChild.SubNodes = children;

                // Folders are appended after any child groups as Leaf nodes, and only those
                // present in the Folders cache are kept. The list is created here if the children
                // step left it null.
                List<long> foldersIDs = tagging.GetFoldersIDs(workspaceID, categoryID);
                if (foldersIDs != null && foldersIDs.Count > 0)
                {
                    if (wkChild.SubNodes == null) wkChild.SubNodes = new List<Node>();
                    foreach (long folderID in foldersIDs)
                    {
                        ITag itemTag;
                        bool folderFound = Folders.TryGetItem(folderID, out itemTag);
                        if (!folderFound) continue;
                        var folderNode = new Node() { ID = folderID, NodeTypeId = NodeTypeId.Leaf };
                        wkChild.SubNodes.Add(folderNode);
                    }
                }
                // The workspace node is attached to its category only after its own subtree is
                // complete.
                catChild.SubNodes.Add(wkChild);
            }
            // The root is published only after the whole hierarchy is built.
            TreeRootNode = rootNode;
        }

        [Updated("Dev", "16/1/2013")]
        public override bool TryBuildGroup<TGroup>(Node node, TGroup itemToBuild)
        {
            // TopGroup and ChildGroup both render as categories and Group renders as a workspace.
            // Leaf and any other type return false and leave the item untouched.
            switch (node.NodeTypeId)
            {
                case NodeTypeId.TopGroup:
                    CategoryBuffer catItem;
                    bool topCategoryFound = Categories.TryGetItem(node.ID, out catItem);
                    if (topCategoryFound) BuildCategory(catItem, itemToBuild);
                    else return false;
                    return true;
                case NodeTypeId.ChildGroup:
                    CategoryBuffer childCat;
                    bool childCategoryFound = Categories.TryGetItem(node.ID, out childCat);
                    if (childCategoryFound) BuildCategory(childCat, itemToBuild);
                    else return false;
                    return true;
                case NodeTypeId.Group:
                    TagProxy workspaceItem;
                    bool workspaceFound = Workspaces.TryGetItem(node.ID, out workspaceItem);
                    if (workspaceFound) BuildWorkspace(workspaceItem, itemToBuild);
                    else return false;
                    return true;
            }
            return false;
        }

        [Updated("Dev", "16/1/2013", Comment = "Deal with folder")]
        public override bool TryBuildLeaf<TLeaf>(Node node, TLeaf itemToBuild)
        {
            // TopGroup is not handled here and returns false. A Group built as a leaf has no child
            // nodes, so its plus/minus glyph is switched off after BuildWorkspace switches it on.
            switch (node.NodeTypeId)
            {
                case NodeTypeId.ChildGroup:
                    CategoryBuffer category;
                    bool categoryFound = Categories.TryGetItem(node.ID, out category);
                    if (categoryFound)
                    {
                        BuildCategory<TLeaf>(category, itemToBuild);
                    }
                    else return false;
                    return true;
                case NodeTypeId.Group:
                    TagProxy workspaceProxy;
                    bool workspaceFound = Workspaces.TryGetItem(node.ID, out workspaceProxy);
                    if (workspaceFound)
                    {
                        BuildWorkspace<TLeaf>(workspaceProxy, itemToBuild); 
                        itemToBuild.ShowPlusMinus = false;
                    }
                    else return false;
                    return true;
                case NodeTypeId.Leaf:
                    ITag folder;
                    bool folderFound = Folders.TryGetItem(node.ID, out folder);
                    if (folderFound) BuildFolder(folder, itemToBuild);
                    else return false;
                    return true;
            }
            return false;
        }

        private void BuildFolder<TGroup>(ITag item, TGroup toBuild) where TGroup : NiceItem
        {
            // Text, paint handler, height and unique ID all come from the shared
            // ElementDataNiceFormat singleton. Hidden folders are drawn gray and all others black.
            NiceTree4.INiceTreeItemFormat<ITag> format = General.NiceTreeFormats.ElementDataNiceFormat<ITag>.Instance;
            toBuild.Initialized();
            toBuild.Text = format.GetText(item);
            toBuild.PaintEvent = format.GetPaintHandler(item);
            toBuild.Height = format.GetHeight(item);
            toBuild.UniqueID = format.UniqueID(item);
            toBuild.Tag = item;
            toBuild.ShowSelectionRect = true;
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            toBuild.IsCheckItem = false;
            SolidBrush brush;
            if (item.Hidden)
            {
                brush = new SolidBrush(Color.Gray);
            }
            else
            {
                brush = new SolidBrush(Color.Black);
            }

            toBuild.TextBrush = brush;
            toBuild.ShowPlusMinus = true;
        }

        private void BuildWorkspace<TGroup>(TagProxy item, TGroup toBuild) where TGroup : NiceItem
        {
            // A new TagProxyNiceFormat is created on each call. Children are indented by 14 and
            // hidden workspaces are drawn gray.
            var format = new TagProxyNiceFormat();
            toBuild.Initialized();
            toBuild.Text = format.GetText(item);
            toBuild.PaintEvent = format.GetPaintHandler(item);
            toBuild.Height = format.GetHeight(item);
            toBuild.UniqueID = format.UniqueID(item);
            toBuild.Tag = item;
            toBuild.CustomChildIndent = 14;
            toBuild.ShowPlusMinus = true;
            toBuild.ShowSelectionRect = true;
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            toBuild.IsCheckItem = false;
            SolidBrush brush;
            if (item.Hidden)
            {
                brush = new SolidBrush(Color.Gray);
            }
            else
            {
                brush = new SolidBrush(Color.Black);
            }

            toBuild.TextBrush = brush;
        }

        private void BuildCategory<TGroup>(CategoryBuffer item, TGroup toBuild) where TGroup : NiceItem
        {
            // A category sets no text brush, plus/minus or check state, so these keep whatever
            // Initialized leaves on the item.
            var format = CategoryBufferFormat.Instance;
            toBuild.Initialized();
            toBuild.Text = format.GetText(item);
            toBuild.PaintEvent = format.GetPaintHandler(item);
            toBuild.Height = format.GetHeight(item);
            toBuild.UniqueID = format.UniqueID(item);
            toBuild.Tag = item;
            toBuild.CustomChildIndent = 14;
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            toBuild.ShowSelectionRect = true;
        }

        [Updated("Dev", "16/1/2013")]
        public override Dictionary<string, long> GetSearchTextCache(char searchTermDelimiter)
        {
            // Only workspaces are indexed, so categories and folders cannot be found through
            // search text. The key appends the delimiter and the ID so that equal search texts
            // stay distinct: SearchText "Sales", delimiter '|' and ID 42 give "Sales|42" → 42.
            // Dictionary.Add throws if a key repeats.
            var cache = new Dictionary<string, long>();
            if (!Workspaces.IsEmpty)
            {
                foreach (TagProxy proxy in Workspaces.Items.Values)
                {
                    string key = proxy.SearchText + searchTermDelimiter + proxy.ID;
                    cache.Add(key, proxy.ID);
                }
            }
            return cache;
        }

        [Updated("Dev", "16/1/2013")]
        public override void LoadToBusinessTree(NiceTree4 niceTree)
        {
            // The structure is built lazily on the first load and reused after that.
            if (!StructureLoaded) LoadStructure();
            NiceItemCheckGroup rootGroup = niceTree.RootItem;
            // BeginUpdate and EndUpdate bracket all additions so the root group takes them as one
            // batch, and Refresh then redraws the tree.
            rootGroup.BeginUpdate();

            Node mainNode = TreeRootNode;
            List<Node> mainChildNodes = mainNode.SubNodes;
            // Each top-level node is a category: it is built, added to the root, and then filled
            // recursively.
            foreach (Node t in mainChildNodes)
            {
                var item = new NiceItemCheckGroup();
                TryBuildGroup(t, item);
                rootGroup.AddGroup(item);
                AddNiceItemsToParent(t, item);
            }
            rootGroup.EndUpdate();
            niceTree.Refresh();
        }

        [Updated("Dev", "16/1/2013")]
        protected override void AddNiceItemsToParent(Node currentNode, NiceItemCheckGroup groupItem)
        {
            // This needs currentNode.SubNodes to be non-null. That holds for category nodes and
            // for the nodes recursed into, since recursion happens only for non-empty lists.
            groupItem.BeginUpdate();
            foreach (Node childNode in currentNode.SubNodes)
            {
                List<Node> subNodes = childNode.SubNodes;
                // A node with children becomes an expandable group that is added before it is
                // built and then filled recursively.
                if (subNodes != null && subNodes.Count > 0)
                {
                    var childgroupItem = new NiceItemCheckGroup();
                    groupItem.AddGroup(childgroupItem);
                    TryBuildGroup(childNode, childgroupItem);
                    AddNiceItemsToParent(childNode, childgroupItem);
                    continue;
                }
                // A childless ChildGroup is still built as a category check group but is added as
                // an item, so TryBuildLeaf's ChildGroup case is never reached from here.
                if (childNode.NodeTypeId == NodeTypeId.ChildGroup)
                {
                    var item = new NiceItemCheckGroup();
                    TryBuildGroup(childNode, item);
                    groupItem.AddItem(item);
                }
                else
                {
                    // The remaining childless nodes, workspaces without children or folders and
                    // folder leaves, become plain NiceItems built through TryBuildLeaf.
                    var leafItem = new NiceItem();
                    TryBuildLeaf(childNode, leafItem);
                    groupItem.AddItem(leafItem);
                }
            }
            groupItem.EndUpdate();
        }

    }
}
