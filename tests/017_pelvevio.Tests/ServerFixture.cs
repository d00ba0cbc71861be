using System;
using System.IO;
using Microsoft.Win32;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pelvevio.Tests
{
    /// <summary>
    /// Points 017 at the managed SQLite server (HKCU ...\Impera\CLSID\{B0175150-...}) and ImperaDataSource at a temp
    /// file before ImperaDb is first used; restores every registry value it touched and deletes its files.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string ClsidKey = SavedRegistry.Clsid;
        readonly SavedRegistry saved;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pelvevio.Tests." + Guid.NewGuid().ToString("N"));

        public ServerFixture()
        {
            saved = new SavedRegistry("CU|" + ClsidKey + "|CodeBase", "CU|" + ClsidKey + "|Class", @"CU|Software\GardaRia\Impera|ImperaDataSource",
                @"CU|Software\GardaRia\Impera|ProductUpdate", @"CU|Software\GardaRia\Impera\Client|PrimaryIdentity");
            Directory.CreateDirectory(Folder);
            SqliteServer.RemoteSQliteServer.Register(ClsidKey);
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\GardaRia\Impera"))
                key.SetValue("ImperaDataSource", Path.Combine(Folder, "main.db"));
            Talnenor.Installer.Database.Settings.Reset();
        }

        public void Dispose()
        {
            saved.Restore();
            Talnenor.Installer.Database.Settings.Reset();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
