using System;
using System.Collections.Generic;
using System.Linq;
using Talnenor.Server.API;
using Talnenor.Server.Client;
using Talnenor.Server.Client.Exchange;
using Talnenor.Server.Client.Helpers;
using Xunit;

namespace TalnenorServerClient.Tests
{
    [Collection("server")]
    public class TagsTests
    {
        readonly ServerFixture fixture;
        public TagsTests(ServerFixture fixture) { this.fixture = fixture; }

        /// <summary>A local tag row of a general category, with an ID from a client's identity range.</summary>
        internal static long NewLocalTag(string caption)
        {
            long id = 5000000000L + new Random().Next(1, int.MaxValue);
            Assert.True(SqlHelper.InsertRow("tags", new Dictionary<string, object> { { "id", id }, { "caption", caption },
                { "objectid", SystemCategories.General }, { "deleted", 0 }, { "synched", 0 }, { "crdate", DateTime.Now } }));
            return id;
        }

        DataValueCollection ServerTag(long id, out bool deleted)
        {
            deleted = (long)fixture.Scalar("SELECT deleted FROM rows WHERE tbl = 'IMP_Tags' AND id = @p0", id) != 0;
            return fixture.ServerRow("IMP_Tags", id);
        }

        // AddTag sends the local tag and records its server ID; UpdateTag renames it there; DeleteTag removes a tag
        // deleted locally from the server, then from the local store.
        [Fact]
        public void TagIsAddedUpdatedAndDeletedOnTheServer()
        {
            ITagsService tags = Services.Instance.Tags;
            long id = NewLocalTag("Budget");
            bool deleted;
            ExchangeEvents.ValidateItem += ServerFixture.Accept;
            try
            {
                long synchID = tags.AddTag(id, "Budget", SystemCategories.General, null, "add", 0);
                Assert.True(synchID > 0);
                Assert.Equal(synchID, SqlHelper.ExecuteScalar<long>("SELECT synchid FROM tags WHERE id = " + id));
                Assert.Equal("Budget", ServerTag(synchID, out deleted)["Name"].ToString());

                Assert.True(tags.UpdateTag(id, "Budget 2027", "update", 0));
                Assert.Equal("Budget 2027", ServerTag(synchID, out deleted)["Name"].ToString());

                Assert.False(tags.DeleteTag(id, "delete")); // still live locally
                Assert.True(SqlHelper.UpdateRow("tags", "[id] = " + id, new Dictionary<string, object> { { "deleted", 1 } }));
                Assert.True(tags.DeleteTag(id, "delete"));
                ServerTag(synchID, out deleted);
                Assert.True(deleted);
                Assert.Equal(0L, SqlHelper.ExecuteScalar<long>("SELECT COUNT(*) FROM tags WHERE id = " + id));
            }
            finally { ExchangeEvents.ValidateItem -= ServerFixture.Accept; }
        }

        // The tag written through TagsService comes back as a real-time notification; once the checkpoint is moved
        // past it, nothing new is reported.
        [Fact]
        public void RealTimeNotificationsReportTheNewTag()
        {
            INotificationsService notifications = Services.Instance.Notifications;
            long id = NewLocalTag("Launch");
            ExchangeEvents.ValidateItem += ServerFixture.Accept;
            long synchID;
            try { synchID = Services.Instance.Tags.AddTag(id, "Launch", SystemCategories.General, null, "add", 0); }
            finally { ExchangeEvents.ValidateItem -= ServerFixture.Accept; }

            RealTimeNotificationCollection received = notifications.GetRealTimeNotifications();
            Assert.NotNull(received);
            Assert.Contains(received, n => n.ActionType == RealTimeNotificationActionType.NewTag && n.Workspace == synchID);
            notifications.SetCheckPoint(received.CheckPoint);
            RealTimeNotificationCollection again = notifications.GetRealTimeNotifications();
            Assert.True(again == null || !again.Any());
        }
    }
}
