using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuariVia.Assistants;
using Xunit;

namespace lbxutl32.Processes.Tests
{
    [Collection("processes")]
    public class ProcessesTests
    {
        readonly ProcessesFixture fixture;
        public ProcessesTests(ProcessesFixture fixture) { this.fixture = fixture; }

        // Unregistered, lbxex shows the sign-in form and starts the tray but not the worker; once the station is
        // registered by the product's sign-up (SignupAssistant, 011's SignupService, the server stand-in) and its store
        // set up, lbxex started again starts the worker.
        [Fact]
        public void TheWorkerStartsOnlyForARegisteredStation()
        {
            SignupAssistant.Instance.Logout();
            ProcessesFixture.Flush();
            fixture.StartAppServer();
            Assert.True(ProcessesFixture.WaitFor(() => fixture.Windows().Contains("Sign in"), 30), "no sign-in form");
            Thread.Sleep(3000);
            Assert.Empty(fixture.Running("lbxworker.exe"));

            fixture.SignUp();
            fixture.StartAppServer();
            Assert.True(ProcessesFixture.WaitFor(() => fixture.Running("lbxworker.exe").Length > 0, 90), "no worker");
            Assert.DoesNotContain("Sign in", fixture.Windows());
        }

        // The sign-in form's server calls run on its UI thread (as in lbxex): each wrong-password attempt ends with the
        // server's answer in the form instead of waiting out the call's time-out, and the sign-up closes the form.
        [Fact]
        public void TheSignInFormsCallsFromItsUIThreadEndWithTheServersAnswer()
        {
            string mail = "member." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            bool signedUp = false;
            var ui = new Thread(() => signedUp = SignupAssistant.Instance.OpenSignupForm(null, mail, true)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form form = null;
            Assert.True(ProcessesFixture.WaitFor(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Sign in")) != null && form.IsHandleCreated, 30), "no sign-in form");
            var boxes = form.Controls.OfType<TextBox>().ToArray();
            var status = form.Controls.OfType<Label>().Last();
            Func<string, Button> button = text => form.Controls.OfType<Button>().First(b => b.Text == text);
            for (int i = 0; i < 40; i++)
            {
                form.Invoke((MethodInvoker)(() => { boxes[1].Text = "wrong"; status.Text = ""; }));
                form.BeginInvoke((MethodInvoker)button("Sign in").PerformClick);
                Assert.True(ProcessesFixture.WaitFor(() => status.Text != "", 30), "sign-in attempt " + i + " did not end");
                Assert.Equal("Wrong user name or password", status.Text);
            }
            form.Invoke((MethodInvoker)(() => { boxes[1].Text = "secret"; boxes[2].Text = "Ann"; boxes[3].Text = "Lee"; }));
            form.BeginInvoke((MethodInvoker)button("Sign up").PerformClick);
            Assert.True(ui.Join(30000), "the sign-up did not end");
            Assert.True(signedUp, status.Text);
            fixture.StopPrograms();
        }

        // lbxex sets up the store on the registration event (E_Handle_AfterRegisterProcedure, database setup 016 for
        // Settings.UserIdentity): when a sign-up announces the registration, the user's identity is already stored.
        [Fact]
        public void TheRegistrationIsAnnouncedWithTheUsersIdentityStored()
        {
            string identity = null;
            EventHandler changed = (s, e) => identity = Talnenor.Installer.Database.Settings.UserIdentity;
            SignupAssistant.RegistrationChanged += changed;
            try { fixture.SignUp(); }
            finally { SignupAssistant.RegistrationChanged -= changed; }
            Assert.Equal(RegistrationAssistant.Instance.MyUserID.ToString(), identity);
            fixture.StopPrograms();
        }

        // The add-in's E_RELEASE ends the app server; the tray and the worker it started end with it.
        [Fact]
        public void TheTrayAndTheWorkerEndWithTheAppServer()
        {
            fixture.StopPrograms();
            fixture.Registered();
            Assert.True(ProcessesFixture.WaitFor(() => new[] { "lbxtray", "lbxworker" }.All(fixture.Windows().Contains), 60), "the tray and the worker did not open: " + string.Join(",", fixture.Windows()));
            Assert.Single(fixture.Running("lbxworker.exe"));
            lbxutl32.LModuleEvents.ESource32.Notify("lbxui", new object[] { (int)lbxutl32.Remote.LSEVENT.E_RELEASE });
            Assert.True(ProcessesFixture.WaitFor(() => ProcessesFixture.Programs.All(p => fixture.Running(p).Length == 0), 30),
                "still running: " + string.Join(", ", ProcessesFixture.Programs.Where(p => fixture.Running(p).Length > 0)));
        }

        // E_RELEASE ends the app server also while one of its dialogs runs modally (the sign-in form of an unregistered
        // station): under Mono, Application.Exit there ends only the dialog's loop.
        [Fact]
        public void TheAppServerEndsOnReleaseWithItsSignInFormOpen()
        {
            SignupAssistant.Instance.Logout();
            ProcessesFixture.Flush();
            fixture.StartAppServer();
            Assert.True(ProcessesFixture.WaitFor(() => fixture.Windows().Contains("Sign in"), 30), "no sign-in form");
            lbxutl32.LModuleEvents.ESource32.Notify("lbxui", new object[] { (int)lbxutl32.Remote.LSEVENT.E_RELEASE });
            Assert.True(ProcessesFixture.WaitFor(() => fixture.Running("lbxex.exe").Length == 0, 30), "lbxex still running");
        }

        // The tray program (its own Main, here on a thread of this process) rebuilds its menu from the session flags
        // the app server keeps in the event source's shared store, and sends "Sign out" over the event source; the app
        // server process carries it out through AlriTia.Tray.OnClick, which asks for confirmation.
        [Fact]
        public void ATrayMenuItemIsCarriedOutByTheAppServer()
        {
            fixture.Registered();
            Assert.DoesNotContain("LiveDox", fixture.Windows());
            var tray = new Thread(() => typeof(LiveBox.ApplicationForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            tray.SetApartmentState(ApartmentState.STA);
            tray.Start();
            try
            {
                LiveBox.ApplicationForm form = null;
                Assert.True(ProcessesFixture.WaitFor(() => (form = Application.OpenForms.OfType<LiveBox.ApplicationForm>().FirstOrDefault()) != null
                    && form.IsHandleCreated, 30), "the tray form did not open");
                var menu = (ContextMenuStrip)typeof(LiveBox.ApplicationForm).GetField("PopupMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                string text = null;
                form.Invoke((MethodInvoker)(() =>
                {
                    menu.Show(0, 0);
                    text = menu.Items["mnuRegister"].Text;
                    menu.Items["mnuRegister"].PerformClick();
                    menu.Close();
                }));
                Assert.StartsWith("Sign out", text);
                Assert.True(ProcessesFixture.WaitFor(() => fixture.Windows().Contains("LiveDox"), 30), "the app server did not ask to sign out");
                form.Invoke((MethodInvoker)form.Close);
            }
            finally { tray.Join(10000); }
        }

        // The worker's sync loop (statistics upload and a sync pass every 10 s) runs against the web-service stand-in:
        // a tag another station writes on the server reaches the local store.
        [Fact]
        public void TheWorkersSyncLoopBringsServerChangesToTheLocalStore()
        {
            fixture.Registered();
            long remote = 9000000000L + new Random().Next(1, int.MaxValue);
            var row = new Talnenor.Server.API.DataValueCollection(remote);
            row[Talnenor.Server.API.Tables.Tags.Fields.Name] = "Remote tag";
            row[Talnenor.Server.API.Tables.Tags.Fields.Category] = Talnenor.Server.API.SystemCategories.General;
            row[Talnenor.Server.API.Tables.Tags.Fields.CreateDate] = DateTime.UtcNow;
            fixture.InsertAsOtherStation("IMP_Tags", row.ToString());
            Assert.True(ProcessesFixture.WaitFor(() => Convert.ToInt64(fixture.Local("SELECT COUNT(*) FROM tags WHERE synchid = @p0", remote)) == 1, 60),
                "the server's tag did not reach the local store");
        }

        // A shell "add" command for a file of the user's spaces, as the Explorer extension drops it in the Communication
        // folder (one line: ShellEventType number, space id, 1 for a file), is taken by the running worker: the file
        // becomes a document of the local store, its space points at it, and the command file is gone.
        [Fact]
        public void AShellAddCommandFileIsTakenByTheWorker()
        {
            fixture.Registered();
            // The worker has loaded (cleared old command files, then written its user's row).
            Assert.True(ProcessesFixture.WaitFor(() => Convert.ToInt64(fixture.Local("SELECT COUNT(*) FROM people WHERE id = @p0", RegistrationAssistant.Instance.MyUserID)) > 0, 60), "the worker did not load");
            string file = System.IO.Path.Combine(fixture.Folder, "report " + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            System.IO.File.WriteAllText(file, "quarterly report");
            long space = 5000000000L + new Random().Next(1, int.MaxValue);
            Assert.Equal(1, fixture.Local("INSERT INTO CollaborationSpaces (id, location, crdate) VALUES (@p0, @p1, @p2)", space, file, DateTime.Now));

            string command = System.IO.Path.Combine(QuariVia.Configurations.ApplicationPath.Communication, Guid.NewGuid().ToString("N") + ".dat");
            System.IO.File.WriteAllText(command, (int)QuariVia.Assistants.Application.ShellEventType.AddFile + " " + space + " 1");

            long document = 0;
            Assert.True(ProcessesFixture.WaitFor(() => (document = Convert.ToInt64(fixture.Local("SELECT IFNULL(ImperaID, 0) FROM CollaborationSpaces WHERE id = @p0", space))) > 0, 40),
                "the space was not given a document");
            Assert.Equal(1L, Convert.ToInt64(fixture.Local("SELECT COUNT(*) FROM documents WHERE id = @p0", document)));
            Assert.False(System.IO.File.Exists(command));
        }

        // The Word document's side bar reaches Word (the Word stand-in on the hub, its document connected and "Payment
        // terms" selected; this process makes the side bar's calls through the app server's wiring, LBoxReq): the task
        // creator's text to bookmark is Word's selection, a task sent with its bookmark leaves a bookmark at that text
        // in the saved document, and Make final marks the document final.
        [Fact]
        public void TheWordSideBarsBookmarkAndMakeFinalReachTheDocument()
        {
            fixture.Registered();
            var word = fixture.Start("WINWORD.exe", "--signup --connect --keep --select 'Payment terms'");
            var environment = Remote.LocalServer32.SERVER_ENVORONMENT_TYPE;
            Remote.LocalServer32.SERVER_ENVORONMENT_TYPE = Remote.LSENVIRONMENT.APPLICATION_SERVER;
            LBoxReq.Connect(true);
            string file = null;
            Func<string, string> part = name => { try { using (var z = System.IO.Compression.ZipFile.OpenRead(file)) using (var r = new System.IO.StreamReader(z.GetEntry(name).Open())) return r.ReadToEnd(); } catch (Exception) { return ""; } };
            try
            {
                Assert.True(ProcessesFixture.WaitFor(() => System.IO.File.Exists(System.IO.Path.Combine(fixture.Folder, "WINWORD.exe.log"))
                    && System.IO.File.ReadAllText(System.IO.Path.Combine(fixture.Folder, "WINWORD.exe.log")).Contains("keep: Offer.docx open"), 90), "Word did not open the document");
                long id = Convert.ToInt64(fixture.Local("SELECT id FROM documents WHERE name = 'Offer.docx' ORDER BY id DESC"));
                file = Convert.ToString(fixture.Local("SELECT location FROM documents WHERE id = @p0", id));
                var document = ElementsFactory.Instance.GenerateDocument(id);

                Assert.Equal("Payment terms", document.GetDataToBookmark());
                Discussions.Instance.SendTask(document, "Check the payment terms", 0, false, false, DateTime.Today, null, true, "Payment terms");
                Assert.Contains("<w:bookmarkStart w:id=\"0\" w:name=\"Payment terms\"/><w:r><w:t xml:space=\"preserve\">Payment terms</w:t></w:r><w:bookmarkEnd", part("word/document.xml"));
                Explore.Instance.PublishDocument(id);
                Assert.True(ProcessesFixture.WaitFor(() => part("docProps/custom.xml").Contains("name=\"_MarkAsFinal\"><vt:bool>true</vt:bool>"), 30), "the document was not marked final");
            }
            finally
            {
                LBoxReq.Connect(false);
                Remote.LocalServer32.SERVER_ENVORONMENT_TYPE = environment;
                word.Kill();
                if (file != null) System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(file), true);
            }
        }

        // The tray's host form, shown as its Main runs it, stays hidden: nothing of it covers the screen or takes clicks,
        // only its tray icon shows.
        [Fact]
        public void TheTrayHostFormIsNeverShown()
        {
            using (var form = new LiveBox.ApplicationForm())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.IsHandleCreated);
                Assert.False(form.Visible);
            }
        }
    }
}
