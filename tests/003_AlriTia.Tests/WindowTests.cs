using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlriTia.Controls.Complex;
using AlriTia.Windows;
using AlriTia.Windows.Manage;
using AlriTia.Controls.Tagging.Categories;
using QuariVia.Assistants;
using QuariVia.Data;
using Xunit;

namespace AlriTia.Tests
{
    /// <summary>The developer window Testing1 (the program's Main runs it) and its jobs, on the test's database.</summary>
    [Collection("database")]
    public class TestWindowTests
    {
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Opens the window as Main does; its Load opens the manage dialog, which is returned.</summary>
        static ManageTagsDialog Start(out Testing1 window)
        {
            window = new Testing1();
            window.Show();
            return Ui.OpenForm<ManageTagsDialog>();
        }

        static List<string> Texts(NiceTree4 tree)
        {
            var texts = new List<string>();
            tree.IterateTreeItems(item => texts.Add(item.Inst.Text));
            return texts;
        }

        static void Close(Testing1 window, ManageTagsDialog dialog)
        {
            if (dialog != null && !dialog.IsDisposed) dialog.Dispose();
            window.Dispose();
        }

        [Fact]
        public void StartOpensTheWindowAndTheBusinessDialogListingTheStoredCategoriesAndTags()
        {
            long category = Tagging.Instance.CreateTagCategory("Clients " + Run, false);
            Tagging.Instance.CreateWorkspace("Acme " + Run, category);

            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Assert.True(window.Visible);
                Assert.False(Ui.Field<Control>(window, "sidebarContentControl1").Visible);
                Assert.False(Ui.Field<Control>(window, "sidebarSimpleHeader1").Visible);
                Assert.True(Ui.Field<Control>(window, "conversationWidget1").Visible);
                Assert.NotNull(dialog);
                Assert.Equal(ManageFacade.TagType.Business, dialog.Mode);
                List<string> texts = Texts(Ui.Field<NiceTree4>(dialog, "niceTree1"));
                Assert.Contains("Clients " + Run, texts);
                Assert.Contains("Acme " + Run, texts);
            }
            finally { Close(window, dialog); }
        }

        static NiceTree4 Tree(ManageTagsDialog dialog) { return Ui.Field<NiceTree4>(dialog, "niceTree1"); }

        /// <summary>Selects the tree item with this text, as a click on it does.</summary>
        static void Select(ManageTagsDialog dialog, string text)
        {
            Tree(dialog).FindTreeItem(item => item.Inst.Text == text).Select();
            Application.DoEvents();
        }

        static void CategoryName(ManageTagsDialog dialog, string name)
        {
            Ui.Field<CategoryPropertiesControl>(dialog, "categoryPropertiesControl1").nameField.Text = name;
        }

        static void WorkspaceName(ManageTagsDialog dialog, string name)
        {
            Ui.Field<Control>(Ui.Field<object>(dialog.ManageMode, "viewProperties"), "nameField").Text = name;
        }

        static void Button(ManageTagsDialog dialog, string name) { Ui.Click(Ui.Field<Control>(dialog, name)); }

        static ITag Workspace(string caption)
        {
            return Tagging.Instance.GetTags(TaggingScope.All).FirstOrDefault(t => t.Caption == caption);
        }

