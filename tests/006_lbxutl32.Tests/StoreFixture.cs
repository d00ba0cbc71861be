using System;
using System.IO;
using System.Windows.Forms;
using GardaRia.Talnenor.Installer.Execute;
using lbxutl32.Remote;
using Tests.Shared;
using veltatra.MAPI;
using veltatra.Windows.Remote;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lbxutl32.Tests
{
    [CollectionDefinition("store")]
    public class StoreCollection : ICollectionFixture<StoreFixture> { }

    /// <summary>
    /// The add-in's process: the managed SQLite server registered for 017 (HKCU ...\Impera\CLSID\{B0175150-...}) over a
    /// fresh database made by the setup program, the in-memory message store as the MAPI session, the command table
    /// bound as in Outlook. Restores every registry value it touched and deletes its files.
    /// </summary>
    public sealed class StoreFixture : IDisposable
    {
        const string ClsidKey = SavedRegistry.Clsid;
        readonly SavedRegistry saved;
        readonly string folder = Path.Combine(Path.GetTempPath(), "lbxutl32.Tests." + Guid.NewGuid().ToString("N"));
        internal readonly FakeStore Store = new FakeStore();

        public StoreFixture()
        {
            saved = new SavedRegistry("CU|" + ClsidKey + "|CodeBase", "CU|" + ClsidKey + "|Class", @"CU|Software\GardaRia\Impera|ImperaDataSource",
                @"CU|Software\GardaRia\Impera|ProductUpdate", @"CU|Software\GardaRia\Impera\Client|PrimaryIdentity");
            Directory.CreateDirectory(folder);
            SqliteServer.RemoteSQliteServer.Register(ClsidKey);
            Talnenor.Installer.Database.Settings.ImperaDataSource = Path.Combine(folder, "main.db");
            using (var form = new SetupForm(null)) form.CreateDatabases();
            typeof(MAPISUPPORT).GetProperty("Support").SetValue(MAPISUPPORT.Session, Store.Support);
            LocalServer32.BindLocalServer32(LSENVIRONMENT.OUTLOOK);
            Assert.NotEqual(IntPtr.Zero, CCHRNClient.Window.Handle);
        }

        /// <summary>Runs the message loop until the condition holds (at most 10 s).</summary>
        internal static bool Pump(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return done();
        }

        public void Dispose()
        {
            typeof(MAPISUPPORT).GetProperty("Support").SetValue(MAPISUPPORT.Session, null);
            saved.Restore();
            Talnenor.Installer.Database.Settings.Reset();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
