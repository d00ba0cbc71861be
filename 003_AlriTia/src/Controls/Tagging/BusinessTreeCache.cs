/*
 * Caches categories, workspaces and folders and turns them into a checkable tree of
 * NiceItemCheckGroup and NiceItem controls in two stages. LoadStructure first builds a plain Node
 * hierarchy: one top group per workspace ObjectID category, workspace groups beneath it, then
 * child-category groups holding sub workspaces and, when FoldersIncluded is set, folder leaves.
 * LoadToBusinessTree then walks that hierarchy and asks TryBuildGroup and TryBuildLeaf to fill
 * each control from the matching cache through the four builder properties. The builders must be
 * set, usually through LoadDefaultBuilders, before the tree is loaded. After the hierarchy
 * changes, the structure must be rebuilt with ReloadStructure or Reload.
 */
using System;
using System.Collections.Generic;
using AlriTia.Controls.Complex;
using AlriTia.Controls.General.NiceTreeFormats;
using static AlriTia.Extra.More.Generics;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Extra;
using static AlriTia.Extra.More;
using QuariVia.Assistants;
using static AlriTia.Controls.Complex.NiceTree4;


namespace AlriTia.Controls.Tagging
{
    public class BusinessTreeCache: BusinessTreeCacheBase
    {
        /// <summary>
        /// Set through FoldersIncluded. LoadStructure adds folder leaves only when this is true,
        /// and because the structure is cached, a change takes effect only after ReloadStructure.
        /// </summary>
        private bool foldersIncluded;

        /// <summary>
        /// Leaves all three caches null; IsEmpty treats a null cache as empty.
        /// </summary>
        public BusinessTreeCache()
        {
            
        }

        public bool FoldersIncluded
        {
            get
            {
                return foldersIncluded;
            }
            set
            {
                foldersIncluded = value;
            }
        }

        /// <summary>
        /// Wraps each sequence in its own SubCache. The Node structure is not built by this
        /// constructor but on the first LoadStructure or LoadToBusinessTree call.
        /// </summary>
        public BusinessTreeCache(IEnumerable<CategoryClass> categories, IEnumerable<ITag> workspaces, IEnumerable<ITag> folders)
        {
            
            
            this.Categories = new SubCache<CategoryClass>(categories);
            this.Workspaces = new SubCache<ITag> (workspaces);
            // Only the folder cache gets a LoadItem callback, which looks a tag up by ID through
            // the Tagging instance.
            this.Folders = new SubCache<ITag>(folders) { LoadItem = LoadFolder };
        }

        private static ITag LoadFolder(long itemId)
        {
            return QuariVia.Assistants.Tagging.Instance.GetTag(itemId);
        }

        /// <summary>
        /// Replaces the caches the same way the constructor does and then rebuilds the Node
        /// structure at once, so the tree matches the new data.
        /// </summary>
        public void Reload(IEnumerable<CategoryClass> categories, IEnumerable<ITag> workspaces, IEnumerable<ITag> folders)
        {
            this.Categories = new SubCache<CategoryClass>(categories);
            this.Workspaces = new SubCache<ITag>(workspaces);
            this.Folders = new SubCache<ITag>(folders) { LoadItem = LoadFolder };
            this.ReloadStructure();
        }

        /// <summary>
        /// True only when each of the three caches is null or empty; a single non-empty cache makes
        /// the whole cache non-empty.
        /// </summary>
        [Updated("Robin","16/1/2013")]
        public override bool IsEmpty
        {
            get
            {
                return ((Categories == null || Categories.IsEmpty) 
                    && (Workspaces == null || Workspaces.IsEmpty ) 
                    && (Folders == null || Folders.IsEmpty));
            }
        }


        public SubCache<CategoryClass> Categories { get; set; }//{ top categories }> by ( Parent CategoryClass )
        
        public SubCache<ITag> Workspaces { get; set; }//{ ui_workspace } >by (CategoryClass)
        
        public SubCache<ITag> Folders { get; set; }//{ ui folder } > by (ui_workspace)

        
        
