using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

// The hosts share one X display, its input focus and pointer: one runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace olkchrn32.Tests
{
    /// <summary>
    /// Runs the add-in in the Outlook stand-in (OUTLOOK.exe, so the add-in is in Outlook mode) as a child process with a
    /// home folder of its own: Mono's per-user registry is then the child's alone (the SQLite stand-in registered there,
    /// and, for a registered station, what the user's sign-up in the host stores: the registration, the database the
    /// setup program makes, the index stopped).
    /// The folder is deleted afterwards.
    /// </summary>
    public partial class AddInTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        internal static string Run(bool registered, params string[] args) => Run("stubs/OutlookHost/bin/Debug/OUTLOOK.exe", registered, args);

        /// <summary>Runs the host program (its path from the repository root) the same way.</summary>
        internal static string Run(string host, bool registered, params string[] args)
        {
            string home = Path.Combine(Path.GetTempPath(), "olkchrn32.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var server = new ServicesServer.ServicesServer();
            try
            {
                if (registered)
                {
                    // the product's web services on this machine (ServicesHost) for the user's sign-up in the host (--signup)
                    server.Start("http://127.0.0.1:" + global::Tests.Shared.SavedRegistry.FreeLoopbackPort() + "/", Path.Combine(home, "server"));
                    Values(home, "software/gardaria", "ServicesHost", server.Prefix);
                    args = new[] { "--signup" }.Concat(args).ToArray();
                }
                Mono(home, Path.Combine(Root, "stubs/SqliteServer/bin/Debug/SqliteServer.exe"));
                return Mono(home, Path.Combine(Root, host), args);
            }
            finally { if (registered) server.Stop(); Directory.Delete(home, true); }
        }

        /// <summary>String values (name, value, ...) of a key in the child's registry (Mono's per-user store: one values.xml a key).</summary>
        static void Values(string home, string key, params string[] values)
        {
            string dir = Path.Combine(home, ".mono/registry/CurrentUser", key);
            Directory.CreateDirectory(dir);
            var xml = new System.Text.StringBuilder("<values>\n");
            for (int i = 0; i < values.Length; i += 2)
                xml.Append($"<value name=\"{values[i]}\" type=\"string\">{System.Security.SecurityElement.Escape(values[i + 1])}</value>\n");
            File.WriteAllText(Path.Combine(dir, "values.xml"), xml.Append("</values>\n").ToString());
        }

        static string Mono(string home, string exe, params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(exe) };
            psi.EnvironmentVariables["HOME"] = home;
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                var err = p.StandardError.ReadToEndAsync();
                bool exited = p.WaitForExit(90000);
                if (!exited) p.Kill();
                p.WaitForExit();
                // a process the child started may still hold its output: what came so far is enough
                Task.WaitAll(new Task[] { output, err }, 5000);
                string text = (output.IsCompleted ? output.Result : "") + (err.IsCompleted ? err.Result : "");
                Assert.True(exited && p.ExitCode == 0, text);
                return output.IsCompleted ? output.Result : "";
            }
        }

        internal static string Line(string output, string job) => output.Split('\n').FirstOrDefault(l => l.StartsWith(job + ":")) ?? "";

        // Outlook makes the connect class by its ProgId and connects it; the add-in serves its ribbon XML for the
        // explorer and the mail inspector, and every callback the XML names is a public method of the connect class.
        [Fact]
        public void ConnectClassIsMadeByItsProgIdAndServesTheRibbon()
        {
            string output = Run(false);
            Assert.Equal("connect: olkchrn32.Connect", Line(output, "connect").Trim());
            var ribbons = output.Split('\n').Where(l => l.StartsWith("ribbon:")).ToList();
            Assert.Equal(2, ribbons.Count);
            Assert.All(ribbons, l => { Assert.Matches(" [1-9][0-9]* callbacks", l); Assert.DoesNotContain("missing", l); });
        }

        // At MAPI logon the add-in asks the app server to log on (E_LOGONEX on the bus); its answer activates the add-in,
        // which binds the explorers: the open explorer gets the side bar and the "&Allavel" menu on its menu bar.
        [Fact]
        public void LogonActivatesTheAddInAndTheExplorerGetsItsMenuAndSideBar()
        {
            string output = Run(false, "--answer-logon");
            Assert.Contains("bus: lbxui 5", output);
            Assert.Equal("logon: no notice", Line(output, "logon").Trim());
            Assert.Contains("Frame", Line(output, "explorer"));
            Assert.Contains("&Allavel(Manage|Run Indexing|Online Allavel|Terminate|Help|Product Video|About)", Line(output, "explorer"));
        }

        // An IMAP account disables the add-in: the notice names the account, no logon is requested, the explorer gets nothing.
        [Fact]
        public void ImapAccountDisablesTheAddInWithItsNotice()
        {
            string output = Run(false, "--answer-logon", "--imap");
            Assert.Contains("imap.example.com", Line(output, "logon"));
            Assert.DoesNotContain("bus: lbxui 5", output);
            Assert.DoesNotContain("&Allavel", Line(output, "explorer"));
        }

        // The user signs up in the host: the setup program the host starts makes the database, which the host (that read
        // the empty setting before) then has; with the index stopped the explorer also gets the add-in's toolbar: Make
        // Private, the tag and filter drop-downs, Clear.
        [Fact]
        public void SignedUpStationHasItsDatabaseAndTheExplorerGetsTheToolbar()
        {
            string output = Run(true, "--answer-logon");
            Assert.Equal("signup: registered, database set up, indexing stopped", Line(output, "signup").Trim());
            Assert.Contains("olkchrnbar[Make Private()|()|()|Clear()]", Line(output, "explorer"));
        }

        // With the side bar shown (the ribbon's "Allavel Bar", Outlook 2013), a selection change reaches the module: the
        // selected item is opened through the MAPI server for the side bar.
        [Fact]
        public void SelectionChangeReachesTheModuleThroughTheSideBar()
        {
            string output = Run(true, "--answer-logon", "--version", "15", "--click", "MELDEVO_BAR");
            Assert.Equal("click: MELDEVO_BAR (ribbon)", Line(output, "click").Trim());
            Assert.Equal("selection: Offer, MAPI calls 1", Line(output, "selection").Trim());
        }

        // A folder switch reaches the module: the new folder is read through the MAPI server (whether it is one the
        // add-in works in, and whether it is hands-off, like Drafts).
        [Fact]
        public void FolderSwitchReachesTheModule()
        {
            Assert.Equal("folder: Drafts, MAPI calls 2", Line(Run(true, "--answer-logon"), "folder").Trim());
        }

        // The ribbon's Make Private (Outlook 2013) on the selected item: the add-in sets the item's sensitivity to private
        // through the MAPI server.
        [Fact]
        public void MakePrivateMakesTheSelectedItemPrivate()
        {
            Assert.Equal("sensitivity: Offer 2", Line(Run(true, "--answer-logon", "--version", "15", "--select", "--click", "MELDEVO_LOCK"), "sensitivity").Trim());
        }

        // The ribbon's Synchronize Collaboration: the command goes to the app server as its E_SYNCLB request on the bus.
        [Fact]
        public void SynchronizeCommandAsksTheAppServer()
        {
            Assert.Contains("bus: lbxui 24", Run(true, "--answer-logon", "--version", "15", "--click", "MELDEVO_SNKCLB"));
        }

        // Outlook quitting: the add-in lets go of the application's and the explorer's events.
        [Fact]
        public void QuitReleasesTheHostsEvents()
        {
            Assert.Equal("shutdown: application/explorer sinks 1/1 -> 0/0", Line(Run(false, "--answer-logon"), "shutdown").Trim());
        }
    }
}
