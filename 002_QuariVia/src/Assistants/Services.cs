using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using QuariVia.Assistants.Application;
using QuariVia.Data;
using QuariVia.Drivers;
using Errors = Diagnostic.Errors;

namespace QuariVia.Assistants
{
    /// <summary>Starts documents and web addresses with the system's handler (xdg-open on Unix, where Mono's shell start finds none).</summary>
    public sealed class ProcessAssistant
    {
        public static readonly ProcessAssistant Instance = new ProcessAssistant();

        private ProcessAssistant() { }

        public bool Start(string target)
        {
            if (string.IsNullOrEmpty(target)) return false;
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + target + "\"");
                else Process.Start(target);
                return true;
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
                return false;
            }
        }
    }

    /// <summary>
    /// Background work against the server: a queue of tasks run by the worker process, and one
    /// synchronisation pass of the local tables through the server client's ClientExchange.
    /// </summary>
    public sealed class GardaRiaWorker
    {
        public static readonly GardaRiaWorker Instance = new GardaRiaWorker();

        private readonly Queue<Func<bool>> tasks = new Queue<Func<bool>>();
        private readonly object sync = new object();

        private GardaRiaWorker() { }

        public void Enqueue(Func<bool> task)
        {
            lock (sync) tasks.Enqueue(task);
        }

        internal static bool ServerAllowed { get { return RegistrationAssistant.Instance.IsRegistered && !Configuration.Instance.DisableServer; } }

        /// <summary>Runs the queued tasks, the documents' uploads among them; null when the server is off.</summary>
        public bool? ExecuteTasks()
        {
            if (!ServerAllowed) return null;
            lock (sync) if (!tasks.Contains(SendDocuments)) tasks.Enqueue(SendDocuments);
            bool? result = null;
            while (true)
            {
                Func<bool> task;
                lock (sync)
                {
                    if (tasks.Count == 0) break;
                    task = tasks.Dequeue();
                }
                try
                {
                    bool ok = task();
                    result = (result ?? true) && ok;
                    if (!ok) { Enqueue(task); break; }
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>Sends the server client's pending uploads (rows it has a server id for); each final document sent
        /// gets its final flag on the server, queued again until the server takes it.</summary>
        private bool SendDocuments()
        {
            var documents = Talnenor.Server.Client.Services.Instance.Documents;
            var queued = Uids("SELECT uid FROM documents WHERE published = 1 AND pending = 1");
            documents.ExecutePendingUploads();
            foreach (string uid in Uids("SELECT uid FROM documents WHERE published = 1 AND uploaded = 1").Intersect(queued))
                Enqueue(() => documents.PublishDocument(uid, true));
            return true;
        }

        private static List<string> Uids(string sql)
        {
            using (var dt = DataEngine.Instance.GenerateDataTable(sql))
                return dt.Rows.Cast<DataRow>().Select(r => DataEngine.ConvertValue<string>(r["uid"])).ToList();
        }

        /// <summary>One synchronisation of the local tables with the server; hasToWait when it could not run or failed.</summary>
        public void DoSynchronizeOnce(out bool hasToWait)
        {
            hasToWait = true;
            if (!ServerAllowed) return;
            try
            {
                var exchange = Talnenor.Server.Client.Services.ClientExchange;
                if (exchange == null || !exchange.CanSynchronize()) return;
                try { hasToWait = !exchange.BeginSynchronize(false, 0); }
                finally { exchange.EndSynchronize(); }
            }
            catch (Exception ex) { Errors.OnError(this, ex); }
        }
    }

    /// <summary>Requests that come from the Windows shell and go to the server.</summary>
    public sealed class ServiceCommunication
    {
        public static readonly ServiceCommunication Instance = new ServiceCommunication();

        public static event EventHandler<ShellCommunicationEventArgs> ShellCommand;

        private ServiceCommunication() { }

        /// <summary>Raises a shell command; true when a handler took it.</summary>
        public static bool RaiseShellCommand(ShellEventType command, long space, bool isFile, IntPtr parent)
        {
            var e = new ShellCommunicationEventArgs(command, space, isFile, parent);
            var h = ShellCommand;
            if (h != null) h(Instance, e);
            return e.Cancel;
        }

        public void SynchronizeCollaboration()
        {
            bool wait;
            GardaRiaWorker.Instance.DoSynchronizeOnce(out wait);
        }

        /// <summary>The stored document's file (its space's TalnenorID) is to be uploaded: marked for sync and queued for upload.</summary>
        public void OnAddToLiveBoxUpload(long documentID, string location)
        {
            if (documentID > 0)
            {
                DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "UploadFileLocation", location ?? "" }, { "synched", 0 } }, "[id]=" + documentID);
                Upload(documentID, location, false);
            }
        }

        /// <summary>
        /// Hands the document's file to the server client (011) as a pending upload, with the size and hash its pending
        /// uploads need; the worker sends it (GardaRiaWorker.ExecuteTasks). A final one the server has already gets its flag now.
        /// </summary>
        public void Upload(long documentID, string location, bool final)
        {
            int size = 0;
            string hash = File.Exists(location) ? StgEx.FileStgEx.ComputeHash(File.ReadAllBytes(location), out size) : "";
            DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "size", size }, { "hash", hash } }, "[id]=" + documentID);
            string uid = Uid(documentID);
            if (!string.IsNullOrEmpty(uid) && Talnenor.Server.Client.Services.Instance.Documents.UploadDocument(uid, location ?? "", false, null, true) && final)
                Publish(documentID, true);
        }

        /// <summary>Sets the document's final flag on the server (false when it could not).</summary>
        public bool Publish(long documentID, bool final)
        {
            string uid = Uid(documentID);
            return !string.IsNullOrEmpty(uid) && GardaRiaWorker.ServerAllowed && Talnenor.Server.Client.Services.Instance.Documents.PublishDocument(uid, final);
        }

        private static string Uid(long documentID)
        {
            return DataEngine.Instance.ExecuteScalar<string>("SELECT uid FROM documents WHERE id = @id LIMIT 1", new Dictionary<string, object> { { "@id", documentID } });
        }
    }

    /// <summary>The local relations cube (table RelationsCube) sent to the server as business activities.</summary>
    public sealed class BusinessActivitiesCube
    {
        public static readonly BusinessActivitiesCube Instance = new BusinessActivitiesCube();

        private BusinessActivitiesCube() { }

        private static Talnenor.Server.API.BusinessActivityType? TypeOf(long interactedObjectID)
        {
            switch (interactedObjectID)
            {
                case (long)SystemObjects.Emails: return Talnenor.Server.API.BusinessActivityType.SendEmail;
                case (long)SystemObjects.Comments: return Talnenor.Server.API.BusinessActivityType.SendComment;
                case (long)SystemObjects.Documents: return Talnenor.Server.API.BusinessActivityType.SendDocument;
            }
            return null;
        }

        /// <summary>Sends the rows not yet sent (over the last week's period); marks them sent when the server took them.</summary>
        public void SendLocalCube()
        {
            if (!GardaRiaWorker.ServerAllowed) return;
            var exchange = Talnenor.Server.Client.Services.ClientExchange;
            if (exchange == null) return;
            var items = new Talnenor.Server.API.BusinessActivitiesCubeItemCollection { User = RegistrationAssistant.Instance.RegisterUserID, Client = Registration.Client.LocalClient.Instance.ClientUID };
            var sent = new List<long>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM RelationsCube WHERE (synched IS NULL OR synched = 0) AND (deleted IS NULL OR deleted = 0)"))
                foreach (DataRow r in dt.Rows)
                {
                    var item = new Talnenor.Server.API.BusinessActivitiesCubeItem
                    {
                        Key = DataEngine.ConvertValue<long>(r["contactid"]) + ":" + DataEngine.ConvertValue<long>(r["workspaceid"]) + ":" + DataEngine.ConvertValue<long>(r["InteractedObjectID"]),
                        ItemID = DataEngine.ConvertValue<long>(r["workspaceid"]),
                        ObjectID = DataEngine.ConvertValue<long>(r["categoryid"]),
                        PeriodStart = Talnenor.Server.API.BusinessActivitiesCubeItemCollection.ToInt64(DateTime.Today.AddDays(-(int)BusinessActivitiesCubePeriod.Week)),
                        PeriodEnd = Talnenor.Server.API.BusinessActivitiesCubeItemCollection.ToInt64(DateTime.Today.AddDays(1)),
                        Type = TypeOf(DataEngine.ConvertValue<long>(r["InteractedObjectID"])),
                        Date = DateTime.Now,
                        Value = DataEngine.ConvertValue<int>(r["Q"])
                    };
                    if (item.IsValid && items.Add(item))
                        sent.Add(DataEngine.ConvertValue<long>(r["id"]));
                }
            if (sent.Count == 0) return;
            try
            {
                if (exchange.UpdateBusinessActivitiesCube(items) != null)
                    DataEngine.Instance.ExecuteSQL("UPDATE RelationsCube SET synched = 1 WHERE id IN (" + string.Join(",", sent) + ")");
            }
            catch (Exception ex) { Errors.OnError(this, ex); }
        }
    }

    /// <summary>Keeps workspace views in step with link changes reported by the database server.</summary>
    public static class TagToWorkspaceEngine
    {
        public static event EventHandler<DataUpdateEventsArgs> WorkspaceChanged;

        public static void OnLinkCreated(long linkID) { OnLink(linkID); }
        public static void OnLinkRemoved(long linkID) { OnLink(linkID); }

        private static void OnLink(long linkID)
        {
            long ws = DataEngine.Instance.ExecuteScalar<long>("SELECT to_item_id FROM links WHERE id = " + linkID + " LIMIT 1");
            long item = DataEngine.Instance.ExecuteScalar<long>("SELECT from_item_id FROM links WHERE id = " + linkID + " LIMIT 1");
            long objectID = DataEngine.Instance.ExecuteScalar<long>("SELECT source_object_id FROM links WHERE id = " + linkID + " LIMIT 1");
            if (item > 0) NerveCenter.Instance.FireElementUpdated(objectID, item, DataUpdateType.TagsChanged);
            if (ws > 0) FireOnWorkspaceChanged(ws, false);
        }

        public static void FireOnWorkspaceChanged(long workspaceID, bool container)
        {
            var e = new DataUpdateEventsArgs(Tagging.Instance.GetTagObjectID(workspaceID), workspaceID, container ? DataUpdateType.ConntectedDataChanged : DataUpdateType.DataChanged);
            var h = WorkspaceChanged;
            if (h != null) h(null, e);
            NerveCenter.Instance.FireElementUpdated(e);
        }
    }
}

