using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using GardaRia.Talnenor.Installer.Execute;
using Microsoft.Win32;
using pelvevio.Impera;
using pelvevio.sqlite32;
using Talnenor.Installer.Database;
using Xunit;

namespace pelvevio.Tests
{
    public class LocalDatabaseTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture fixture;
        public LocalDatabaseTests(ServerFixture fixture) { this.fixture = fixture; }

        // CSQliteSvr32 reaches the managed server through the registry setting and does the SQLite work:
        // create (INSERT), select, update, read a field, Eval as COUNT, delete.
        [Fact]
        public void CSQliteSvr32RoundTripsRowsThroughTheReplacement()
        {
            var svr = new CSQliteSvr32();
            Assert.True(svr.Init("pass"));
            Assert.True(svr.Open(Path.Combine(fixture.Folder, "rt.db")));
            Assert.True(svr.SQlExecute("CREATE TABLE [t] ([id] integer, [name] nvarchar, [crdate] datetime)"));
            Assert.True(svr.SQlCreate("t", new Dictionary<string, object> { { "id", 7L }, { "name", "a'b" }, { "crdate", new DateTime(2024, 3, 5, 14, 7, 9) } }));
            var row = svr.SQlSelectRow("t", "*", "[id]=7");
            Assert.Equal(7L, row["id"]);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), row["crdate"]);
            Assert.True(svr.SQlUpdate("t", "[id]=7", new Dictionary<string, object> { { "name", "c" } }));
            Assert.Equal("c", svr.SQlReadField("t", "name", "[id]=7"));
            Assert.Equal(1, svr.Eval("SELECT COUNT(*) FROM [t]"));
            Assert.True(svr.SQlDelete("t", "[id]=7"));
            Assert.Equal(0, svr.SQlSelectTable("SELECT * FROM [t]").Rows.Count);
            Assert.True(svr.Close());
            svr.Release();
        }

        // 011's SqlHelper path: parameterised commands through ImperaDb on the ImperaDataSource database.
        [Fact]
        public void ImperaDbRunsParameterisedCommands()
        {
            Assert.True(ImperaDb.Instance.ExecuteNonQuery(new SqlCommand("CREATE TABLE IF NOT EXISTS [p] ([id] integer, [name] nvarchar)")));
            var insert = new SqlCommand("INSERT INTO [p] ([id],[name]) VALUES (@id, @name)");
            insert.Parameters.AddWithValue("@id", 5L);
            insert.Parameters.AddWithValue("@name", "five");
            Assert.True(ImperaDb.Instance.ExecuteNonQuery(insert));
            var select = new SqlCommand("SELECT [name] FROM [p] WHERE [id] = @id");
            select.Parameters.AddWithValue("@id", 5L);
            Assert.Equal("five", ImperaDb.Instance.ExecuteScalar(select));
        }

        // GenerateId steps the counter in HKCU\Software\GardaRia\Impera\Client\PrimaryIdentity.
        [Fact]
        public void GenerateIdIncrementsTheStoredCounter()
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\GardaRia\Impera\Client", "PrimaryIdentity", "1000041");
            Assert.Equal(1000042L, ImperaDb.Instance.GenerateId(1));
            Assert.Equal(1000052L, ImperaDb.Instance.GenerateId(10));
            Assert.Equal("1000052", Registry.GetValue(@"HKEY_CURRENT_USER\Software\GardaRia\Impera\Client", "PrimaryIdentity", null));
        }

        // SetupForm's work: a database in a fresh folder holding every table and view of the schema, recorded as
        // ImperaDataSource.
        [Fact]
        public void SetupCreatesEverySchemaStructure()
        {
            string path = Path.Combine(fixture.Folder, "fresh", "impera.db");
            Settings.ImperaDataSource = path;
            using (var form = new SetupForm(null)) form.CreateDatabases();
            var svr = new CSQliteSvr32();
            Assert.True(svr.Init("pass") && svr.Open(path));
            foreach (var s in Talnenor.Installer.Database.Structures.Structure.Schema)
                Assert.Equal(1, svr.Eval("SELECT COUNT(*) FROM sqlite_master WHERE type = '" + s.Type.ToLowerInvariant() + "' AND name = '" + s.Name + "'"));
            Assert.True(svr.Close());
            Assert.Equal(path, Settings.ImperaDataSource);
            Settings.ImperaDataSource = Path.Combine(fixture.Folder, "main.db");
        }

        // 002 starts the setup program through 009's SetupDatabases and waits for it (the database file is missing);
        // without a stored registration the program ends at once with exit code 0. A missing program fails.
        [Fact]
        public void SetupDatabasesRunsTheSetupProgram()
        {
            Settings.ImperaDataSource = Path.Combine(fixture.Folder, "missing.db");
            Assert.False(General.SetupDatabases(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing.exe"), true));
            Assert.True(General.SetupDatabases(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TalnenorInstallerExecute.exe"), true));
            Settings.ImperaDataSource = Path.Combine(fixture.Folder, "main.db");
        }

        // The registration gate: without a stored registration Main returns before any setup work (no Office keys).
        [Fact]
        public void MainReturnsAtOnceWhenUnregistered()
        {
            Assert.False(Settings.HasRegistration);
            const string key = @"Software\Microsoft\Office\Outlook\SocialConnector";
            object old = null;
            using (var k = Registry.CurrentUser.OpenSubKey(key, true))
                if (k != null) { old = k.GetValue("RunOSC"); k.DeleteValue("RunOSC", false); }
            typeof(SetupForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "/u:1" } });
            using (var k = Registry.CurrentUser.OpenSubKey(key))
                Assert.Null(k == null ? null : k.GetValue("RunOSC"));
            if (old != null) Registry.SetValue(@"HKEY_CURRENT_USER\" + key, "RunOSC", old);
        }
    }
}
