using System.Diagnostics;
using Microsoft.Win32;

namespace Talnenor.Installer.Database
{
    public static class General
    {
        /// <summary>ProgID under which the product's Outlook add-in (olkchrn32) is registered with Office.</summary>
        public const string OutlookAddinProgId = "olkchrn32.Connect";

        /// <summary>
        /// Runs the setup program (016) for the stored user and waits for it, unless the database exists and was set
        /// up for the installed product version. True when the setup ended with exit code 0; the caller then has the
        /// database path the setup used.
        /// </summary>
        public static bool SetupDatabases(string setupDbExePath, bool isInLiveDox)
        {
            Settings.Reset();
            if (Settings.ProductUpdate == Settings.ProductVersion && Helpers.FileHelper.FileExists(Settings.ImperaDataSource)) return true;
            if (!Helpers.FileHelper.FileExists(setupDbExePath)) return false;
            var info = new ProcessStartInfo(setupDbExePath, "/u:" + Settings.UserIdentity)
            {
                UseShellExecute = false,
                WindowStyle = isInLiveDox ? ProcessWindowStyle.Normal : ProcessWindowStyle.Minimized
            };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Settings.Reset();
                if (0 != process.ExitCode) return false;
                // A process that read the value before the setup wrote it may still see it empty: keep the setup's path.
                if (string.IsNullOrEmpty(Settings.ImperaDataSource)) Settings.ImperaDataSource = Settings.TalnenorDataSource;
                return true;
            }
        }

        /// <summary>True when the database was not yet set up for the installed product version.</summary>
        public static bool BeginNewRevision()
        {
            Settings.Reset();
            return Settings.ProductUpdate != Settings.ProductVersion;
        }

        /// <summary>Turns off the Outlook Social Connector for the current user (RunOSC = 0).</summary>
        public static void DisableMicrosoftOutlookSocialConnector()
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\SocialConnector"))
                k.SetValue("RunOSC", 0, RegistryValueKind.DWord);
        }

        /// <summary>Sets the Office LoadBehavior of the product's Outlook add-in for the current user.</summary>
        public static void UpdateOfficeExtensibilityLoadBehavior(int loadBehavior)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\Addins\" + OutlookAddinProgId))
                k.SetValue("LoadBehavior", loadBehavior, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Makes sure the product's user keys exist and marks the database setup as pending (ProductUpdate cleared);
        /// the setup sets ProductUpdate again when it has finished.
        /// </summary>
        public static void ResetUserRegistry()
        {
            Registry.CurrentUser.CreateSubKey(Settings.ClientKeyName).Close();
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Settings.KeyName))
                k.DeleteValue("ProductUpdate", false);
            Settings.Reset();
        }
    }
}