namespace QuariVia.StgEx
{
    /// <summary>Files of the store: validity, membership and content hashes (documents.hash2).</summary>
    public static class FileStgEx
    {
        public static bool IsValidFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
            string name = Path.GetFileName(path);
            return !name.StartsWith("~$") && !name.StartsWith(".") && (File.GetAttributes(path) & (FileAttributes.Hidden | FileAttributes.Temporary)) == 0;
        }

        /// <summary>True when the file is a stored document or lies in a connected folder.</summary>
        public static bool IsInLivedox(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            if (QuariVia.Assistants.Explore.Instance.GetDocumentExploredIDByLocation(path) > 0) return true;
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT Location FROM CollaborationSpaces WHERE ImperaType = 2"))
                foreach (DataRow r in dt.Rows)
                {
                    string folder = DataEngine.ConvertValue<string>(r[0]);
                    if (!string.IsNullOrEmpty(folder) && string.Equals(Path.GetDirectoryName(path), folder.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            return false;
        }

        /// <summary>True when a stored document has the same content hash as the file.</summary>
        public static bool VerifyAutoConnectObjectHash(string path)
        {
            if (!File.Exists(path)) return false;
            int size;
            string hash = ComputeHash(File.ReadAllBytes(path), out size);
            return DataEngine.Instance.ExecuteScalar<long>("SELECT COUNT(*) FROM documents WHERE hash2 = @h", new Dictionary<string, object> { { "@h", hash } }) > 0;
        }

        /// <summary>SHA-1 of the bytes as upper-case hex; size = byte count.</summary>
        public static string ComputeHash(byte[] data, out int size)
        {
            size = data == null ? 0 : data.Length;
            if (size == 0) return string.Empty;
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "");
        }

        /// <summary>Same hash over a COM stream (read from its start when rewind); parts = 64 KB blocks read.</summary>
        public static string ComputeHash(IStream stream, bool rewind, out int parts)
        {
            parts = 0;
            if (stream == null) return string.Empty;
            if (rewind) stream.Seek(0, 0, IntPtr.Zero);
            var buffer = new byte[65536];
            using (var ms = new MemoryStream())
            {
                var read = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int));
                try
                {
                    while (true)
                    {
                        stream.Read(buffer, buffer.Length, read);
                        int n = System.Runtime.InteropServices.Marshal.ReadInt32(read);
                        if (n <= 0) break;
                        ms.Write(buffer, 0, n);
                        parts++;
                    }
                }
                finally { System.Runtime.InteropServices.Marshal.FreeHGlobal(read); }
                int size;
                return ComputeHash(ms.ToArray(), out size);
            }
        }
    }
}

namespace QuariVia.Assistants.Suggestion
{
    /// <summary>A tag proposed to the user (not stored until accepted).</summary>
    public class SuggestedTag : TagClass, ISuggestedTag
    {
        public SuggestedTag(string caption, long objectID)
            : base(0, objectID, caption, false, false, Tagging.IsWorkspaceCategory(objectID), 0, "")
        {
            SuggestedLinkedContent = new List<IContent>();
            SuggestedLinksSelected = new List<IContent>();
        }

        public List<IContent> SuggestedLinkedContent { get; private set; }
        public List<IContent> SuggestedLinksSelected { get; private set; }
        public bool MostRelevent { get; set; }
        public long ExternalID { get; set; }
    }
}
