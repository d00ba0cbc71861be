using System;
using System.Collections.Generic;
using System.IO;
using GardaRia.Talnenor.Installer.Execute;
using Microsoft.Win32;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuariVia.Tests
{
    /// <summary>
    /// The local SQLite store (stubs/SqliteServer, schema by 016's SetupForm) in a temp folder and the web-service
    /// stand-in on 127.0.0.1. ImperaDb and 013's ServiceFactory read their registry values once, so these are set
    /// before first use; every value the product may write (including all of ...\Impera\Settings) is saved first and
    /// restored at the end.
    /// </summary>
    public sealed class StoreFixture : IDisposable
    {
        const string Company = @"Software\GardaRia", Product = Company + @"\Impera", Client = Product + @"\Client",
            Clsid = SavedRegistry.Clsid, SettingsKey = Product + @"\Settings";
        static readonly string[] Values = { "CU|" + Company + "|ServicesHost", "CU|" + Product + "|ImperaDataSource", "CU|" + Product + "|ProductUpdate",
            "CU|" + Clsid + "|CodeBase", "CU|" + Clsid + "|Class", "CU|" + Client + "|ClientUID", "CU|" + Client + "|PrimaryIdentity",
            "CU|" + Client + "|LowerBound", "CU|" + Client + "|UpperBound", "CU|" + Client + "|Registration", "CU|" + Client + "|UserIdentity",
            "LM|" + Client + "|MachineID", "CU|" + SettingsKey + "|*" };
        readonly SavedRegistry saved;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "QuariVia.Tests." + Guid.NewGuid().ToString("N"));
        public readonly ServicesServer.ServicesServer Server = new ServicesServer.ServicesServer();

        public StoreFixture()
        {
            saved = new SavedRegistry(Values);
            Directory.CreateDirectory(Folder);

            Server.Start("http://127.0.0.1:" + SavedRegistry.FreeLoopbackPort() + "/", Path.Combine(Folder, "server"));
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Company, "ServicesHost", Server.Prefix);
            Type factory = Type.GetType("GardaRia.Web.Services.Client.ServiceFactory, GardaRiaWebServicesClient", true);
            Assert.Equal(new Uri(Server.Prefix), factory.GetProperty("ServicesHost").GetValue(factory.GetProperty("Instance").GetValue(null)));
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Client, "ClientUID", Guid.NewGuid().ToString("d"));

            SqliteServer.RemoteSQliteServer.Register(Clsid);
            Talnenor.Installer.Database.Settings.ImperaDataSource = Path.Combine(Folder, "local", "impera.db");
            using (var form = new SetupForm(null)) form.CreateDatabases();
            OpenLocalStore();
            Registration.Client.Assistant.Instance.ClearRegistration();
        }

        // A method of its own: Mono runs ImperaDb's type initializer when the calling method is compiled.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OpenLocalStore() { Assert.True(pelvevio.Impera.ImperaDb.Instance.Svr32.Connected); }

        /// <summary>A row written the way the synchronizer or the shell extension writes it; returns its id.</summary>
        public long Insert(string table, params object[] columnsAndValues)
        {
            long id = DataEngine.Instance.GenerateID();
            var values = new Dictionary<string, object> { { "id", id } };
            for (int i = 0; i < columnsAndValues.Length; i += 2) values[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            Assert.True(DataEngine.Instance.CreateRow(table, values));
            return id;
        }

        /// <summary>The stand-in's live row of the table (its stored text; null when it has none or it is deleted).</summary>
        public string ServerRow(string table, long id)
        {
            return ServerValue("SELECT data FROM rows WHERE tbl = @p0 AND id = @p1 AND deleted = 0", table, id) as string;
        }

        /// <summary>A value of the stand-in's own tables (parameters @p0, @p1 ...).</summary>
        public object ServerValue(string sql, params object[] values)
        {
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(Server.DataFolder, "services.db")))
            using (var cmd = db.CreateCommand())
            {
                db.Open();
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Runs the job as a new user the product's own sign-up registered (the worker's user row), then signs out.</summary>
        public void AsNewUser(string name, Action job)
        {
            string message;
            Assert.True(Assistants.SignupAssistant.Instance.Signup("Ann", "Lee", name + "." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com", "secret", out message), message);
            try { Assistants.General.Instance.ValidateMyUser(); job(); }
            finally { Registration.Client.Assistant.Instance.ClearRegistration(); }
        }

        /// <summary>A raw value of the product's settings key (null when missing).</summary>
        public static string Setting(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(SettingsKey))
                return key == null ? null : key.GetValue(name) as string;
        }

        public void Dispose()
        {
            Server.Stop();
            saved.Restore();
            Talnenor.Installer.Database.Settings.Reset();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("store")]
    public class StoreCollection : ICollectionFixture<StoreFixture> { }
}
