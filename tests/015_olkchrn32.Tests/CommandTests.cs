using System.Linq;
using Xunit;

namespace olkchrn32.Tests
{
    /// <summary>The explorer ribbon's commands and state callbacks (Outlook 2013) in the Outlook stand-in (Jobs/Commands.cs).</summary>
    public class CommandTests
    {
        static string Command(string output, string id) => output.Split('\n').FirstOrDefault(l => l.StartsWith("command: " + id + ";"))?.Trim() ?? "";

        static string[] States(string output) => output.Split('\n').Where(l => l.StartsWith("ribbon-state:")).ToArray();

        // About, Activate and Manage go to the app server as its E_ABOUT, E_REGISTER (with the user's name and mail from
        // the Outlook account) and E_MANAGEWORKSPACES requests on the bus.
        [Fact]
        public void AboutActivateAndManageAskTheAppServer()
        {
            string output = AddInTests.Run(true, "--answer-logon", "--version", "15", "--job", "Commands",
                "--command", "MELDEVO_INF", "--command", "MELDEVO_ACTIVATE", "--command", "IDM_MANAGE");
            Assert.Equal("command: MELDEVO_INF; bus lbxui 21", Command(output, "MELDEVO_INF"));
            Assert.Equal("command: MELDEVO_ACTIVATE; bus lbxui 23 Dan dan@example.com", Command(output, "MELDEVO_ACTIVATE"));
            Assert.Equal("command: IDM_MANAGE; bus lbxui 16", Command(output, "IDM_MANAGE"));
        }

        // Run Indexing switches the side bar to its index view.
        [Fact]
        public void RunIndexingShowsTheIndexView()
        {
            Assert.Contains("-> Panel(Frame(CBar(CIndex)))", Command(AddInTests.Run(true, "--answer-logon", "--version", "15", "--job", "Commands", "--command", "IDM_INDEX"), "IDM_INDEX"));
        }

        // Terminate tells the app server and the helpers to shut down, then reloads the module, which binds Outlook's
        // events again (the helpers' windows it closes through user32 do not exist here).
        [Fact]
        public void TerminateReloadsTheModule()
        {
            string line = Command(AddInTests.Run(true, "--answer-logon", "--version", "15", "--job", "Commands", "--command", "MELDEVO_EXIT"), "MELDEVO_EXIT");
            Assert.Contains("bus lbxui 4095 | E_ModuleShutdown", line);
            Assert.Contains("application sinks 1 -> 1", line);
        }

        // Before the add-in is activated every command with a getEnabled callback is disabled; the lock shows "Make Private".
        [Fact]
        public void RibbonIsDisabledBeforeActivation()
        {
            var states = States(AddInTests.Run(false, "--version", "15", "--job", "RibbonState"));
            Assert.Equal(10, states.Count(l => l.Contains(" enabled False ")));
            Assert.DoesNotContain(states, l => l.Contains(" enabled True "));
            Assert.Contains(states, l => l.Trim().StartsWith("ribbon-state: MELDEVO_LOCK ") && l.Trim().EndsWith(" enabled False label Make Private"));
        }

        // Activated on a registered station the commands are enabled; once the selected item is made private, its
        // selection shows "Make Public" with the lock's "on" image.
        [Fact]
        public void RibbonIsEnabledAndTheLockFollowsTheSelectedItem()
        {
            var states = States(AddInTests.Run(true, "--answer-logon", "--version", "15", "--click", "MELDEVO_BAR", "--select", "--click", "MELDEVO_LOCK", "--job", "SelectOffer", "--job", "RibbonState"));
            Assert.Equal(10, states.Count(l => l.Contains(" enabled True ")));
            Assert.Contains("ribbon-state: MELDEVO_LOCK image IMG_LOCK_ON.png 16x16 enabled True label Make Public", states.Select(l => l.Trim()));
        }
    }
}
