using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlriTia.Extra;
using AlriTia.SideBar.Header;
using AlriTia.SimpleControls.Buttons.Abstracts;
using QuariVia.Assistants;
using QuariVia.Data;
using Xunit;

namespace AlriTia.Tests
{
    /// <summary>Jobs of 003 that its compile reaches without the program.</summary>
    [Collection("database")]
    public class LibraryTests
    {
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        [Fact]
        public void TextTransformerWritesListsSizesDatesAndChecksAddresses()
        {
            var names = new List<string> { "Ann", null, "Bob", "Cy" };
            Assert.Equal("Shared with Ann, Bob and Cy.", TextTransformer.BuildListString(names, n => n, "Shared with", "nobody"));
            Assert.Equal(3, names.Count);
            Assert.Equal("Shared with Ann.", TextTransformer.BuildListString(new List<string> { "Ann" }, n => n, "Shared with", "nobody"));
            Assert.Equal("nobody", TextTransformer.BuildListString(new List<string>(), n => n, "Shared with", "nobody"));

            Assert.Equal("~ 1024 bytes", TextTransformer.GetFileSize(1024));
            Assert.Equal("~ 1.5 kb", TextTransformer.GetFileSize(1536));
            Assert.Equal("~ 2 mb", TextTransformer.GetFileSize(2 * 1024 * 1024));

            Assert.Equal("Not yet.", TextTransformer.DateToFriendlyDateString(DateTime.Now.AddMinutes(5)));
            Assert.Equal("about 2 hours ago", TextTransformer.DateToFriendlyDateString(DateTime.Now.AddHours(-2)));
            Assert.Equal(DateTime.Now.AddDays(-3).DayOfWeek.ToString().Substring(0, 3), TextTransformer.DateToFriendlyDateStringDays(DateTime.Now.AddDays(-3), true));

            Assert.True(TextTransformer.IsInputValidEmail("ann.lee@example.com"));
            Assert.False(TextTransformer.IsInputValidEmail("ann.lee@example"));
            Assert.True(TextTransformer.IsTextRTL("\u05e9\u05dc\u05d5\u05dd"));
            Assert.False(TextTransformer.IsTextRTL(" \u05e9"));
        }

        [Fact]
        public void ItemsCacheKeepsTheFirstItemPerObjectAndItem()
        {
            using (var cache = new MoreQuameLia.Wrappers.ItemsCache<string>())
            {
                Assert.True(cache.CacheItem(3000, 7, "first"));
                Assert.False(cache.CacheItem(3000, 7, "second"));
                Assert.True(cache.CacheItem(3001, 7, "other object"));
                Assert.Equal("first", cache.GetCachedItem(3000, 7));
                Assert.Equal("other object", cache.GetCachedItem(3001, 7));
                Assert.Null(cache.GetCachedItem(3000, 8));
            }
        }

        [Fact]
        public void CategoriesAndTagsDictionaryFiltersTheStoredTagsByKindAndHiddenState()
        {
            long category = Tagging.Instance.CreateTagCategory("Library " + Run, false);
            Tagging.Instance.CreateTagObject("Plain " + Run, category, false, "", "", null);
            TagClass hidden = Tagging.Instance.CreateTagObject("Hidden " + Run, category, false, "", "", null);
            Tagging.Instance.HideTag(hidden.ID);
            Tagging.Instance.CreateWorkspace("Space " + Run, category);
            Tagging.Instance.CreateTagObject("Folder " + Run, 3699, false, "", "", null);

            Func<bool, bool, bool, bool, List<string>> captions = (tags, hiddenTags, workspaces, folders) =>
            {
                var all = MoreQuameLia.Data.GetDictionaryOfCategoriesAndTags(tags, hiddenTags, workspaces, false, folders, c => c, t => t);
                Assert.Equal(folders, all.Keys.Any(c => c.ID == 3699));
                return all.Single(e => e.Key.ID == category).Value.Select(t => t.Caption).OrderBy(c => c).ToList();
            };

            Assert.Equal(new[] { "Plain " + Run, "Space " + Run }, captions(true, false, true, false));
            Assert.Equal(new[] { "Hidden " + Run, "Plain " + Run }, captions(true, true, false, true));
            Assert.Equal(new[] { "Space " + Run }, captions(false, true, true, false));
        }

