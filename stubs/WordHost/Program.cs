// Stands in for WINWORD.EXE loading the COM add-in 015 (ProgId olkchrn32.Connect) in document mode: it makes the add-in's
// connect class by its ProgId (from olkchrn32.dll beside it), connects it with the Word stand-in (Word.cs; command bars,
// ribbon and task-pane factory from Office.cs), completes its start, then opens a document file (a temporary .docx),
// saves and closes it, printing one "job: result" line a step: the document's UUID property and what reached the local
// database and the bus. In document mode the add-in asks the app server for no logon, so there is none to answer here.
// Where the app server lbxex is not running, --connect plays the user's connect of the open document in lbxex's side bar
// with the side bar's own request (LBoxReq.ClientRequest_ExportItem, E_DOCCONNECT to the document host).
//
// --keep opens the document again and keeps it open (the host's message loop runs until its window is closed), with the
// text given by --select selected in it, as the user selects it.
//
//   mono WINWORD.exe [--signup] [--connect] [--version 12|15] [--keep [--select <text>]] [--trace]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.Interop.Office;
using veltatra.OLE32;
using lbxutl32;
using lbxutl32.Db;
using OutlookHost;
using WinApp = System.Windows.Forms.Application;

namespace WordHost
{
    static class Program
    {
        static void Pump(Func<bool> done, int ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            do { WinApp.DoEvents(); System.Threading.Thread.Sleep(10); } while (!done() && DateTime.Now < end);
        }

        static object LoadAddIn(string progId)
        {
            var asm = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "olkchrn32.dll"));
            var type = asm.GetTypes().First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            return Activator.CreateInstance(type);
        }

        /// <summary>The document's UUID property (the add-in's PidNameUUID), or "none".</summary>
        static string Uuid(Document d)
        {
            var p = d.CustomDocumentProperties.List.FirstOrDefault(x => x.Name == lbxutl32.MSO.PRPSPCMSG.PidNameUUID);
            return p == null ? "none" : Convert.ToString(p.Value);
        }

        /// <summary>The document's row in the local database (Documents, by the file's location), or "none".</summary>
        static string Row(Document d)
        {
            try
            {
                object id = Synchronizer.CAPP.SQlReadField("Documents", "id", Synchronizer.SQL_FIELD_STRING("location", d.FullName));
                return id == null || id is DBNull ? "none" : "Documents " + id + " uuid " + Synchronizer.CAPP.SQlReadField("Documents", "piidUUID", Synchronizer.SQL_FIELD_LONG("id", Convert.ToInt64(id)));
            }
            catch (Exception ex) { return "none (" + ex.GetType().Name + ")"; }
        }

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Contains("--trace")) System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener(true));
            OutlookHost.Station.SignUp(args);
            string version = args.SkipWhile(a => a != "--version").Skip(1).FirstOrDefault() ?? "12";
            var app = new Application(version + ".0.0.0");

            // the bus as the host sees it: the add-in's notices to the app server ("lbxui") and the requests to the add-in
            var bus = new wnchrnESource32(true);
            var notices = new System.Collections.Generic.List<string>();
            bus.E_NextCall += va =>
            {
                var m = va.Length > 1 ? va[1] as object[] : null;
                string line = va[0] + " " + (m != null ? string.Join(" ", m.Select(x => Convert.ToString(x))) : "");
                Console.WriteLine("bus: " + line);
                if (Convert.ToString(va[0]) == "lbxui") notices.Add(line);
            };

            object addin = LoadAddIn("olkchrn32.Connect");
            Array custom = new object[0];
            ((IDTExtensibility2)addin).OnConnection(app, 1 /* ext_cm_Startup */, addin, ref custom);
            Console.WriteLine("connect: " + addin.GetType().FullName);
            ((IPaneConsumer)addin).CTPFactoryAvailable(new CTPFactory());
            ((IRibbonExtensibility)addin).GetCustomUI("Microsoft.Word.Document", out string xml);
            string onLoad = System.Text.RegularExpressions.Regex.Match(xml ?? "", "onLoad=\"(\\w+)\"").Groups[1].Value;
            if (onLoad.Length > 0) addin.GetType().GetMethod(onLoad).Invoke(addin, new object[] { new Ribbon() });
            ((IDTExtensibility2)addin).OnStartupComplete(ref custom);
            Pump(() => false, 1000);
            Console.WriteLine("startup: menu bar " + string.Join(",", app.CommandBars.Bars.SelectMany(b => b.Controls.Items).Select(c => c.Caption)));

            string dir = Path.Combine(Path.GetTempPath(), "WordHost." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "Offer.docx");
                File.WriteAllText(file, "Offer for the spring fair. Payment terms: 30 days net.");

                var doc = app.Documents.Open(file);
                Pump(() => false, 1000);
                Console.WriteLine("open: " + doc.Name + ", UUID " + Uuid(doc) + ", local DB " + Row(doc));

                if (args.Contains("--connect"))
                {
                    LBoxReq.ClientRequest_ExportItem(null);
                    Pump(() => false, 1000);
                    Console.WriteLine("connect-document: " + doc.Name + ", UUID " + Uuid(doc) + ", local DB " + Row(doc));
                }

                doc.Saved = false;
                doc.Save();
                Pump(() => false, 1000);
                Console.WriteLine("save: " + doc.Name + ", UUID " + Uuid(doc) + ", local DB " + Row(doc));

                notices.Clear();
                doc.Close();
                Pump(() => false, 1000);
                Console.WriteLine("close: " + doc.Name + ", documents " + app.Documents.Count + ", app server notices: " + (notices.Count > 0 ? string.Join("; ", notices) : "none"));

                if (args.Contains("--keep"))
                {
                    var kept = app.Documents.Open(file);
                    string select = args.SkipWhile(a => a != "--select").Skip(1).FirstOrDefault() ?? "";
                    kept.Window.Box.Select(Math.Max(0, kept.Window.Box.Text.IndexOf(select)), select.Length);
                    Console.WriteLine("keep: " + kept.Name + " open, selected \"" + kept.Window.Selection.Text + "\"");
                    WinApp.Run(kept.Window);
                }
                ((IDTExtensibility2)addin).OnBeginShutdown(ref custom);
                ((IDTExtensibility2)addin).OnDisconnection(0, ref custom);
                Pump(() => false, 200);
                Console.WriteLine("shutdown: application sinks " + app.AppEvents.Count);
            }
            finally { Directory.Delete(dir, true); }
            return 0;
        }
    }
}