        //must be called for each change in the hierarchy
        [UpdateNeeded("Robin", "10/2/2013", Comment = "Only load differences.")]
        public override void ReloadStructure()
        {

            // Clearing the flag first is what lets LoadStructure run again. Without it,
            // LoadStructure would return at once and keep the old tree.
            structureLoaded = false;


            LoadStructure();

        }

        /// <summary>
        /// Builds the Node tree once and stores it in TreeRootNode; later calls return at once
        /// until ReloadStructure clears the flag. Example: workspaces 10 and 11, both with ObjectID
        /// 3, produce one TopGroup node with ID 3 that holds Group nodes 10 and 11.
        /// </summary>
        [QuariVia.Extentions.Updated("Robin", "6/3/2013", Comment = "Loading Folders is now conditional")]
        [QuariVia.Extentions.Updated("Kim", "18/1/2013")]
        public override void LoadStructure()
        {
            if (structureLoaded) return; structureLoaded = true;

            // Maps each top-level category ID to its TopGroup node, so that workspaces sharing a
            // category land under one node.
            Dictionary<long, Node> topLevelGroups = new Dictionary<long, Node>();
            Node root = new Node();
            root.SubNodes = new List<Node>();


            QuariVia.Assistants.Tagging tagging =QuariVia.Assistants.Tagging.Instance;
            QuariVia.Assistants.Explore explore = QuariVia.Assistants.Explore.Instance;


            foreach (ITag tag in this.Workspaces.Items.Values)
            {
                long topLevelCtgID = tag.ObjectID;
                long workspaceId = tag.ID;
                Node workSpaceNode;
                // The TopGroup node is added to root before the category check below, so it stays
                // even when that category is missing from Categories. TryBuildGroup then rejects
                // it when the controls are built.
                if (!topLevelGroups.TryGetValue(topLevelCtgID, out workSpaceNode))
                {
                    topLevelGroups[tag.ObjectID] = workSpaceNode = new Node()
                    {
                        ID = topLevelCtgID,
                        NodeTypeId = NodeTypeId.TopGroup
                    };
                    workSpaceNode.SubNodes = new List<Node>();
                    root.SubNodes.Add(workSpaceNode);
                }

                Node cat = new Node()
                {
                    ID = workspaceId,
                    NodeTypeId = NodeTypeId.Group
                };

                CategoryClass workSpaceCtg;
                bool worckspaceCtgLoaded = this.Categories.TryGetItem(topLevelCtgID, out workSpaceCtg);
                // A workspace whose top-level category is not cached is dropped together with
                // everything below it, and the Group node just made for it is discarded.
                if (!worckspaceCtgLoaded)
                {
                    continue;

                }
                //Add sub workspaces to tree if there are any
                List<long> subWorkspacesIds = explore.GetSubWorkspacesIDs(workspaceId);
                // Child-group nodes come from the top-level category's child categories, and each
                // sub workspace goes under the child group whose ID equals its tag object ID. This
                // makes one GetTagObjectID call per child category per sub workspace; for example,
                // 3 child categories and 4 sub workspaces make 12 calls.
                if (subWorkspacesIds != null && subWorkspacesIds.Count > 0)
                {
                    List<Node> childGroups = new List<Node>();
                    List<long> subCategories = workSpaceCtg.ChildrenCategoriesIDs;
                    foreach (long subWorkspCtgId in subCategories)
                    {
                        Node childGroupNode = new Node()
                        {
                            ID = subWorkspCtgId,
                            NodeTypeId = NodeTypeId.ChildGroup
                        };

                        // A child group can end up with no sub workspaces. AddNiceItemsToParent
                        // then treats it as a leaf, and TryBuildLeaf rejects ChildGroup nodes, so
                        // it is not shown.
                        childGroupNode.SubNodes = new List<Node>();
                        foreach (long subWorkspId in subWorkspacesIds)
                        {
                         long roleCtgId = tagging.GetTagObjectID(subWorkspId);
                         if (roleCtgId == subWorkspCtgId)
                         {
                             Node subWorkspace = new Node()
                             {
                                 ID = subWorkspId,
                                 NodeTypeId = NodeTypeId.Group
                             };
                             childGroupNode.SubNodes.Add(subWorkspace);
                         
                         }
                        }
                        childGroups.Add(childGroupNode);
                    }

                    cat.SubNodes=childGroups;
                }

                if (this.FoldersIncluded)
                {
                    List<long> FoldersIDs = tagging.GetFoldersIDs(workspaceId, topLevelCtgID);
                    if (FoldersIDs != null && FoldersIDs.Count > 0)
                    {
                        // SubNodes is still null here when no sub workspaces were found above;
                        // folders are appended after any child groups.
                        if (cat.SubNodes == null) cat.SubNodes = new List<Node>();

                        foreach (long id in FoldersIDs)
                        {
                            ITag folder;
                            // A folder ID for which Folders.TryGetItem fails gets no node.
                            if (this.Folders.TryGetItem(id, out folder))
                            {
                                Node folderNode = new Node()
                                {
                                    ID = id,
                                    NodeTypeId = NodeTypeId.Leaf

                                };
                                cat.SubNodes.Add(folderNode);
                            }

                        }

                    }
                }
                // The workspace node is attached even when it has no children; in that case it
                // later becomes a checkable leaf built by LeafNodeBuilder.
                workSpaceNode.SubNodes.Add(cat);

            }

            this.TreeRootNode = root;
        }

