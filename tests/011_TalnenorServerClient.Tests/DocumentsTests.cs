using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Talnenor.Server.API;
using Talnenor.Server.Client;
using Talnenor.Server.Client.Exchange;
using Talnenor.Server.Client.Helpers;
using Xunit;

namespace TalnenorServerClient.Tests
{
    [Collection("server")]
    public class DocumentsTests
    {
        readonly ServerFixture fixture;
        public DocumentsTests(ServerFixture fixture) { this.fixture = fixture; }

        // UploadDocument sends the document row and then the file in 64 KB chunks (GZip); 011's own download path
        // (BeginRead, Read, EndRead; private, no caller yet) brings the same bytes back.
        [Fact]
        public void DocumentIsUploadedAndDownloadedBackByteForByte()
        {
            var content = new byte[150000];
            new Random(7).NextBytes(content);
            string uid = Guid.NewGuid().ToString("d"), path = Path.Combine(fixture.Folder, "report.bin");
            File.WriteAllBytes(path, content);
            long id = 6000000000L + new Random().Next(1, int.MaxValue);
            fixture.LocalUser();
            Assert.True(SqlHelper.InsertRow("documents", new Dictionary<string, object> { { "id", id }, { "uid", uid }, { "rootuid", Guid.NewGuid().ToString("d") },
                { "name", "report" }, { "extension", ".bin" }, { "size", content.Length }, { "objectid", SystemCategories.Documents },
                { "creator", Talnenor.Server.Client.General.LocalUserID }, { "crdate", DateTime.Now }, { "deleted", 0 } }));

            IDocumentsService documents = Services.Instance.Documents;
            ExchangeEvents.ValidateItem += ServerFixture.Accept;
            try { documents.UploadDocument(uid, path, false, "upload", false); }
            finally { ExchangeEvents.ValidateItem -= ServerFixture.Accept; }
            Assert.True(documents.IsDocumentUploaded(uid));
            Assert.True(SqlHelper.ExecuteScalar<long>("SELECT synchid FROM documents WHERE id = " + id) > 0);

            Type type = documents.GetType();
            Func<string, object[], object> call = (name, args) => type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic,
                null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(documents, args);
            var file = (Guid?)call("BeginRead", new object[] { uid });
            Assert.True(file.HasValue);
            var zipped = new MemoryStream();
            for (byte[] chunk; (chunk = (byte[])call("Read", new object[] { file.Value, (int)zipped.Length, 65536 })) != null && chunk.Length > 0;)
                zipped.Write(chunk, 0, chunk.Length);
            Assert.True((bool)call("EndRead", new object[] { file.Value, false }));

            var back = new MemoryStream();
            zipped.Position = 0;
            using (var unzip = new GZipStream(zipped, CompressionMode.Decompress)) unzip.CopyTo(back);
            Assert.Equal(content, back.ToArray());
        }

        // An upload that fails (here nothing is sent: no validation handler) reports false and leaves the row pending,
        // with its file location kept for the retry.
        [Fact]
        public void FailedUploadReportsFalseAndStaysPending()
        {
            string uid = Guid.NewGuid().ToString("d"), path = Path.Combine(fixture.Folder, "pending.bin");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            long id = 6000000000L + new Random().Next(1, int.MaxValue);
            fixture.LocalUser();
            Assert.True(SqlHelper.InsertRow("documents", new Dictionary<string, object> { { "id", id }, { "uid", uid }, { "rootuid", Guid.NewGuid().ToString("d") },
                { "name", "pending" }, { "extension", ".bin" }, { "size", 3 }, { "objectid", SystemCategories.Documents },
                { "creator", Talnenor.Server.Client.General.LocalUserID }, { "crdate", DateTime.Now }, { "deleted", 0 } }));

            Assert.False(Services.Instance.Documents.UploadDocument(uid, path, false, "upload", false));
            Assert.Equal(1L, SqlHelper.ExecuteScalar<long>("SELECT pending FROM documents WHERE id = " + id));
            Assert.Equal(path, SqlHelper.ExecuteScalar<string>("SELECT uploadfilelocation FROM documents WHERE id = " + id));
        }

        // The workspace mirrors finder lists the names of the documents under a shadow root, whatever its stored UID
        // holds (here a quote).
        [Fact]
        public void MirrorsFinderListsTheDocumentNamesOfARootUID()
        {
            string root = "O'Brien " + Guid.NewGuid().ToString("d");
            Assert.True(SqlHelper.InsertRow("documents", new Dictionary<string, object> { { "id", 6000000000L + new Random().Next(1, int.MaxValue) },
                { "uid", Guid.NewGuid().ToString("d") }, { "rootuid", root }, { "name", "plan" }, { "extension", "doc" }, { "deleted", 0 } }));

            var names = typeof(BaseWorkspaceMirrorsFinder).GetMethod("GetNames", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(WorkspaceMirrorsFinder.Instance, new object[] { Talnenor.Server.Client.General.Connection, 0L, root });
            Assert.Equal(new[] { "plan.doc" }, names);
        }
    }
}
