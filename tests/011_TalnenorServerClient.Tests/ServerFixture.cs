using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using GardaRia.Talnenor.Installer.Execute;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Talnenor.Server.API;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalnenorServerClient.Tests
{
    /// <summary>
    /// Starts the web-service stand-in on a free 127.0.0.1 port and the local SQLite store (the managed server of
    /// stubs/SqliteServer, schema created by 016's SetupForm) in a temp folder. The registry values the product reads
    /// once (ServicesHost for 013's ServiceFactory, CLSID and ImperaDataSource for 017's ImperaDb) are set only until
    /// they are read, every value the product may write is saved, and all are restored at the end.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        const string Company = @"Software\GardaRia", Product = Company + @"\Impera", Client = Product + @"\Client",
            Clsid = SavedRegistry.Clsid;
        static readonly string[] Values = { "CU|" + Company + "|ServicesHost", "CU|" + Product + "|ImperaDataSource", "CU|" + Product + "|ProductUpdate",
            "CU|" + Product + "|NotificationsCheckPoint", "CU|" + Clsid + "|CodeBase", "CU|" + Clsid + "|Class", "CU|" + Client + "|ClientUID",
            "CU|" + Client + "|PrimaryIdentity", "CU|" + Client + "|LowerBound", "CU|" + Client + "|UpperBound", "CU|" + Client + "|Registration",
            "CU|" + Client + "|NotificationsCheckPoint", "CU|" + Client + "|UserIdentity", "LM|" + Client + "|MachineID" };
        readonly SavedRegistry saved;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "TalnenorServerClient.Tests." + Guid.NewGuid().ToString("N"));
        public readonly ServicesServer.ServicesServer Server = new ServicesServer.ServicesServer();
        public readonly string User = "member." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";

        public ServerFixture()
        {
            saved = new SavedRegistry(Values);
            Directory.CreateDirectory(Folder);

            Server.Start("http://127.0.0.1:" + SavedRegistry.FreeLoopbackPort() + "/", Path.Combine(Folder, "server"));
            try
            {
                Registry.SetValue(@"HKEY_CURRENT_USER\" + Company, "ServicesHost", Server.Prefix);
                Type factory = Type.GetType("GardaRia.Web.Services.Client.ServiceFactory, GardaRiaWebServicesClient", true);
                object host = factory.GetProperty("ServicesHost").GetValue(factory.GetProperty("Instance").GetValue(null));
                Assert.Equal(new Uri(Server.Prefix), host);

                SqliteServer.RemoteSQliteServer.Register(Clsid);
                Talnenor.Installer.Database.Settings.ImperaDataSource = Path.Combine(Folder, "local", "impera.db");
                using (var form = new SetupForm(null)) form.CreateDatabases();
                OpenLocalStore();
            }
            finally { saved.Restore(); Talnenor.Installer.Database.Settings.Reset(); }

            // The station's client UID, as the program's start-up gives it to every request.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Client, "ClientUID", Guid.NewGuid().ToString("d"));
            DataRequestArgs.Default.Client = Registration.Client.LocalClient.Instance.ClientUID;
            DataRequestArgs.Default.User = User;
        }

        // A method of its own: Mono runs ImperaDb's type initializer when the calling method is compiled.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OpenLocalStore() { Assert.True(pelvevio.Impera.ImperaDb.Instance.Svr32.Connected); }

        /// <summary>
        /// Stands for 002's validation bridge (ExchangeEvents.ValidateItem; 002 is not in the build): it raises no
        /// objection to the items 011 sends. Without a handler 011 sends nothing.
        /// </summary>
        public static void Accept(object sender, Talnenor.Server.Client.Exchange.ValidateItemEventArgs e) { }

        /// <summary>
        /// The signed-in user as the program's start-up gives it to 011 (General.LocalUser/LocalUserID), with the
        /// user's row in the local people table.
        /// </summary>
        public void LocalUser()
        {
            if (Talnenor.Server.Client.General.LocalUserID > 0) return;
            long id = 7000000000L + new Random().Next(1, int.MaxValue);
            Assert.True(Talnenor.Server.Client.Helpers.SqlHelper.InsertRow("people", new Dictionary<string, object> {
                { "id", id }, { "email", User }, { "name", "Test Member" }, { "deleted", 0 } }));
            Talnenor.Server.Client.General.LocalUserID = id;
            Talnenor.Server.Client.General.LocalUser = User;
        }

        /// <summary>Reads the stand-in's store (what the server holds).</summary>
        public object Scalar(string sql, params object[] args)
        {
            using (var c = new SqliteConnection("Data Source=" + Path.Combine(Server.DataFolder, "services.db")))
            {
                c.Open();
                using (var cmd = new SqliteCommand(sql, c))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>Another station writes a row on the server (Collaboration ExecuteWriteCommand, insert).</summary>
        public void InsertAsOtherStation(string table, string row)
        {
            System.Xml.Linq.XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", g = "http://www.gardaria.com/";
            var envelope = new System.Xml.Linq.XElement(soap + "Envelope", new System.Xml.Linq.XElement(soap + "Body",
                new System.Xml.Linq.XElement(g + "ExecuteWriteCommand", new System.Xml.Linq.XElement(g + "e",
                    new System.Xml.Linq.XElement(g + "Args", new System.Xml.Linq.XElement(g + "Client", Guid.NewGuid().ToString("d")),
                        new System.Xml.Linq.XElement(g + "User", "other@example.com"), new System.Xml.Linq.XElement(g + "Version", General.Version)),
                    new System.Xml.Linq.XElement(g + "Function", 16), new System.Xml.Linq.XElement(g + "Table", table),
                    new System.Xml.Linq.XElement(g + "Values", new System.Xml.Linq.XElement(g + "string", row))))));
            using (var web = new WebClient())
            {
                web.Headers["Content-Type"] = "text/xml; charset=utf-8";
                web.Headers["SOAPAction"] = "\"http://www.gardaria.com/Collaboration/ExecuteWriteCommand\"";
                string answer = web.UploadString(Server.Prefix + "Collaboration.svc", envelope.ToString());
                Assert.Contains("<AffectedRows>1</AffectedRows>", answer);
            }
        }

        /// <summary>A row of a server table as the stand-in holds it (null when there is none).</summary>
        public DataValueCollection ServerRow(string table, long id)
        {
            var data = Scalar("SELECT data FROM rows WHERE tbl = @p0 AND id = @p1", table, id) as string;
            return data == null ? null : DataValueCollection.FromString(data, General.TimeZone);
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

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
