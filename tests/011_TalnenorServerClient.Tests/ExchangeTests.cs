using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Talnenor.Server.API;
using Talnenor.Server.Client;
using Talnenor.Server.Client.Exchange;
using Talnenor.Server.Client.Helpers;
using Xunit;

namespace TalnenorServerClient.Tests
{
    [Collection("server")]
    public class ExchangeTests
    {
        readonly ServerFixture fixture;
        public ExchangeTests(ServerFixture fixture) { this.fixture = fixture; }


        // One synchronisation pass of the client exchange, every incoming item accepted.
        static void SyncPass()
        {
            IClientExchange exchange = Services.ClientExchange;
            ExchangeEvents.ValidateItem += ServerFixture.Accept;
            try
            {
                Assert.True(exchange.BeginSynchronize(false, 0));
                exchange.EndSynchronize();
            }
            finally { ExchangeEvents.ValidateItem -= ServerFixture.Accept; }
        }

        // One sync pass: a tag and a content item (in that tag's workspace) created locally reach the server and get
        // their server IDs; a tag another station wrote on the server reaches the local store.
        [Fact]
        public void SyncPassExchangesTagsAndContentItems()
        {
            fixture.LocalUser();
            long tag = TagsTests.NewLocalTag("Local tag"), item = 8000000000L + new Random().Next(1, int.MaxValue);
            string uid = Guid.NewGuid().ToString("d");
            Assert.True(SqlHelper.InsertRow("contentitems", new Dictionary<string, object> { { "id", item }, { "uid", uid }, { "caption", "Local item" },
                { "objectid", SystemCategories.Tasks }, { "scanned", 1 }, { "shadowof", tag }, { "creator", Talnenor.Server.Client.General.LocalUserID },
                { "crdate", DateTime.Now }, { "deleted", 0 }, { "synched", 0 } }));
            long remote = 9000000000L + new Random().Next(1, int.MaxValue);
            var row = new DataValueCollection(remote);
            row[Talnenor.Server.API.Tables.Tags.Fields.Name] = "Remote tag";
            row[Talnenor.Server.API.Tables.Tags.Fields.Category] = SystemCategories.General;
            row[Talnenor.Server.API.Tables.Tags.Fields.CreateDate] = DateTime.UtcNow;
            fixture.InsertAsOtherStation("IMP_Tags", row.ToString());

            SyncPass();

            long tagID = SqlHelper.ExecuteScalar<long>("SELECT synchid FROM tags WHERE id = " + tag), itemID = SqlHelper.ExecuteScalar<long>("SELECT synchid FROM contentitems WHERE id = " + item);
            Assert.True(tagID > 0 && itemID > 0, "local items not sent (tag " + tagID + ", item " + itemID + ")");
            Assert.Equal("Local tag", fixture.ServerRow("IMP_Tags", tagID)[Talnenor.Server.API.Tables.Tags.Fields.Name].ToString());
            Assert.Equal(uid, fixture.ServerRow("IMP_ContentItems", itemID)[Talnenor.Server.API.Tables.ContentItems.Fields.UID].ToString());
            Assert.Equal("Remote tag", SqlHelper.ExecuteScalar<string>("SELECT caption FROM tags WHERE synchid = " + remote));
        }

        // A binary parameter, which has no literal form, is sent bound to the query ExecuteScalar runs.
        [Fact]
        public void ExecuteScalarBindsABinaryParameter()
        {
            using (DbCommand command = SqlHelper.CreateCommand("SELECT length(@Data)"))
            {
                command.AddParameter("@Data", DbType.Binary).Value = new byte[] { 1, 2, 3 };
                Assert.Equal(3L, SqlHelper.ExecuteScalar<long>(command));
            }
        }

        // A binary parameter is written bound to the command ExecuteNonQuery runs, as UpdateTable writes a blob column.
        [Fact]
        public void ExecuteNonQueryBindsABinaryParameter()
        {
            long id = 7000000000L + new Random().Next(1, int.MaxValue);
            using (DbCommand command = SqlHelper.CreateCommand("INSERT INTO [profileimages] ([id], [picture]) VALUES (" + id + ", @Picture)"))
            {
                command.AddParameter("@Picture", DbType.Binary).Value = new byte[] { 1, 2, 3 };
                Assert.True(SqlHelper.ExecuteNonQuery(command));
            }
            Assert.Equal(new byte[] { 1, 2, 3 }, SqlHelper.ReadBinary("profileimages", "picture", "[id] = " + id));
        }