        [Fact]
        public void CategoryAndWorkspaceCreatedInTheDialogAreStoredWhenDoneCommits()
        {
            long clients = Tagging.Instance.CreateTagCategory("Customers " + Run, false);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Select(dialog, "Customers " + Run);
                Button(dialog, "exAddButton1");
                WorkspaceName(dialog, "Deal " + Run);
                Button(dialog, "exAddCategoryButton1");
                CategoryName(dialog, "Partners " + Run);
                Assert.Null(Workspace("Deal " + Run));
                Button(dialog, "exDoneButton1");

                Assert.False(dialog.Visible);
                Assert.NotNull(Tagging.Instance.GetCategory("Partners " + Run));
                Assert.Equal(clients, Tagging.Instance.GetTags(TaggingScope.Workspaces).Single(t => t.Caption == "Deal " + Run).ObjectID);
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void RenamesOfACategoryAndAWorkspaceAreStoredWhenDoneCommits()
        {
            long category = Tagging.Instance.CreateTagCategory("Vendors " + Run, false);
            Tagging.Instance.CreateWorkspace("Supply " + Run, category);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Select(dialog, "Vendors " + Run);
                CategoryName(dialog, "Suppliers " + Run);
                Select(dialog, "Supply " + Run);
                WorkspaceName(dialog, "Supply chain " + Run);
                Button(dialog, "exDoneButton1");

                Assert.Equal("Suppliers " + Run, Tagging.Instance.GetCategoryName(category));
                Assert.Null(Workspace("Supply " + Run));
                Assert.Equal(category, Workspace("Supply chain " + Run).ObjectID);
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void HiddenWorkspaceIsStoredHiddenAndShownHiddenOneIsRecovered()
        {
            long category = Tagging.Instance.CreateTagCategory("Offices " + Run, false);
            Tagging.Instance.CreateWorkspace("Paris " + Run, category);
            Tagging.Instance.CreateWorkspace("Rome " + Run, category);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Select(dialog, "Paris " + Run);
                Ui.Click(Ui.Field<CheckBox>(dialog, "checkBoxHideTag"));
                Assert.DoesNotContain("Paris " + Run, Texts(Tree(dialog)));
                Ui.Field<CheckBox>(dialog, "checkBoxShowHiddenTags").Checked = true;
                Select(dialog, "Rome " + Run);
                Ui.Click(Ui.Field<CheckBox>(dialog, "checkBoxHideTag"));
                Select(dialog, "Paris " + Run);
                Ui.Click(Ui.Field<CheckBox>(dialog, "checkBoxHideTag"));
                Button(dialog, "exDoneButton1");

                Assert.False(Workspace("Paris " + Run).Hidden);
                Assert.True(Workspace("Rome " + Run).Hidden);
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void RemovedWorkspaceAndCategoryAreDeletedWhenDoneCommitsAndARemovedNameAddedAgainIsRecovered()
        {
            long gone = Tagging.Instance.CreateTagCategory("Old " + Run, false);
            long back = Tagging.Instance.CreateTagCategory("Back " + Run, false);
            Tagging.Instance.CreateWorkspace("Stale " + Run, back);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Select(dialog, "Stale " + Run);
                Assert.Equal("Remove Confirmation", Ui.Answer(() => Button(dialog, "exRemoveButton1"), DialogResult.Yes));
                Select(dialog, "Old " + Run);
                Ui.Answer(() => Button(dialog, "exRemoveButton1"), DialogResult.Yes);
                Select(dialog, "Back " + Run);
                Ui.Answer(() => Button(dialog, "exRemoveButton1"), DialogResult.Yes);
                Assert.DoesNotContain("Back " + Run, Texts(Tree(dialog)));
                Button(dialog, "exAddCategoryButton1");
                CategoryName(dialog, "Back " + Run);
                Button(dialog, "exDoneButton1");

                Assert.Contains(Tagging.Instance.GetTags(TaggingScope.Trash), t => t.Caption == "Stale " + Run);
                Assert.False(Tagging.Instance.CategoryExists(gone));
                Assert.True(Tagging.Instance.CategoryExists(back));
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void EmptyCategoryNameIsRefusedWithTheCodesMessageAndNothingIsCommitted()
        {
            long category = Tagging.Instance.CreateTagCategory("Named " + Run, false);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Select(dialog, "Named " + Run);
                CategoryName(dialog, "");
                Assert.Equal("Invalid input", Ui.Answer(() => Button(dialog, "exDoneButton1"), DialogResult.OK));

                Assert.True(dialog.Visible);
                Assert.Equal("Named " + Run, Tagging.Instance.GetCategoryName(category));
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void Button24LoadsItsTenItemConversationFeed()
        {
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                var feed = Ui.Field<AlriTia.SideBar.ContentSidebar.ConversationFeed>(window, "conversationWidget1");
                Assert.Empty(feed.Tree.FindTreeItems(item => true));
                Ui.Click(Ui.Field<Button>(window, "button24"));

                Assert.Equal(10, feed.Tree.FindTreeItems(item => true).Count);
                Assert.NotNull(feed.FindItemByElementID(9));
                Assert.False(Ui.Field<Control>(feed, "panelNoItems").Visible);
                // The sender's link is drawn into the item (its picture differs from the background somewhere).
                var sender = Ui.Field<AlriTia.Controls.Wall.Tech.HotSpot2>(feed.FindItemByElementID(9), "ownerSpot").InactiveBuffer;
                Assert.Contains(Enumerable.Range(0, sender.Width * sender.Height), i => sender.GetPixel(i % sender.Width, i / sender.Width) != sender.GetPixel(0, 0));
                Ui.Click(Ui.Field<Button>(window, "button24"));
                Assert.Equal(10, feed.Tree.FindTreeItems(item => true).Count);
                Assert.False(Ui.Field<Control>(feed, "panelNoItems").Visible);
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void WorkspaceCreatedInTheManageDialogIsInTheBusinessTreeAndClearRemovesTheTree()
        {
            long category = Tagging.Instance.CreateTagCategory("Regions " + Run, false);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                Select(dialog, "Regions " + Run);
                Button(dialog, "exAddButton1");
                WorkspaceName(dialog, "North " + Run);
                Button(dialog, "exDoneButton1");
                var panel = Ui.Field<Panel>(window, "panel1");

                Ui.Click(Ui.Field<Button>(window, "button1"));
                var picker = Assert.IsType<AlriTia.Controls.Tagging.SmartDataItemsSelection<ITag>>(Assert.Single(panel.Controls.Cast<Control>()));
                List<string> texts = Texts(picker.Tree);
                Assert.Contains("Regions " + Run, texts);
                Assert.Contains("North " + Run, texts);

                Ui.Click(Ui.Field<Button>(window, "button2"));
                Assert.Empty(panel.Controls);
                Ui.Click(Ui.Field<Button>(window, "button2"));
            }
            finally { Close(window, dialog); }
        }

        [Fact]
        public void LoadManageTreeOpensTheManageDialogAndFillsATreeWithTheCategoriesAndBusinessTags()
        {
            TagClass account = Tagging.Instance.CreateTagObject("Globex " + Run, (long)SystemObjects.Accounts, false, "", "", null);
            Testing1 window;
            ManageTagsDialog dialog = Start(out window);
            try
            {
                dialog.Dispose();
                Ui.Click(Ui.Field<Button>(window, "button4"));
                dialog = Ui.OpenForm<ManageTagsDialog>();
                Assert.NotNull(dialog);

                NiceTree4 tree = Assert.IsType<NiceTree4>(Assert.Single(Ui.Field<Panel>(window, "panel1").Controls.Cast<Control>()));
                List<string> texts = Texts(tree);
                Assert.Contains(Tagging.Instance.GetCategoryName((long)SystemObjects.Accounts), texts);
                Assert.Contains("Globex " + Run, texts);
            }
            finally { Close(window, dialog); }
        }
    }

    /// <summary>The tray's menu items as the app server carries them out (AlriTia.Tray.OnClick).</summary>
    [Collection("database")]
    public class TrayTests
    {
        // "Documents Explorer" opens the explorer window (modal), its document list built with its resources.
        [Fact]
        public void DocumentsExplorerOpensTheExplorerWindow()
        {
            string shown = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is AlriTia.Windows.Documents.AllaVelExplorerWindow && f.Visible) { shown = f.Text; f.Close(); break; }
                };
                timer.Start();
                Tray.OnClick(IcotrayCId.mnuExplorer);
            }
            Assert.Equal("AllaVel Documents Explorer", shown);
        }
    }
}
