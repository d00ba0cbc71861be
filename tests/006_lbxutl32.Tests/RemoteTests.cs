using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;
using lbxutl32.MSO;
using lbxutl32.Remote;
using lbxutl32.UI.Forms;
using veltatra.MAPI;
using veltatra.Windows.Remote;
using Xunit;

namespace lbxutl32.Tests
{
    [Collection("store")]
    public class RemoteTests
    {
        readonly FakeStore store;
        public RemoteTests(StoreFixture f) { store = f.Store; }

        // The side bar's "add link" goes over the bus to the add-in's command table (E_ADDHYPERLINK), which hands the
        // address and its text, in that order, to the add-in's handler; a link without an address is not sent.
        [Fact]
        public void OutlookCommandTableHandsAHyperlinkRequestToTheAddIn()
        {
            var got = new List<string[]>();
            phlink h = (url, text) => got.Add(new[] { url, text });
            LModuleEvents.e_AddHyperlink += h;
            try
            {
                LBoxReq.ClientRequest_AddActiveURL("Spec", "");
                LBoxReq.ClientRequest_AddActiveURL("Spec", "http://127.0.0.1/spec");
                Assert.True(StoreFixture.Pump(() => got.Count > 0));
                Application.DoEvents();
                Assert.Equal(new[] { "http://127.0.0.1/spec", "Spec" }, got.Single());
            }
            finally { LModuleEvents.e_AddHyperlink -= h; }
        }

        // The add-in asks the app server for the About box (E_ABOUT): the app server's command table opens it, modal,
        // owned by the asking window.
        [Fact]
        public void AppServerCommandTableOpensTheAboutBox()
        {
            string caption = null;
            using (var host = new Form())
            using (var timer = new Timer { Interval = 50 })
            {
                Assert.NotEqual(IntPtr.Zero, host.Handle);
                CCHRNServer.BindToWindow(host);
                timer.Tick += (s, e) =>
                {
                    var about = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "frmAbout");
                    if (about != null && about.Visible) { caption = about.Text; about.Close(); }
                };
                timer.Start();
                LocalServer32.SERVER_ENVORONMENT_TYPE = LSENVIRONMENT.APPLICATION_SERVER;
                try
                {
                    LocalClient32.E_REQUEST_MELDEVO_ABOUT(host.Handle);
                    Assert.True(StoreFixture.Pump(() => caption != null));
                }
                finally { LocalServer32.SERVER_ENVORONMENT_TYPE = LSENVIRONMENT.OUTLOOK; }
            }
            Assert.Equal("About Allavel", caption);
        }

