using System;
using System.IO;
using System.Linq;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;
using QuariVia.Data;
using QuariVia.Drivers;
using Xunit;

namespace QuariVia.Tests
{
    /// <summary>One test a job, through 002's own code on the SQLite store the fixture created.</summary>
    [Collection("store")]
    public class JobTests
    {
        readonly StoreFixture f;
        public JobTests(StoreFixture fixture) { f = fixture; }

        [Fact]
        public void ElementsFactoryBuildsEachKindOfElementFromItsRow()
        {
            long bob = f.Insert("people", "email", "bob@example.com", "name", "Bob Stone", "deleted", 0);
            long mail = f.Insert("contentitems", "objectid", 3312L, "caption", "Hello", "sender", bob, "threadid", 0L, "uid", "m1", "recieved", DateTime.Now);
            long task = f.Insert("contentitems", "objectid", 3303L, "caption", "Do it", "threadid", 0L);
            long meeting = f.Insert("contentitems", "objectid", 3314L, "caption", "Meet", "threadid", 0L);
            long comment = f.Insert("contentitems", "objectid", 3311L, "caption", "A comment", "threadid", mail, "subthreadid", 0L);
            long sub = f.Insert("contentitems", "objectid", 3311L, "caption", "A sub-discussion", "threadid", mail);
            DataEngine.Instance.ExecuteSQL("UPDATE contentitems SET subthreadid = id WHERE id = " + sub);
            long doc = f.Insert("documents", "objectid", 3105L, "uid", "d1", "rootuid", "d1", "name", "plan.docx", "extension", "docx");
            long link = f.Insert("documents", "objectid", 3106L, "name", "http://127.0.0.1/page");
            long video = f.Insert("documents", "objectid", 3107L, "name", "clip.mp4");
            long picture = f.Insert("documents", "objectid", 3108L, "uid", "p1", "name", "photo.png");
            long tag = f.Insert("tags", "objectid", 3000L, "caption", "Alpha", "deleted", 0);
            long shadow = f.Insert("tags", "objectid", 3708L, "caption", "plan.docx", "isworkspace", 1, "shadowof", doc, "deleted", 0);
            var factory = ElementsFactory.Instance;

            var email = Assert.IsType<EmailClass>(factory.GenerateElement(3312, mail));
            Assert.Equal("Hello", email.Caption);
            Assert.Equal(bob, email.Sender.ID);
            Assert.Equal("Do it", Assert.IsType<TaskClass>(factory.GenerateElement(3303, task)).Caption);
            Assert.Equal("Meet", Assert.IsType<MeetingClass>(factory.GenerateContentItem(3314, meeting)).Caption);
            Assert.IsType<CommentClass>(factory.GenerateCommentOrSubDiscussionClass(comment));
            Assert.IsType<SubDiscussionClass>(factory.GenerateCommentOrSubDiscussionClass(sub));
            Assert.Equal("docx", Assert.IsType<DocumentClass>(factory.GenerateElement(3105, doc)).Extension);
            Assert.IsType<LinkClass>(factory.GenerateElement(3106, link));
            Assert.IsType<VideoClass>(factory.GenerateElement(3107, video));
            Assert.IsType<PictureClass>(factory.GenerateDocument("p1"));
            Assert.Equal("bob@example.com", Assert.IsType<ContactClass>(factory.GenerateElement(3309, bob)).Email);
            Assert.Equal("Alpha", factory.GenerateTag(tag).Caption);
            Assert.Equal("plan.docx", factory.GenerateThinDocument(doc).Name);
            Assert.Equal(shadow, factory.GenerateShadowWorkspace(doc).ID);
        }

