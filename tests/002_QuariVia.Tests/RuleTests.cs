using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;
using QuariVia.Data;
using QuariVia.Drivers;
using Xunit;

namespace QuariVia.Tests
{
    /// <summary>The rules, branches and error paths the jobs rest on.</summary>
    [Collection("store")]
    public class RuleTests
    {
        readonly StoreFixture f;
        public RuleTests(StoreFixture fixture) { f = fixture; }

        // Only the server's sign-up and login register the station (and only then does the server client get a user);
        // the database counts as operational only then, every failed check clears ProductUpdate, and a sign-out
        // drops the validation.
        [Fact]
        public void RegistrationGatesTheDatabaseAndComesOnlyFromSignupAndLogin()
        {
            string email = "ann." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com", message;
            Registration.Client.Assistant.Instance.ClearRegistration();
            try
            {
                GardaRia.Utils.Registry.SetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName, "ProductUpdate", "7");
                Assert.False(RegistrationAssistant.Instance.IsRegistered);
                Assert.Equal(0, RegistrationAssistant.Instance.MyUserID);
                Assert.False(ImperaDatabaseOperator.Instance.IsDatabaseOperational);
                Assert.Equal("", GardaRia.Utils.Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName, "ProductUpdate"));

                Assert.False(SignupAssistant.Instance.Login(email, "secret", out message));
                Assert.True(SignupAssistant.Instance.Signup("Ann", "Lee", email, "secret", out message), message);
                Assert.True(RegistrationAssistant.Instance.IsRegistered, GardaRia.Utils.Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName + "\\Client", "Registration"));
                Assert.Equal(email, RegistrationAssistant.Instance.RegisterUserID);
                Assert.True(RegistrationAssistant.Instance.MyUserID > 0);
                // The server client now speaks for this user, and the database setup gets the user's identity.
                Assert.NotNull(Talnenor.Server.Client.Services.Instance.Statistics);
                Assert.Equal(RegistrationAssistant.Instance.MyUserID, Talnenor.Server.Client.General.LocalUserID);
                Assert.Equal(email, Talnenor.Server.API.DataRequestArgs.Default.User);
                Assert.Equal(RegistrationAssistant.Instance.MyUserID.ToString(), Talnenor.Installer.Database.Settings.UserIdentity);
                Assert.True(File.Exists(Configurations.ApplicationPath.SetupDbAppPath), Configurations.ApplicationPath.SetupDbAppPath);
                Assert.True(ImperaDatabaseOperator.Instance.IsDatabaseOperational, Configuration.TerminationReason);

