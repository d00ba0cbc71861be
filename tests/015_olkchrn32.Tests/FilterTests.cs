using Xunit;
using static olkchrn32.Tests.AddInTests;

namespace olkchrn32.Tests
{
    /// <summary>The explorer filtered by record ids through a MAPI search folder, and its Clear (jobs Filter and Clear of the host).</summary>
    public class FilterTests
    {
        // The ribbon's Filter (Outlook 2013): the app server's filter window answers with workspace 101; the add-in restricts
        // on the items' PidNameIdWorks, makes a search folder over Inbox with it and shows it: of Inbox, only Offer is in 101.
        [Fact]
        public void FilterShowsOnlyTheItemsWithTheIdsInASearchFolder()
        {
            Assert.Equal("filter: search folder in Inbox, items Offer", Line(Run(true, "--answer-logon", "--version", "15", "--job", "Filter"), "filter").Trim());
        }

        // Clear: the explorer is back on Inbox with all its items, and the search folder is deleted from the store.
        [Fact]
        public void ClearReturnsToTheFolderAndDeletesTheSearchFolder()
        {
            Assert.Equal("clear: Inbox, items Offer|Minutes, search folders 0", Line(Run(true, "--answer-logon", "--version", "15", "--job", "Filter", "--job", "Clear"), "clear").Trim());
        }
    }
}
