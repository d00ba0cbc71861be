/*
 * Builds right-click menus for a single tag element out of MenuAction entries, each holding a
 * caption, icon, handler and sometimes a condition delegate. TagMenu itself only supplies
 * action-producing properties and their handlers. Nested subclasses (navigation, side bar, wall,
 * manage and advanced-manage menus) choose which actions to add, and in what order, inside their
 * constructors. The element and UIFacade given to BaseTagMenu are the state all handlers share.
 * Handlers reach the workspace through Tagging.Instance, UIFacade dialogs and ProcessAssistant,
 * which starts the workspace URL.
 */
namespace AlriTia.Data.Menus
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using QuariVia.Assistants;
    using QuariVia.Data;
    using AlriTia.Auxilliary;
    using AlriTia.Controls;
    using AlriTia.Data.Menus.Abstracts;
    using AlriTia.Extra;
    using AlriTia.Properties;
    using AlriTia.Proxies;
    using AlriTia.Windows;
    using Diagnostic;

    [UsingUIFacade(false)]
    internal class TagMenu : BaseTagMenu
    {
        /// <summary>
        /// Private, so only the nested menu classes in this file can derive from TagMenu.
        /// </summary>
        private TagMenu(ITag element, UIFacade uiFacade) : base(element, uiFacade)
        {
        }

        /// <summary>
        /// Derives from BaseTagMenu rather than TagMenu, so it cannot use TagMenu's actions and has
        /// its own open and manage handlers.
        /// </summary>
        [UsingUIFacade(false)]
        internal class TagQuickActions : BaseTagMenu
        {
            public TagQuickActions(TagClass element, UIFacade uiFacade) : base(element,uiFacade)
            {
             
                // The condition always returns true and the icon is a blank 1×1 bitmap, so "Open"
                // shows no image.
                AddMenuAction(new MenuAction("Open", new Bitmap(1, 1), OpenWiki, delegate { return true; }));
                AddMenuAction(new MenuAction("Manage", Resources.Action_ManageGroup, OpenManage));

            }

            private void OpenManage()
            {
                Cursor.Current = Cursors.WaitCursor;
                UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(false,element, false,true);
                Cursor.Current = Cursors.Default;
            }

            private void OpenWiki()
            {
                // The wait cursor covers the URL lookup, and it is put back to Default after
                // either branch below.
                Cursor.Current = Cursors.WaitCursor;
                // A null or empty URL takes the message-box branch instead of starting a process.
                string url = Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ID);
                     if (!string.IsNullOrEmpty(url))
                     {
                         ProcessAssistant.Instance.Start((url));

                     }
                    else 
                     {
                         MessageBox.Show("The web page for the workspace is currently unavailable. Please try again later.", "Workspace Web Page Unavailable", MessageBoxButtons.OK);
                    }
                Cursor.Current = Cursors.Default;

            }
        }

        /// <summary>
        /// Each read builds a new bitmap and MenuAction, so a menu that adds this property holds
        /// its own copy.
        /// </summary>
        public MenuAction ShareDocumentAction
        {
            get
            {
                Bitmap bitmap = new Bitmap(1, 1);
                bitmap.MakeTransparent(Color.Magenta);

                return new MenuAction("Share Documents", bitmap,
                                      ShareDocument);
            }
        }

        private void ShareDocument()
        {
            var dialog = new OpenFileDialog { CheckFileExists = true, Multiselect = true, CheckPathExists = true, Title = "Select files to share" };

            if (dialog.ShowDialog() != DialogResult.OK || dialog.FileNames.Length == 0) return;
        }

        public MenuAction CreateNewDiscussionAction
        {
            get
            {
                Bitmap bitmap = new Bitmap(1, 1);
                bitmap.MakeTransparent(Color.Magenta);
                return null;
            }
        }

        /// <summary>
        /// StarAction and UnStarAction have opposite conditions on element.Starred, so for any
        /// element exactly one of the pair returns true. CanBeMulti is set on both.
        /// </summary>
        protected MenuAction StarAction
        {
            get
            {
                Bitmap bitmap = Resources.Followed_true;
                bitmap.MakeTransparent(Color.Magenta);
                return new MenuAction("Mark Favorite", bitmap, Favorite, delegate { return !element.Starred; }) { CanBeMulti = true };
            }
        }
        protected MenuAction UnStarAction
        {
            get
            {
                Bitmap bitmap = Resources.Followed_true;
                bitmap.MakeTransparent(Color.Magenta);
                return new MenuAction("Unmark Favorite", bitmap, UnFavorite, delegate { return element.Starred; }) { CanBeMulti = true };
            }
        }

        /// <summary>
        /// Same caption, handler and condition as StarAction, but uses the actions_menu_star icon;
        /// NavigationMenu uses this pair, while the side bar and wall menus use the Followed_true
        /// pair.
        /// </summary>
        protected MenuAction AddToFavoritesAction
        {
            get
            {
                Bitmap bitmap = Resources.actions_menu_star;
                bitmap.MakeTransparent(Color.Magenta);
                return new MenuAction("Mark Favorite", bitmap, Favorite, delegate { return !element.Starred; }) { CanBeMulti = true };
            }
        }
        protected MenuAction RemoveFromFavoritesAction
        {
            get
            {
                Bitmap bitmap = Resources.actions_menu_star;
                bitmap.MakeTransparent(Color.Magenta);
                return new MenuAction("Unmark Favorite", bitmap, UnFavorite, delegate { return element.Starred; }) { CanBeMulti = true };
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace what starring does while the menu actions keep
        /// calling this method.
        /// </summary>
        public virtual void Favorite()
        {
                Tagging.Instance.DoStar(element, true);
        }

        public virtual void UnFavorite()
        {

                Tagging.Instance.DoStar(element, false);
        }



        /// <summary>
        /// Delegates to WorkflowStagesSubMenu.MenuActionOpen and returns whatever it produces.
        /// </summary>
        public MenuAction StagesMenuAction
        {
            get
            {
                return SubMenus.WorkflowStagesSubMenu.MenuActionOpen(element, UIFacade);
            }
        }

        public MenuAction OpenOnlineAction
        {
            get
            {
                Bitmap bitmap = Resources.PageWiki;
                bitmap.MakeTransparent(Color.Magenta);
                return new MenuAction("Open Online Workspace", bitmap,
                                      OpenOnline, delegate { return true; });
            }
        }

        /// <summary>
        /// Unlike the quick-action version, this changes no cursor; an empty URL also shows the
        /// unavailable message.
        /// </summary>
        private void OpenOnline()
        {
            string url = Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ID);

               if (!string.IsNullOrEmpty(url))
               {
                   ProcessAssistant.Instance.Start((url));
               }
              else 
               {
                   MessageBox.Show("The web page for the workspace is currently unavailable. Please try again later.", "Workspace Web Page Unavailable", MessageBoxButtons.OK);
                }
            
        }

        public MenuAction ShareWorkspaceAction
        {
            get
            {
                Bitmap bitmap = Resources.AddWorkspace;
                bitmap.MakeTransparent(Color.Magenta);
                return new MenuAction("Share With...", bitmap,
                                      ShareWorkspace);
            }
        }

        /// <summary>
        /// Opens the members dialog owned by ParentHandle; its callback passes each event's Item
        /// together with this element to Tagging.Instance.ModifyMembers.
        /// </summary>
        private void ShareWorkspace()
        {
            DialogsAssistant.ManageMembersDialog(ParentHandle, element, (sender, e) => Tagging.Instance.ModifyMembers(e.Item, element));
        }

        /// <summary>
        /// Casts element to TagClass, so this throws InvalidCastException when the menu was built
        /// for any other ITag.
        /// </summary>
        private void Manage()
        {
                UIFacade.ManageFacade.ModifyWorkspaceDialog(ParentHandle, true, (TagClass)element);

        }

        /// <summary>
        /// Does nothing until the side bar exists, so the action can be picked before then without
        /// reaching UIFacade.DrillDown.
        /// </summary>
        private void DrillDown()
        {
                if (UIFacade.SideBarCreated)
                    UIFacade.DrillDown(element);
        }

        #region Nested type: SubMenus
        /// <summary>
        /// Private holder that groups the submenu types; only TagMenu and its nested classes can
        /// reach them.
        /// </summary>
        private class SubMenus
        {
            #region Nested type: AdvancedManageSubMenu
            public class AdvancedManageSubMenu : TagMenu
            {
                /// <summary>
                /// Derives from TagMenu, so it can add the shared ShareWorkspaceAction next to its
                /// own three entries.
                /// </summary>
                public AdvancedManageSubMenu(ITag element, UIFacade uiFacade) : base(element,uiFacade)
                {
                    AddMenuAction(ShareWorkspaceAction);
                    AddMenuAction(RedirectAction);
                    AddMenuAction(MergeAction);
                    AddMenuAction(EditDescriptionAction);
                }

                protected MenuAction RedirectAction
                {
                    get
                    {
                        Bitmap bitmap = new Bitmap(1, 1);
                        bitmap.MakeTransparent(Color.Magenta);
                        return new MenuAction("Redirect", bitmap,
                                              Redirect);
                    }
                }

                private void Redirect() 
                {
 }

                protected MenuAction MergeAction
                {
                    get
                    {
                        Bitmap bitmap = new Bitmap(1, 1);
                        bitmap.MakeTransparent(Color.Magenta);
                        return new MenuAction("Merge", bitmap,
                                              Merge);
                    }
                }

                private void Merge() { }

                protected MenuAction EditDescriptionAction
                {
                    get
                    {
                        Bitmap bitmap = new Bitmap(1, 1);
                        bitmap.MakeTransparent(Color.Magenta);
                        return new MenuAction("Edit Description", bitmap,
                                              EditDescription);
                    }
                }

                private void EditDescription() { }
            }
            #endregion AdvancedManageSubMenu

            #region Nested type: WorkflowStagesSubMenu
            public class WorkflowStagesSubMenu : BaseTagMenu
            {
                public WorkflowStagesSubMenu(ITag element,UIFacade uiFacade) : base(element,uiFacade)
                {
                    try
                    {
                    }
                    catch (Exception error)
                    {
                        Errors.OnError(this, error);
                    }
                }

                public static MenuAction MenuActionOpen(ITag element,UIFacade uiFacade)
                {
                    DebugT.WriteLine("UI: TagMenu : WorkFlowSubMenu unavailable");
                    return null;
                }
            }
            #endregion WorkflowStagesSubMenu
        }
        #endregion SubMenus

        #region Nested type: ManageMenu
        public class ManageMenu : TagMenu
        {
            public ManageMenu(ITag element,UIFacade uiFacade) : base(element,uiFacade)
            {
            }

            /// <summary>
            /// The handler is null and the last argument is a new AdvancedManageSubMenu, so
            /// choosing this entry opens that submenu, which is built again on every read of the
            /// property.
            /// </summary>
            public MenuAction AdvancedOptionsSubMenuAction
            {
                get
                {
                    Bitmap bitmap = new Bitmap(1, 1);
                    bitmap.MakeTransparent(Color.Magenta);
                    return new MenuAction("Advanced Options", bitmap, null, new SubMenus.AdvancedManageSubMenu(element,UIFacade));
                }
            }
        }
        #endregion ManageMenu

        #region Nested type: NavigationMenu
        public class NavigationMenu : TagMenu
        {
            public NavigationMenu(ITag element,UIFacade uiFacade) : base(element,uiFacade)
            {
                // The order of these calls sets the order of the entries in the menu.
                AddMenuAction(OpenAction);
                AddMenuAction(AddToFavoritesAction);
                AddMenuAction(RemoveFromFavoritesAction);
                AddMenuAction(ShareWorkspaceAction);
                AddMenuAction(RenameAction);
            }

            public MenuAction RenameAction
            {
                get
                {
                    Bitmap bitmap = Resources.edit;
                    bitmap.MakeTransparent(Color.Magenta);
                    return new MenuAction("Rename", bitmap, Rename);
                }
            }

            private void Rename() { }

            public MenuAction OpenAction
            {
                get
                {
                    Bitmap bitmap = Resources.PageWiki;
                    bitmap.MakeTransparent(Color.Magenta);
                    // The condition only checks for null, so an empty URL still passes it; Open
                    // then starts nothing and shows no message.
                    return new MenuAction("Open Workspace Page", bitmap,
                                          Open, delegate { return Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ID) != null; });
                }
            }
            private void Open()
            {
                Cursor.Current = Cursors.WaitCursor;
                string url = Tagging.Instance.GetWorkspaceDiscussionsUrl(element.ID);
                if (!string.IsNullOrEmpty(url))
                    ProcessAssistant.Instance.Start((url));
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion NavigationMenu

        #region Nested type: SideBarMenu
        public class SideBarMenu : TagMenu
        {
            /// <summary>
            /// Static and shared by every SideBarMenu: "Drill Down" is excluded when the first
            /// string it receives equals HeaderMenu.
            /// </summary>
            static MenuAction.ConditionD drillDownCondition = strings => strings[0] != HeaderMenu;
            public SideBarMenu(ITag element,UIFacade uiFacade) : base(element,uiFacade)
            {
                AddMenuAction(ShareWorkspaceAction);
                AddMenuAction(StarAction);
                AddMenuAction(UnStarAction);
                var blankIcon = new Bitmap(1, 1);
                blankIcon.MakeTransparent(Color.Magenta);
                // "Modify" runs Manage, so this menu works only for elements that are TagClass
                // instances.
                AddMenuAction(new MenuAction("Modify", blankIcon,Manage));
                // The separator splits sharing, starring and modifying from the navigation entries
                // added after it.
                AddSeparator();
                var bitmap = Resources.actions_menu_drilldown;
                bitmap.MakeTransparent(Color.Magenta);
                AddMenuAction(new MenuAction("Drill Down", bitmap, DrillDown, drillDownCondition));
                AddMenuAction(OpenOnlineAction);
 
            }
        }
        #endregion SideBarMenu
        #region Nested type: WallMenu
        public class WallMenu : TagMenu
        {
            /// <summary>
            /// Takes TagClass rather than ITag, and its caption is built into the filter label; for
            /// example, a caption of Design gives "Filter by: 'Design'".
            /// </summary>
            public WallMenu(TagClass element, UIFacade uiFacade)  : base(element,uiFacade)
            {
                AddMenuAction(new MenuAction(string.Format("Filter by: '{0}'", element.Caption),
                    new Bitmap(1, 1),
                                                     () =>
                                                     {
                                                         // The same one-item list is handed both to the
                                                         // filtering tool strip, wrapped in a
                                                         // FakeElementContainer, and to
                                                         // SideBarAssistant.Filter, so both are loaded with
                                                         // the same element.
                                                         var shareWith = new List<IShareWith> { element };
                                                         
                                                         UIFacade._FilteringToolStrip.LoadElement(new Controls.Complex.Groups.FakeElementContainer { ShareWith = shareWith });

                                                         SideBarAssistant.Filter(shareWith, UIFacade);
                                                     }));

           
                AddMenuAction(ShareWorkspaceAction);
                AddMenuAction(StarAction);
                AddMenuAction(UnStarAction);

                AddSeparator();
                
                var bitmap = Resources.actions_menu_drilldown;
                bitmap.MakeTransparent(Color.Magenta);
                // Runs the same DrillDown as the side bar's entry but under a different caption
                // and with no condition.
                AddMenuAction(new MenuAction("Show in Context Bar", bitmap, DrillDown));


                AddMenuAction(OpenOnlineAction);
            }


        }
        #endregion WallMenu
    }
}
