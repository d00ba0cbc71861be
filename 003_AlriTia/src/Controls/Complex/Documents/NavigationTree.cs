/*
 * Builds a WinForms control made of a filter text box and a TreeView of lazily filled folder
 * nodes: the Selected, Recent and Contacts nodes, optional Desktop and My Computer nodes with
 * drives, and a Workspaces root listing categories and their items. A node that may have children
 * first gets a FakeChildNode placeholder so the tree draws an expand arrow. BeforeExpand then
 * calls the node's LoadFolder, which clears the placeholder and builds the real children. Each
 * FolderNode caches its Files list and rebuilds it only after one of its three filter setters has
 * marked filterChanged. Typing in the box reaches OnExecute, which pushes the text to every root
 * as a tree filter and reloads it. A right click chooses a menu through one of two visitors, and a
 * selection raises NodeSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Widgets;
using AlriTia.Controls.Search;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.SimpleControls;
using UIInfrastructure;
using UIInfrastructure.Strategies;
using Errors = Diagnostic.Errors;
using CategoryMenu = AlriTia.Data.Menus.CategoryMenu;
using ContactMenu = AlriTia.Data.Menus.ContactMenu;
using TagMenu = AlriTia.Data.Menus.TagMenu;
using Win32API = AlriTia.Extra.More.Win32API;

namespace AlriTia.Controls.Complex.Documents
{
    /// <summary>
    /// Hidden from the designer toolbox. Host code calls SetUIFacade before menus need a facade,
    /// may set LoadComputerDirectories and ShowSelectedNode before the control loads, and listens
    /// to NodeSelected to learn which folder the user picked.
    /// </summary>
    [ToolboxItem(false)]
    public class NavigationTree : UserControl
    {
        /// <summary>
        /// Gates the timing messages. Debug.WriteLineIf is compiled only into DEBUG builds, so
        /// these messages never appear in release builds, whatever this value is.
        /// </summary>
        private const bool DocumentSelectionDebug = true;

        #region Node Classes


        /// <summary>
        /// Virtual building block for folder nodes
        /// </summary>
        public class FolderNode : TreeNode, IFolderVisitorHost
        {
            /// <summary>
            /// Holds the plain caption apart from Text, because some loaders rewrite Text with a
            /// count suffix such as "Workspaces(3)" and later rebuild it from this value.
            /// </summary>
            private string _label;
            /// <summary>
            /// When this is set, LoadFolder hands child building to the callback instead of reading
            /// the file system.
            /// </summary>
            private Action<FolderNode> _onFolderNodeItemLoad;

            /// <summary>
            /// Cached result of Files. It stays null until the first read and is rebuilt when
            /// filterChanged is true.
            /// </summary>
            protected List<ThinDocumentClass> files;
            /// <summary>
            /// Box criterion set through SetBoxFilter. Of the Files getters in this class, only
            /// FollowedDocumentsNode and ContactNode pass it to their queries.
            /// </summary>
            protected long boxFilterID;
            /// <summary>
            /// Document-name filter passed to the document queries. For a folder with no workspace,
            /// the base Files getter applies it locally instead.
            /// </summary>
            protected string textFilter;

            #region Generic Visitation

            /// <summary>
            /// Visitor implementation
            /// </summary>
            public virtual void Visit(IFolderVisitorManager manager) { }

            /// <summary>
            /// The base returns false, and so do DirectoryNode, DriveNode, CategoryNode,
            /// WorkspaceNode and ContactNode, which do not override it. The built-in nodes and
            /// OutlookDirectoryNode return true.
            /// </summary>
            public virtual bool VirtualFolder
            {
                get { return false; }
            }


            #endregion

            /// <summary>
            /// Icon shown while collapsed. ToggleOpen uses it only when ImageKeyOpened is also set.
            /// </summary>
            public string ImageKeyClosed { get; set; }

            /// <summary>
            /// Icon shown while expanded. It is paired with ImageKeyClosed in ToggleOpen.
            /// </summary>
            public string ImageKeyOpened { get; set; }


            /// <summary>
            /// Specifies if when clicking this node, no files should show, and no filter applied
            /// </summary>
            public bool NoFiles { get; set; }


            /// <summary>
            /// Setting Label also resets Text, so assigning it clears any count suffix that a
            /// filtered load appended.
            /// </summary>
            public string Label
            {
                get { return _label; }
                set
                {
                    // The chained assignment stores the value in _label and then copies it to the
                    // TreeNode text.
                    Text =
                    _label = value;
                }
            }

            /// <summary>
            /// Called from BeforeExpand with true and from BeforeCollapse with false. If either
            /// open or closed key is null it does nothing, so nodes such as AllNode keep their
            /// single icon.
            /// </summary>
            public virtual void ToggleOpen(bool opened)
            {
                // ImageKey and SelectedImageKey are set together, so the icon stays the same
                // whether or not the node is selected.
                if(ImageKeyOpened != null && ImageKeyClosed != null) SelectedImageKey = ImageKey = opened ? ImageKeyOpened : ImageKeyClosed;
            }

            /// <summary>
            /// File-system path that the base LoadFolder and the base Files getter read. Virtual
            /// nodes leave it null.
            /// </summary>
            public string Path { get; set; }

            /// <summary>
            /// The base LoadFolder neither reads nor sets this flag, so base nodes rebuild on every
            /// expand. The OnFolderNodeItemLoad setter reads it, and OutlookNode and AllaVelNode
            /// use it to load only once.
            /// </summary>
            public bool Loaded { get; set; }

            /// <summary>
            /// When true, the base, OutlookNode and CategoryNode LoadFolder return at once. It is
            /// set for drives that are not ready.
            /// </summary>
            public bool HoldLoad { get; set; }

            /// <summary>
            /// Assigning a callback while Loaded is false adds a FakeChildNode, so the node shows
            /// an arrow before any children exist. Each such assignment adds one more placeholder,
            /// and LoadFolder's Nodes.Clear removes them all.
            /// </summary>
            public Action<FolderNode> OnFolderNodeItemLoad
            {
                get { return _onFolderNodeItemLoad; }
                set
                {
                    _onFolderNodeItemLoad = value;
                    if(value != null && Loaded == false)
                    {
                        // Without a child the TreeView draws no expand arrow, and BeforeExpand,
                        // which triggers loading, never fires.
                        Nodes.Add(new FakeChildNode());
                    }
                }
            }

            /// <summary>
            /// Reloads the folder in the tree
            /// </summary>
            public virtual void ReloadFolder()
            {
                
            }

            /// <summary>
            /// Loads the folder in the tree.
            /// </summary>
            public virtual void LoadFolder()
            {
                // Returning here leaves the current children in place, placeholder included.
                if(HoldLoad) return;
                // The callback path clears first, so the callback must add every child itself; it
                // also sees an empty Nodes collection.
                if(OnFolderNodeItemLoad != null)
                {
                    Nodes.Clear();
                    OnFolderNodeItemLoad(this);
                }
                else
                {
                    // Stays null if the folder query throws. The code below then still clears the
                    // node and adds nothing.
                    Dictionary<string, long> dict = null;

                    try
                    {
                        // Maps each subfolder path to a long that becomes the DirectoryNode
                        // workspace id. A value above 0 marks the folder as connected to a
                        // workspace.
                        dict = Explore.Instance.GetFolders(Path);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        // A message box appears for each denied folder. Execution then falls
                        // through to Nodes.Clear, so the node expands to nothing and is queried
                        // again on the next expand.
                        MessageBox.Show("Unauthorized Access.", "Unauthorized Access. Cannot open folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Debug.WriteLine(ex.Message);
                        Debug.WriteLine(ex.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        // Other failures go to the shared error handler, and the node is likewise
                        // left empty.
                        Errors.OnError(this, ex);
                    }

                    // Clearing happens after the query, so the placeholder and any earlier
                    // children go away whether or not the query succeeded.
                    Nodes.Clear();

                    if (dict != null)
                        foreach (var dir in dict)
                        {
                            // Reading Attributes touches the file system for every subfolder.
                            var directory = new DirectoryInfo(dir.Key);
                            // Flag test on the attribute bits: a folder with Directory|Hidden
                            // gives a nonzero Hidden mask and is skipped, and so is one marked
                            // System.
                            if(((directory.Attributes & FileAttributes.System) != 0) || ((directory.Attributes & FileAttributes.Hidden)!=0))
                            {
                                continue;
                            }
                            // Name holds the full path, so Nodes.Find can locate the node by path,
                            // while Label shows only the last segment: "C:\Work\Docs" is shown as
                            // "Docs". The DirectoryNode constructor probes the new folder's own
                            // subfolders, so each child costs another directory read.
                            var node = new DirectoryNode(dir.Key, dir.Value) { Name = dir.Key, Label = System.IO.Path.GetFileName(dir.Key) };
                            Nodes.Add(node);
                        }
                }
            }

            /// <summary>
            /// IData workspace to show document for
            /// </summary>
            public virtual IData Workspace { get; protected set; }
            
            /// <summary>
            /// File.Documents enumerator
            /// </summary>
            public virtual List<ThinDocumentClass> Files
            {
                // Returns null, not an empty list, when NoFiles is set. Otherwise the cached list
                // is returned until a filter setter marks it stale.
                get
                {
                    if (NoFiles) return null;

                    if (files == null || filterChanged)
                    {
                        files = new List<ThinDocumentClass>();
                        // A node with no workspace is a plain folder, so its documents come from
                        // Path.
                        if (Workspace == null)
                        {
                            files.AddRange(Explore.Instance.GetNotConnectedFolderDocuments(Path));
                            // Case-insensitive substring match on the document name: the filter
                            // "Rep" keeps "Annual report.doc" and drops "Budget.xls".
                            if (!string.IsNullOrEmpty(textFilter))
                                files.RemoveAll(item => !item.Name.ToLower().Contains(textFilter.ToLower()));
                        }
                        else
                        {
                            // For a workspace node the server-side query applies textFilter. The
                            // as cast passes null if Workspace is not an ITag.
                            files.AddRange( WidgetPopulationAssistantClass.Instance.GetTagDocuments(Workspace as ITag, textFilter));
                        }

                        // Reset only after a rebuild, so repeated reads between filter changes
                        // reuse the same list instance.
                        filterChanged = false;
                    }
                    return files;
                }
            }

            /// <summary>
            /// Filters child node captions during LoadFolder; it does not filter documents.
            /// </summary>
            public string TreeFilter { get; protected set; }

            /// <summary>
            /// Sets filter ratings based on box
            /// </summary>
            /// <param name="boxFilterID">Box criterion</param>
            public void SetBoxFilter(long boxFilterID)
            {
                // Skipping equal values keeps the cache valid. Because the field starts at 0,
                // calling SetBoxFilter(0) on a fresh node changes nothing.
                if (this.boxFilterID == boxFilterID) return;
                this.boxFilterID = boxFilterID;
                filterChanged = true;
            }

            /// <summary>
            /// Sets filter for tree sub-nodes
            /// </summary>
            /// <param name="text"></param>
            public void SetTreeFilter(string text)
            {
                // string.Equals treats null and "" as different, so switching between them still
                // marks the node dirty.
                if (string.Equals(text, TreeFilter)) return;
                TreeFilter = text;
                filterChanged = true;
            }

            /// <summary>
            /// Sets filter for tree file documents
            /// </summary>
            /// <param name="text"></param>
            public void SetTextFilter(string text)
            {
                // Same equality rule as SetTreeFilter. Any real change invalidates the cached
                // Files.
                if (string.Equals(text, textFilter)) return;
                textFilter = text;
                filterChanged = true;
            }

            /// <summary>
            /// Shared by all three filter setters, so a tree-filter change also forces the next
            /// Files read to requery, even for getters that ignore TreeFilter.
            /// </summary>
            protected bool filterChanged = false;
        }


        /// <summary>
        /// All files node
        /// </summary>
        public class AllNode : FolderNode
        {
            /// <summary>
            /// Has no open or closed image keys, so ToggleOpen leaves its icon unchanged.
            /// </summary>
            public AllNode()
            {
                Name = @"_all";
                Label = @"All";
                ImageKey = @"_all";
                SelectedImageKey = @"_all";
            }

            /// <summary>
            /// Double dispatch: calling Visit(this) picks the AllNode overload of the manager.
            /// </summary>
            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            public override List<ThinDocumentClass> Files
            {
                get
                {
                    // Ignores NoFiles and Path and asks for every document matching textFilter.
                    if (files == null || filterChanged)
                    {
                        files = WidgetPopulationAssistantClass.Instance.GetDocuments(textFilter);
                        filterChanged = false;
                    }
                    return files;
                }
            }
        }


        /// <summary>
        /// Recent node
        /// </summary>
        public class RecentNode : FolderNode
        {
            public RecentNode()
            {
                Name = @"_recent";
                Label = @"Recent";
                ImageKey = @"_recent";
                SelectedImageKey = @"_recent";
            }

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            public override List<ThinDocumentClass> Files
            {
                get
                {
                    // Rebuilt on the first read or after a filter change. The stopwatch only feeds
                    // the debug timing line.
                    if (files == null || filterChanged)
                    {
                        System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                        files = WidgetPopulationAssistantClass.Instance.GetRecentDocuments(textFilter);
                        filterChanged = false;
                        sw.Stop();
                        Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading SelectedNode took {0}ms", sw.ElapsedMilliseconds));
                    }
                    return files;
                }
            }
        }

        public class OutlookNode : FolderNode
        {
            public OutlookNode()
            {
                Name = @"_outlook";
                Label = @"Outlook";
                ImageKey = @"_outlook";
                SelectedImageKey = @"_outlook";

            }

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            /// <summary>
            /// Builds children once, and only through the callback. With no callback it adds
            /// nothing and leaves Loaded false, so it never falls back to the file-system query.
            /// </summary>
            public override void LoadFolder()
            {
                if(Loaded) return;
                if (HoldLoad) return;
                if (OnFolderNodeItemLoad != null)
                {
                    Nodes.Clear();
                    OnFolderNodeItemLoad(this);
                    // Setting Loaded here makes later expands return at the first check and keep
                    // the children.
                    Loaded = true;
                }
            }

            /// <summary>
            /// For now no files
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                get
                {
                    // Always null, so selecting this node gives the document list nothing to show.
                    return null;
                }
            }
        }


        /// <summary>
        /// Favorites node
        /// </summary>
        public class FavoritesNode : FolderNode
        {
            /// <summary>
            /// Starred tags captured when the node is built. A later star change is not seen until
            /// the tree is rebuilt.
            /// </summary>
            private List<ITag> favoriteItems;
            /// <summary>
            /// Favorite contact ids captured when the node is built, like favoriteItems.
            /// </summary>
            private List<long> favoriteContacts;

            /// <summary>
            /// True if there are NO items in the favorites
            /// </summary>
            public bool IsEmpty { get { return favoriteItems.Count == 0 && favoriteContacts.Count == 0; } }

            public FavoritesNode()
            {
                Name = @"_favorites";
                Label = @"Favorites";
                ImageKey = @"_favorites";
                SelectedImageKey = @"_favorites";


                // Both lists are fetched in the constructor, so IsEmpty and the placeholder
                // decision reflect that moment.
                favoriteItems = QuariVia.Assistants.Tagging.Instance.GetStarredTags();
                favoriteContacts = QuariVia.Assistants.Tagging.Instance.GetFavoriteContactsIDs();
                // The arrow appears only when at least one starred tag or favorite contact exists.
                // With both counts 0 the node is marked loaded and has no arrow.
                if (favoriteItems.Count > 0 || favoriteContacts.Count>0)
                {
                    Loaded = false;
                    Nodes.Add(new FakeChildNode());
                }
                else
                {
                    Loaded = true;
                }

                
            }

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            /// <summary>
            /// Does not check Loaded or HoldLoad, so every expand clears and rebuilds the children
            /// from the lists captured at construction.
            /// </summary>
            public override void LoadFolder()
            {
                Nodes.Clear();
                if (favoriteItems != null)
                {
                    
                    foreach (var item in favoriteItems)
                    {
                        WorkspaceNode node = new WorkspaceNode(item) { Name = item.ID.ToString(), };
                        // The node must already sit in a TreeView with an ImageList, since
                        // TreeView is read here. The icon is cloned and added once under the tag's
                        // IconID string, the key WorkspaceNode uses as ImageKey.
                        if (!TreeView.ImageList.Images.ContainsKey(node.ImageKey)) TreeView.ImageList.Images.Add(node.ImageKey, UIProxyIconsLibrary.Instance.GetIcon(item.IconID).Clone() as Image);
                        Nodes.Add(node);

                    }
                }

                if(favoriteContacts!=null)
                {
                    foreach(var id in favoriteContacts)
                    {
                        // An id that yields no contact is skipped rather than shown as an empty
                        // node.
                        ContactClass contact = ElementsFactory.Instance.GenerateContact(id);
                        if (contact == null) continue;
                        // ContactNode uses the IconID string as its image key, so the icon is
                        // registered under that same key before the node is added.
                        if (!TreeView.ImageList.Images.ContainsKey(contact.IconID.ToString())) TreeView.ImageList.Images.Add(contact.IconID.ToString(), UIProxyIconsLibrary.Instance.GetIcon(contact.IconID).Clone() as Image);
                        Nodes.Add(new ContactNode(contact){Name = contact.ID.ToString(),});
                    }
                }
            }

            /// <summary>
            /// For now no files
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                // Favorites lists no documents of its own; its child nodes do.
                get { return null; }
            }
        }

        public class FollowedDocumentsNode : FolderNode
        {
            public FollowedDocumentsNode()
            {
                this.Name = "_followed";
                this.Label = "Documents you Liked";
                // Both image keys get "_followed" through a chained assignment.
                ImageKey = this.SelectedImageKey = "_followed";
            }

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            public override List<ThinDocumentClass> Files
            {
                get
                {
                    if(files == null || filterChanged)
                    {
                        // The only Files query besides ContactNode's that also passes boxFilterID.
                        files = WidgetPopulationAssistantClass.Instance.GetFollowedDocuments(textFilter, boxFilterID);
                        filterChanged = false;
                    }
                    return files;
                }
            }
        }

        /// <summary>
        /// Categories node
        /// </summary>
        public class CategoryNode : FolderNode
        {
            /// <summary>
            /// The category this node stands for. It is also exposed as Workspace and stored in Tag
            /// for the context menu.
            /// </summary>
            private IData category;
            /// <summary>
            /// Items fetched by category ID at construction. ReloadFolder refreshes them;
            /// LoadFolder and Files read this cached list.
            /// </summary>
            private List<ITag> categoryItems;

            /// <summary>
            /// Returns the category, so the base protected setter is never consulted for this type.
            /// </summary>
            public override IData Workspace
            {
                get { return category; }
            }

            /// <summary>
            /// Name is the ObjectID string, which FindWorkspace compares against a workspace's
            /// ObjectID. Callers may overwrite Name afterwards, as the Contacts node does with
            /// "_contacts".
            /// </summary>
            public CategoryNode(IData category)
            {
                this.Label = category.Caption;
                this.category = category;
                Tag = category;
                this.Name = category.ObjectID.ToString();

                categoryItems = QuariVia.Assistants.Tagging.Instance.GetCategoryItems(category.ID);
                // Category nodes share the closed and open category icons registered in the
                // NavigationTree constructor.
                ImageKeyClosed = ImageKey = SelectedImageKey = @"imperaFolderClosed";
                ImageKeyOpened = @"imperaFolderOpen";
                // The arrow appears only if the category has items. The Contacts node adds its own
                // placeholder later through OnFolderNodeItemLoad.
                if (categoryItems.Count > 0)
                {
                    Loaded = false;
                    Nodes.Add(new FakeChildNode());
                }
                else
                {
                    Loaded = true;
                }
            }

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            /// <summary>
            /// Refetches the items before rebuilding; LoadFolder alone would reuse the list
            /// captured at construction.
            /// </summary>
            public override void ReloadFolder()
            {
                categoryItems = QuariVia.Assistants.Tagging.Instance.GetCategoryItems(category.ID);
                LoadFolder();
            }

            /// <summary>
            /// With a callback set, as for the Contacts node, child building goes to the callback.
            /// Otherwise one WorkspaceNode is created per cached item that passes TreeFilter.
            /// </summary>
            public override void LoadFolder()
            {
                if (HoldLoad) return;
                if (OnFolderNodeItemLoad != null)
                {
                    Nodes.Clear();
                    OnFolderNodeItemLoad(this);
                }
                else
                {
                    List<ITag> nodes = categoryItems;


                    Nodes.Clear();

                    WorkspaceNode node;
                    foreach (var tag in nodes)
                    {
                       // Case-insensitive caption match: the filter "fin" keeps "Finance" and
                       // drops "Sales".
                       if(!string.IsNullOrEmpty(TreeFilter) && !tag.Caption.ToLower().Contains(TreeFilter.ToLower())) continue;

                        // Named by tag ID, so Nodes.Find with the ID in FindWorkspace locates it.
                        node = new WorkspaceNode(tag) { Name = tag.ID.ToString(), };

                        // Needs the node to be attached to a TreeView that has an ImageList. The
                        // tag icon is cloned into that list once per IconID key.
                        if (!TreeView.ImageList.Images.ContainsKey(node.ImageKey)) TreeView.ImageList.Images.Add(node.ImageKey, UIProxyIconsLibrary.Instance.GetIcon(tag.IconID).Clone() as Image);

                        Nodes.Add(node);
                    }
                    // Only an active filter writes a count. With Label "Projects" and two matching
                    // items, Text becomes "Projects(2)".
                    if(!string.IsNullOrEmpty(TreeFilter))
                    {
                        Text = string.Concat(Label, "(", Nodes.Count, ")");
                    }
                }
            }
            
            /// <summary>
            /// Concatenates the documents of every cached item in order, with no de-duplication. It
            /// ignores TreeFilter, so items hidden from the tree still add documents.
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                get
                {
                    if (NoFiles) return null;

                    if (files == null || filterChanged)
                    {
                        files = new List<ThinDocumentClass>();
                        foreach (var tag in categoryItems)
                        {
                            // Null entries and empty or null query results are skipped, so one
                            // missing tag does not abort the list.
                            if (tag == null) continue;
                            List<ThinDocumentClass> tagDocs = WidgetPopulationAssistantClass.Instance.GetTagDocuments(tag, textFilter);
                            if(tagDocs == null || tagDocs.Count == 0)
                            {
                                continue;
                            }
                            files.AddRange(tagDocs);
                        }
                        filterChanged = false;
                    }
                    return files;
                }
            }
        }

        /// <summary>
        /// Workspace node
        /// </summary>
        public class WorkspaceNode : FolderNode
        {
            /// <summary>
            /// The tag shown by this node. It is returned as Workspace and used for the document
            /// query.
            /// </summary>
            private ITag workspace;

            #region Overrides of NavigationTree.Node

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            #endregion

            #region Overrides of NavigationTree.Node

            public override IData Workspace
            {
                get { return workspace; }
            }

            #endregion

            /// <summary>
            /// ImageKey is the IconID string, and the builders that create this node add that icon
            /// to the ImageList first. Name is the tag ID that FindWorkspace searches for.
            /// </summary>
            public WorkspaceNode(ITag tag)
            {
                Name = tag.ID.ToString();
                SelectedImageKey = ImageKey = tag.IconID.ToString();
                Label = tag.Caption;
                workspace = tag;
                Tag = tag;
            }

            #region Overrides of NavigationTree.Node

            /// <summary>
            /// Server-side tag query filtered by textFilter and cached until a filter changes.
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                get
                {
                    if (files == null || filterChanged)
                    {
                        files = WidgetPopulationAssistantClass.Instance.GetTagDocuments(workspace, textFilter);
                        filterChanged = false;
                    }
                    return files;
                }
            }

            #endregion
        }

        /// <summary>
        /// Contact node
        /// </summary>
        public class ContactNode : FolderNode
        {
            /// <summary>
            /// Kept so that Files can query documents for this contact.
            /// </summary>
            private readonly IThinContact contact;

            public ContactNode(IThinContact contact)
            {
                this.contact = contact;
               

                // All four keys are the same, so ToggleOpen swaps to the same icon and the picture
                // never changes.
                SelectedImageKey = ImageKey = ImageKeyClosed = ImageKeyOpened = contact.IconID.ToString();
                Label = contact.Caption;
                // Sets the base protected Workspace; the menu builder later casts this value to
                // ContactClass.
                Workspace = contact;
                Tag = contact;
            }

            #region Overrides of NavigationTree.FolderNode

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override List<ThinDocumentClass> Files
            {
                get
                {
                    if(files == null || filterChanged)
                    {
                        // Uses both the text filter and the box filter.
                        files = WidgetPopulationAssistantClass.Instance.GetContactDocuments(contact, textFilter, boxFilterID);
                        filterChanged = false;
                    }
                    return files;
                }
            }

            #endregion
        }

        /// <summary>
        /// Directory node
        /// </summary>
        public class DirectoryNode : FolderNode
        {
            /// <summary>
            /// Used by DriveNode through its implicit base call. It sets the plain folder icons,
            /// which DriveNode then replaces.
            /// </summary>
            protected DirectoryNode()
            {
                ImageKeyOpened = "folderOpened";
                ImageKeyClosed = "folderClosed";
                SelectedImageKey = ImageKey = "folderClosed";
            }

            /// <summary>
            /// This constructor does not chain to the protected one. With a workspaceID of 0 or
            /// less it sets no image keys, so ToggleOpen does nothing and the tree's default image
            /// index applies unless the caller sets keys, as the Desktop node does.
            /// </summary>
            public DirectoryNode(string path, long workspaceID)
            {
                Path = path;
                if (workspaceID > 0)
                {
                    // A positive id loads the linked tag as Workspace, which switches Files to the
                    // tag query and gives the connected-folder icons.
                    Workspace = QuariVia.Assistants.Tagging.Instance.GetTag(workspaceID);
                    ImageKeyOpened = "folderConnectedOpened";
                    ImageKeyClosed = @"folderConnectedClosed";
                    SelectedImageKey = ImageKey = @"folderConnectedClosed";
                }
                
                try
                {
                    // A cheap probe that lists only the first level: any subfolder gives an arrow,
                    // and no subfolder marks the node loaded with no arrow.
                    if (Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly).Length > 0)
                    {
                        Loaded = false;
                        Nodes.Add(new FakeChildNode());
                    }
                    else
                    {
                        Loaded = true;
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Marking the node loaded on failure means it gets no placeholder, and so no
                    // expand arrow.
                    Loaded = true;
                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                    // The message box appears while the node is being built, for example during a
                    // parent's LoadFolder or a tree reload.
                    MessageBox.Show("Unauthorized Access.", "Unauthorized Access. Cannot open folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    // Other failures also leave the node without an arrow and are reported through
                    // the shared handler.
                    Loaded = true;
                    Errors.OnError(this, ex);
                }
            }


            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }
        }

        /// <summary>
        /// Outlook directory node
        /// </summary>
        public class OutlookDirectoryNode : FolderNode
        {
            /// <summary>
            /// Tag returned as Workspace and used for the document query.
            /// </summary>
            private ITag workspace;

            /// <summary>
            /// Sets the Outlook folder icons. The public constructor does not chain to it.
            /// </summary>
            protected OutlookDirectoryNode()
            {
                ImageKeyOpened = "folderOutlookOpened";
                ImageKeyClosed = "folderOutlookClosed";
                SelectedImageKey = ImageKey = "folderOutlookClosed";
            }

            #region Overrides of NavigationTree.FolderNode

            public override bool VirtualFolder
            {
                get { return true; }
            }

            public override IData Workspace
            {
                get
                {
                    return workspace;
                }
            }

            #endregion

            /// <summary>
            /// Image key, label and Tag all come from the tag. Name is the tag ID here, although
            /// LoadOutlookFolders overwrites it with the caption.
            /// </summary>
            public OutlookDirectoryNode(ITag tag)
            {
                Name = tag.ID.ToString();
                SelectedImageKey = ImageKey = tag.IconID.ToString();
                Label = tag.Caption;
                workspace = tag;
                Tag = tag;
            }


            #region Overrides of NavigationTree.FolderNode

            /// <summary>
            /// Same tag query and caching as WorkspaceNode.
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                get
                {
                    if(files == null || filterChanged)
                    {
                        files = WidgetPopulationAssistantClass.Instance.GetTagDocuments(workspace, textFilter);
                        filterChanged = false;
                    }
                    return files;
                }
            }

            #endregion
        }

        /// <summary>
        /// File System Drive Node
        /// </summary>
        public class DriveNode : DirectoryNode
        {
            /// <summary>
            /// Kept so that Files can check IsReady when the list is read.
            /// </summary>
            private readonly DriveInfo drive;

            /// <summary>
            /// Calls the protected DirectoryNode constructor implicitly, then replaces its folder
            /// icons with a drive icon.
            /// </summary>
            public DriveNode(DriveInfo drive)
            {
                var shellIcon = Win32API.DriveTypeToIconEnum(drive.DriveType, drive.IsReady);
                // Builds the same key format that the NavigationTree constructor registers: an
                // icon enum value n gives "drive{n}ready" for a ready drive and "drive{n}notready"
                // otherwise.
                SelectedImageKey = ImageKey = ImageKeyOpened = ImageKeyClosed = string.Format("drive{0}{1}ready", ((int)shellIcon).ToString(), drive.IsReady ? "" : "not");

                this.drive = drive;
                // A drive that is not ready shows only its root, such as "E:\". A ready drive
                // shows its volume label and root, such as "System(C:\)".
                Label = !drive.IsReady ? drive.RootDirectory.Root.FullName : string.Format("{0}({1})", drive.VolumeLabel, drive.RootDirectory.Root.FullName);
                // Path is the drive name, so the base LoadFolder and Files treat the drive root
                // like any folder.
                Path = drive.Name;
                if (drive.IsReady)
                {
                    try
                    {
                        // Here the arrow depends on subdirectories in the drive root, not on
                        // files.
                        if (Directory.GetDirectories(drive.Name, "*", SearchOption.TopDirectoryOnly).Length > 0)
                        {
                            Loaded = false;
                            Nodes.Add(new FakeChildNode());
                        }
                        else
                        {
                            Loaded = true;
                        }
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        Loaded = true;
                        Debug.WriteLine(ex.Message);
                        Debug.WriteLine(ex.StackTrace);
                        MessageBox.Show("Unauthorized Access.", "Unauthorized Access. Cannot open folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception ex)
                    {
                        Loaded = true;
                        Errors.OnError(this, ex);
                    }
                }
                else
                {
                    // A drive that is not ready gets no placeholder, and HoldLoad makes any
                    // LoadFolder call return at once without touching the device.
                    HoldLoad = true;
                }
            }

            #region Overrides of NavigationTree.FolderNode

            public override List<ThinDocumentClass> Files
            {
                get
                {
                    // For a drive that is not ready, an empty list is seeded so base.Files returns
                    // it without reading the drive, as long as filterChanged is false.
                    if (files == null && !drive.IsReady) files = new List<ThinDocumentClass>();
                    return base.Files;
                }
            }

            #endregion

            /// <summary>
            /// Left empty so the drive icon stays fixed on expand and collapse.
            /// </summary>
            public override void ToggleOpen(bool opened)
            {
                
            }
        }

        /// <summary>
        /// Dummy child that is creating loading arrow
        /// </summary>
        public class FakeChildNode : TreeNode
        {
        }

        #endregion

        /// <summary>
        /// Event arguments for folder nodes
        /// </summary>
        public class FolderNodeEventArgs : EventArgs
        {

            /// <summary>
            /// Wraps the FolderNode that became selected, for NodeSelected handlers.
            /// </summary>
            public FolderNodeEventArgs(FolderNode node)
            {
                FolderSelected = node;
            }

            /// <summary>
            /// Node that was raised this event
            /// </summary>
            public FolderNode FolderSelected { get; set; }
        }

        #region Menu Builders for Folder nodes

        /// <summary>
        /// Builds context menus for nodes whose Tag is an IElementVisitorHost. The host's Visit
        /// calls the overload for its element type, and each overload hands a finished menu to
        /// Reciever.
        /// </summary>
        private class NavigationMenus : ElementVisitorManagerTemplate<MenuActions>
        {

            /// <summary>
            /// Null when the control is constructed; SetUIFacade fills it in later, and the tag and
            /// contact menus receive this value.
            /// </summary>
            public UIFacade UIFacade { get; set; }

            public NavigationMenus(UIFacade uiFacade) : base(null)
            {
                this.UIFacade = uiFacade;
            }
            

            /// <summary>
            /// Written by Reciever during a visit and read back by GetMenu.
            /// </summary>
            private MenuActions result;

            public MenuActions GetMenu(IElementVisitorHost host)
            {
                return GetMenu(this, host);
            }

            /// <summary>
            /// Clears Result, lets the host dispatch to an overload, and falls back to the default
            /// menu if no overload produced one. The fallback also covers a null host, so the
            /// method returns the default menu instead of null.
            /// </summary>
            public static MenuActions GetMenu(NavigationTree.NavigationMenus menu, IElementVisitorHost host)
            {
                menu.Result = null;
                if (host != null)
                    host.Visit(menu);
                if (menu.Result == null) menu.VisitDefault(host);
                return menu.Result;
            }


            private MenuActions Result
            {
                get { return result; }
                set { result = value; }
            }
            /// <summary>
            /// Must be set before CollapseAction is read, because the action binds to this tree's
            /// Collapse method.
            /// </summary>
            public NavigationTree NavigationTree { get; set; }


            /// <summary>
            /// The visit overloads report their menu here, which stores it for GetMenu.
            /// </summary>
            protected override void Reciever(MenuActions actions)
            {
                Result = actions;
            }

            /// <summary>
            /// Each read creates a new action with a 1x1 bitmap as its image, so menus never share
            /// the instance.
            /// </summary>
            public MenuAction CollapseAction
            {
                get
                {
                    return new MenuAction("Collapse All", new Bitmap(1, 1), NavigationTree.Collapse);
                }
            }

            /// <summary>
            /// Tag elements get the tag navigation menu with Collapse All appended.
            /// </summary>
            public override void Visit(TagClass element)
            {
                TagMenu.NavigationMenu menu = new TagMenu.NavigationMenu(element, UIFacade);
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// Category elements get the category navigation menu, which takes no facade, with
            /// Collapse All appended.
            /// </summary>
            public override void Visit(CategoryClass categoryClass)
            {
                CategoryMenu.NavigationMenu menu = new CategoryMenu.NavigationMenu(categoryClass);
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// Contact elements get the contact navigation menu, built with the current facade,
            /// plus Collapse All.
            /// </summary>
            public override void Visit(ContactClass element)
            {
                ContactMenu.NavigationMenu menu = new ContactMenu.NavigationMenu(element, UIFacade);
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// Used when the visit produced nothing; the menu holds only Collapse All.
            /// </summary>
            private void VisitDefault(IElementVisitorHost host)
            {
                MenuActions.MenuActionsDefault menu = new MenuActions.MenuActionsDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }
        }


        /// <summary>
        /// Fallback menu builder for FolderNodes whose Tag is not an IElementVisitorHost. It
        /// dispatches on the node type through IFolderVisitorManager and works the same way as
        /// NavigationMenus.
        /// </summary>
        private class NavigationFolderMenus : IFolderVisitorManager
        {
            

            /// <summary>
            /// Set by SetUIFacade and passed to the contact and tag menus.
            /// </summary>
            public UIFacade UIFacade { get; set; }

            public NavigationFolderMenus()
            {
            }

            public MenuActions GetMenu(IFolderVisitorHost host)
            {
                return GetMenu(this, host);
            }

            /// <summary>
            /// Same flow as NavigationMenus.GetMenu: reset, let the node dispatch, and fall back to
            /// Collapse All only.
            /// </summary>
            public static MenuActions GetMenu(NavigationFolderMenus menu, IFolderVisitorHost host)
            {
                menu.Result = null;
                if (host != null)
                    host.Visit(menu);
                if (menu.Result == null) menu.VisitDefault(host);
                return menu.Result;
            }


            private MenuActions result;
            public NavigationTree NavigationTree { get; set; }


            private MenuActions Result
            {
                get { return result; }
                set { result = value; }
            }

            protected void Reciever(MenuActions actions)
            {
                Result = actions;
            }


            /// <summary>
            /// An empty subclass used for every node type that needs only Collapse All.
            /// </summary>
            protected class MenuDefault : MenuActions
            {
            }

            /// <summary>
            /// Like the element version, this creates a new action on each read, bound to
            /// NavigationTree.Collapse.
            /// </summary>
            public MenuAction CollapseAction
            {
                get
                {
                    return new MenuAction("Collapse All", new Bitmap(1, 1), NavigationTree.Collapse);
                }
            }


            private void VisitDefault(IFolderVisitorHost host)
            {
                MenuDefault menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// Plain directory nodes get only Collapse All.
            /// </summary>
            public void Visit(DirectoryNode element)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// The as cast gives null when the node's Workspace is an IThinContact that is not a
            /// ContactClass.
            /// </summary>
            public void Visit(ContactNode node)
            {
                var menu = new ContactMenu.NavigationMenu(node.Workspace as ContactClass, UIFacade);
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// Reads the category back through Workspace; the as cast gives null for any other
            /// IData.
            /// </summary>
            public void Visit(CategoryNode node)
            {
                var menu = new CategoryMenu.NavigationMenu(node.Workspace as CategoryClass);
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// Workspace nodes get the tag menu built from their ITag, with Collapse All.
            /// </summary>
            public void Visit(WorkspaceNode node)
            {
                var menu = new TagMenu.NavigationMenu(node.Workspace as ITag, UIFacade);
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            /// <summary>
            /// The All node, like the other built-in nodes below, gets only Collapse All.
            /// </summary>
            public void Visit(AllNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(RecentNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(NavigationTree.FollowedDocumentsNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(NavigationTree.SelectedItemsNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(FavoritesNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(NavigationTree.MyComputerNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(NavigationTree.OutlookNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(NavigationTree.OutlookDirectoryNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }

            public void Visit(NavigationTree.AllaVelNode node)
            {
                var menu = new MenuDefault();
                menu.AddMenuAction(CollapseAction);
                Reciever(menu);
            }
        }

        #endregion

        /// <summary>
        /// Designer container that owns the ImageList, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components and then lets UserControl dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 31-pixel top panel holds the filter box and the Clear link, and the
        /// tree fills the rest. It also wires the tree events and Load to the handlers in this
        /// class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.niceTree = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new BackgroundPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.linkLabelClear = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // niceTree
            // 
            this.niceTree.AllowDrop = true;
            this.niceTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.niceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.niceTree.FullRowSelect = true;
            this.niceTree.HideSelection = false;
            this.niceTree.ImageIndex = 0;
            this.niceTree.ImageList = this.imageList1;
            this.niceTree.Indent = 14;
            this.niceTree.ItemHeight = 18;
            this.niceTree.Location = new System.Drawing.Point(0, 31);
            this.niceTree.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.niceTree.Name = "niceTree";
            this.niceTree.SelectedImageIndex = 0;
            this.niceTree.ShowLines = false;
            this.niceTree.Size = new System.Drawing.Size(159, 194);
            this.niceTree.TabIndex = 4;
            this.niceTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.niceTree_MouseClick);
            this.niceTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.niceTree_BeforeExpand);
            this.niceTree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.niceTree_BeforeCollapse);
            this.niceTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.niceTree_AfterSelect);
            this.niceTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.niceTree_BeforeSelect);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(159, 31);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(7, 7, 3, 3);
            this.panel2.Size = new System.Drawing.Size(124, 31);
            this.panel2.TabIndex = 3;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(7, 7);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(114, 20);
            this.textBox1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.linkLabelClear);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(124, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel3.Size = new System.Drawing.Size(35, 31);
            this.panel3.TabIndex = 5;
            // 
            // linkLabelClear
            // 
            this.linkLabelClear.AutoSize = true;
            this.linkLabelClear.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelClear.Location = new System.Drawing.Point(2, 10);
            this.linkLabelClear.Name = "linkLabelClear";
            this.linkLabelClear.Size = new System.Drawing.Size(31, 13);
            this.linkLabelClear.TabIndex = 0;
            this.linkLabelClear.TabStop = true;
            this.linkLabelClear.Text = "Clear";
            this.linkLabelClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClear_LinkClicked);
            // 
            // NavigationTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.niceTree);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Name = "NavigationTree";
            this.Size = new System.Drawing.Size(159, 225);
            this.Load += new System.EventHandler(this.NavigationTree_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Makes the Load handler run ReloadData at most once.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// Defaults to true, so the Selected node is the first root unless a caller turns it off
        /// before the data loads.
        /// </summary>
        private bool showSelectedNode = true;
        private bool loadAsync = true;
        /// <summary>
        /// Facade passed to the menus that show documents. It stays null until SetUIFacade is
        /// called.
        /// </summary>
        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// Sets the UI Facade which provides a mechanism to show documents
        /// </summary>
        /// <param name="facade"></param>
        public void SetUIFacade(UIFacade facade)
        {
            
            // Both menu builders were created in the constructor while no facade existed, so they
            // are updated here too.
            UIFacade = facade;
            navigationMenus.UIFacade = facade;
            navigationFolderMenus.UIFacade = facade;
        }

        /// <summary>
        /// Desired constructor
        /// </summary>
        public NavigationTree()
        {

            // The menu builders are created first with a null facade and a back-reference to this
            // tree for Collapse All.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            navigationMenus = new NavigationMenus(UIFacade) { NavigationTree = this };
            navigationFolderMenus = new NavigationFolderMenus() { NavigationTree = this };

            // Must run before the SearchHandler is built, because the handler wraps textBox1.
            InitializeComponent();

            // Routes the filter box to OnExecute through SearchExecuteEvent, with
            // ExecuteOnTextChanged set.
            searchHandler = new SearchHandler(textBox1) { ExecuteOnTextChanged = true };
            searchHandler.SearchExecuteEvent += OnExecute;

            searchHandler.TextBoxStandByText = @"Enter text here to filter";
            // Shows the stand-by prompt while the box is empty.
            searchHandler.TryStandBy();

            panel1.Background = FactoryBackgrounds.StrechedImage(More.GetImage("tag_bkg.png"));

            // Image keys registered here must match the strings that nodes assign to ImageKey; a
            // node whose key is missing from the list is drawn without its intended icon.
            imageList1.Images.Add(@"folderOpen", Win32API.ExtractShellIcon(Win32API.SHELLICONS.SI_FOLDER_OPEN, false));
            imageList1.Images.Add(@"folderClosed", Win32API.ExtractShellIcon(Win32API.SHELLICONS.SI_FOLDER_CLOSED, false));
            imageList1.Images.Add(@"folderConnectedOpened", More.GetImage(@"FolderConnectedWindows.png"));
            imageList1.Images.Add(@"folderConnectedClosed", More.GetImage(@"FolderConnectedWindows.png"));
            imageList1.Images.Add(@"folderOutlookOpened", More.GetImage(@"FolderOutlookConnected.png"));
            imageList1.Images.Add(@"folderOutlookClosed", More.GetImage(@"FolderOutlookConnected.png"));
            imageList1.Images.Add(@"imperaFolderOpen", More.GetImage("ic_category_open.png"));
            imageList1.Images.Add(@"imperaFolderClosed", More.GetImage("ic_category.png"));
            imageList1.Images.Add(@"_all", More.GetImage(@"DocumentsAllIcon.gif"));
            imageList1.Images.Add(@"_recent", More.GetImage(@"DocumentsRecentIcon.png"));
            imageList1.Images.Add(@"_contacts", More.GetImage(@"WallFolderWorkspaces.png"));
            imageList1.Images.Add(@"_favorites", Win32API.ExtractShellIcon(Win32API.SHELLICONS.SI_STAR, false));
            Bitmap outlookIcon = More.GetBitmap(@"OutlookIcon.gif");
            imageList1.Images.Add(@"_outlook", outlookIcon);
            imageList1.Images.Add(@"_mycomputer", Win32API.ExtractShellIcon(Win32API.SHELLICONS.SI_MYCOMPUTER, false));
            imageList1.Images.Add(@"_allaVel", More.GetImage(@"icon_Allavel16.png"));
            Win32API.SHELLICONS shellIcon;
            // Registers a ready and a not-ready icon for every DriveType, using the same
            // "drive{n}ready" and "drive{n}notready" format that DriveNode builds.
            foreach (DriveType drive in Enum.GetValues(typeof(DriveType)))
            {
                shellIcon = Win32API.DriveTypeToIconEnum(drive, true);
                imageList1.Images.Add(string.Format("drive{0}ready", (int)shellIcon), Win32API.ExtractShellIcon(shellIcon, false));
                shellIcon = Win32API.DriveTypeToIconEnum(drive, false);
                imageList1.Images.Add(string.Format("drive{0}notready", (int)shellIcon), Win32API.ExtractShellIcon(shellIcon, false));
            }
            sw.Stop();
            Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : Constructor() took {0}ms", sw.ElapsedMilliseconds));
        }



        /// <summary>
        /// Raised only when the user presses Enter in the filter box, with the same sender and
        /// arguments.
        /// </summary>
        public event SearchHandler.ExecuteSearchDelegate ExecuteEvent;

        /// <summary>
        /// Event for search
        /// </summary>
        /// <param name="sender">Sennder</param>
        /// <param name="e">Parameters</param>
        private void OnExecute(object sender, SearchHandler.SearchEventArgs e)
        {
            
            // On Enter the event is forwarded and the text selected, so the next keystroke
            // replaces the filter.
            if (e.UserPressedEnter)
            {
                if (ExecuteEvent != null) ExecuteEvent(sender,e);
                textBox1.SelectAll();
            }
            
            // Each root gets the text as its tree filter and runs its own LoadFolder. Roots that
            // use a callback or category items rebuild their children at once, even when
            // collapsed. BeginUpdate suppresses repainting until all roots are done.
            niceTree.BeginUpdate();
            foreach (FolderNode folder in niceTree.Nodes)
            {
                folder.SetTreeFilter(e.Text);
                folder.LoadFolder();
            }
            niceTree.EndUpdate();
            // Forces a repaint, because node texts may have gained or lost count suffixes.
            niceTree.Refresh();
        }

        /// <summary>
        /// Read only by _ReloadData, so it must be set before Load, or ReloadData must be called
        /// again, for the Desktop and drive nodes to appear.
        /// </summary>
        public bool LoadComputerDirectories
        {
            get { return loadComputerDirectories; }
            set { loadComputerDirectories = value; }
        }

        /// <summary>
        /// Returns the Selected items node, not the node the TreeView has selected.
        /// </summary>
        public SelectedItemsNode SelectedNode
        {
            get
            {
                return nodeSelected;
            }
        }

        /// <summary>
        /// Navigation tree load event.
        /// Check if it was laoded.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters</param>
        private void NavigationTree_Load(object sender, EventArgs e)
        {
            // _loaded is set before the DesignMode check, so in the designer the data is never
            // loaded.
            if (_loaded) return;
            _loaded = true;
            if (DesignMode) return;
            ReloadData();
        }


        /// <summary>
        /// Loads the contacts to a node
        /// </summary>
        /// <param name="contactsCateogry">Item to load data into</param>
        private void LoadContacts(FolderNode contactsCateogry)
        {
            // Callback of the Contacts node. CategoryNode.LoadFolder has already cleared the
            // children before calling it, so every call rebuilds the full contact list from a
            // fresh query.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            Cursor.Current = Cursors.WaitCursor;
            List<IThinContact> nodes = QuariVia.Assistants.Tagging.Instance.GetAllContactsForExplorer();
            // The filter is lowercased once here rather than for every contact.
            var filterLower = contactsCateogry.TreeFilter == null ? null : contactsCateogry.TreeFilter.ToLower();
            foreach (var node in nodes)
            {
                // Case-insensitive substring match: the filter "an" keeps "Anna" and "Daniel".
                if (!string.IsNullOrEmpty(filterLower) && !node.Caption.ToLower().Contains(filterLower)) continue;
                // Icons are added to the control's own ImageList, which is the list the tree uses.
                if (!imageList1.Images.ContainsKey(node.IconID.ToString()))
                {
                    imageList1.Images.Add(node.IconID.ToString(), UIProxyIconsLibrary.Instance.GetIcon(node.IconID).Clone() as Image);
                }
                // Named by contact ID so the node can be found with Nodes.Find.
                contactsCateogry.Nodes.Add(new ContactNode(node) { Name = node.ID.ToString() });
            }

            // With a filter and four matches, Text becomes "Contacts(4)". Without a filter, Text
            // is reset to the plain label, which removes an earlier count.
            if (!string.IsNullOrEmpty(filterLower))
            {
                contactsCateogry.Text = string.Format("{0}({1})", contactsCateogry.Label, contactsCateogry.Nodes.Count);
            }
            else
            {
                contactsCateogry.Text = contactsCateogry.Label;
            }

            // Restores the cursor to this control's Cursor property after the wait cursor.
            Cursor.Current = Cursor;
            sw.Stop();
            Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : LoadContacts(node) took {0}ms", sw.ElapsedMilliseconds));
        }


        /// <summary>
        /// Folder Node selected event
        /// </summary>
        public event EventHandler<FolderNodeEventArgs> NodeSelected;

        /// <summary>
        /// Invoke folder node selected event
        /// </summary>
        /// <param name="e">Event Arguments</param>
        private void InvokeNodeSelected(FolderNodeEventArgs e)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null call.
            EventHandler<FolderNodeEventArgs> handler = NodeSelected;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Switches to the closed icon and repaints just the node's bounds.
        /// </summary>
        private void niceTree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            FolderNode node = e.Node as FolderNode;
            if(node != null)
            {
                node.ToggleOpen(false);
                niceTree.Invalidate(node.Bounds);
            }
        }

        /// <summary>
        /// Expanding is what triggers lazy loading: LoadFolder replaces the placeholder, and nodes
        /// that do not guard with Loaded reload on every expand.
        /// </summary>
        private void niceTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            FolderNode node = e.Node as FolderNode;
            if(node != null)
            {
                node.ToggleOpen(true);
                node.LoadFolder();
                niceTree.Invalidate(node.Bounds);
            }
           
        }

        /// <summary>
        /// Selecting the Selected node raises AfterSelect and thus NodeSelected. It does nothing
        /// when the node is hidden.
        /// </summary>
        public void ShowSelectedItems()
        {
            if (!showSelectedNode) return;
            niceTree.SelectedNode = nodeSelected;
        }


        /// <summary>
        /// Target of every Collapse All menu action.
        /// </summary>
        public void Collapse()
        {
            niceTree.CollapseAll();
        }

        /// <summary>
        /// Get or sets if the "Selected" node is to be shown or not
        /// </summary>
        public bool ShowSelectedNode
        {
            // Toggling after a reload inserts the same node instance at index 0 or removes it.
            // Before the first reload nodeSelected is null, so only the flag changes, and
            // _ReloadData reads it later.
            get { return showSelectedNode; }
            set
            {
                if (showSelectedNode == value) return;

                showSelectedNode = value;
                if (nodeSelected == null) return;
                if (value) niceTree.Nodes.Insert(0, nodeSelected);
                else nodeSelected.Remove();
            }
        }


        /// <summary>
        /// Builds the new roots into a list first, then swaps them into the tree in one step.
        /// </summary>
        public void ReloadData()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            _ReloadData(nodes);
            ReloadDataEnd(nodes);
        }

        /// <summary>
        /// Replaces all roots, registers the desktop icon under the key the Desktop node already
        /// uses, and selects a default root.
        /// </summary>
        private void ReloadDataEnd(List<TreeNode> nodes)
        {

            niceTree.SuspendLayout();

            niceTree.Nodes.Clear();
            var nodesArray
                = nodes.ToArray();
            niceTree.Nodes.AddRange(nodesArray);
            Icon desktopIcon = Win32API.ExtractShellIcon(Win32API.SHELLICONS.SI_DESKTOP, false);
            if (desktopIcon != null)
            {
                imageList1.Images.Add("nodeDesktopIcon", desktopIcon);
            }
            // With the Selected node shown, index 1 is Recent; when it is hidden, index 1 is
            // Contacts. The selection raises NodeSelected.
            niceTree.SelectedNode = niceTree.Nodes[1];
            niceTree.ResumeLayout();
        }

        /// <summary>
        /// Loads the content of the navigation tree
        /// </summary>
        /// <param name="nodes">Nodes to load</param>
        private void _ReloadData(List<TreeNode> nodes)
        {
            // Root order is Selected (if shown), Recent, Contacts, then Desktop and My Computer
            // with drives (if LoadComputerDirectories), then Workspaces. An exception stops adding
            // roots but keeps those added so far for ReloadDataEnd.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                System.Diagnostics.Stopwatch stepWatch = System.Diagnostics.Stopwatch.StartNew();
                nodes.Clear();

                // A new Selected node is built on every reload even when hidden, so
                // ShowSelectedNode can insert it later.
                nodeSelected = new SelectedItemsNode();
                if (showSelectedNode) nodes.Add(nodeSelected);
                stepWatch.Stop();
                Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading SelectedNode took {0}ms", stepWatch.ElapsedMilliseconds));
                stepWatch.Reset();
                stepWatch.Start();
                RecentNode nodeRecent = new RecentNode();
                nodes.Add(nodeRecent);
                stepWatch.Stop();
                Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading RecentNode took {0}ms", stepWatch.ElapsedMilliseconds));
                stepWatch.Reset();
                stepWatch.Start();
                // Contacts is a CategoryNode built on an ad hoc CategoryClass. Its constructor has
                // already fetched the category items and may have added a placeholder; Name is
                // then replaced with "_contacts".
                CategoryNode nodeContacts
                    = new CategoryNode(new CategoryClass(0, "Contacts", true)) { Name = "_contacts" };
                // The same key is used for all four image slots, so expanding does not change the
                // icon.
                nodeContacts.ImageKeyOpened = nodeContacts.ImageKeyClosed = nodeContacts.ImageKey = nodeContacts.SelectedImageKey = "_contacts";
                // Loaded is reset before the callback is assigned, so the setter adds an expand
                // placeholder.
                nodeContacts.Loaded = false;
                // NoFiles makes Files return null, so selecting Contacts shows no documents.
                nodeContacts.NoFiles = true;
                // LoadFolder now delegates to LoadContacts instead of listing the category items.
                nodeContacts.OnFolderNodeItemLoad = LoadContacts;
                nodes.Add(nodeContacts);
                stepWatch.Stop();
                Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading Contacts took {0}ms", stepWatch.ElapsedMilliseconds));
                stepWatch.Reset();
                stepWatch.Start();
                stepWatch.Stop();
                Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading Outlook node took {0}ms", stepWatch.ElapsedMilliseconds));
                stepWatch.Reset();
                stepWatch.Start();
                if (LoadComputerDirectories)
                {
                    // Workspace id 0 means a plain folder; the constructor probes the desktop for
                    // subfolders to decide on the arrow.
                    DirectoryNode nodeDesktop
                        = new DirectoryNode(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), 0) { Name = "desktop", Label = @"Desktop" };
                    nodes.Add(nodeDesktop);
                    // The desktop icon is registered under this key later, in ReloadDataEnd.
                    nodeDesktop.ImageKey = nodeDesktop.SelectedImageKey = nodeDesktop.ImageKeyOpened = nodeDesktop.ImageKeyClosed = @"nodeDesktopIcon";
                    stepWatch.Stop();
                    Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading Desktop node took {0}ms", stepWatch.ElapsedMilliseconds));
                    stepWatch.Reset();
                    stepWatch.Start();
                    // MyComputerNode.LoadFolder is empty, so its drive children must be added
                    // here, eagerly.
                    MyComputerNode nodeMyComputer
                        = new MyComputerNode();
                    nodes.Add(nodeMyComputer);
                    stepWatch.Stop();
                    Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading MyComputer node took {0}ms", stepWatch.ElapsedMilliseconds));
                    stepWatch.Reset();
                    stepWatch.Start();
                    DriveInfo[] drives = DriveInfo.GetDrives();
  
                    foreach (var drive in drives)
                    {
                        try
                        {
                            // Building a DriveNode reads drive properties. A drive that throws,
                            // such as on its volume label, is skipped and logged instead of
                            // stopping the loop.
                            DriveNode node = new DriveNode(drive) { Name = drive.Name };
                                nodeMyComputer.Nodes.Add(node);
                            // Repeats what the DriveNode constructor sets for a drive that is not
                            // ready, reading IsReady again.
                            node.HoldLoad = !drive.IsReady;
                            
                        }
                        catch (Exception ex)
                        {
                            Debug.WriteLine(ex.Message);
                            Debug.WriteLine(ex.StackTrace);
                        }
                    }
                    stepWatch.Stop();
                    Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading Drives took {0}ms", stepWatch.ElapsedMilliseconds));
                }

                stepWatch.Reset();
                stepWatch.Start();
                // The Workspaces node is kept in _nodeAllaVel for FindWorkspace and
                // ShowActionItemCategories.
                _nodeAllaVel = new AllaVelNode();
                // Copies the current flag, because the setter of ShowActionItemCategories forwards
                // only to an existing node.
                _nodeAllaVel.ShowActionItemCategories = this.ShowActionItemCategories;
                nodes.Add(_nodeAllaVel);
                _nodeAllaVel.Loaded = false;
                // Loaded must be false before this assignment, since the setter adds the expand
                // placeholder only then. AllaVelNode.LoadFolder does its own loading and never
                // invokes this callback, so what the assignment adds here is the placeholder.
                _nodeAllaVel.OnFolderNodeItemLoad = this.AsyncNodeLoad;
                stepWatch.Stop();
                Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() loading QuameLiaFolder took {0}ms", stepWatch.ElapsedMilliseconds));

                stepWatch.Stop();
            }
            catch (Exception ex)
            {
                // Any failure while building roots is reported, and ReloadDataEnd still installs
                // whatever was added.
                Errors.OnError(this, ex);
            }

            sw.Stop();
            Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : ReloadData() took {0}ms", sw.ElapsedMilliseconds));
        }

        /// <summary>
        /// Runs LoadFolder synchronously on the calling thread.
        /// </summary>
        private void AsyncNodeLoad(FolderNode node)
        {
            node.LoadFolder();
        }

        /// <summary>
        /// Adds one OutlookDirectoryNode per connected Outlook folder, named by caption, without
        /// clearing existing children, then restores the default cursor.
        /// </summary>
        private void LoadOutlookFolders(FolderNode nodeOutlook)
        {
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            Cursor.Current = Cursors.WaitCursor;
            List<ITag> folders = Explore.Instance.GetOutlookFoldersConnected();
            foreach (var folder in folders)
            {
                OutlookDirectoryNode node =
                    new OutlookDirectoryNode(folder) { Name = folder.Caption, };

                nodeOutlook.Nodes.Add(node);
            }
            Cursor.Current = Cursors.Default;
            sw.Stop();
            Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : LoadOutlookFolders(node) took {0}ms", sw.ElapsedMilliseconds));
        }


        /// <summary>
        /// A right click first selects the node under the cursor, which raises NodeSelected. It
        /// then prefers the element menu from the node's Tag and otherwise falls back to the folder
        /// visitor. Nodes that are neither, such as a FakeChildNode, get no menu.
        /// </summary>
        private void niceTree_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = niceTree.GetNodeAt(e.Location);

                if (node == null)
                    return;
                niceTree.SelectedNode = node;

                IElementVisitorHost nodeHost = node.Tag as IElementVisitorHost;
                MenuActions menu = null;
                if (nodeHost != null)
                {
                    menu = navigationMenus.GetMenu(nodeHost);
                }
                else
                {
                    var folderNode = node as FolderNode;
                    if (folderNode != null)
                        menu = navigationFolderMenus.GetMenu(folderNode);

                }

                // Menu coordinates are converted from tree-client to screen coordinates.
                if (menu != null)
                    ContextMenusManager.OpenMenu(niceTree.PointToScreen(e.Location), menu, "SmartTreeSelection");
            }
        }

        private void niceTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }


        /// <summary>
        /// Occurs somebody selects node attempt
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters</param>
        private void niceTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Skipped in the designer, for empty events and for nodes that are not actually
            // selected. Only FolderNodes are reported.
            if (DesignMode) return;

            if (e.Node == null) return;

            if (!e.Node.IsSelected) return;

            var folderNode = e.Node as FolderNode;
            if (folderNode != null)
            {
                InvokeNodeSelected(new FolderNodeEventArgs(folderNode));
            }
        }


        /// <summary>
        /// Empties the box, fires a search so OnExecute reapplies an empty tree filter to every
        /// root, and then restores the stand-by prompt.
        /// </summary>
        private void linkLabelClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            searchHandler.TextBox.Clear();
            searchHandler.FireExecuteSearch(true);
            searchHandler.TryStandBy();
        }


        /// <summary>
        /// Gets or sets wheter the tree should support drag and drop
        /// </summary>
        public bool TreeAllowDrop
        {
            // Passes straight through to the inner tree, which the designer sets to true.
            get { return niceTree.AllowDrop; }
            set { niceTree.AllowDrop = value; }
        }

        /// <summary>
        /// Exposes the inner TreeView itself, so callers can change nodes directly.
        /// </summary>
        public TreeView Tree
        {
            get { return niceTree; }
        }


        /// <summary>
        /// Stores the flag and pushes it to the Workspaces node if it exists; _ReloadData copies it
        /// to each new node.
        /// </summary>
        public bool ShowActionItemCategories
        {
            get { return _showActionItemCategories; }
            set
            {
                _showActionItemCategories = value;
                if(this._nodeAllaVel != null) _nodeAllaVel.ShowActionItemCategories = value;
            }
        }

        #region TreeView event routint



        /// <summary>
        /// These events forward add and remove to the inner tree, so handlers receive the TreeView,
        /// not this control, as sender.
        /// </summary>
        public event DragEventHandler TreeDragEnter
        {
            add { niceTree.DragEnter += value; }
            remove { niceTree.DragEnter -= value; }
        }

        public event DragEventHandler TreeDragDrop
        {
            add { niceTree.DragDrop += value; }
            remove { niceTree.DragDrop -= value; }
        }

        public event DragEventHandler TreeDragOver
        {
            add { niceTree.DragOver += value; }
            remove { niceTree.DragOver -= value; }
        }

        public event EventHandler TreeDragLeave
        {
            add { niceTree.DragLeave += value; }
            remove { niceTree.DragLeave -= value; }
        }

        public event QueryContinueDragEventHandler TreeQueryContinueDrag
        {
            add { niceTree.QueryContinueDrag += value; }
            remove { niceTree.QueryContinueDrag -= value; }
        }

        public event GiveFeedbackEventHandler TreeGiveFeedback
        {
            add { niceTree.GiveFeedback += value; }
            remove { niceTree.GiveFeedback -= value; }
        }

        public DragDropEffects TreeDoDragDrop(object data, DragDropEffects allowedEffects)
        {
            // A null payload is replaced with a plain object before the drag starts.
            return niceTree.DoDragDrop(data ?? new object(), allowedEffects);
        }

        public event ItemDragEventHandler TreeItemDrag
        {
            add { niceTree.ItemDrag += value; }
            remove { niceTree.ItemDrag -= value; }
        }

        #endregion

        /// <summary>
        /// Searches the tree for a specific workspace and returns the corresponding node
        /// </summary>
        /// <param name="workspace">Wokrspace to find</param>
        /// <returns>Node of null</returns>
        public WorkspaceNode FindWorkspace(ITag workspace)
        {
            // Needs ReloadData to have run, because _nodeAllaVel is read without a null check.
            if (workspace == null) return null;

            this._nodeAllaVel.ClearFilters(); // Refresh to make sure all nodes are here!
            this._nodeAllaVel.LoadFolder();

            // Searches all descendants for nodes named with the workspace ID. The same tag can
            // appear under several categories, so several nodes can match.
            var nodes = this._nodeAllaVel.Nodes.Find(workspace.ID.ToString(), true);

            // A single match is returned through an as cast, which gives null if that node is not
            // a WorkspaceNode.
            if (nodes.Length == 0) return null;
            else if (nodes.Length == 1) return nodes[0] as WorkspaceNode;
            
            // Category nodes are named by their ID, which is the workspace's ObjectID
            string targetParentName = workspace.ObjectID.ToString();

            foreach(var node in nodes)
            {
                // The first match whose parent Name equals the ObjectID string wins. If none
                // matches, the result is null.
                if (node.Parent.Name.Equals(targetParentName)) return node as WorkspaceNode;
            }

            // Reached when several nodes match but none sits under the workspace's category.
            return null;
        }

        /// <summary>
        /// Node Folder that supports visits
        /// </summary>
        internal interface IFolderVisitorHost
        {
            /// <summary>
            /// Each node type implements this by calling manager.Visit(this), which chooses the
            /// overload for its concrete type.
            /// </summary>
            void Visit(IFolderVisitorManager manager);
        }

        /// <summary>
        /// Visitor Manager
        /// </summary>
        public interface IFolderVisitorManager
        {
            /// <summary>
            /// One overload per node type. A new FolderNode subclass needs an overload here and in
            /// NavigationFolderMenus to get a menu of its own.
            /// </summary>
            void Visit(DirectoryNode element);
            void Visit(ContactNode node);
            void Visit(CategoryNode node);
            void Visit(WorkspaceNode node);
            void Visit(AllNode node);
            void Visit(RecentNode node);
            void Visit(SelectedItemsNode node);
            void Visit(FavoritesNode node);
            void Visit(OutlookDirectoryNode node);
            void Visit(OutlookNode node);
            void Visit(MyComputerNode node);
            void Visit(AllaVelNode node);
            void Visit(FollowedDocumentsNode node);
        }

        #region Previously inner class

        /// <summary>
        /// "Selected items" tree node
        /// </summary>
        public class SelectedItemsNode : FolderNode
        {
            /// <summary>
            /// Uses the "_selected" image key and is inserted at index 0 when shown.
            /// </summary>
            public SelectedItemsNode()
            {
                Name = @"_selected";
                Label = @"Selected";
                ImageKey = @"_selected";
                SelectedImageKey = @"_selected";
            }

            #region Overrides of NavigationTree.FolderNode

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            #endregion

            /// <summary>
            /// Returns null; the host learns of this node through NodeSelected rather than through
            /// Files.
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                get { return null; }
            }
        }

        /// <summary>
        /// MyComputer node
        /// </summary>
        public class MyComputerNode : FolderNode
        {
            public MyComputerNode()
            {
                Name = @"_mycomputer";
                Label = @"My Computer";
                ImageKey = @"_mycomputer";
                SelectedImageKey = @"_mycomputer";
            }

            #region Overrides of NavigationTree.FolderNode

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            /// <summary>
            /// Left empty so that expanding or filtering keeps the drive nodes _ReloadData added;
            /// the base version would clear them and query Path.
            /// </summary>
            public override void LoadFolder()
            {
                
            }

            /// <summary>
            /// For now no files
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                get
                {
                    return null;
                }
            }
            #endregion
        }

        /// <summary>
        /// QuameLia node
        /// </summary>
        public class AllaVelNode : FolderNode
        {
            /// <summary>
            /// Stored through ShowActionItemCategories.
            /// </summary>
            private bool _showActionItemCategories;
            /// <summary>
            /// Set only while this node calls Expand on itself during a filtered load.
            /// </summary>
            private bool askedForExpand = false;

            public AllaVelNode()
            {
                Name = @"_allaVel";
                Label = @"Workspaces";
                ImageKey = @"_allaVel";
                SelectedImageKey = @"_allaVel";
            }

            #region Overrides of NavigationTree.FolderNode

            public override void Visit(IFolderVisitorManager manager)
            {
                manager.Visit(this);
            }

            public override bool VirtualFolder
            {
                get { return true; }
            }

            /// <summary>
            /// Loads once: Loaded is set before anything else. When the Expand below raises
            /// BeforeExpand, the nested LoadFolder call returns at the Loaded check.
            /// </summary>
            public override void LoadFolder()
            {
                if (Loaded) return;
                
                Loaded = true;
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                // A non-empty filter expands the node, so the user sees the matching categories
                // without clicking.
                if(!string.IsNullOrEmpty(this.TreeFilter))
                {
                    if (this.askedForExpand) return; // recursion protection

                    // if a filter has been applied manually expand the node
                    if(!this.IsExpanded)
                    {
                        this.askedForExpand = true;
                        this.Expand();
                        this.askedForExpand = false;
                    }
                    
                }
                Nodes.Clear();
                // Every category becomes a child, and each one is then filled from its items right
                // away rather than on expand.
                List<CategoryClass> categories = QuariVia.Assistants.Tagging.Instance.GetAllCategories(false);
               
                System.Diagnostics.Stopwatch categoryWatch = System.Diagnostics.Stopwatch.StartNew();
                CategoryNode node = null;
                foreach (var category in categories)
                {
                    categoryWatch.Reset();
                    categoryWatch.Start();
                    // Name is set to the ObjectID again, matching the CategoryNode constructor and
                    // the parent-name test in FindWorkspace.
                    node = new CategoryNode(category)
                                          {
                                              Name = category.ObjectID.ToString()
                                          };
                    // Passes the filter down before loading, so the category lists only items
                    // whose captions match.
                    node.SetTreeFilter(TreeFilter);
                    // Added before LoadFolder, because CategoryNode.LoadFolder reaches
                    // TreeView.ImageList, which exists only once the node is in the tree.
                    Nodes.Add(node);
                    // Replaces the placeholder from the CategoryNode constructor with the filtered
                    // items. A category whose own caption matches is kept even with no matching
                    // items.
                    node.LoadFolder();
                    // remove all categories without matching items
                    if (node.Nodes.Count == 0 && !string.IsNullOrEmpty(TreeFilter) && !category.Caption.ToLower().Contains(TreeFilter.ToLower())) node.Remove(); 
                    categoryWatch.Stop();
                    Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : QuameLiaNode loading Category '{0}' took {1}ms", category.Caption, categoryWatch.ElapsedMilliseconds));
                }
                // With a filter and three surviving categories, Text reads "Workspaces(3)";
                // without one it is the plain label.
                if (!string.IsNullOrEmpty(TreeFilter))
                {
                    Text = string.Format("{0}({1})", Label, Nodes.Count);
                }
                else
                {
                    Text = Label;
                }
                sw.Stop();
                Debug.WriteLineIf(DocumentSelectionDebug, string.Format("QuameLiaUI : Documents Selection : Navigation Tree : QuameLiaNode Loading Node Content took {0}ms", sw.ElapsedMilliseconds));
            }

            /// <summary>
            /// For now no files
            /// </summary>
            public override List<ThinDocumentClass> Files
            {
                // The Workspaces root shows no documents; its workspace children do.
                get { return null; }
            }

            public bool ShowActionItemCategories
            {
                get { return _showActionItemCategories; }
                set
                {
                    _showActionItemCategories = value;
                }
            }

            /// <summary>
            /// Resets all three filters; the node is marked dirty only if one of them differed
            /// before.
            /// </summary>
            public void ClearFilters()
            {
                this.SetTreeFilter(null);
                this.SetTextFilter(null);
                this.SetBoxFilter(0);
            }

            #endregion
        }

        #endregion

        #region Class members

        private BackgroundPanel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.LinkLabel linkLabelClear;
        /// <summary>
        /// The inner tree. Its events are wired in InitializeComponent or forwarded by the Tree
        /// event properties.
        /// </summary>
        private System.Windows.Forms.TreeView niceTree;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Owns textBox1 and raises the searches that reach OnExecute.
        /// </summary>
        private SearchHandler searchHandler;
        /// <summary>
        /// Rebuilt on every ReloadData. ShowSelectedNode inserts or removes this instance.
        /// </summary>
        private SelectedItemsNode nodeSelected;
        /// <summary>
        /// Null until the first ReloadData. ShowActionItemCategories and FindWorkspace reach the
        /// Workspaces root through it.
        /// </summary>
        private AllaVelNode _nodeAllaVel;

        /// <summary>
        /// Element-visitor menus, used when a node's Tag can be visited.
        /// </summary>
        private NavigationMenus navigationMenus;
        /// <summary>
        /// Folder-visitor menus, used for FolderNodes that lack a visitable Tag.
        /// </summary>
        private NavigationFolderMenus navigationFolderMenus;


        /// <summary>
        /// Show or hides the action item categories
        /// </summary>
        private bool _showActionItemCategories;
        /// <summary>
        /// Defaults to false, so the Desktop and drive nodes appear only when a caller enables
        /// them.
        /// </summary>
        private bool loadComputerDirectories;

        #endregion
    }
}
