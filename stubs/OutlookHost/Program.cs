// Stands in for OUTLOOK.EXE loading the COM add-in 015 (ProgId olkchrn32.Connect): it makes the add-in's connect class
// by its ProgId (from olkchrn32.dll beside it), connects it with the Outlook stand-in (Outlook.cs, Office.cs) and the
// MAPI stand-in (Mapi.cs), then plays a session and prints what reached the host, one "job: result" line a step.
// Where the app server lbxex is not running (it answers the add-in's logon request over the bus), --answer-logon makes
// the host give that answer with lbxex's own call (LocalClient32.E_NOTIFY_ClientLogonComplete).
//
//   mono OUTLOOK.exe [--signup] [--imap] [--answer-logon] [--version 12|15] [--select] [--click <control id>]... [--job <name>]... [--untag] [--inspector-click <control id>]... [--keep] [--trace]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using veltatra.Interop.Office;
using veltatra.MAPI;
using veltatra.OLE32;
using lbxutl32.Remote;
using WinApp = System.Windows.Forms.Application;

namespace OutlookHost
{
    static partial class Program
    {
        // the session, for the jobs (Jobs/*.cs) that --job <name> runs after the clicks
        internal static string[] Args;
        internal static string Version;
        internal static MapiServer Server;
        internal static Folder Inbox, Projects, Drafts;
        internal static MailItem Offer;
        internal static Application App;
        internal static Explorer Explorer;
        internal static object AddIn;
        internal static Ribbon Ribbon;
        internal static string RibbonXml = "";

        static void Pump(Func<bool> done, int ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            do { WinApp.DoEvents(); System.Threading.Thread.Sleep(10); } while (!done() && DateTime.Now < end);
        }

        /// <summary>A ribbon control's onAction (named in the ribbon XML given) called with the control on the window; false when it has none.</summary>
        internal static bool OnAction(string xml, string id, object window)
        {
            var button = Regex.Match(xml, "<\\w+ id=\"" + id + "\"[^>]*>").Value;
            string onAction = Regex.Match(button, "onAction=\"(\\w+)\"").Groups[1].Value, tag = Regex.Match(button, "tag=\"(\\w+)\"").Groups[1].Value;
            if (onAction.Length == 0) return false;
            AddIn.GetType().GetMethod(onAction).Invoke(AddIn, new object[] { new RibbonControl(id, tag.Length > 0 ? tag : null, window) });
            return true;
        }

        /// <summary>
        /// The user clicks a command: on the ribbon (Outlook 2010/2013) its onAction callback, else the command-bar button.
        /// Says which: " (ribbon)", " (command bar)" or " (not found)".
        /// </summary>
        internal static string Press(string id)
        {
            var control = Explorer.CommandBars.Bars.Select(b => b.Controls.Find(null, id)).FirstOrDefault(c => c != null);
            bool ribbon = Version != "12" && OnAction(RibbonXml, id, Explorer);
            if (!ribbon) control?.Click();
            Pump(() => false, 500);
            return ribbon ? " (ribbon)" : control != null ? " (command bar)" : " (not found)";
        }

