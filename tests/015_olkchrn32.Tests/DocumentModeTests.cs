using System.Text.RegularExpressions;
using Xunit;

namespace olkchrn32.Tests
{
    /// <summary>The add-in in document mode, in the Word stand-in (stubs/WordHost, a process named WINWORD).</summary>
    public class DocumentModeTests
    {
        // On a registered station Word 2013 opens a document, the user connects it in the side bar (E_DOCCONNECT), saves
        // and closes it: the add-in adds no menu to Word's ribbon-era command bars, gives the document its UUID property,
        // synchronises it into the local database (its Documents row under that UUID) and on close tells the app server
        // of the document, with its ids and the UUID read back from the saved file (E_DOCCLOSE).
        [Fact]
        public void OpenConnectSaveCloseGivesTheDocumentItsUuidAndSynchronisesIt()
        {
            string output = AddInTests.Run("stubs/WordHost/bin/Debug/WINWORD.exe", true, "--connect", "--version", "15");
            Assert.Equal("startup: menu bar", AddInTests.Line(output, "startup").Trim());
            string uuid = Regex.Match(AddInTests.Line(output, "save"), "UUID (\\S+),").Groups[1].Value;
            Assert.Matches("^[0-9a-f-]{36}-[0-9]{8}$", uuid);
            Assert.Matches("local DB Documents [1-9][0-9]* uuid " + uuid, AddInTests.Line(output, "save"));
            Assert.Matches("lbxui 19 [1-9][0-9]* [1-9][0-9]* \\S+Offer.docx " + uuid, AddInTests.Line(output, "close"));
        }
    }
}