        [Fact]
        public void HeaderPaintsItsPlaceholderImagesFromItsResources()
        {
            using (var header = new SidebarSimpleHeader())
            using (var bitmap = new Bitmap(header.Width, header.Height))
            {
                Image icon = Ui.Field<ExImageButton>(header, "pictureBoxIcon").Image;
                Assert.NotNull(icon);
                header.DrawToBitmap(bitmap, new Rectangle(Point.Empty, header.Size));
                Assert.Equal(icon.Size, ExImageButton.MaskImage(icon, ContentAlignment.MiddleCenter, icon.Size, Pens.Black, true, 4).Size);
            }
        }

        [Fact]
        public void DualModeButtonReleasesItsGrayedImagesWhenResized()
        {
            using (var button = new ExDualModeButton { ImageNormal1 = new Bitmap(8, 8), ImageNormal2 = new Bitmap(8, 8) })
            {
                var grayed = new[] { "Disabled1", "Disabled2" }.Select(s => Ui.Field<Image>(Ui.Field<ExVisualState>(button, s).Background, "image")).ToList();
                button.Size = new Size(30, 30);
                Assert.All(grayed, image => Assert.Throws<ArgumentException>(() => image.Width));
                Assert.Equal(8, button.ImageNormal1.Width);
            }
        }

        class RowsCollection : AlriTia.Controls.Complex.ActionsItems.DataContentItemsCollection<AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemBase>
        {
            protected override AlriTia.Controls.Complex.ActionsItems.DataContentItem<AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemBase> GenerateItem(long ID, System.Data.DataRow row)
            {
                return new AlriTia.Controls.Complex.ActionsItems.DataContentItem<AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemBase>(
                    new AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemBase(ID, 1, "row " + ID, 42, 7, DateTime.Now));
            }
        }

        [Fact]
        public void ConversationItemWithoutRecipientsListsNone()
        {
            Assert.Empty(new AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemBase(1, 1, "note", 42, 7, DateTime.Now).Recipients);
        }

        [Fact]
        public void DataCollectionKeepsItsFilteredRowsOnRefreshAndCachesItemsById()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("ID", typeof(long));
            foreach (long id in new long[] { 1, 2, 3 }) table.Rows.Add(id);

            var rows = new RowsCollection();
            rows.Filter = "ID > 1";
            rows.Table = table;
            Assert.Equal(2, rows.Count);

            Assert.True(rows.Refresh());
            Assert.Equal(2, rows.Count);
            Assert.Equal(2L, rows[0].DataItem.ID);

            var item = rows.GetItem(3);
            Assert.NotNull(item);
            Assert.Same(item, rows.GetItem(3));
        }

        [Fact]
        public void TreeRowsStayInStepWhenTwoItemsAreRemovedInOneUpdate()
        {
            using (var tree = new AlriTia.Controls.Complex.NiceTree4())
            {
                var items = Enumerable.Range(1, 5).Select(i => new AlriTia.Controls.Complex.NiceItem(i) { Text = "row " + i }).ToList();
                items.ForEach(tree.AddItem);

                tree.BeginUpdate();
                items[1].Remove();
                items[3].Remove();
                tree.EndUpdate();

                Assert.Equal(new long[] { 1, 3, 5 }, tree.niceTree.ItemCollection.Select(i => i.UniqueID).ToArray());
            }
        }

