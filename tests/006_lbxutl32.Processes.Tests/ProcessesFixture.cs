using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lbxutl32.Processes.Tests
{
    /// <summary>
    /// The stand-ins the three programs need: the event hub (stubs/EventHub), the web-service server (stubs/ServicesServer)
    /// on free 127.0.0.1 ports, and the SQLite server registered with its store in a temp folder. The programs (lbxex,
    /// which starts lbxtray and lbxworker) run as processes
    /// from this folder under Mono; every one still running is killed at the end, the registry values restored and the
    /// temp folder deleted.
    /// </summary>
    public sealed class ProcessesFixture : IDisposable
    {
        public const string Company = @"Software\GardaRia", Product = Company + @"\Impera", Client = Product + @"\Client",
            Clsid = SavedRegistry.Clsid;
        static readonly string[] Values = { "CU|" + Company + "|ServicesHost", "CU|" + Product + "|ImperaDataSource", "CU|" + Product + "|ProductUpdate",
            "CU|" + Product + "|EventHub", "CU|" + Product + "|NotificationsCheckPoint", "CU|" + Clsid + "|CodeBase", "CU|" + Clsid + "|Class",
            "CU|" + Client + "|ClientUID", "CU|" + Client + "|PrimaryIdentity", "CU|" + Client + "|LowerBound", "CU|" + Client + "|UpperBound",
            "CU|" + Client + "|Registration", "CU|" + Client + "|NotificationsCheckPoint", "CU|" + Client + "|UserIdentity", "LM|" + Client + "|MachineID",
            "CU|" + Product + "|TerminateWorker01", "CU|" + Product + "|TerminateWorker02", "CU|" + Product + "|TerminateWorker03" };
        public static readonly string[] Programs = { "lbxex.exe", "lbxtray.exe", "lbxworker.exe", "TalnenorInstallerExecute.exe" };
        readonly SavedRegistry saved;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "lbxutl32.Processes.Tests." + Guid.NewGuid().ToString("N"));
        public readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly ServicesServer.ServicesServer Server = new ServicesServer.ServicesServer();
        public readonly EventHub.EventHub Hub = new EventHub.EventHub();
        public string Database { get { return Path.Combine(Folder, "local", "impera.db"); } }

        public ProcessesFixture()
        {
            saved = new SavedRegistry(Values);
            Directory.CreateDirectory(Folder);

            Server.Start("http://127.0.0.1:" + SavedRegistry.FreeLoopbackPort() + "/", Path.Combine(Folder, "server"));
            SqliteServer.RemoteSQliteServer.Register(Clsid);
            // The programs load the server from this folder (the test assembly's own location may be a shadow copy).
            using (var key = Registry.CurrentUser.CreateSubKey(Clsid)) key.SetValue("CodeBase", Path.Combine(Bin, "SqliteServer.exe"));
            using (var key = Registry.CurrentUser.CreateSubKey(Company)) { key.SetValue("ServicesHost", Server.Prefix); key.Flush(); }
            using (var key = Registry.CurrentUser.CreateSubKey(Product))
            {
                key.SetValue("EventHub", Hub.Address);
                key.SetValue("ImperaDataSource", Database);
                foreach (string n in new[] { "ProductUpdate", "TerminateWorker01", "TerminateWorker02", "TerminateWorker03" }) key.DeleteValue(n, false);
                key.Flush();
            }
            using (var key = Registry.CurrentUser.OpenSubKey(Clsid)) key.Flush();
        }

        /// <summary>Starts a program of this folder under Mono as the README does.</summary>
        public Process Start(string program, string args = "")
        {
            var info = new ProcessStartInfo("mono", "'" + Path.Combine(Bin, program) + "' " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
            var p = Process.Start(info);
            string log = Path.Combine(Folder, program + ".log");
            DataReceivedEventHandler write = (s, e) => { if (e.Data != null) lock (saved) File.AppendAllText(log, e.Data + "\n"); };
            p.OutputDataReceived += write;
            p.ErrorDataReceived += write;
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>Ids of the running processes of a program of this folder (however they were started).</summary>
        public int[] Running(string program)
        {
            string path = Path.Combine(Bin, program);
            var ids = new List<int>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int id;
                if (!int.TryParse(Path.GetFileName(dir), out id) || id == Process.GetCurrentProcess().Id) continue;
                try { if (File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0').Any(a => a == path)) ids.Add(id); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return ids.ToArray();
        }

        /// <summary>Names of the top-level windows on the display (the programs' form titles), read through Xlib.</summary>
        public string[] Windows()
        {
            var names = new List<string>();
            IntPtr display = XOpenDisplay(IntPtr.Zero), root, parent, children;
            int count;
            if (display == IntPtr.Zero) return names.ToArray();
            try
            {
                if (XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count) == 0) return names.ToArray();
                for (int i = 0; i < count; i++)
                {
                    IntPtr name;
                    if (XFetchName(display, Marshal.ReadIntPtr(children, i * IntPtr.Size), out name) != 0 && name != IntPtr.Zero)
                    {
                        names.Add(Marshal.PtrToStringAnsi(name));
                        XFree(name);
                    }
                }
                if (children != IntPtr.Zero) XFree(children);
            }
            finally { XCloseDisplay(display); }
            return names.ToArray();
        }

        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11")] static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
        [DllImport("libX11")] static extern int XFree(IntPtr data);

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(250))
                if (condition()) return true;
            return condition();
        }

        public void StopPrograms()
        {
            foreach (string program in Programs)
                foreach (int id in Running(program))
                    try { Process.GetProcessById(id).Kill(); } catch (ArgumentException) { } catch (InvalidOperationException) { }
            WaitFor(() => Programs.All(p => Running(p).Length == 0), 10);
        }

        /// <summary>(Re)starts the app server and waits for the tray it starts.</summary>
        public void StartAppServer()
        {
            StopPrograms();
            Start("lbxex.exe");
            Assert.True(WaitFor(() => Running("lbxtray.exe").Length > 0, 60), "lbxex did not start lbxtray");
        }

        /// <summary>Signs up a new member through the product's own flow when the station is not registered, and has
        /// the app server running with its worker.</summary>
        public void Registered()
        {
            if (!QuariVia.Assistants.RegistrationAssistant.Instance.IsRegistered) SignUp();
            if (Running("lbxworker.exe").Length == 0) StartAppServer();
            Assert.True(WaitFor(() => Running("lbxworker.exe").Length > 0, 90), "lbxex did not start lbxworker");
        }

        /// <summary>Sign-up through SignupAssistant (011's SignupService, the server stand-in), which stores the registration
        /// (the app server then has the user's local store set up when it starts).</summary>
        public void SignUp()
        {
            string message, mail = "member." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            Assert.True(QuariVia.Assistants.SignupAssistant.Instance.Signup("Ann", "Lee", mail, "secret", out message), message);
            Flush();
        }

        /// <summary>Another station writes a row on the server (Collaboration ExecuteWriteCommand, insert).</summary>
        public void InsertAsOtherStation(string table, string row)
        {
            System.Xml.Linq.XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", g = "http://www.gardaria.com/";
            var envelope = new System.Xml.Linq.XElement(soap + "Envelope", new System.Xml.Linq.XElement(soap + "Body",
                new System.Xml.Linq.XElement(g + "ExecuteWriteCommand", new System.Xml.Linq.XElement(g + "e",
                    new System.Xml.Linq.XElement(g + "Args", new System.Xml.Linq.XElement(g + "Client", Guid.NewGuid().ToString("d")),
                        new System.Xml.Linq.XElement(g + "User", "other@example.com"), new System.Xml.Linq.XElement(g + "Version", Talnenor.Server.API.General.Version)),
                    new System.Xml.Linq.XElement(g + "Function", 16), new System.Xml.Linq.XElement(g + "Table", table),
                    new System.Xml.Linq.XElement(g + "Values", new System.Xml.Linq.XElement(g + "string", row))))));
            using (var web = new WebClient())
            {
                web.Headers["Content-Type"] = "text/xml; charset=utf-8";
                web.Headers["SOAPAction"] = "\"http://www.gardaria.com/Collaboration/ExecuteWriteCommand\"";
                Assert.Contains("<AffectedRows>1</AffectedRows>", web.UploadString(Server.Prefix + "Collaboration.svc", envelope.ToString()));
            }
        }

        /// <summary>Reads (SELECT) or writes the local store the programs share (null when it does not exist yet).</summary>
        public object Local(string sql, params object[] args)
        {
            if (!File.Exists(Database)) return null;
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Database))
            {
                c.Open();
                using (var cmd = new Mono.Data.Sqlite.SqliteCommand(sql, c))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    try { return sql.StartsWith("SELECT") ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery(); } catch (Mono.Data.Sqlite.SqliteException) { return null; }
                }
            }
        }

        public static void Flush()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Client)) key.Flush();
        }

        public void Dispose()
        {
            StopPrograms();
            Hub.Dispose();
            Server.Stop();
            saved.Restore();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("processes")]
    public class ProcessesCollection : ICollectionFixture<ProcessesFixture> { }
}