        /// <summary>
        /// TryBuildGroup and TryBuildLeaf use these four builders: TopGroupNodeBuilder and
        /// ChildGroupNodeBuilder for category nodes, GroupNodeBuilder for workspaces with children,
        /// and LeafNodeBuilder for folders and for workspaces without children.
        /// </summary>
        public NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup> TopGroupNodeBuilder { get; set; }

        public NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup> ChildGroupNodeBuilder { get; set; }

        public NiceItemExternalBuilder<ITag, NiceItemCheckGroup> GroupNodeBuilder { get; set; }

        public NiceItemExternalBuilder<ITag, NiceItem> LeafNodeBuilder { get; set; }

        /// <summary>
        /// Sets all four builders. Both ITag builders get itemsToCheck, and only the leaf builder
        /// gets lockItemsCondition. When saveTreeStateOnClose is set and loadTreeStateString is not
        /// empty, the top group builder is wrapped so that a group whose ";{ID}{Caption};" token
        /// appears in the string is expanded. For example, category 7 captioned Finance is expanded
        /// if the string contains ";7Finance;".
        /// </summary>
        [Updated("Robin", "16/1/2013")]
            public void LoadDefaultBuilders(List<ITag> itemsToCheck, string loadTreeStateString = null, bool saveTreeStateOnClose = false, Predicate<ITag> lockItemsCondition=null)
        {
            LoadTopGroupNodeBuilder(new CategoryNiceItemBuilder());
            LoadChildGroupNodeBuilder(new ChildCategoryNiceItemBuilder());
            LoadGroupNodeBuilder(new DataGroupNiceItemBuilder<ITag>(itemsToCheck));
            LoadLeafNodeBuilder(new DataItemBuilder<ITag>(itemsToCheck){LockItemsCondition = lockItemsCondition});

            CategoryNiceItemCompositeBuilder tmpGrpBuilder = null;
            if (saveTreeStateOnClose && !string.IsNullOrEmpty(loadTreeStateString))
            {
                // The composite wraps the plain category builder set just above, so that call must
                // come first; its AfterBuild delegate holds the expansion step.
                tmpGrpBuilder = new CategoryNiceItemCompositeBuilder(TopGroupNodeBuilder);
                tmpGrpBuilder.AfterBuild = delegate(CategoryClass item, NiceItemCheckGroup toBuild)
                                               {
                                                   if (toBuild.IsGroup)
                                                   {
                                                          if (loadTreeStateString.Contains(string.Format(";{0}{1};", item.ID, item.Caption)))
                                                              toBuild.Expand();
                                                       // The first child is invalidated whether or not the
                                                       // group was expanded.
                                                       toBuild.FirstChild.Inst.Invalidate();
                                                   }
                                               };
            }

            if (tmpGrpBuilder != null)
                LoadTopGroupNodeBuilder(tmpGrpBuilder);
        }

