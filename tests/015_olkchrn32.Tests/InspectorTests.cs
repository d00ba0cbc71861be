using System.Linq;
using Xunit;

namespace olkchrn32.Tests
{
    /// <summary>An item opened in its own window (Outlook 2013 stand-in, registered station): the category pane, the window's commands, send.</summary>
    public class InspectorTests
    {
        static string Run(params string[] args) => AddInTests.Run(true, new[] { "--answer-logon", "--version", "15" }.Concat(args).ToArray());

        // Sent from its window, the item's Send event reaches the module, which synchronises the item into the local database.
        [Fact]
        public void SendFromTheWindowPutsTheItemInTheLocalDatabase()
        {
            Assert.Equal("send: Offer, cancelled False, local DB had not, has it", AddInTests.Line(Run(), "send").Trim());
        }

        // The window of an item in the workspace "Finance" gets the category pane showing it; a click on it removes the tag.
        [Fact]
        public void CategoryPaneShowsTheItemsTagsAndAClickRemovesOne()
        {
            string output = Run("--job", "Tagged", "--untag");
            Assert.EndsWith("categories Finance", AddInTests.Line(output, "inspector").Trim());
            Assert.Equal("untag: Offer, local DB categories", AddInTests.Line(output, "untag").Trim());
        }

        // The window's ribbon: Make Private sets the item's sensitivity; Add to Workspace, Add Document, Make Topic and Open
        // Topic ask the app server for the item (E_OPENTAGGINGDIALOG 9, E_OPENATTACHMENTDIALOG 10, E_MAKETOPIC 11, E_OPENTOPIC 12).
        [Fact]
        public void WindowCommandsReachTheItemAndTheAppServer()
        {
            var commands = new[] { "MELDEVO_LOCK", "MELDEVO_TAG", "MELDEVO_ATTACH7", "MELDEVO_MAKETAG", "MELDEVO_TOPIC" };
            var lines = Run(new[] { "--job", "Tagged" }.Concat(commands.SelectMany(c => new[] { "--inspector-click", c })).ToArray())
                .Split('\n').Where(l => !l.StartsWith("mapi")).ToList();
            Assert.Contains("inspector click: MELDEVO_LOCK, sensitivity 2", lines);
            for (int i = 1; i < commands.Length; i++)
                Assert.Equal("bus: lbxui " + (8 + i), lines[lines.IndexOf("inspector click: " + commands[i] + ", sensitivity 2") - 1]);
        }
    }
}