        // A server link between two tags this station holds under local ids other than their server ids is written locally.
        [Fact]
        public void SyncPassBringsAServerLinkBetweenItemsWithOtherLocalIDs()
        {
            fixture.LocalUser();
            long from = TagsTests.NewLocalTag("Link from"), to = TagsTests.NewLocalTag("Link to");
            long serverFrom = 9000000000L + new Random().Next(1, int.MaxValue), serverTo = serverFrom + 1;
            foreach (long[] pair in new[] { new[] { from, serverFrom }, new[] { to, serverTo } })
            {
                Assert.True(SqlHelper.UpdateRow("tags", "[id] = " + pair[0], new Dictionary<string, object> { { "synchid", pair[1] }, { "synched", 1 } }));
                var row = new DataValueCollection(pair[1]);
                row[Talnenor.Server.API.Tables.Tags.Fields.Name] = "Linked tag";
                row[Talnenor.Server.API.Tables.Tags.Fields.Category] = SystemCategories.General;
                fixture.InsertAsOtherStation("IMP_Tags", row.ToString());
            }
            fixture.Scalar("INSERT INTO links(id, fromid, toid, type, deleted) VALUES (@p0, @p1, @p2, 0, 0)", serverFrom + 2, serverFrom, serverTo);
            Talnenor.Server.Client.General.NewID = () => 8000000000L + new Random().Next(1, int.MaxValue);
            try { SyncPass(); }
            finally { Talnenor.Server.Client.General.NewID = null; }

            Assert.Equal(1L, SqlHelper.ExecuteScalar<long>("SELECT COUNT(*) FROM links WHERE from_item_id = " + from + " AND to_item_id = " + to));
        }

        // GetExtID maps each external id the server knows to its server ID, for every Item of the server's answer.
        [Fact]
        public void GetExtIDMapsEachKnownExternalID()
        {
            var ids = new Dictionary<string, long>();
            foreach (string cid in new[] { "crm-" + Guid.NewGuid().ToString("N"), "crm-" + Guid.NewGuid().ToString("N") })
            {
                var row = new DataValueCollection(ids[cid] = 9000000000L + new Random().Next(1, int.MaxValue));
                row[Talnenor.Server.API.Tables.Categories.Fields.Name] = cid;
                row[Talnenor.Server.API.Tables.Categories.Fields.ExtCID] = cid;
                fixture.InsertAsOtherStation("IMP_TagsTypes", row.ToString());
            }

            Assert.Equal(ids, Services.ClientExchange.Service.GetExtID(new List<string>(ids.Keys).ToArray()));
        }

        // A top-level content item in no workspace (no thread, no shadow, never requested) is sent too.
        [Fact]
        public void SyncPassSendsAPlainTopLevelContentItem()
        {
            fixture.LocalUser();
            long item = 8000000000L + new Random().Next(1, int.MaxValue);
            string uid = Guid.NewGuid().ToString("d");
            Assert.True(SqlHelper.InsertRow("contentitems", new Dictionary<string, object> { { "id", item }, { "uid", uid }, { "caption", "Plain item" },
                { "objectid", SystemCategories.Tasks }, { "scanned", 1 }, { "creator", Talnenor.Server.Client.General.LocalUserID },
                { "crdate", DateTime.Now }, { "deleted", 0 }, { "synched", 0 } }));

            SyncPass();

            long itemID = SqlHelper.ExecuteScalar<long>("SELECT synchid FROM contentitems WHERE id = " + item);
            Assert.True(itemID > 0, "item not sent");
            Assert.Equal(uid, fixture.ServerRow("IMP_ContentItems", itemID)[Talnenor.Server.API.Tables.ContentItems.Fields.UID].ToString());
        }
    }
}