        /// <summary>
        /// Read only by UpdateBuilders; LoadDefaultBuilders takes its own arguments and never sets
        /// this property or SaveTreeStateOnClose.
        /// </summary>
        public string LoadTreeStateString { get; set; }

        public bool SaveTreeStateOnClose { get; set; }

        /// <summary>
        /// Rebuilds the builders from the stored state settings. When no lockItemsCondition is
        /// passed, it keeps the current leaf builder's condition. That needs LoadDefaultBuilders to
        /// have run first and left LeafNodeBuilder as a DataItemBuilder&lt;ITag&gt;; otherwise the
        /// cast or the property access throws.
        /// </summary>
        [UpdateNeeded("Robin", "16/1/2013")]
        public void UpdateBuilders(List<ITag> itemsToCheck, Predicate<ITag> lockItemsCondition = null)
        {
            LoadDefaultBuilders(itemsToCheck, LoadTreeStateString, SaveTreeStateOnClose, lockItemsCondition ?? ((DataItemBuilder<ITag>)LeafNodeBuilder).LockItemsCondition);
        }

        /// <summary>
        /// These four setters only assign; each builder takes effect on the next TryBuildGroup or
        /// TryBuildLeaf call.
        /// </summary>
        internal void LoadTopGroupNodeBuilder(NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup> topGroupNiceItemBuilder)
        {
            TopGroupNodeBuilder =topGroupNiceItemBuilder;
        }

        internal void LoadChildGroupNodeBuilder(NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup> childGroupNodeBuilder)
        {
            ChildGroupNodeBuilder = childGroupNodeBuilder;
          
        }

        internal void LoadGroupNodeBuilder(NiceItemExternalBuilder<ITag, NiceItemCheckGroup> groupNodeBuilder)
        {
            GroupNodeBuilder = groupNodeBuilder;

        }

        internal void LoadLeafNodeBuilder(NiceItemExternalBuilder<ITag,NiceItem> leafNodeBuilder)
        {
            LeafNodeBuilder = leafNodeBuilder;
          
        }

        //Should only be called when the build is loaded/reloaded.
        public override bool TryBuildGroup<TGroup>(Node node, TGroup itemToBuild)
        {
            // Top groups and child groups are both looked up in Categories, and workspace groups
            // in Workspaces. A missing ID or any other node type returns false and leaves the
            // control unbuilt. Workspace groups also get a child indent of 14.
            switch (node.NodeTypeId)//item belongs to an higher level group
            {
                   case NodeTypeId.TopGroup:
                    CategoryClass workSpaceCtg;
                    bool ctgFound = this.Categories.TryGetItem(node.ID, out workSpaceCtg);
                    if (ctgFound)
                        this.TopGroupNodeBuilder.Build(workSpaceCtg, itemToBuild as NiceItemCheckGroup);
                    else
                    {
                        return false;
                    }
                    break;
                    case NodeTypeId.ChildGroup:
                    CategoryClass ChildCtg;
                    bool ChildCtgFound = this.Categories.TryGetItem(node.ID, out ChildCtg);
                    if (ChildCtgFound)
                        this.ChildGroupNodeBuilder.Build(ChildCtg, itemToBuild as NiceItemCheckGroup);
                    else
                    {
                        return false;
                    }
                    break;
                case NodeTypeId.Group:
                    ITag workspace;
                    bool groupFound = this.Workspaces.TryGetItem(node.ID, out workspace);
                    if (groupFound)
                    {
                        GroupNodeBuilder.Build(workspace, itemToBuild as NiceItemCheckGroup);
                         itemToBuild.CustomChildIndent=14;   
                    }
                    else
                    {
                        return false;
                    }
                    break;

                default:
                    return false;

            }
            return true;

        }

