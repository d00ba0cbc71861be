using System;
using System.Collections.Generic;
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
    }
}