                SignupAssistant.Instance.Logout();
                Assert.False(RegistrationAssistant.Instance.IsRegistered);
                Assert.False(ImperaDatabaseOperator.Instance.IsDatabaseOperational);
            }
            finally { Registration.Client.Assistant.Instance.ClearRegistration(); }
        }

        // Each login takes the station's identity range from the server; logging in again goes on counting from the
        // station's last id instead of handing out its ids a second time.
        [Fact]
        public void LoginAgainGoesOnCountingFromTheStationsLastID()
        {
            string email = "ids." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com", message;
            Assert.True(SignupAssistant.Instance.Signup("Ann", "Lee", email, "secret", out message), message);
            try
            {
                long first = DataEngine.Instance.GenerateID();
                Assert.InRange(first, Registration.Client.LocalIdentity.Instance.LowerBound.Value, Registration.Client.LocalIdentity.Instance.UpperBound.Value);
                SignupAssistant.Instance.Logout();
                Assert.True(SignupAssistant.Instance.Login(email, "secret", out message), message);
                Assert.True(DataEngine.Instance.GenerateID() > first);
            }
            finally { Registration.Client.Assistant.Instance.ClearRegistration(); }
        }

        [Fact]
        public void ElementsFactoryGivesNullForWhatNoRowOrKindDescribes()
        {
            long noUid = f.Insert("documents", "objectid", 3105L, "name", "draft.docx");
            long mail = f.Insert("contentitems", "objectid", 3312L, "caption", "Hi", "threadid", 0L);
            var factory = ElementsFactory.Instance;
            Assert.Null(factory.GenerateElement(3105, noUid));          // documents need a UID
            Assert.Null(factory.GenerateElement(123456, mail));         // no such object kind
            Assert.Null(factory.GenerateElement(3312, mail + 999999));  // no such row
            Assert.Null(factory.GenerateContentItem(0, mail));          // reported, not thrown
            Assert.Null(factory.GenerateContact(mail + 999999));
        }

        // Tagging links an item (and again after an untag), and members of a workspace become exactly the people given.
        [Fact]
        public void TaggingLinksItemsAndSetsWorkspaceMembers()
        {
            long ann = f.Insert("people", "email", "ann@example.com", "name", "Ann", "deleted", 0);
            long bob = f.Insert("people", "email", "bob@example.com", "name", "Bob", "deleted", 0);
            long mail = f.Insert("contentitems", "objectid", 3312L, "caption", "Plan", "threadid", 0L);
            var ws = Tagging.Instance.CreateWorkspaceObject("Launch", 3708, "", new List<long> { ann }, false);

            Assert.True(Tagging.Instance.Tag(3312, mail, ws.ID, null));
            Assert.Contains(Tagging.Instance.GetTagsOf(mail, 3312), t => t.ID == ws.ID);
            Assert.True(Tagging.Instance.UnTag(3312, mail, ws));
            Assert.DoesNotContain(Tagging.Instance.GetTagsOf(mail, 3312), t => t.ID == ws.ID);
            Assert.True(Tagging.Instance.Tag(3312, mail, ws));
            Assert.True(Tagging.Instance.AlreadyShared(mail, ws.ID));

            Assert.Equal(new[] { ann }, Tagging.Instance.GetMembers(ws.ID).Select(c => c.ID));
            Assert.True(Tagging.Instance.ModifyMembers(new List<IShareWith> { ElementsFactory.Instance.GenerateContact(bob) }, ws));
            Assert.Equal(new[] { bob }, Tagging.Instance.GetMembers(ws.ID).Select(c => c.ID));
            Assert.False(Tagging.Instance.Tag(3312, mail, 0L, null));
        }

        [Fact]
        public void StatisticsDisabledCountsNothing()
        {
            try
            {
                Configuration.Instance.EnableStatistics = false;
                Statistics.Instance.RecordActionOLD(Statistics.RecordedActionENUM.UI_FilteringWall);
                Assert.Equal(0, Statistics.Instance.GetCurrentCount(Statistics.RecordedActionENUM.UI_FilteringWall));
                Assert.False(Statistics.Instance.CommandDone((long)Statistics.RecordedActionENUM.UI_FilteringWall));
            }
            finally { Configuration.Instance.EnableStatistics = true; }
        }

        // Commands on a space that is not stored, or while shell communication is suspended, do nothing.
        [Fact]
        public void ShellCommandsNeedAStoredSpaceAndNoSuspension()
        {
            string file = Path.Combine(f.Folder, "notes.txt");
            File.WriteAllText(file, "x");
            long doc = f.Insert("documents", "objectid", 3105L, "uid", "n1", "rootuid", "n1", "name", "notes.txt");
            long space = f.Insert("CollaborationSpaces", "ImperaID", doc, "ImperaType", 1, "location", file);

            Assert.False(ShellFilesManager.Instance.ExecuteCommand(ShellEventType.Share1, space + 999999, true));
            try
            {
                Configuration.Instance.SuspendShellCommunicationRecieved = true;
                Assert.False(ShellFilesManager.Instance.ExecuteCommand(ShellEventType.Share1, space, true));
                Assert.Null(ElementsFactory.Instance.GenerateShadowWorkspace(doc));
            }
            finally { Configuration.Instance.SuspendShellCommunicationRecieved = false; }
        }

        // A password is kept only with a user name; a disabled account is not defined; a nameless one is refused.
        [Fact]
        public void AccountsKeepAPasswordOnlyWithAUserName()
        {
            string name = "Drive" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var account = new DriverAccountInfo(name) { Password = "secret" };
            Assert.Equal("", StoreFixture.Setting(name + "Password"));
            Assert.Equal("", account.Password);
            account.UserName = "ann";
            account.Password = "secret";
            Assert.True(account.IsDefined);
            account.Disabled = true;
            Assert.False(new DriverAccountInfo(name).IsDefined);
            Assert.Throws<ArgumentNullException>(() => new DriverAccountInfo(""));
        }
    }
}
