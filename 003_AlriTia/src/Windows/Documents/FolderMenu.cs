/*
 * Builds the context menu for a folder node in the document navigation tree. The top menu holds
 * three actions: a creation action, Share, and an options entry. Two nested menus hang off it: one
 * for new folders and workspaces, and one with Rename and Delete. Captions and enabling predicates
 * are read from the node's Workspace and Path when each action property is evaluated. The three
 * workspace-creation entries open a tag dialog. Its callback reloads the matching category node
 * and selects the new item in the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static AlriTia.Controls.Complex.Documents.NavigationTree;
using QuariVia.Data;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Windows.Tagging;
using AlriTia.Proxies;
using System.Drawing;
using QuariVia.Assistants;


namespace AlriTia.Windows.Documents
{
    [Auxilliary.UsingUIFacade(true)]
    public class FolderMenu : MenuActions
    {
        /// <summary>
        /// Node this menu acts on. It is shared with the nested menus, which receive the same
        /// instance.
        /// </summary>
        private readonly FolderNode folder;

        public UIFacade UIFacade { get; set; }

        public FolderMenu(FolderNode folder, UIFacade uiFacade)
        {
            this.folder = folder;
            this.UIFacade = uiFacade;

            // Actions are added in this order. Each property getter builds a fresh MenuAction on
            // every read.
            AddMenuAction(NewAction);
            AddMenuAction(ShareAction);
            AddMenuAction(FolderOptionsAction);
        }

        #region New Action
        private MenuAction NewAction
        {
            get
            {
                // A folder with no workspace gets the caption "New Folder". Otherwise it gets
                // "Create Workspace". Either way the entry carries the CreateWorkspaceMenu
                // submenu, built for the same folder and facade.
                return new MenuAction((folder.Workspace == null) ? "New Folder" : "Create Workspace",
                                       null,
                                       CreateWorkspace,
                                       new CreateWorkspaceMenu(folder,UIFacade));
            }
        }

        private void CreateWorkspace()
        {
        }
        #endregion

        #region Share Action
        private MenuAction ShareAction
        {
            get
            {
                return new MenuAction("Share",
                                       null ,
                                       Share,
                                       () => folder.Workspace != null && folder.Workspace is ITag);
            }
        }

        private void Share()
        {

        }
        #endregion

        #region Folder Options Action
        private MenuAction FolderOptionsAction
        {
            get
            {
                // The caption is chosen in order: no workspace gives folder options; ID equal to
                // ObjectID gives category options; an ITag gives workspace options; anything else
                // gives contact options.
                string caption = (folder.Workspace == null) ? "Folder Options" :((folder.Workspace.ID == folder.Workspace.ObjectID) ? "Catgory Options" : ((folder.Workspace is ITag)?"Workspace Options":"Contact Options"));

                return new MenuAction(caption,
                                       null,
                                       null,
                                       (strings) => folder.Path == null || !((Path.GetPathRoot(folder.Path) ?? "").Equals(folder.Path)),
                                       new FolderOptions(folder));
            }
        }


        #endregion


        #region Create Workspace Menu
        [Auxilliary.UsingUIFacade(true)]
        private class CreateWorkspaceMenu : MenuActions
        {
            private readonly FolderNode folder;

            public UIFacade UIFacade { get; set; }

            public CreateWorkspaceMenu(FolderNode folder, UIFacade uiFacade)
            {
                this.UIFacade = uiFacade;
                this.folder = folder;                

                AddMenuAction(NewFolderAction);
                AddMenuAction(NewDiscreteAction);
                AddMenuAction(NewSocialAction);
                AddMenuAction(NewSharedAction);
            }
            #region New Discrete Action
            private MenuAction NewDiscreteAction
            {
                get
                {
                    Image icon = UIProxyIconsLibrary.Instance.GetIcon(40);
                    return new MenuAction("Discrete Workspace", icon, NewDiscrete);
                }
            }

            private void NewDiscrete()
            {
                // `as` yields null when the workspace is not a CategoryClass, and that null is
                // passed on to the dialog.
                CategoryClass category = folder.Workspace as CategoryClass;
                CreateWorkspaceDialog tagDialog = UIFacade.ManageFacade.
                    CreateTagDialog(null, category, TagCreated);
                tagDialog.ShowDialog();
            }

            /// <summary>
            /// Runs when the create dialog closes. It does nothing unless the result is OK.
            /// </summary>
            private void TagCreated(object sender, CreateDataItemEventArgs<ITag> e)
            {
                if (e.DialogResult != System.Windows.Forms.DialogResult.OK) return;

                System.Windows.Forms.TreeNode[] treeNodes =
                    folder.TreeView.Nodes.Find(e.CreatedItem.ObjectID.ToString(), true);

                // If the first match is not a CategoryNode, the cast gives null and nothing more
                // happens.
                CategoryNode node = treeNodes.Length > 0 ? treeNodes[0] as CategoryNode : null;
                if (node != null)
                {
                    // The folder is reloaded before the child search, so the search runs over the
                    // refreshed children, where the new item is looked up by its ID.
                    node.ReloadFolder();
                    treeNodes = node.Nodes.Find(e.CreatedItem.ID.ToString(), true);
                    System.Windows.Forms.TreeNode itemNode = treeNodes.Length > 0 ? treeNodes[0] : null;
                    if (itemNode != null)
                    {
                        // Selecting through the node's own TreeView and then calling EnsureVisible
                        // expands ancestors and scrolls the new item into view.
                        itemNode.TreeView.SelectedNode = itemNode;
                        itemNode.EnsureVisible();
                    }
                }
            }
            #endregion

            #region New Social Action
            private MenuAction NewSocialAction
            {
                get
                {
                    Image icon = UIProxyIconsLibrary.Instance.GetIcon(41);
                    return new MenuAction("Social Workspace", icon, NewSocial);
                }
            }

            /// <summary>
            /// Same dialog call and callback as NewDiscrete. Only the caption and icon of the menu
            /// entry differ.
            /// </summary>
            private void NewSocial()
            {
                CategoryClass category = folder.Workspace as CategoryClass;
                CreateWorkspaceDialog tagDialog = UIFacade.ManageFacade.
                    CreateTagDialog(null, category, TagCreated);
                tagDialog.ShowDialog();
            }
            #endregion

            #region New Folder Action
            private MenuAction NewFolderAction
            {
                get
                {
                    // Uses a 1x1 bitmap as its image. It is offered only while folder.Path names
                    // an existing directory.
                    return new MenuAction("New Folder", 
                                          new Bitmap(1,1),
                                          NewFolder,
                                          () => Directory.Exists(folder.Path));
                    
                }
            }

            
            
            private void NewFolder()
            {
                
            }
            #endregion

            #region New Shared Action
            private MenuAction NewSharedAction
            {
                get
                {
                    Image icon = UIProxyIconsLibrary.Instance.GetIcon(202);
                    return new MenuAction("Shared Workspace", icon, NewShared);
                }
            }

            /// <summary>
            /// Same dialog call and callback as the other workspace entries.
            /// </summary>
            private void NewShared()
            {
                CategoryClass category = folder.Workspace as CategoryClass;
                CreateWorkspaceDialog tagDialog = UIFacade.ManageFacade.
                    CreateTagDialog(null, category, TagCreated);
                tagDialog.ShowDialog();
            }
            #endregion
        }
        #endregion


        #region Folder Options Class

        /// <summary>
        /// Options submenu for a single folder. It needs no UI facade, only the node.
        /// </summary>
        [Auxilliary.NoNeedForUIFacade]
        private class FolderOptions : AlriTia.Data.Menus.Abstracts.MenuActions
        {
            private readonly FolderNode folder;

            public FolderOptions(FolderNode folder)
            {
                this.folder = folder;

                AddMenuAction(RenameAction);
                AddMenuAction(DeleteAction);
            }

            #region Rename
            private MenuAction RenameAction
            {
                get
                {
                    return new MenuAction("Rename",
                                      null,
                                      Rename) { Enabled=false};
                }
            }

            private void Rename()
            {
            }


            #endregion

            #region Delete
            private MenuAction DeleteAction
            {
                get
                {
                    return new MenuAction("Delete",
                                      null,
                                      Delete);
                }
            }

            private void Delete()
            {
                // The confirmation shows the workspace caption when there is one, and falls back
                // to the folder path otherwise.
                string caption = (folder.Workspace != null) ? folder.Workspace.Caption : folder.Path;
                System.Windows.Forms.DialogResult result = ConfirmationProxy.DeleteItem(caption);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The two type checks are independent, so a workspace that is both an ITag and
                    // a CategoryClass triggers both removals. The category is removed by its
                    // ObjectID.
                    if (folder.Workspace != null)
                    {
                        if (folder.Workspace is ITag) QuariVia.Assistants.Tagging.Instance.RemoveTag(folder.Workspace as ITag);
                        if (folder.Workspace is CategoryClass) QuariVia.Assistants.Tagging.Instance.RemoveCategory(folder.Workspace.ObjectID);
                    }
                    // The node is removed only after a Yes answer, and after any tag or category
                    // removal has run.
                    folder.Remove();
                }
       
            }

            #endregion
        }

        #endregion
    }
}