        /// <summary>
        /// Builds leaves for two node types: Group nodes, which AddNiceItemsToParent sends here
        /// when they have no children, and folder Leaf nodes. Both use LeafNodeBuilder, with the
        /// workspace or folder looked up in its own cache.
        /// </summary>
        public override bool TryBuildLeaf<TLeaf>(Node node, TLeaf itemToBuild)
        {
         
            switch (node.NodeTypeId)
            {
                case NodeTypeId.Group:
                    ITag workspace;
                    bool groupFound = this.Workspaces.TryGetItem(node.ID, out workspace);
                    if (groupFound)
                    {
                        LeafNodeBuilder.Build(workspace, itemToBuild as NiceItem);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                case NodeTypeId.Leaf:
                    ITag tag;
                    bool tagFound = this.Folders.TryGetItem(node.ID, out tag);

                    if (tagFound)
                        LeafNodeBuilder.Build(tag, itemToBuild as NiceItem);
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Maps searchable text to workspace IDs; categories and folders are not included. The ID
        /// is appended after the delimiter, so two workspaces with different IDs but the same
        /// SearchText still get distinct keys. For example, SearchText "sales", delimiter '|' and
        /// ID 42 give "sales|42".
        /// </summary>
        [Updated("Robin", "16/1/2013")] 
        public override Dictionary<string, long> GetSearchTextCache(char searchTermDelimiter)
        {

            Dictionary<string, long> searchTextCache = new Dictionary<string, long>();
           
            // An empty workspace cache yields an empty dictionary.
            if (!Workspaces.IsEmpty)
            {
                foreach (var item in Workspaces.Items.Values)
                {
                    string searchText = item.SearchText + searchTermDelimiter + item.ID;
                    searchTextCache.Add(searchText, item.ID);
                } 
            }
            return searchTextCache;
        }

        /// <summary>
        /// Builds the Node structure if needed, then adds one top-level group per TopGroup node to
        /// the tree's root item, with IsCheckItem false, and fills it recursively. A top group
        /// whose category cannot be built is skipped along with all its children.
        /// </summary>
        [Updated("Robin", "16/1/2013")]
        public override void LoadToBusinessTree(NiceTree4 niceTree)
        {
            if(!StructureLoaded)
            LoadStructure();



            NiceItemCheckGroup treeRoot = niceTree.RootItem;

            treeRoot.BeginUpdate();

            Node root = TreeRootNode;

            List<Node>topGroups = root.SubNodes;

            foreach (Node topGrp in topGroups)
            {
             
                NiceItemCheckGroup topGroupCtrl = new NiceItemCheckGroup();
                if (!TryBuildGroup(topGrp, topGroupCtrl))
                    continue;
                
                topGroupCtrl.IsCheckItem = false;

                // Added to the root before its children are built, so AddNiceItemsToParent fills a
                // group that is already in the tree.
                treeRoot.AddGroup(topGroupCtrl);

                //recursively loop sub sub nodes and add them to parent.
                
                AddNiceItemsToParent(topGrp, topGroupCtrl);

            }

            treeRoot.EndUpdate();
        }

        /// <summary>
        /// Turns each child node into a control. A node with children becomes a checkable
        /// NiceItemCheckGroup that is added to groupItem and filled in turn. A node without
        /// children becomes a checkable NiceItem that is added only if TryBuildLeaf succeeds. The
        /// recursion descends only into nodes with a non-empty SubNodes list, and every top group
        /// node has a list.
        /// </summary>
        [Updated("Robin", "16/1/2013")]
        protected override void AddNiceItemsToParent(Node currentNode, NiceItemCheckGroup groupItem)
        {

            groupItem.BeginUpdate();
            foreach (var node in currentNode.SubNodes)
            {
                var children = node.SubNodes;
                if (children != null && children.Count>0)
                {
                    NiceItemCheckGroup item = new NiceItemCheckGroup();
                    item.IsCheckItem = true;
                    // The group is attached to its parent before it is built and before its own
                    // children are added.
                    groupItem.AddGroup(item);
                    TryBuildGroup(node, item);//builder item
                    AddNiceItemsToParent(node, item);
                    
                }
                else
                {
                    NiceItem item = new NiceItem();
                    item.IsCheckItem = true;
                    if (!TryBuildLeaf(node, item))
                        continue;
                    groupItem.AddItem(item);
                    
                }
            }
            groupItem.EndUpdate();
        }

    }
}
