using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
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
        public const string ClsidKey = @"Software\GardaRia\Impera\CLSID\{B0175150-0991-49C4-A9A0-B6993756FE20}";
        readonly List<Tuple<string, string, object>> saved = new List<Tuple<string, string, object>>();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pelvevio.Tests." + Guid.NewGuid().ToString("N"));

        public ServerFixture()
        {
            foreach (var v in new[] { ClsidKey + "|CodeBase", ClsidKey + "|Class", @"Software\GardaRia\Impera|ImperaDataSource",
                @"Software\GardaRia\Impera|ProductUpdate", @"Software\GardaRia\Impera\Client|PrimaryIdentity" })
            {
                string[] p = v.Split('|');
                using (var key = Registry.CurrentUser.OpenSubKey(p[0]))
                    saved.Add(Tuple.Create(p[0], p[1], key == null ? null : key.GetValue(p[1])));
            }
            Directory.CreateDirectory(Folder);
            SqliteServer.RemoteSQliteServer.Register(ClsidKey);
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\GardaRia\Impera"))
                key.SetValue("ImperaDataSource", Path.Combine(Folder, "main.db"));
            Talnenor.Installer.Database.Settings.Reset();
        }

        public void Dispose()
        {
            foreach (var v in saved)
                using (var key = Registry.CurrentUser.CreateSubKey(v.Item1))
                    if (v.Item3 == null) key.DeleteValue(v.Item2, false); else key.SetValue(v.Item2, v.Item3);
            using (var key = Registry.CurrentUser.OpenSubKey(ClsidKey))
                if (key.ValueCount == 0) Registry.CurrentUser.DeleteSubKeyTree(@"Software\GardaRia\Impera\CLSID");
            Talnenor.Installer.Database.Settings.Reset();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
