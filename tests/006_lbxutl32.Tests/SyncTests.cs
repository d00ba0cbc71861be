using System;
using System.Collections.Generic;
using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;
using lbxutl32.MSO;
using lbxutl32.Remote;
using veltatra.MAPI;
using veltatra.Windows.Remote;
using Xunit;

namespace lbxutl32.Tests
{
    [Collection("store")]
    public class SyncTests
    {
        readonly FakeStore store;
        public SyncTests(StoreFixture f) { store = f.Store; }
        static object Field(string table, string field, string where) => Synchronizer.CAPP.SQlReadField(table, field, where);

        // A received mail gets its msoHub row (its entry ids), its ContentItems row (caption, sender, "to" as People
        // ids) and People rows for sender and recipient; synchronizing it again creates nothing new. LinkDb then links
        // it to a tag and unlinks it (the row is marked deleted).
        [Fact]
        public void SynchronizeWritesTheMessageRowsAndLinkDbLinksItToATag()
        {
            var inbox = store.Folder("Inbox");
            var mail = store.Message(inbox, "Quarterly report", "Ann", "ann@example.com", "bob@example.com");
            long hid;
            using (var msg = new CMessage(new MAPIOBJECT(mail.Object, false), true)) hid = Synchronizer.Synchronize(msg);

            Assert.True(hid > 0);
            Assert.Equal(mail.EntryId, Field("msoHub", "EntryID", "[id]=" + hid));
            long sysId = Convert.ToInt64(Field("ContentItems", "id", "[extid]=" + hid));
            Assert.Equal("Quarterly report", Field("ContentItems", "caption", "[id]=" + sysId));
            Assert.Equal("Ann", Field("ContentItems", "sendername", "[id]=" + sysId));
            Assert.Equal(Convert.ToString(Field("People", "id", "[email]='bob@example.com'")), Convert.ToString(Field("ContentItems", "[to]", "[id]=" + sysId)));
            Assert.NotNull(Field("People", "id", "[email]='ann@example.com'"));
            using (var again = new CMessage(new MAPIOBJECT(mail.Object, false), true)) Assert.Equal(hid, Synchronizer.Synchronize(again));
            Assert.Equal(1, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM ContentItems WHERE extid = " + hid));

            long tag = Synchronizer.NextId(true);
            Assert.True(Synchronizer.CAPP.SQlCreate("Tags", new Dictionary<string, object> { { "id", tag }, { "objectid", 3000L }, { "caption", "Finance" }, { "deleted", 0 } }));
            Assert.True(LinkDb.Link(hid, new List<long> { tag }, 1L, false));
            string link = Synchronizer.SQL_LINK(sysId, tag);
            Assert.Equal(1, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM Links WHERE " + link + " AND deleted = 0"));
            Assert.True(LinkDb.Link(hid, new List<long> { tag }, 1L, true));
            Assert.Equal(1, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM Links WHERE " + link + " AND deleted = 1"));
        }

        // An address-book entry (mail user) is not synchronized as mail: nothing is written.
        [Fact]
        public void SynchronizeSkipsNonMailItems()
        {
            var inbox = store.Folder("Contacts");
            var user = store.Message(inbox, "Carl", "Carl", "carl@example.com");
            user.Props[FakeStore.Tag(PT.I4, PIDTAG.OBJECT_TYPE)] = (int)MAPI_OBJTYPE.MAPI_MAILUSER;
            using (var msg = new CMessage(new MAPIOBJECT(user.Object, false), true)) Assert.Equal(0, Synchronizer.Synchronize(msg));
            Assert.Equal(0, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM ContentItems WHERE caption = 'Carl'"));
        }

        // The side bar's folder actions (LBoxReq.ClientRequest_DoAction): "create private workspace" makes the folder a
        // workspace tag and, in the add-in, asks the app server to fill it (E_SYNCFOLDER with the folder and workspace);
        // a second create is refused; "set as public" flips ispublic; "remove" drops the folder's sync row.
        [Fact]
        public void MeldevoCommandsTurnAFolderIntoAWorkspaceAndBack()
        {
            var projects = store.Folder("Projects");
            long msoId;
            using (var f = new CFolder(new MAPIOBJECT(projects.Object, false), false)) msoId = Synchronizer.Synchronize(f);
            object[] request = null;
            veltatra.OLE32.InterProcessNotification seen = va => { if (va[1] is object[] c && Convert.ToInt32(c[0]) == (int)LSEVENT.E_SYNCFOLDER) request = c; };
            CCHRNClient.ESource32.E_NextCall += seen;
            try
            {
                LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoCreateDiscrete, msoId, 0);
                long ws = Convert.ToInt64(Field("syncobj", "stateid", "[extid]=" + msoId));
                Assert.True(ws > 0);
                Assert.Equal("Projects", Field("Tags", "caption", "[id]=" + ws));
                Assert.Equal(0L, Convert.ToInt64(Field("Tags", "ispublic", "[id]=" + ws)));
                Assert.Equal(new object[] { msoId, ws }, new[] { request[3], request[4] });

                LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoCreateSotial, msoId, 0);
                Assert.Equal(1, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM syncobj WHERE extid = " + msoId));
                LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoSetAsSotial, msoId, 0);
                Assert.Equal(1L, Convert.ToInt64(Field("Tags", "ispublic", "[id]=" + ws)));

                LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoRemove, msoId, 0);
                Assert.Equal(0, Synchronizer.CAPP.Eval("SELECT COUNT(*) FROM syncobj WHERE extid = " + msoId));
            }
            finally { CCHRNClient.ESource32.E_NextCall -= seen; }
        }

        // "Set as private" on a public workspace that shares its content (tag state) leaves it neither shared nor public.
        [Fact]
        public void SetAsPrivateMakesASharedPublicWorkspaceNoLongerPublic()
        {
            var partners = store.Folder("Partners");
            long msoId;
            using (var f = new CFolder(new MAPIOBJECT(partners.Object, false), false)) msoId = Synchronizer.Synchronize(f);
            LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoCreateDiscrete, msoId, 0);
            LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoSetAsSotial, msoId, 0);
            long ws = Convert.ToInt64(Field("syncobj", "stateid", "[extid]=" + msoId));
            Assert.Equal(1L, Convert.ToInt64(Field("Tags", "ispublic", "[id]=" + ws)));
            Assert.True(Synchronizer.CAPP.SQlUpdate("Tags", "IsSharingContent", "[id]=" + ws, 1));

            LBoxReq.ClientRequest_DoAction(0, 0, (int)syncMeldevoType.meldevoSetAsDiscrete, msoId, 0);
            Assert.Equal(0L, Convert.ToInt64(Field("Tags", "ispublic", "[id]=" + ws)));
        }
    }
}