        [Fact]
        public void TransitionResetMidwayThenRunAgainMovesTheControlAndCallsBack()
        {
            using (var panel = new System.Windows.Forms.Panel())
            {
                panel.CreateControl();
                var transition = new AlriTia.Controls.Indi.Extra.ControlTransition { TransitionType = new AlriTia.Controls.Indi.Extra.Transitions.TransitionType_EaseInEaseOut(60) };
                bool done = false;
                transition.Callback += (s, e) => done = true;

                transition.Run(new AlriTia.Controls.Indi.Extra.ControlTransition.TransitionedPropertyInfoLeft(panel, 100));
                transition.Reset();
                transition.Run(new AlriTia.Controls.Indi.Extra.ControlTransition.TransitionedPropertyInfoLeft(panel, 200));

                var until = DateTime.Now.AddSeconds(3);
                while (!done && DateTime.Now < until)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(5);
                }
                System.Windows.Forms.Application.DoEvents();
                Assert.True(done);
                Assert.Equal(200, panel.Left);
            }
        }

        [Fact]
        public void TextTransformerListsANameAfterAnEmptyOneAndCutsDottedShortDates()
        {
            Assert.Equal("Shared with Bob.", TextTransformer.BuildListString(new List<string> { "", "Bob" }, n => n, "Shared with", "nobody"));

            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var old = new DateTime(2020, 3, 15, 10, 0, 0);
                Assert.Equal(old.ToShortDateString().Substring(0, old.ToShortDateString().LastIndexOf('.')), TextTransformer.DateToFriendlyDateStringDays(old, true));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void MenuCopyKeepsItsSeparator()
        {
            var menu = new AlriTia.Data.Menus.Abstracts.MenuActions.MenuActionsDefault();
            menu.AddMenuAction(new AlriTia.Data.Menus.Abstracts.MenuAction("Open", null, () => { }));
            menu.AddSeparator();
            menu.AddMenuAction(new AlriTia.Data.Menus.Abstracts.MenuAction("Delete", null, () => { }));

            var copy = new AlriTia.Data.Menus.Abstracts.MenuActions.MenuActionsDefault(menu);
            Assert.Equal(new[] { false, true, false }, copy.Actions.Values.Select(a => a.IsSeparator).ToArray());
        }

        [Fact]
        public void DefaultButtonsLeaveTheFocusInTheTextBoxTheUserIsTypingIn()
        {
            var buttons = new System.Windows.Forms.IButtonControl[] { new ExTextButton(), new ExImageButton(), new AlriTia.SimpleControls.Buttons.ExOKButton() };
            foreach (var button in buttons)
                using (var form = new System.Windows.Forms.Form())
                {
                    var box = new System.Windows.Forms.TextBox();
                    form.Controls.Add((System.Windows.Forms.Control)button);
                    form.Controls.Add(box);
                    form.AcceptButton = button;
                    form.Show();
                    box.Focus();
                    // What the form tells its accept button when the focus goes to a control that is no button.
                    button.NotifyDefault(true);
                    System.Windows.Forms.Application.DoEvents();
                    Assert.True(box.Focused, button.GetType().Name);
                }
        }

        [Fact]
        public void ReusedOverButtonsRunOnlyTheHandlerRegisteredAfterTheirReset()
        {
            foreach (string name in new[] { "ExShowRecipientsEmailOver", "ExBookmarkOver", "ExSaveOver", "ExDeleteOver", "ExDeleteSmallOver",
                "ExShowRecipientsOver", "ExShowOriginalMessageButtonOver" })
            {
                int first = 0, second = 0;
                Type type = typeof(ExBase).Assembly.GetType("AlriTia.SimpleControls.Buttons." + name, true);
                var register = type.GetMethod("RegisterToClick");
                using (var button = (ExBase)Activator.CreateInstance(type, true))
                {
                    register.Invoke(button, new object[] { (EventHandler)((s, e) => first++) });
                    ((AlriTia.Controls.Wall.Tech.IComeToLife)button).ResetEvents();
                    register.Invoke(button, new object[] { (EventHandler)((s, e) => second++) });
                    button.PerformClick();
                }
                Assert.True(first == 0 && second == 1, name);
            }
        }

        [Fact]
        public void RemoveAllTakesTheRemovedRowsOffTheListBox()
        {
            using (var list = new AlriTia.Windows.Parts.StringsListBox())
            {
                list.PopulateAllItemsList(new List<string> { "Ann", "Bob", "Cy" });
                list.RemoveAll(e => e.Caption == "Bob");
                Assert.Equal(2, list.ItemsCollection.Count);
                Assert.Equal(new[] { "Ann", "Cy" }, list.Items.Select(e => e.Caption));
            }
        }

        [Fact]
        public void TeamHabitsFollowTheBoxesCheckedAfterTheyWereFirstRead()
        {
            using (var page = new AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts.EngageTeamHabits())
            {
                Ui.Field<System.Windows.Forms.CheckBox>(page, "checkboxOutlook").Checked = true;
                Assert.False(page.Habits.SendWorkspaces);
                Ui.Field<System.Windows.Forms.CheckBox>(page, "checkboxSendWorkspaces").Checked = true;
                Assert.True(page.Habits.SendWorkspaces);
                Ui.Field<System.Windows.Forms.CheckBox>(page, "checkBoxWorkspacePublic").Checked = true;
                Assert.True(page.Habits.WorkspacesPublicByDefault);
            }
        }

        [Fact]
        public void OutlookPreferencesKeepTheStoredFollowedOnlyChoiceWhenSaved()
        {
            var config = Configuration.Instance;
            bool each = config.CreateOutlookFolderForEachWorkspaceCreated, followed = config.CreateOutlookFoldersForStarredWorkspaces;
            try
            {
                config.CreateOutlookFolderForEachWorkspaceCreated = true;
                config.CreateOutlookFoldersForStarredWorkspaces = true;
                using (var box = new AlriTia.Windows.ImperaBox.Outlook_Box.OutlookBoxControl())
                {
                    box.LoadSetting();
                    box.SaveSetting();
                }
                Assert.True(config.CreateOutlookFoldersForStarredWorkspaces);
            }
            finally
            {
                config.CreateOutlookFolderForEachWorkspaceCreated = each;
                config.CreateOutlookFoldersForStarredWorkspaces = followed;
            }
        }

        [Fact]
        public void DocumentDroppedOnADirectoryWithTheCopyEffectIsCopiedThere()
        {
            string from = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "drop" + Run), to = System.IO.Path.Combine(from, "to");
            System.IO.Directory.CreateDirectory(to);
            string file = System.IO.Path.Combine(from, "offer.txt");
            System.IO.File.WriteAllText(file, "offer");
            using (var form = new System.Windows.Forms.Form())
            using (var list = new System.Windows.Forms.ListView())
            {
                var explorer = new AlriTia.Controls.Complex.Documents.LiveDoxExplorer { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(explorer);
                form.Controls.Add(list);
                form.Show();
                var tree = Ui.Field<AlriTia.Controls.Complex.Documents.NavigationTree>(explorer, "navigationTree1").Tree;
                var node = new AlriTia.Controls.Complex.Documents.NavigationTree.DirectoryNode(to, 0);
                tree.Nodes.Insert(0, node);
                list.Items.Add(new System.Windows.Forms.ListViewItem("offer.txt") { Tag = new ThinDocumentClass(0, 0, "offer.txt", null, 0, null, DateTime.Now, file, 0, "", 0) });
                list.Items[0].Selected = true;
                System.Windows.Forms.Application.DoEvents();

                Point at = tree.PointToScreen(new Point(node.Bounds.X + 2, node.Bounds.Y + node.Bounds.Height / 2));
                var drop = new System.Windows.Forms.DragEventArgs(new System.Windows.Forms.DataObject(list.SelectedItems), 9, at.X, at.Y,
                    System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move, System.Windows.Forms.DragDropEffects.Copy);
                typeof(AlriTia.Controls.Complex.Documents.LiveDoxExplorer).GetMethod("navigationTree1_TreeDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(explorer, new object[] { tree, drop });

                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(to, "offer.txt")));
                Assert.True(System.IO.File.Exists(file));
            }
            System.IO.Directory.Delete(from, true);
        }

        [Fact]
        public void FolderStripShowsTheWorkspaceItIsGivenWhenThereIsNoOutlookFolderAndTheFolderAsUnlinkedAfterTheUnlink()
        {
            long category = Tagging.Instance.CreateTagCategory("Strip " + Run, false);
            TagClass workspace = Tagging.Instance.CreateWorkspace("Strip space " + Run, category);
            using (var strip = new AlriTia.Controls.Folder_Strip.FolderStrip())
            {
                strip.SetUIFacade(new UIFacade());
                strip.InitWorkspace(category, workspace.ID);
                Assert.Equal("Open Strip space " + Run + " online", Ui.Field<System.Windows.Forms.LinkLabel>(strip, "lnkWebPage").Text);

                // Unlinking with the delete button shows the folder as unlinked at once.
                typeof(AlriTia.Controls.Folder_Strip.FolderStrip).GetMethod("exDelete1_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(strip, new object[] { null, EventArgs.Empty });
                Assert.Equal("Add this folder to Allavel", Ui.Field<System.Windows.Forms.LinkLabel>(strip, "lnkWebPage").Text);
            }
        }

        [Fact]
        public void FolderStripShowsTheAddLinkForAFolderWithoutWorkspaceAfterACategory()
        {
            long category = Tagging.Instance.CreateTagCategory("Shown " + Run, false);
            using (var form = new System.Windows.Forms.Form())
            using (var strip = new AlriTia.Controls.Folder_Strip.FolderStrip())
            {
                form.Controls.Add(strip);
                form.Show();
                strip.Refresh(0, 0, 0, category, 0);
                strip.Refresh(0, 0, 0, 0, 0);
                Assert.True(Ui.Field<System.Windows.Forms.LinkLabel>(strip, "lnkWebPage").Visible);
            }
        }

        [Fact]
        public void FolderStripConnectingAnOutlookFolderMakesTheFoldersWorkspaceAndTagsIt()
        {
            long msoId = QuariVia.DataEngine.Instance.GenerateID();
            QuariVia.DataEngine.Instance.ExecuteSQL("INSERT INTO syncobj (id, extid, name) VALUES (@id, @extid, @name)",
                new Dictionary<string, object> { { "@id", QuariVia.DataEngine.Instance.GenerateID() }, { "@extid", msoId }, { "@name", "Inbox " + Run } });
            TagClass chosen = Tagging.Instance.CreateTagObject("Chosen " + Run, Tagging.Instance.CreateTagCategory("Connect " + Run, false), false, "", "", null);
            using (var strip = new AlriTia.Controls.Folder_Strip.FolderStrip())
            {
                strip.Refresh(0, 0, 0, 0, msoId);
                typeof(AlriTia.Controls.Folder_Strip.FolderStrip).GetMethod("OnTagSelected", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(strip, new object[] { null, new More.Generics.EventArgs<List<ITag>>(new List<ITag> { chosen }) });
            }
            ITag folder = Tagging.Instance.GetTags(TaggingScope.All).Single(t => t.Caption == "Inbox " + Run);
            Assert.Contains(Tagging.Instance.GetTagsOf(folder.ID, 0), t => t.ID == chosen.ID);
        }

        [Fact]
        public void NavigationTreeFindsAWorkspaceShownUnderTwoCategoriesUnderItsOwnCategory()
        {
            long own = Tagging.Instance.CreateTagCategory("Own " + Run, false), other = Tagging.Instance.CreateTagCategory("Other " + Run, false);
            TagClass workspace = Tagging.Instance.CreateWorkspace("Twice " + Run, own);
            Tagging.Instance.CreateWorkspace("Else " + Run, other);
            using (var tree = new AlriTia.Controls.Complex.Documents.NavigationTree())
            {
                tree.ReloadData();
                var allaVel = Ui.Field<AlriTia.Controls.Complex.Documents.NavigationTree.AllaVelNode>(tree, "_nodeAllaVel");
                allaVel.LoadFolder();
                allaVel.Nodes.Find(other.ToString(), false)[0].Nodes.Add(new AlriTia.Controls.Complex.Documents.NavigationTree.WorkspaceNode(workspace));

                var found = tree.FindWorkspace(workspace);
                Assert.NotNull(found);
                Assert.Equal(own.ToString(), found.Parent.Name);
            }
        }

        [Fact]
        public void CustomListFilterPassesTheClickedListOnAsTheFilterValue()
        {
            var clients = new CategoryClass(5, "Clients " + Run);
            using (var filter = new AlriTia.Controls.Wall.Filters.CustomFilters.WallCustomListFilterControl())
            {
                IData chosen = null;
                filter.SelectedFilterValueChanged += (s, e) => chosen = e.FilterValue;
                filter.LoadList(new List<IData> { clients });
                var item = Ui.Field<AlriTia.Controls.Complex.NiceTree4>(filter, "niceTree").FindTreeItem(5);
                item.OnClick(item, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0));
                Assert.Same(clients, chosen);
            }
        }

        [Fact]
        public void BoardItemSplitterDraggedOverTwoMovesResizesByThePointersTravel()
        {
            using (var above = new System.Windows.Forms.Control { Height = 200 })
            using (var item = new AlriTia.Controls.Indi.SizingContainer.BoardItemContainer { ControlAbove = above, Height = 100 })
            {
                var splitter = Ui.Field<System.Windows.Forms.Control>(item, "splitter");
                Action<string, int> mouse = (name, y) => typeof(System.Windows.Forms.Control).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(splitter, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, y, 0) });
                mouse("OnMouseDown", 2);
                // The pointer goes 10 down twice; the splitter follows it, so each move is 12 in its coordinates.
                mouse("OnMouseMove", 12);
                mouse("OnMouseMove", 12);
                mouse("OnMouseUp", 12);
                Assert.Equal(80, item.Height);
                item.MoveControlY(-5);
                Assert.Equal(85, item.Height);
            }
        }

        [Fact]
        public void FloatTextBoxAndDropPanelRepaintAPartThatDoesNotStartAtTheirOrigin()
        {
            // Paints the control onto a red bitmap of its size, with the clip set to the part.
            Func<System.Windows.Forms.Control, Rectangle, Bitmap> paintPart = (control, part) =>
            {
                var bitmap = new Bitmap(control.Width, control.Height);
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Red);
                    g.SetClip(part);
                    typeof(System.Windows.Forms.Control).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(control, new object[] { new System.Windows.Forms.PaintEventArgs(g, part) });
                }
                return bitmap;
            };
            using (var box = new AlriTia.Controls.Complex.FloatControls.ExTextBoxFloat { Size = new Size(100, 40) })
            using (var bitmap = paintPart(box, new Rectangle(50, 10, 50, 30)))
            {
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(75, 25).ToArgb());
                Assert.Equal(Color.Silver.ToArgb(), bitmap.GetPixel(99, 25).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(25, 25).ToArgb());
            }
            using (var panel = new AlriTia.SideBar.FrontBoard.DragAndDropPanel { Size = new Size(150, 200), BackColor = Color.White })
            using (var bitmap = paintPart(panel, new Rectangle(75, 100, 75, 100)))
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(145, 190).ToArgb());
        }

        [Fact]
        public void NewWorkspaceAndContactBuffersCommittedTwiceAreStoredOnceWithTheirSettings()
        {
            long category = Tagging.Instance.CreateTagCategory("Buffers " + Run, false);
            var workspace = new AlriTia.Windows.ManageFacade.TagProxy(-1, category) { IsNew = true, Caption = "Hidden space " + Run, Hidden = true };
            workspace.CommitChanges();
            workspace.CommitChanges();
            var stored = Tagging.Instance.GetTags(TaggingScope.All).Where(t => t.Caption == "Hidden space " + Run).ToList();
            Assert.Single(stored);
            Assert.True(stored[0].Hidden);

            var contact = new AlriTia.Windows.ManageFacade.ContactBuffer("Dana " + Run);
            contact.CommitChanges();
            contact.CommitChanges();
            Assert.Single(Tagging.Instance.GetAllContacts(), c => c.Caption == "Dana " + Run);
        }

        [Fact]
        public void WorkspaceCreatedThroughTheDataProxyKeepsItsCollaborationTools()
        {
            var tools = new List<long> { 5 };
            TagClass workspace = AlriTia.Proxies.DataProxy.CreateWorkspace("Tools " + Run, Tagging.Instance.CreateTagCategory("Tools " + Run, false), "", new List<IShareWith>(), false, tools, 0);
            Assert.Equal(tools, workspace.CollaborationToolIDs);
        }

        [Fact]
        public void AttachmentsOfAnItemIncludeTheUsersOwnFile()
        {
            var mail = Discussions.Instance.CreateDraft("Report " + Run, "", null, null, null, null, null);
            long file = QuariVia.Drivers.FilesManager.Instance.AddLocalFile("/tmp/report " + Run + ".txt", 0);
            QuariVia.DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "parentid", mail.ID } }, "[id]=" + file);

            var provider = new AlriTia.Proxies.QuameLiaCoreDataProvider(null, null, mail);
            Assert.Equal(file, Convert.ToInt64(Assert.Single(provider.GetOutlookItemAttachements(mail.ID).Rows.Cast<System.Data.DataRow>())["id"]));
        }

        [Fact]
        public void DiscussionPanelClosedWithADraftSavedKeepsTheTypedBody()
        {
            using (var panel = new AlriTia.Controls.Wall.Controls.WriteDiscussionControl())
            {
                Ui.Field<System.Windows.Forms.TextBox>(panel, "subjectField").Text = "Draft " + Run;
                Ui.Field<AlriTia.SimpleControls.ExTextBox>(panel, "exTextBoxBody").Text = "Body " + Run;
                Ui.Answer(() => Ui.Click(Ui.Field<System.Windows.Forms.Control>(panel, "cancelButton")), System.Windows.Forms.DialogResult.Yes);
            }
            using (var dt = QuariVia.DataEngine.Instance.GenerateDataTable("SELECT details FROM contentitems WHERE stage = 'draft' AND caption = 'Draft " + Run + "'"))
                Assert.Equal("Body " + Run, Assert.Single(dt.Rows.Cast<System.Data.DataRow>())["details"]);
        }
    }
}