        [Fact]
        public void TaggingCreatesRenamesHidesAndRemovesATagAndACategory()
        {
            long category = Tagging.Instance.CreateTagCategory("Clients", true);
            Assert.True(Tagging.Instance.GetCategory(category).IsSingleChoice);
            var renamed = Tagging.Instance.GetCategory(category);
            renamed.Caption = "Customers";
            renamed.CommitChanges();
            Assert.Equal("Customers", Tagging.Instance.GetCategoryName(category));

            var tag = Tagging.Instance.CreateTagObject("Acme", category, false, "a client", "", null);
            Assert.Equal(tag.ID, Tagging.Instance.GetTagID(category, "Acme"));
            Assert.True(Tagging.Instance.ModifyTag(tag.ID, "Acme Ltd", category, 0, "a client", "", false, 0, null, 0, false));
            Assert.Equal("Acme Ltd", Tagging.Instance.GetTagName(tag.ID));

            Tagging.Instance.HideTag(tag.ID);
            Assert.True(Tagging.Instance.GetTag(tag.ID).Hidden);
            Assert.DoesNotContain(Tagging.Instance.GetTags(TaggingScope.Default), t => t.ID == tag.ID);

            Assert.True(Tagging.Instance.RemoveTag(tag.ID));
            Assert.Contains(Tagging.Instance.GetTags(TaggingScope.Trash), t => t.ID == tag.ID);
            Assert.False(Tagging.Instance.TagExists(tag.ID, false));

            Assert.True(Tagging.Instance.RemoveCategory(category));
            Assert.False(Tagging.Instance.CategoryExists(category));
            Assert.DoesNotContain(Tagging.Instance.GetAllCategories(), c => c.ID == category);
            Tagging.Instance.RecoverCategory(category);   // the manage dialog's undo
            Assert.Equal("Customers", Tagging.Instance.GetCategoryName(category));
        }

        // The worker's sync step with the product's own handlers: after sign-up the station's ids come from the range the
        // server gave it; a category, a workspace and a document tagged into it reach the server under those ids, the
        // link comes back from the server as synchronised, and the rows the engine wrote back read as tags again. An
        // Outlook item in the store (sent as the add-in's item sync writes it, a 0/1 flag) does not stop the pass.
        [Fact]
        public void WorkerSyncSendsTheStationsItemsUnderItsOwnIds()
        {
            string file = Path.Combine(f.Folder, "offer.docx");
            File.WriteAllText(file, "offer");
            f.AsNewUser("sync", () =>
            {
                long category = Tagging.Instance.CreateTagCategory("Partners", false);
                var ws = Tagging.Instance.CreateWorkspaceObject("Initech", category, "", null, false);
                long doc = FilesManager.Instance.AddLocalFile(file, ws.ID);
                f.Insert("contentitems", "objectid", 3312L, "caption", "Offer", "sent", 1, "scanned", 0, "synchid", 0, "deleted", 0, "IsEmail", true, "threadid", 0L);
                Assert.InRange(category, Registration.Client.LocalIdentity.Instance.LowerBound.Value, Registration.Client.LocalIdentity.Instance.UpperBound.Value);

                bool wait;
                GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);
                Assert.False(wait);
                Assert.Equal(category, DataEngine.Instance.ExecuteScalar<long>("SELECT synchid FROM tagstypes WHERE id = " + category));
                Assert.Equal(ws.ID, DataEngine.Instance.ExecuteScalar<long>("SELECT synchid FROM tags WHERE id = " + ws.ID));
                Assert.Equal(doc, DataEngine.Instance.ExecuteScalar<long>("SELECT synchid FROM documents WHERE id = " + doc));
                Assert.Equal(1, DataEngine.Instance.ExecuteScalar<int>("SELECT synched FROM links WHERE from_item_id = " + doc + " AND to_item_id = " + ws.ID));
                Assert.Contains(Tagging.Instance.GetTags(), t => t.ID == ws.ID && t.Caption == "Initech");
            });
        }