        // Filling a workspace from its folder (LModule.E_DoSync, as the app server does for E_SYNCFOLDER): the progress
        // dialog opens with the given text, links each message of the folder to the workspace and closes itself.
        [Fact]
        public void SyncDialogOpensAndLinksTheFolderMessagesToTheWorkspace()
        {
            var folder = store.Folder("Customers");
            var mail = store.Message(folder, "Offer", "Dan", "dan@example.com");
            long msoId, hid, ws = Synchronizer.NextId(true);
            using (var f = new CFolder(new MAPIOBJECT(folder.Object, false), false)) msoId = Synchronizer.Synchronize(f);
            using (var m = new CMessage(new MAPIOBJECT(mail.Object, false), true)) hid = Synchronizer.Synchronize(m);
            Assert.True(Synchronizer.CAPP.SQlCreate("Tags", new Dictionary<string, object> { { "id", ws }, { "objectid", 3699L }, { "caption", "Customers" }, { "deleted", 0 } }));
            using (var host = new Form())
            {
                Assert.NotEqual(IntPtr.Zero, host.Handle);
                LModule.E_DoSync(host.Handle, IntPtr.Zero, msoId, ws, "Updating Customers", syncMeldevoType.meldevoAddToExisting);
                var dlg = Application.OpenForms.OfType<frmSync>().Single();
                Assert.Equal("Updating Customers", dlg.Text);
                Assert.True(StoreFixture.Pump(() => !Application.OpenForms.OfType<frmSync>().Any()));
            }
            long sysId = Convert.ToInt64(Synchronizer.CAPP.SQlReadField("ContentItems", "id", "[extid]=" + hid));
            Assert.Equal(1, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM Links WHERE " + Synchronizer.SQL_LINK(sysId, ws) + " AND deleted = 0"));
        }

        // About and the sync progress window asked for by another process (the app server's E_ABOUT and E_SYNCLB handlers
        // with that process's window, no window of this one) open in the centre of the screen.
        [Fact]
        public void AboutAndSyncProgressForAnotherProcessOpenInTheCentreOfTheScreen()
        {
            object[] foreign = { 0x7A5A5A };
            Point about = Point.Empty;
            Func<Form, Point> middle = f => new Point(f.Left + f.Width / 2, f.Top + f.Height / 2);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dlg = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "frmAbout");
                    if (dlg != null) { about = middle(dlg); dlg.Close(); }
                };
                timer.Start();
                Handler("E_HANDLE_MELDEVO_ABOUT").Invoke(null, foreign);
            }
            Handler("E_HANDLE_MELDEVO_SNCLB").Invoke(null, foreign);
            var progress = Application.OpenForms.OfType<Form>().Single(f => f.Text == "Synchronizing");
            Point sync = middle(progress);
            // it closes itself when the synchronization ends
            Assert.True(StoreFixture.Pump(() => progress.IsDisposed || !progress.Visible));

            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            Assert.InRange(about.X - screen.Width / 2, 0, 16);
            Assert.InRange(about.Y - screen.Height / 2, 0, 16);
            Assert.InRange(sync.X - screen.Width / 2, -1, 1);
            Assert.InRange(sync.Y - screen.Height / 2, -1, 1);
        }

        // A push button's text set from a worker thread, as the sync dialog's buttons allow, changes on the UI thread.
        [Fact]
        public void ButtonTextSetFromAWorkerThreadIsSetOnTheUIThread()
        {
            Exception error = null;
            bool check = Control.CheckForIllegalCrossThreadCalls, done = false;
            using (var button = new lbxutl32.Components.CtrlButton())
            {
                Assert.NotEqual(IntPtr.Zero, button.Handle);
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    new System.Threading.Thread(() => { try { button.Text = "Stop"; } catch (Exception e) { error = e; } done = true; }).Start();
                    Assert.True(StoreFixture.Pump(() => done));
                }
                finally { Control.CheckForIllegalCrossThreadCalls = check; }
                Assert.Null(error);
                Assert.Equal("Stop", button.Text);
            }
        }

        static System.Reflection.MethodInfo Handler(string name) => typeof(LocalServer32).GetMethod(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

        // Manage Workspaces (opened, modal, by the app server's E_MANAGEWORKSPACES): a category added with "Add category"
        // and renamed by typing in the name box has its new name in the local store.
        [Fact]
        public void ACategoryRenamedInManageWorkspacesIsRenamedInTheLocalStore()
        {
            string name = "Clients " + Guid.NewGuid().ToString("N").Substring(0, 6);
            TreeNode before = null, added = null;
            int step = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dlg = Application.OpenForms.OfType<frmSpace>().FirstOrDefault(f => f.Visible);
                    if (dlg == null) return;
                    var tree = (TreeView)Field(dlg, "cwTree1");
                    var box = (TextBox)Field(dlg, "txtNode");
                    if (step == 0) { before = tree.SelectedNode; ((ToolStripButton)Field(dlg, "btnCategory")).PerformClick(); step = 1; }
                    else if (step == 1 && tree.SelectedNode != null && tree.SelectedNode != before) { added = tree.SelectedNode; box.Focus(); step = 2; }
                    else if (step == 2 && box.Focused) { box.Text = name; dlg.Close(); step = 3; }
                };
                timer.Start();
                LocalClient32.E_NOTIFY_OpenMngDlg(0);
            }
            Assert.Equal(3, step);
            Assert.Equal(name, added.Text);
            object id = added.Tag.GetType().GetProperty("ID").GetValue(added.Tag);
            Assert.Equal(name, Synchronizer.CAPP.SQlReadField("tagstypes", "name", "[id]=" + id));
            Assert.Equal(name, Synchronizer.CAPP.SQlReadField("tagstypes", "caption", "[id]=" + id));
        }

        static object Field(object owner, string name) => owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
    }
}
