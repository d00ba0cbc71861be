using System;
using System.Threading;
using Talnenor.Server.API;
using Talnenor.Server.Client;
using Xunit;

namespace TalnenorServerClient.Tests
{
    [Collection("server")]
    public class ServicesTests
    {
        readonly ServerFixture fixture;
        public ServicesTests(ServerFixture fixture) { this.fixture = fixture; }

        // Every service answers IsAvailable with the client's version.
        [Fact]
        public void TestServiceConnectionPassesAgainstTheServer()
        {
            string service, message;
            Assert.True(Services.Instance.TestServiceConnection(out service, out message), service + ": " + message);
            Assert.Null(service);
        }

        // 002's Statistics writes its usage records through Services.Instance.Statistics.
        [Fact]
        public void StatisticRecordReachesTheServer()
        {
            string session = Guid.NewGuid().ToString();
            Services.Instance.Statistics.WriteStatisticRecord(new StatisticRecord { Session = session, Command = 42, Count = 3 });
            Assert.Equal(3L, fixture.Scalar("SELECT count FROM statistics WHERE session = @p0 AND command = 42 AND user = @p1", session, fixture.User));
        }

        // Errors.OnError sends the issue in the background; the server keeps it.
        [Fact]
        public void OnErrorSendsAnIssueTheServerHolds()
        {
            string marker = "failure " + Guid.NewGuid();
            Diagnostic.Errors.OnError(this, new InvalidOperationException(marker));
            for (int i = 0; i < 300 && fixture.Scalar("SELECT COUNT(*) FROM issues WHERE message = @p0", marker) is long n && n == 0; i++) Thread.Sleep(100);
            Assert.Equal(typeof(InvalidOperationException).FullName, fixture.Scalar("SELECT type FROM issues WHERE message = @p0", marker));
        }
    }
}
