using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GardaRia.Talnenor.Installer.Execute;
using lbxutl32.Remote;
using Microsoft.Win32;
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
        const string ClsidKey = @"Software\GardaRia\Impera\CLSID\{B0175150-0991-49C4-A9A0-B6993756FE20}";
        readonly List<Tuple<string, string, object>> saved = new List<Tuple<string, string, object>>();
        readonly string folder = Path.Combine(Path.GetTempPath(), "lbxutl32.Tests." + Guid.NewGuid().ToString("N"));
        internal readonly FakeStore Store = new FakeStore();

        public StoreFixture()
        {
            foreach (var v in new[] { ClsidKey + "|CodeBase", ClsidKey + "|Class", @"Software\GardaRia\Impera|ImperaDataSource",
                @"Software\GardaRia\Impera|ProductUpdate", @"Software\GardaRia\Impera\Client|PrimaryIdentity" })
            {
                string[] p = v.Split('|');
                using (var key = Registry.CurrentUser.OpenSubKey(p[0]))
                    saved.Add(Tuple.Create(p[0], p[1], key == null ? null : key.GetValue(p[1])));
            }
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
            foreach (var v in saved)
                using (var key = Registry.CurrentUser.CreateSubKey(v.Item1))
                    if (v.Item3 == null) key.DeleteValue(v.Item2, false); else key.SetValue(v.Item2, v.Item3);
            using (var key = Registry.CurrentUser.OpenSubKey(ClsidKey))
                if (key.ValueCount == 0) Registry.CurrentUser.DeleteSubKeyTree(@"Software\GardaRia\Impera\CLSID");
            Talnenor.Installer.Database.Settings.Reset();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
