/*
 * Builds and caches a two-level tree of categories and workspaces, then turns it into items of a
 * NiceTree4. The constructor wraps each category in a CategoryBuffer and each workspace in a
 * TagProxy, and keeps them in two SubCaches that are looked up by ID. LoadStructure builds plain
 * Node objects once, guarded by structureLoaded. It puts one TopGroup node per category under a
 * root, and each workspace as a Group node under the category whose ID equals the workspace's
 * ObjectID. LoadToBusinessTree and AddNiceItemsToParent walk those nodes. For each node they call
 * TryBuildGroup or TryBuildLeaf, which look up the node's ID in the matching SubCache and copy
 * display properties onto the tree item. GetSearchTextCache separately maps workspace search text
 * to workspace IDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Controls.Complex;
using AlriTia.Proxies;
using static AlriTia.Windows.ManageFacade;

namespace AlriTia.Controls.Tagging
{
    internal class BusinessTreeCacheManage : BusinessTreeCacheBase
    {
        /// <summary>
        /// Stores categories compatible with management operations
        /// </summary>
        private SubCache<AlriTia.Windows.ManageFacade.CategoryBuffer> _categories;
        /// <summary>
        /// Stores workspaces compatible with management operations
        /// </summary>
        private SubCache<TagProxy> _workspaces;

        /// <summary>
        /// Converter to transform regular categoryies to categoryies compatible with management operations
        /// </summary>
        private static Converter<CategoryClass, CategoryBuffer> _converterToCategories;
        /// <summary>
        /// Converter to transform regular workspaces to workspaces compatible with management operations
        /// </summary>
        private static Converter<ITag, TagProxy> _converterToWorkspaces;

        /// <summary>
        /// TagProxy Formatter
        /// </summary>
        private readonly TagProxyNiceFormat _tagProxyNiceFormat = new TagProxyNiceFormat();

        /// <summary>
        /// Prepares a cache object by setting up the data sources
        /// </summary>
        [UpdateNeeded("Robin", "16/1/2013", Comment = "Deal with folder")]
        public BusinessTreeCacheManage(
            List<CategoryClass> categories,
            List<ITag> workspaces,
            IEnumerable<ITag> folders
            )
        {
            // ConvertAll keeps the order and count of the input list; a null list throws a
            // NullReferenceException here.
            var bufferedCategories = categories.ConvertAll<CategoryBuffer>(inputCategory => new CategoryBuffer(inputCategory));
            // Each ITag is cast with as, so a tag that is not a TagClass is passed to TagProxy as
            // null.
            var bufferedWorkspaces = workspaces.ConvertAll(inputTag => new TagProxy(inputTag as TagClass));

            Categories = new SubCache<CategoryBuffer>(bufferedCategories);
            Workspaces = new SubCache<TagProxy>(bufferedWorkspaces);
        }

        /// <summary>
        /// Is cache empty (all the workspaces and categories).
        /// </summary>
        [Updated("Robin", "16/1/2013")]
        public override bool IsEmpty
        {
            get
            {
                // True only when both caches are null or empty; for example, no categories but one
                // workspace makes the cache non-empty.
                return (Categories == null || Categories.IsEmpty) &&
                       (Workspaces == null || Workspaces.IsEmpty);
            }
        }

        /// <summary>
        /// Available categories
        /// </summary>
        public SubCache<CategoryBuffer> Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }
        /// <summary>
        /// Available workspaces
        /// </summary>
        public SubCache<TagProxy> Workspaces
        {
            get { return _workspaces; }
            set { _workspaces = value; }
        }



        /// <summary>
        /// Clears all intermediate collections and loads the tree structure again
        /// </summary>
        [UpdateNeeded("Robin", "10/2/2013", Comment = "Should load only differences.")]
        public override void ReloadStructure()
        {
            // Clearing the flag is required, since LoadStructure returns at once while it is set.
            structureLoaded = false;
            LoadStructure();
        }
        /// <summary>
        /// Load the multi-node tree structure for default data source.
        /// </summary>
        [Updated("Robin", "28/3/2013")]
        public override void LoadStructure()
        {
            // The flag makes repeated calls reuse the existing tree until ReloadStructure clears
            // it.
            if (structureLoaded) return;
            structureLoaded = true;

            //Temporary dictionary to keep references to categories
            var categoryNodes = new Dictionary<long, Node>();
            //Build root node
            var treeRootNode = new Node();
            treeRootNode.SubNodes = new List<Node>();

            var isEEVersion = Configuration.EnterpriseEdition;

            //Create category nodes
            foreach (var category in Categories.Items.Values)
            {
                // A null category is written to debug output and skipped, so it gets no node and
                // its workspaces later fail the parent lookup.
                if (category == null)
                {
                    OnError("LoadStructure", "Category is null.");
                    continue;
                }
                // Nodes are indexed by category ID so the workspace loop can find each workspace's
                // parent node.
                categoryNodes[category.ID] = new Node
                    {
                        ID = category.ID,
                        NodeTypeId = NodeTypeId.TopGroup
                    };
                // SubNodes is created for every category, even one with no workspaces, so
                // workspaces can be appended without a null check.
                categoryNodes[category.ID].SubNodes = new List<Node>();

                treeRootNode.SubNodes.Add(categoryNodes[category.ID]);
            }
            var folders = Workspaces.Items.Values;
            
            //Create workspace nodes
            foreach (var workspace in folders)
            {
                // ObjectID is treated as the parent category's ID; for example, workspace 7 with
                // ObjectID 3 goes under category node 3, and if no node 3 exists it is logged and
                // skipped.
                var workspaceCategoryID = workspace.ObjectID;
                var workspaceID = workspace.ID;
                Node parentCategoryNode;
                if (!categoryNodes.TryGetValue(workspaceCategoryID, out parentCategoryNode))
                {
                    OnError("LoadStructure", string.Format("Can't load workspace with invalid category. workspaceID = {0}. CategoryID = {1}", workspaceID, workspaceCategoryID));
                    continue;
                }

                //Workspaces currently don't have child nodes
                var workspaceNode = new Node
                    {
                        ID = workspaceID,
                        NodeTypeId = NodeTypeId.Group
                    };

                CategoryBuffer parentCategory;
                // The workspace is added only if its category can also be found through
                // Categories.TryGetItem.
                var hasParent = Categories.TryGetItem(workspaceCategoryID, out parentCategory);
                if (!hasParent) continue;

                // Workspace nodes get no SubNodes list, so AddNiceItemsToParent later sees them as
                // childless and builds them as leaves.
                parentCategoryNode.SubNodes.Add(workspaceNode);
            }

            //Save as the structure root
            TreeRootNode = treeRootNode;
        }

        private void OnError(string method, string msg)
        {
            // Null arguments become empty strings; errors go only to debug output and nothing is
            // thrown.
            var message = (msg ?? string.Empty).Trim();
            var methodName = (method ?? string.Empty).Trim();
            Debug.WriteLine(string.Format("AlriTia: BusinessTreeCacheManage.{0}: {1}", methodName, message));
        }


        /// <summary>
        /// Tries to build a group node into the object presented as a node
        /// </summary>
        [Updated("Robin", "16/1/2013")]
        public override bool TryBuildGroup<TGroup>(Node node, TGroup itemToBuild)
        {
            // TopGroup and ChildGroup nodes resolve against Categories and Group nodes against
            // Workspaces. The method returns false and leaves itemToBuild untouched when the ID is
            // not found or the node type is anything else.
            switch (node.NodeTypeId)
            {
                case NodeTypeId.TopGroup:
                    CategoryBuffer topLevelCategory;
                    var topLevelCategoryFound = Categories.TryGetItem(node.ID, out topLevelCategory);
                    if (topLevelCategoryFound)
                        BuildCategory(topLevelCategory, itemToBuild);
                    else
                        return false;
                    break;

                case NodeTypeId.ChildGroup:
                    CategoryBuffer subCategory;
                    var subCategoryFound = Categories.TryGetItem(node.ID, out subCategory);
                    if (subCategoryFound)
                        BuildCategory(subCategory, itemToBuild);
                    else
                        return false;
                    break;

                case NodeTypeId.Group:
                    TagProxy workspace;
                    var found = Workspaces.TryGetItem(node.ID, out workspace);
                    if (found)
                        BuildWorkspace(workspace, itemToBuild);
                    else
                        return false;
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to build a leaf node into the object presented as a node
        /// </summary>
        [Updated("Robin", "16/1/2013", Comment = "Deal with folder")]
        public override bool TryBuildLeaf<TLeaf>(Node node, TLeaf itemToBuild)
        {
            // Unlike TryBuildGroup, TopGroup nodes are not handled here and return false; Leaf
            // nodes also return false.
            switch (node.NodeTypeId)
            {
                case NodeTypeId.ChildGroup:
                    CategoryBuffer tempCategory;
                    var categoryFound = Categories.TryGetItem(node.ID, out tempCategory);
                    
                    if (categoryFound)
                    {
                        BuildCategory(tempCategory, itemToBuild);
                    }
                    else
                    {
                        return false;
                    }

                    break;

                case NodeTypeId.Group:
                    TagProxy tempProxy;
                    var found = Workspaces.TryGetItem(node.ID, out tempProxy);
                    
                    if (found)
                    {
                        BuildWorkspace(tempProxy, itemToBuild);
                        // Overrides the true that BuildWorkspace sets, so a workspace shown as a
                        // leaf has no expand button.
                        itemToBuild.ShowPlusMinus = false;
                    }
                    else
                    {
                        return false;
                    }

                    break;

                case NodeTypeId.Leaf:
                    return false;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes the business node from the Workspace proxy object
        /// </summary>
        [Updated("Robin", "28/3/2013")]
        private void BuildWorkspace<TGroup>(TagProxy item, TGroup toBuild)
            where TGroup : NiceItem
        {
            var format = _tagProxyNiceFormat;

            // Initialized is called before any display property is set on the item.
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

            // Hidden workspaces are drawn with gray text; all others are drawn with black text.
            if (!item.Hidden)
            {
                toBuild.TextBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            }
            else     // if Workspace is hidden...
            {
                toBuild.TextBrush =
                    new System.Drawing.SolidBrush(System.Drawing.Color.Gray);
            }
        }

        /// <summary>
        /// Initializes the business node from the Category object
        /// </summary>
        private void BuildCategory<TGroup>(CategoryBuffer item, TGroup toBuild)
            where TGroup : NiceItem
        {
            // Categories use the shared CategoryBufferFormat instance and set no text brush, check
            // state or plus/minus flag, so those keep whatever values the item already has.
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
        
        /// <summary>
        /// Retrieves a dictionary with search text cache, identifying a tag object (workspace) by it's search text.
        /// </summary>
        /// 
        /// <param name="searchTermDelimiter">Character used to split search text from identifier.</param>
        /// 
        /// <returns>Resulting dictionary.</returns>
        [Updated("Robin", "28/3/2013")]
        public override Dictionary<string, long> GetSearchTextCache(char searchTermDelimiter)
        {
            var result = new Dictionary<string, long>();
            // An empty cache returns an empty dictionary rather than null.
            if (Workspaces.IsEmpty) return result;

            foreach (TagProxy workspace in Workspaces.Items.Values)
            {
                if (workspace == null) continue;
                // For example, SearchText "Sales" with delimiter '|' and ID 42 gives "Sales|42",
                // which maps to 42. A null SearchText gives "|42". Adding the ID keeps workspaces
                // that share the same text apart.
                var key = (workspace.SearchText ?? string.Empty) + searchTermDelimiter + workspace.ID;
                
                // Assigning by index overwrites a duplicate key instead of throwing, as Add would.
                result[key] = workspace.ID;
            }

            return result;
        }

   
        [Updated("Robin", "28/3/2013")]
        public override void LoadToBusinessTree(NiceTree4 niceTree)
        {
            // A null tree is ignored; the structure is built on first use if it has not been
            // loaded yet.
            if (niceTree == null) return;
            if (!StructureLoaded) LoadStructure();

            NiceItemCheckGroup groupItem = niceTree.RootItem;
            // The root item's BeginUpdate and EndUpdate bracket all additions, and the tree is
            // refreshed once at the end.
            groupItem.BeginUpdate();

            Node currentNode = TreeRootNode; //the root of the tree

            List<Node> subNodes = currentNode.SubNodes;
            // Each category node becomes a top-level group, even when it has no workspaces, and
            // its children are added recursively.
            foreach (Node t in subNodes)
            {
                NiceItemCheckGroup niceItem = new NiceItemCheckGroup();
                // Here the item is filled before it is added, whereas AddNiceItemsToParent adds a
                // child group before filling it.
                TryBuildGroup(t, niceItem);
                groupItem.AddGroup(niceItem);
                AddNiceItemsToParent(t, niceItem);
            }

            groupItem.EndUpdate();
            niceTree.Refresh();
        }
        
        /// <summary>
        /// Recursively adds nice items for each node to a tree
        /// </summary>
        [Updated("Robin", "16/1/2013")]
        protected override void AddNiceItemsToParent(Node currentNode, NiceItemCheckGroup groupItem)
        {
            // A null node or null group ends the recursion without any change.
            if (groupItem == null || currentNode == null) return;

            List<Node> subNodes;
            groupItem.BeginUpdate();
            foreach (Node node in currentNode.SubNodes)
            {
                subNodes = node.SubNodes;
                // Only a node with at least one sub-node becomes an expandable group and is
                // recursed into.
                if (subNodes != null && subNodes.Count > 0)
                {
                    //Create a group item and add sub nodes
                    var childGroup = new NiceItemCheckGroup();
                    groupItem.AddGroup(childGroup);
                    TryBuildGroup(node, childGroup);
                    AddNiceItemsToParent(node, childGroup);
                }
                else //No sub nodes
                {
                    // A childless ChildGroup node still becomes a group item, but it is added with
                    // AddItem rather than AddGroup.
                    if (node.NodeTypeId == NodeTypeId.ChildGroup) //ChildGroup nodes are either categories that don't have children, or folders
                    {
                        var childGroup = new NiceItemCheckGroup();
                        TryBuildGroup(node, childGroup);
                        groupItem.AddItem(childGroup);
                    }
                    else  //Leaf nodes, including the folder leaves
                    {
                        // Every other childless node becomes a plain NiceItem; a workspace node,
                        // for example, goes through the Group case of TryBuildLeaf.
                        var leafItem = new NiceItem();
                        TryBuildLeaf(node, leafItem);
                        groupItem.AddItem(leafItem);
                    }
                }
            }
            groupItem.EndUpdate();
        }
    }
}