        static object LoadAddIn(string progId)
        {
            var asm = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "olkchrn32.dll"));
            var type = asm.GetTypes().First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            return Activator.CreateInstance(type);
        }

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Contains("--trace")) System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener(true));
            Station.SignUp(args);
            Args = args;
            string version = Version = args.SkipWhile(a => a != "--version").Skip(1).FirstOrDefault() ?? "12";
            var server = Server = new MapiServer();
            if (args.Contains("--imap")) server.ImapAccounts.Add("imap.example.com");
            var inbox = Inbox = new Folder(server, "Inbox", FOLDERTYPE.FOLDER_GENERIC, "IsUserDefined", "FLAG_INBOX");
            var projects = Projects = new Folder(server, "Projects", FOLDERTYPE.FOLDER_GENERIC, "IsUserDefined");
            var drafts = Drafts = new Folder(server, "Drafts", FOLDERTYPE.FOLDER_GENERIC, "FLAG_DRAFT");
            var offer = Offer = inbox.Add(server, "Offer"); inbox.Add(server, "Minutes"); projects.Add(server, "Plan");
            MAPISUPPORT.Session.BindLocalServer(server.Support);

            var app = App = new Application(version + ".0.0.0");
            app.Session.Accounts.List.Add(new Account { UserName = "Dan", SmtpAddress = "dan@example.com" });
            var explorer = Explorer = new Explorer(inbox);
            app.Explorers.List.Add(explorer);
            explorer.Show();

            // the bus as the host sees it: the add-in's requests to the app server
            var bus = new wnchrnESource32(true);
            bus.E_NextCall += va =>
            {
                Console.WriteLine("bus: " + va[0] + " " + ((va.Length > 1 && va[1] is object[] m && m.Length > 0) ? m[0] : ""));
                if (args.Contains("--answer-logon") && Convert.ToString(va[0]) == "lbxui" && va[1] is object[] r && Convert.ToInt32(r[0]) == (int)LSEVENT.E_LOGONEX)
                    LocalClient32.E_NOTIFY_ClientLogonComplete();
            };

            object addin = AddIn = LoadAddIn("olkchrn32.Connect");
            Array custom = new object[0];
            ((IDTExtensibility2)addin).OnConnection(app, 1 /* ext_cm_Startup */, addin, ref custom);
            Console.WriteLine("connect: " + addin.GetType().FullName);
            ((IPaneConsumer)addin).CTPFactoryAvailable(new CTPFactory());

            var ribbon = Ribbon = new Ribbon();
            foreach (string id in new[] { "Microsoft.Outlook.Explorer", "Microsoft.Outlook.Mail.Read" })
            {
                ((IRibbonExtensibility)addin).GetCustomUI(id, out string xml);
                if (RibbonXml.Length == 0) RibbonXml = xml ?? "";
                var callbacks = Regex.Matches(xml ?? "", "(on[A-Z]\\w*|get[A-Z]\\w*)=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[2].Value).Distinct().ToList();
                var missing = callbacks.Where(c => addin.GetType().GetMethod(c) == null).ToList();
                Console.WriteLine("ribbon: " + id + " " + (xml ?? "").Length + " chars, " + callbacks.Count + " callbacks" + (missing.Count > 0 ? ", missing " + string.Join(",", missing) : ""));
                string onLoad = Regex.Match(xml ?? "", "onLoad=\"(\\w+)\"").Groups[1].Value;
                if (onLoad.Length > 0) addin.GetType().GetMethod(onLoad).Invoke(addin, new object[] { ribbon });
            }
            ((IDTExtensibility2)addin).OnStartupComplete(ref custom);

            // MAPI logon
            app.AppEvents.Raise("Startup");
            app.AppEvents.Raise("MAPILogonComplete");
            Pump(() => WinApp.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "frmNotify"), 1500);
            var notice = WinApp.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "frmNotify");
            Console.WriteLine("logon: " + (notice != null ? "notice \"" + notice.Text + "\" " + string.Join(" ", notice.Controls.OfType<Label>().Select(l => l.Text.Replace('\n', ' '))) : "no notice"));

            // explorer: the add-in binds the explorers after the app server's logon answer
            Pump(() => explorer.Controls.Count > 1 || explorer.CommandBars.Bars.Count > 1, 5000);
            Console.WriteLine("explorer: controls " + string.Join(",", explorer.Controls.Cast<Control>().Select(c => c.GetType().Name))
                + "; bars " + string.Join(",", explorer.CommandBars.Bars.Select(b => b.Name + "[" + string.Join("|", b.Controls.Items.Select(c => c.Caption + "(" + string.Join("|", c.Controls.Items.Select(x => x.Caption)) + ")")) + "]")));

            if (args.Contains("--select")) explorer.Select(offer);
            for (int i = Array.IndexOf(args, "--click"); i >= 0 && i + 1 < args.Length; i = Array.IndexOf(args, "--click", i + 1))
                Console.WriteLine("click: " + args[i + 1] + Press(args[i + 1]));

            // the jobs asked for (Jobs/*.cs: a static method of Program by that name)
            for (int i = Array.IndexOf(args, "--job"); i >= 0 && i + 1 < args.Length; i = Array.IndexOf(args, "--job", i + 1))
                typeof(Program).GetMethod(args[i + 1], BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);

            Console.WriteLine("sensitivity: " + offer.Subject + " " + (offer.Mapi.Props.TryGetValue(0x00360003u, out var sens) ? sens : "none"));
            int calls = server.Calls;
            explorer.Select(offer);
            Pump(() => false, 500);
            Console.WriteLine("selection: " + offer.Subject + ", MAPI calls " + (server.Calls - calls));

            calls = server.Calls;
            explorer.CurrentFolder = drafts;
            Pump(() => false, 300);
            Console.WriteLine("folder: " + ((Folder)explorer.CurrentFolder).Name + ", MAPI calls " + (server.Calls - calls));

            // an item opened in its own window, with the add-in's category pane
            calls = server.Calls;
            var inspector = OpenInspector(offer);
            var pane = CategoryPane(inspector);
            Console.WriteLine("inspector: " + offer.Subject + ", controls " + string.Join(",", inspector.Controls.Cast<Control>().Select(c => c.GetType().Name)) + ", MAPI calls " + (server.Calls - calls)
                + ", categories " + (pane == null ? "no pane" : pane.Visible ? string.Join("|", pane.Categories.Select(c => c.Text)) : "hidden"));
            // a click on a category in the pane removes it from the item
            if (args.Contains("--untag") && pane != null && pane.Categories.Count > 0)
            {
                ClickCategory(pane, pane.Categories[0]);
                Console.WriteLine("untag: " + offer.Subject + ", local DB categories " + LocalCategories(offer));
            }
            // the user clicks commands on the window's ribbon
            for (int i = Array.IndexOf(args, "--inspector-click"); i >= 0 && i + 1 < args.Length; i = Array.IndexOf(args, "--inspector-click", i + 1))
            {
                ClickOnInspector(inspector, args[i + 1]);
                Console.WriteLine("inspector click: " + args[i + 1] + ", sensitivity " + (offer.Mapi.Props.TryGetValue(0x00360003u, out var s) ? s : "none"));
            }

            // the item is sent from its window
            long held = LocalId(offer);
            bool cancelled = SendItem(offer);
            Console.WriteLine("send: " + offer.Subject + ", cancelled " + cancelled + ", local DB " + (held > 0 ? "had it" : "had not") + ", has " + (LocalId(offer) > 0 ? "it" : "not"));

            if (!args.Contains("--keep"))
            {
                string before = app.AppEvents.Count + "/" + explorer.Source.Events(veltatra.IIDLIB.IID_IExplorerEvents_10).Count;
                app.AppEvents.Raise("Quit");
                ((IDTExtensibility2)addin).OnBeginShutdown(ref custom);
                ((IDTExtensibility2)addin).OnDisconnection(0, ref custom);
                Pump(() => false, 200);
                Console.WriteLine("shutdown: application/explorer sinks " + before + " -> " + app.AppEvents.Count + "/" + explorer.Source.Events(veltatra.IIDLIB.IID_IExplorerEvents_10).Count);
            }
            else WinApp.Run(explorer);
            return 0;
        }
    }
}
