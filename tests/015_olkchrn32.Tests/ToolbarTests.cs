using System.Linq;
using Xunit;
using static olkchrn32.Tests.AddInTests;

namespace olkchrn32.Tests
{
    /// <summary>
    /// The Outlook 2007 toolbar "olkchrnbar" and "&amp;Allavel" menu (command-bar controls), the picks in the toolbar's
    /// tag and filter drop-downs (the app server's controls), the explorer's Add to Workspace, and an item's window
    /// closing (Jobs/Toolbar.cs), on a registered station.
    /// </summary>
    public class ToolbarTests
    {
        // In the active explorer: the toolbar's Make Private makes the selected Offer private; the menu's About asks the
        // app server for its about box (E_ABOUT 21) as the ribbon's does; a pick of workspace 101 in the filter drop-down
        // shows the search folder with Offer only; the toolbar's Clear returns to Inbox and deletes the search folder.
        [Fact]
        public void ToolbarAndMenuCommandsReachTheItemTheAppServerAndTheFilter()
        {
            var lines = Run(true, "--answer-logon", "--select", "--job", "Bar", "--bar", "MELDEVO_LOCK", "--bar", "MELDEVO_INF", "--job", "FilterPick", "--job", "Clear")
                .Split('\n').Select(l => l.Trim()).Where(l => !l.StartsWith("mapi")).ToList();
            Assert.Equal("bus: lbxui 21", lines[lines.IndexOf("bar: MELDEVO_INF") - 1]);
            Assert.Contains("sensitivity: Offer 2", lines);
            Assert.Contains("filter-pick: search folder in Inbox, items Offer", lines);
            Assert.Contains("clear: Inbox, items Offer|Minutes, search folders 0", lines);
        }

        // A pick of "Legal" in the tag drop-down for Offer (indexed, in "Finance") links it in the local database and writes
        // both workspaces on the item; renamed in its window, Offer's caption in the local database follows when the window closes.
        [Fact]
        public void TagPickTagsTheItemAndClosingItsWindowResynchronisesIt()
        {
            string output = Run(true, "--answer-logon", "--select", "--job", "Tagged", "--job", "TagPick", "--job", "CloseWindow");
            Assert.Equal("tag-pick: Offer, local DB categories Finance|Legal, item's workspaces 2", Line(output, "tag-pick").Trim());
            Assert.Equal("close-window: local DB caption Offer -> Offer (signed)", Line(output, "close-window").Trim());
        }

        // The toolbar's tag and filter drop-downs stand as panes on the bar's window; a click on the tag drop-down opens it
        // and asks the app server for its tag drop-down control (UIActivate 0x7FFFFFFE of type MsoSearch_TagDropDown 6).
        [Fact]
        public void TagDropDownClickAsksTheAppServerForItsControl()
        {
            string line = Line(Run(true, "--answer-logon", "--select", "--job", "Dropdown"), "dropdown").Trim();
            Assert.StartsWith("dropdown: panes 2 (2 visible); bus TODO 2147483646 6,", line);
            Assert.EndsWith("; open True", line);
        }

        // The explorer ribbon's Add to Workspace (Outlook 2013) asks the app server for its tagging window
        // (E_OPENTAGGINGDIALOG 9) for the selected item: the explorer's window, the mail object id and the item's record id.
        [Fact]
        public void AddToWorkspaceAsksTheAppServerForTheSelectedItem()
        {
            string output = Run(true, "--answer-logon", "--version", "15", "--select", "--job", "Tagged", "--job", "Commands", "--command", "MELDEVO_TAG");
            Assert.Matches("^command: MELDEVO_TAG; bus lbxui 9 [1-9][0-9]* 3312 [1-9][0-9]*$", Line(output, "command").Trim());
        }
    }
}