        // Make final (the side bar's Explore.PublishDocument) hands the file to 011's pending uploads; after the worker's sync
        // the worker's first loop (ExecuteTasks) sends it and sets the server's final flag, and the side bar still reads
        // the document as final. UnPublishDocument clears the server's flag.
        [Fact]
        public void MakeFinalSendsTheDocumentAndItsFlagToTheServer()
        {
            string file = Path.Combine(f.Folder, "terms.docx");
            File.WriteAllText(file, "terms");
            f.AsNewUser("final", () =>
            {
                var ws = Tagging.Instance.CreateWorkspaceObject("Globex", Tagging.Instance.CreateTagCategory("Suppliers", false), "", null, false);
                long doc = FilesManager.Instance.AddLocalFile(file, ws.ID);
                string uid = ElementsFactory.Instance.GenerateThinDocument(doc).UID;
                Explore.Instance.PublishDocument(doc);

                bool wait;
                GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);
                Assert.True(GardaRiaWorker.Instance.ExecuteTasks());
                Assert.Equal(1L, f.ServerValue("SELECT published FROM documents WHERE uid = @p0 AND data IS NOT NULL", uid));
                Assert.Equal(1, DataEngine.Instance.ExecuteScalar<int>("SELECT uploaded FROM documents WHERE id = " + doc));
                Assert.True(Assert.IsType<DocumentClass>(ElementsFactory.Instance.GenerateElement(3105, doc)).IsPublished);

                Explore.Instance.UnPublishDocument(doc);
                Assert.Equal(0L, f.ServerValue("SELECT published FROM documents WHERE uid = @p0", uid));
            });
        }

        // Share to a workspace from the shell: after OK in "Select Workspace to Connect", 014 hands OnAddToLiveBoxUpload the
        // space's TalnenorID (its document) and location; the worker's first loop sends the file.
        [Fact]
        public void AFileSharedToAWorkspaceFromTheShellIsSent()
        {
            string file = Path.Combine(f.Folder, "mooring.txt");
            File.WriteAllText(file, "berth 4");
            f.AsNewUser("share", () =>
            {
                long space = LocalDriversEngine.Instance.CreateCollaborationSpace(file, 0, 3);
                Assert.True(ShellFilesManager.Instance.ExecuteCommand(ShellEventType.Share1, space, true));
                long talnenorID = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from collaborationspaces where id = " + space + " LIMIT 1");
                ServiceCommunication.Instance.OnAddToLiveBoxUpload(talnenorID, file);

                bool wait;
                GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);
                Assert.True(GardaRiaWorker.Instance.ExecuteTasks());
                Assert.Equal(1L, f.ServerValue("SELECT COUNT(*) FROM documents WHERE uid = @p0 AND data IS NOT NULL", ElementsFactory.Instance.GenerateThinDocument(talnenorID).UID));
                Assert.Equal(1, DataEngine.Instance.ExecuteScalar<int>("SELECT uploaded FROM documents WHERE id = " + talnenorID));
            });
        }

        // The manage dialog (006 CWTree) writes its category and workspace as CWTreeUtl.Create does, renames and deletes
        // them in place (CWTTag) and reports each changed row to WorkspaceChangedByManage: the worker's next pass sends it.
        [Fact]
        public void WorkerSyncSendsTheManageDialogsChanges()
        {
            f.AsNewUser("manage", () =>
            {
                long category = f.Insert("tagstypes", "name", "New category 1", "creator", General.Instance.MyUserID, "crdate", DateTime.Now, "deleted", false);
                long ws = f.Insert("tags", "caption", "New tag 1", "creator", General.Instance.MyUserID, "crdate", DateTime.Now, "deleted", false, "objectid", category);
                bool wait;
                GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);

                foreach (var row in new[] { Tuple.Create("tagstypes", category, false, "Clients"), Tuple.Create("tags", ws, true, "Acme") })
                {
                    DataEngine.Instance.ModifyRow(row.Item1, new System.Collections.Generic.Dictionary<string, object> { { "name", row.Item4 }, { "caption", row.Item4 } }, "[id]=" + row.Item2);
                    LocalDriversEngine.Instance.WorkspaceChangedByManage(row.Item2, row.Item3);
                }
                GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);
                Assert.Contains("Clients", f.ServerRow("IMP_TagsTypes", category));
                Assert.Contains("Acme", f.ServerRow("IMP_Tags", ws));

                var id = new System.Collections.Generic.Dictionary<string, object> { { "@id", category } };
                DataEngine.Instance.ExecuteSQL("UPDATE Tags SET [deleted] = 1 WHERE [objectid] = @id", id);
                DataEngine.Instance.ExecuteSQL("UPDATE tagstypes SET [deleted] = 1 WHERE [id] = @id", id);
                LocalDriversEngine.Instance.WorkspaceChangedByManage(category, false);
                GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);
                Assert.Null(f.ServerRow("IMP_TagsTypes", category));
                Assert.Null(f.ServerRow("IMP_Tags", ws));
                Assert.False(wait);
            });
        }

        [Fact]
        public void ConfigurationSettingsAreKeptAcrossInstances()
        {
            Configuration.Instance.DocumentViewState = System.Windows.Forms.View.List;
            Configuration.Instance.LastWorkspaceFeedState = true;
            // Another process sees what this one wrote, and this one sees what another writes.
            Assert.Equal(((int)System.Windows.Forms.View.List).ToString(), StoreFixture.Setting("DocumentViewState"));
            Assert.Equal("1", StoreFixture.Setting("LastWorkspaceFeedState"));
            Configuration.SetLocalSettings("LastWorkspaceFeedState", "0");
            Assert.False(Configuration.Instance.LastWorkspaceFeedState);
            Assert.Equal(System.Windows.Forms.View.List, Configuration.Instance.DocumentViewState);
        }

        [Fact]
        public void StatisticsCountsACommandAndItsAggregate()
        {
            Configuration.Instance.EnableStatistics = true;
            int before = Statistics.Instance.GetCurrentCount(Statistics.RecordedActionENUM.UI_Agg_TaggingAndFiltering);
            Statistics.Instance.RecordActionOLD(Statistics.RecordedActionENUM.UI_CreateTag);
            Statistics.Instance.RecordActionOLD(Statistics.RecordedActionENUM.UI_CreateTag);

            Assert.True(Statistics.Instance.CommandDone((long)Statistics.RecordedActionENUM.UI_CreateTag));
            Assert.Equal(2, Statistics.Instance.CommandCount((long)Statistics.RecordedActionENUM.UI_CreateTag));
            Assert.Equal(before + 2, Statistics.Instance.CommandCount((long)Statistics.RecordedActionENUM.UI_Agg_TaggingAndFiltering));
        }

        [Fact]
        public void OpeningAContactWithNoPeopleRowDoesNothing()
        {
            // "Open" on a contact known only by id, whose People row is gone.
            ExternalOpenVisitorManager.ExternalOpen(new ThinContactClass(987654321L, "gone@example.com", "Gone"));
        }

        [Fact]
        public void ShellCommandsOnACollaborationSpace()
        {
            string file = Path.Combine(f.Folder, "report.txt");
            File.WriteAllText(file, "x");
            long space = f.Insert("CollaborationSpaces", "ImperaID", 0L, "ImperaType", 1, "location", file);
            var shell = ShellFilesManager.Instance;

            // Add: the file becomes a document and the space points at it.
            Assert.False(shell.ExecuteCommand(ShellEventType.AddFile, space, true));
            long doc = LocalDriversEngine.Instance.GetSpaceID(space);
            Assert.Equal("report.txt", Assert.IsType<DocumentClass>(ElementsFactory.Instance.GenerateElement(3105, doc)).DocumentName);

            // Share: the document gets its shadow workspace and the shell is told to show the sharing options.
            Assert.True(shell.ExecuteCommand(ShellEventType.Share1, space, true));
            Assert.NotNull(ElementsFactory.Instance.GenerateShadowWorkspace(doc));

            // Remove: the document is deleted.
            Assert.False(shell.ExecuteCommand(ShellEventType.Remove, space, true));
            Assert.Equal(1, DataEngine.Instance.ExecuteScalar<int>("SELECT deleted FROM documents WHERE id = " + doc));
        }

        [Fact]
        public void AccountsStoreThePasswordEncrypted()
        {
            string name = "Drive" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var account = new DriverAccountInfo(name) { UserName = "ann", Password = "s3cret-pass" };
            string stored = StoreFixture.Setting(name + "Password");
            Assert.False(string.IsNullOrEmpty(stored));
            Assert.DoesNotContain("s3cret-pass", stored);

            var again = new DriverAccountInfo(name);
            Assert.Equal("s3cret-pass", again.Password);
            Assert.True(again.IsDefined);
            again.Clean();
            Assert.Equal("", StoreFixture.Setting(name + "Password"));
        }
    }
}
