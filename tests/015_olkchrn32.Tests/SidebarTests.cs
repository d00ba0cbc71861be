using Xunit;

namespace olkchrn32.Tests
{
    public class SidebarTests
    {
        // Outlook 2013: the ribbon's "Allavel Bar" shows the side bar as the explorer's task pane (made from Office's
        // task-pane factory, docked right at the width the add-in gives it) with the side bar's frame filling it; a
        // second click hides it.
        [Fact]
        public void AllavelBarTogglesTheExplorersTaskPane()
        {
            string output = AddInTests.Run(true, "--answer-logon", "--version", "15", "--click", "MELDEVO_BAR", "--job", "Sidebar", "--job", "Commands", "--command", "MELDEVO_BAR");
            Assert.Equal("sidebar: task pane shown Right, width 256, holding Frame (Fill) with CBar", AddInTests.Line(output, "sidebar").Trim());
            Assert.Contains("; shown Panel(Frame(CBar)) -> ;", AddInTests.Line(output, "command"));
        }
    }
}
