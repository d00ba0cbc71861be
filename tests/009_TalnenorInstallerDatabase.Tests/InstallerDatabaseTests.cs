using System;
using Microsoft.Win32;
using Talnenor.Installer.Database;
using Talnenor.Installer.Database.Helpers;
using Xunit;

namespace TalnenorInstallerDatabase.Tests
{
    public class InstallerDatabaseTests
    {
        // 016 Main takes the user identity from its /u:<id> argument.
        [Fact]
        public void ReadsUserIdentityFromArguments()
        {
            Assert.Equal("1234", ProcessHelper.GetUserIdentityFromArgs(new[] { "-x", "/U:1234" }));
            Assert.Null(ProcessHelper.GetUserIdentityFromArgs(new[] { "/u:" }));
        }

        // Settings write to and read from HKCU\Software\GardaRia\Impera\Client (cached until Reset).
        [Fact]
        public void UserIdentityRoundTripsThroughTheRegistry()
        {
            object old = Registry.GetValue(@"HKEY_CURRENT_USER\Software\GardaRia\Impera\Client", "UserIdentity", null);
            string id = Guid.NewGuid().ToString("N");
            try
            {
                Settings.UserIdentity = id;
                Settings.Reset();
                Assert.Equal(id, Settings.UserIdentity);
                Assert.Equal(id, Registry.GetValue(@"HKEY_CURRENT_USER\Software\GardaRia\Impera\Client", "UserIdentity", null));
            }
            finally
            {
                using (var key = Registry.CurrentUser.CreateSubKey(Settings.ClientKeyName))
                    if (old == null) key.DeleteValue("UserIdentity", false); else key.SetValue("UserIdentity", old);
                Settings.Reset();
            }
        }
    }
}
