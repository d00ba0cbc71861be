// Documents, DocumentsMonitor, Conversations, Signup, Tags, Support and Configuration services of the stand-in server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using GardaRia.Web.Services.XmlReaders;
using Talnenor.Server.API;
using Talnenor.Server.API.Signup;

namespace ServicesServer
{
    public partial class ServicesServer
    {
        // ---------- Documents: chunked upload/download by GUID handle, document rows by UID ----------
        object Documents(string op, XElement call)
        {
            string uid = Get<string>(call, "UID"), client = Get<string>(call, "Client");
            Transfer transfer;
            switch (op)
            {
                case "BeginWrite":
                case "BeginRead":
                    byte[] stored = Scalar<byte[]>("SELECT data FROM documents WHERE uid = @p0", uid ?? "");
                    if (string.IsNullOrEmpty(uid) || (op == "BeginRead" && stored == null)) return R(op, null);
                    string handle = Guid.NewGuid().ToString();
                    transfers[handle] = new Transfer { UID = uid, Client = client, Write = op == "BeginWrite", Data = op == "BeginRead" ? new MemoryStream(stored, false) : new MemoryStream() };
                    return R(op, handle);
                case "Write":
                    if (!transfers.TryGetValue(Get<string>(call, "ID"), out transfer) || !transfer.Write) return R(op, false);
                    byte[] data = Get<byte[]>(call, "Data") ?? new byte[0];
                    transfer.Data.Position = Get<long>(call, "Offset");
                    transfer.Data.Write(data, 0, Math.Min(Get<int>(call, "Count"), data.Length));
                    return R(op, true);
                case "Read":
                    if (!transfers.TryGetValue(Get<string>(call, "ID"), out transfer) || transfer.Write) return R(op, null);
                    var chunk = new byte[Math.Max(0, Math.Min(Get<int>(call, "Count"), transfer.Data.Length - Get<long>(call, "Offset")))];
                    transfer.Data.Position = Get<long>(call, "Offset");
                    transfer.Data.Read(chunk, 0, chunk.Length);
                    return R(op, Convert.ToBase64String(chunk));
                case "EndWrite":
                case "EndRead":
                    string id = Get<string>(call, "ID");
                    if (!transfers.TryGetValue(id, out transfer)) return R(op, false);
                    transfers.Remove(id);
                    if (transfer.Write && !Get<bool>(call, "Terminate"))
                    {
                        Exec("INSERT OR IGNORE INTO documents(uid, id, published) VALUES (@p0, @p1, 0)", transfer.UID, NewServerID());
                        Exec("UPDATE documents SET data = @p1 WHERE uid = @p0", transfer.UID, transfer.Data.ToArray());
                        Notify(transfer.Client, "", RealTimeNotificationActionType.DocumentNewVersion, 0, Scalar<long>("SELECT id FROM documents WHERE uid = @p0", transfer.UID), 3105);
                    }
                    return R(op, true);
                case "Update":
                    DocumentRowReader row = DocumentRowReader.Read(Get<string>(call, "Row"));
                    if (row == null || string.IsNullOrEmpty(row.UID)) return R(op, 0L);
                    long docId = Scalar<long>("SELECT id FROM documents WHERE uid = @p0", row.UID);
                    if (docId <= 0) Exec("INSERT INTO documents(uid, id, published) VALUES (@p0, @p1, 0)", row.UID, docId = row.ID > MinimumIdentity ? row.ID.Value : NewServerID());
                    Exec("UPDATE documents SET rootuid = @p1, name = @p2, row = @p3 WHERE uid = @p0", row.UID, row.RootUID, row.Name, Get<string>(call, "Row"));
                    SyncedDocument(client, docId, row);
                    return R(op, docId);
                case "IsDocumentExist": return R(op, Scalar<long>("SELECT COUNT(*) FROM documents WHERE uid = @p0", uid) > 0);
                case "IsDocumentUploaded": return R(op, Scalar<long>("SELECT COUNT(*) FROM documents WHERE uid = @p0 AND data IS NOT NULL", uid) > 0);
                case "IsDocumentLocked": return R(op, transfers.Values.Any(t => t.Write && t.UID == uid && t.Client != client));
                case "PublishDocument": return R(op, Exec("UPDATE documents SET published = @p1 WHERE uid = @p0", uid, Get<bool>(call, "Publish") ? 1 : 0) > 0);
                case "IsRootUIDInUse": return R(op, Scalar<long>("SELECT COUNT(*) FROM documents WHERE rootuid = @p0", Get<string>(call, "RootUID")) > 0);
                case "Delete": return R(op, Exec("DELETE FROM documents WHERE uid = @p0", uid) > 0);
            }
            throw new NotSupportedException("Documents/" + op);
        }

        /// <summary>The document as the synced IMP_Documents row other stations receive; a new one is the sender's row (row.ID).</summary>
        void SyncedDocument(string client, long id, DocumentRowReader row)
        {
            var stored = Row("IMP_Documents", id);
            var document = stored == null ? new DataValueCollection(id) : DataValueCollection.FromString(stored.Item3, General.TimeZone);
            document["UID"] = row.UID;
            document["ObjectID"] = row.Object ?? 0;
            document["CreatorID"] = row.Creator == null ? 0 : row.Creator.ID ?? 0;
            document["ParentID"] = row.Parent == null ? 0 : row.Parent.ID ?? 0;
            document["ShadowWorkspace"] = row.ShadowOf == null ? 0 : row.ShadowOf.ID ?? 0;
            document["IsConfidential"] = row.IsConfidential ?? false;
            See(client ?? "", "IMP_Documents", id, SaveRow("IMP_Documents", id, document.ToString(), false), stored == null ? row.ID : null);
        }

        object ReportActivity(string op, XElement call)
        {
            if (op != "ReportActivity") throw new NotSupportedException("DocumentsMonitor/" + op);
            Exec("INSERT INTO activities(client, user, document, activity, date) VALUES (@p0, @p1, @p2, @p3, @p4)",
                Get<string>(call, "Client"), Get<string>(call, "User"), Get<string>(call, "Document"), Get<int>(call, "Activity"), DateTime.UtcNow.ToString("o"));
            return null;
        }

        /// <summary>Conversations.Update: the Row XML is read with 001's ConversationRowReader and kept under its ID.</summary>
        object Conversation(string op, XElement call)
        {
            if (op != "Update") throw new NotSupportedException("Conversations/" + op);
            string text = Get<string>(call, "Row");
            ConversationRowReader row = ConversationRowReader.Read(text);
            if (row == null) return R(op, 0L);
            long id = Scalar<long>("SELECT id FROM conversations WHERE uid = @p0", row.UID ?? "");
            if (id <= 0) id = row.ID > 0 ? row.ID.Value : NewServerID();
            Exec("INSERT OR REPLACE INTO conversations(id, uid, client, user, subject, row) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                id, row.UID, Get<string>(call, "Client"), Get<string>(call, "User"), row.Subject, text);
            return R(op, id);
        }

        // ---------- Signup: members, logins and identity ranges ----------
        object Signup(string op, byte[] payload)
        {
            switch (op)
            {
                case "SignupMember":
                    var signup = SignupMemberArgs.Deserialize(payload);
                    bool taken = Scalar<long>("SELECT COUNT(*) FROM members WHERE email = @p0", signup.Email ?? "") > 0;
                    bool valid = Validations.IsEmail(signup.Email) && !string.IsNullOrEmpty(signup.Password);
                    if (valid && !taken)
                        Exec("INSERT INTO members(email, userid, firstname, lastname, company, password, client) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                            signup.Email, NewServerID(), signup.FirstName, signup.LastName, signup.Company, Hash(signup.Email, signup.Password), signup.Client);
                    return R(op, Convert.ToBase64String(new SignupMemberResult { Succeed = valid && !taken, Message = !valid ? "Invalid e-mail or password" : taken ? "This e-mail is already signed up" : "Signed up" }.Serialize()));
                case "LoginMember":
                    var login = LoginMemberArgs.Deserialize(payload);
                    var member = Query("SELECT userid, password, adlogon FROM members WHERE email = @p0", login.User ?? "").FirstOrDefault();
                    bool ok = member != null && (Hash(login.User, login.Password) == (string)member[1] || (!string.IsNullOrEmpty(login.ADLogon) && login.ADLogon == member[2] as string));
                    if (ok) Exec("UPDATE members SET client = @p1, lastvisit = @p2 WHERE email = @p0", login.User, login.Client, DateTime.UtcNow.ToString("o"));
                    return R(op, Convert.ToBase64String(new LoginMemberResult { Succeed = ok, UserID = ok ? (long)member[0] : 0, Message = ok ? "Logged in" : "Wrong user name or password" }.Serialize()));
                case "RecoverMember":
                    var recover = RecoverMemberArgs.Deserialize(payload);
                    bool known = Scalar<long>("SELECT COUNT(*) FROM members WHERE email = @p0", recover.User ?? "") > 0;
                    return R(op, Convert.ToBase64String(new RecoverMemberResult { Succeed = known, Message = known ? "Recovery mail queued for " + recover.User : "Unknown member" }.Serialize()));
                case "UpdateClient":
                    var update = UpdateClientArgs.Deserialize(payload);
                    if (!Validations.IsGuid(update.Client))
                        return R(op, Convert.ToBase64String(new UpdateClientResult { Succeed = false, Message = "Invalid client" }.Serialize()));
                    long[] range = Query("SELECT lower, upper FROM clients WHERE client = @p0", update.Client).Select(r => new[] { (long)r[0], (long)r[1] }).FirstOrDefault();
                    if (range == null || update.Identity >= range[1]) range = NewRange();
                    long identity = Math.Max(update.Identity, range[0]);
                    Exec("INSERT OR REPLACE INTO clients(client, lower, upper, identity, machineid, machinename, timezone, version) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                        update.Client, range[0], range[1], identity, update.MachineID, update.MachineName, update.TimeZone, update.Version);
                    return R(op, Convert.ToBase64String(new UpdateClientResult { Succeed = true, LowerBound = range[0], UpperBound = range[1], Identity = identity, Message = "Client updated" }.Serialize()));
                case "InviteFriends":
                    var invite = InviteFriendsArgs.Deserialize(payload);
                    string[] emails = (invite.Users ?? "").Split(';').Where(Validations.IsEmail).ToArray();
                    foreach (string email in emails) Exec("INSERT INTO invitations(sender, email) VALUES (@p0, @p1)", invite.From, email);
                    return R(op, Convert.ToBase64String(new InviteFriendsResult { Succeed = emails.Length > 0, Message = emails.Length + " invitation(s) queued" }.Serialize()));
                case "GetRegisteredMembers":
                    var registered = GetRegisteredMembersArgs.Deserialize(payload);
                    var members = (registered.Users ?? "").Split(';', ',', ' ').Where(u => Scalar<long>("SELECT COUNT(*) FROM members WHERE email = @p0", u) > 0);
                    return R(op, Convert.ToBase64String(new GetRegisteredMembersResult { Users = string.Join(";", members) }.Serialize()));
                case "GetOtherADLogon":
                    var other = GetOtherADLogonArgs.Deserialize(payload);
                    var logons = Query("SELECT adlogon FROM members WHERE email = @p0 AND adlogon IS NOT NULL", other.Email ?? "").Select(r => new XElement("Logon", r[0]));
                    return R(op, Convert.ToBase64String(new GetOtherADLogonResult { ResultXml = new XElement("Logons", new XAttribute("Email", other.Email ?? ""), logons).ToString() }.Serialize()));
            }
            throw new NotSupportedException("Signup/" + op);
        }

        static string Hash(string user, string password)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes((user ?? "").ToLowerInvariant() + "\n" + password)));
        }

        // ---------- Tags: IMP_Tags rows written through the Tags service, and the notifications they raise ----------
        object Tags(string op, XElement e)
        {
            string client = Get<string>(e, "ClientUID") ?? Get<string>(e, "Client"), user = Get<string>(e, "User");
            long id = Get<long>(e, "ID");
            var row = op == "GetRealTimeNotifications" ? null : Row("IMP_Tags", id);
            DataValueCollection tag = row == null ? null : DataValueCollection.FromString(row.Item3, General.TimeZone);
            switch (op)
            {
                case "AddTag":
                    string uid = Get<string>(e, "UID");
                    var same = string.IsNullOrEmpty(uid) ? null : LiveRows("IMP_Tags").FirstOrDefault(r => Convert.ToString(Value(r.Item2, "UID")) == uid);
                    if (same != null) return R(op, same.Item1);
                    if (id <= MinimumIdentity || row != null) id = NewServerID();
                    tag = new DataValueCollection(id);
                    tag["UID"] = uid ?? Guid.NewGuid().ToString();
                    tag["Name"] = Get<string>(e, "Name") ?? "";
                    tag["Category"] = string.IsNullOrEmpty(Get<string>(e, "CategoryName")) ? Get<long>(e, "CategoryID") : Category(Get<string>(e, "CategoryName"));
                    tag["Parent"] = Get<long>(e, "ParentID");
                    tag["CreatorID"] = Scalar<long>("SELECT userid FROM members WHERE email = @p0", user ?? "");
                    tag["CreateDate"] = DateTime.UtcNow;
                    See(client ?? "", "IMP_Tags", id, SaveRow("IMP_Tags", id, tag.ToString(), false), Get<long>(e, "ID"));
                    Notify(client, user, RealTimeNotificationActionType.NewTag, id, id, Convert.ToInt64(tag["Category"]));
                    return R(op, id);
                case "UpdateTag":
                    if (tag == null || row.Item2) return R(op, false);
                    foreach (string field in new[] { "Name", "Relations", "Members", "RootShadowUID" })
                        if (Child(e, field) != null && Child(e, field).Attribute(XI + "nil") == null) tag[field] = Get<string>(e, field);
                    if (Child(e, "ParentID") != null) tag["Parent"] = Get<long>(e, "ParentID");
                    if (Child(e, "IsPublic") != null && Child(e, "IsPublic").Attribute(XI + "nil") == null) tag["IsPublic"] = Get<int>(e, "IsPublic");
                    if (Child(e, "Followed") != null && Child(e, "Followed").Attribute(XI + "nil") == null) tag["Followed"] = Get<bool>(e, "Followed");
                    if (Child(e, "Stages") != null) tag["Stages"] = string.Join(";", Strings(e, "Stages"));
                    See(client ?? "", "IMP_Tags", id, SaveRow("IMP_Tags", id, tag.ToString(), false));
                    Notify(client, user, RealTimeNotificationActionType.WorkspaceModified, id, id, Convert.ToInt64(Value(tag, "Category") ?? 0L));
                    return R(op, true);
                case "DeleteTag":
                    if (tag == null || row.Item2) return R(op, false);
                    See(client ?? "", "IMP_Tags", id, SaveRow("IMP_Tags", id, row.Item3, true));
                    Notify(client, user, RealTimeNotificationActionType.TagRemoved, id, id, Convert.ToInt64(Value(tag, "Category") ?? 0L));
                    return R(op, true);
                case "HasTagChanged":
                    if (row == null) return R(op, false);
                    DateTime modified = DateTime.Parse(Scalar<string>("SELECT modified FROM rows WHERE tbl = 'IMP_Tags' AND id = @p0", id), null, System.Globalization.DateTimeStyles.RoundtripKind);
                    return R(op, modified > Get<DateTime>(e, "LastUsed").ToUniversalTime());
                case "GetRealTimeNotifications":
                    return R(op, Notifications(user, client, Get<long>(e, "CheckPoint"), Get<bool>(e, "NewStation")));
            }
            throw new NotSupportedException("Tags/" + op);
        }

        /// <summary>The category a tag is added to by name (a user category the client has not synced), made when missing.</summary>
        long Category(string name)
        {
            var same = LiveRows("IMP_TagsTypes").FirstOrDefault(r => string.Equals(Convert.ToString(Value(r.Item2, "Name")), name, StringComparison.OrdinalIgnoreCase));
            if (same != null) return same.Item1;
            var category = new DataValueCollection(NewServerID());
            category["Name"] = name ?? "";
            SaveRow("IMP_TagsTypes", category.ID, category.ToString(), false);
            return category.ID;
        }

        void Notify(string client, string user, RealTimeNotificationActionType action, long workspace, long item, long category)
        {
            long now = RealTimeNotificationCollection.GenerateCheckPoint(DateTime.UtcNow);
            long checkPoint = Math.Max(now, Scalar<long>("SELECT MAX(checkpoint) FROM notifications") + 1);
            Exec("INSERT INTO notifications(checkpoint, client, user, action, workspace, item, category) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                checkPoint, client, user, (int)action, workspace, item, category);
        }

        /// <summary>"" when nothing is newer than CheckPoint, else Base64 of a GZip'ed BinaryFormatter RealTimeNotificationCollection.</summary>
        string Notifications(string user, string client, long checkPoint, bool newStation)
        {
            var rows = Query("SELECT checkpoint, client, user, action, workspace, item, category FROM notifications WHERE checkpoint > @p0 ORDER BY checkpoint", checkPoint);
            if (rows.Count == 0 || !Validations.IsEmail(user)) return "";
            var collection = new RealTimeNotificationCollection(user) { IsNewStation = newStation };
            var items = (List<RealTimeNotificationInfo>)typeof(RealTimeNotificationCollection).GetProperty("Items", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(collection, null);
            foreach (object[] r in rows)
            {
                var info = collection.CreateNew();
                info.CheckPoint = (long)r[0];
                info.ClientUID = r[1] as string;
                info.ActionType = (RealTimeNotificationActionType)(long)r[3];
                info.Workspace = (long)r[4];
                info.ContentItemID = (long)r[5];
                info.Category = (long)r[6];
                info.ContentItemTable = info.ActionType == RealTimeNotificationActionType.DocumentNewVersion ? "IMP_Documents" : "IMP_Tags";
                info.ModifiedUtc = DateTime.UtcNow;
                items.Add(info);
                // the changed row as the server holds it, for the client's NerveCenter
                var changed = Row(info.ContentItemTable, info.ContentItemID);
                if (changed != null)
                    foreach (var field in DataValueCollection.FromString(changed.Item3, General.TimeZone).Where(f => !(f.Value is DBNullEx)))
                        collection.Rows.GetRow(info.ContentItemTable, info.ContentItemID)[field.Key] = field.Value;
                collection.CheckPoint = info.CheckPoint;
            }
            return Convert.ToBase64String(Zip(collection.Serialize()));
        }

        static byte[] Zip(byte[] data)
        {
            using (var mem = new MemoryStream())
            {
                using (var zip = new System.IO.Compression.GZipStream(mem, System.IO.Compression.CompressionMode.Compress, true)) zip.Write(data, 0, data.Length);
                return mem.ToArray();
            }
        }

        // ---------- Support and Configuration ----------
        object SendIssue(string op, XElement issue)
        {
            if (op != "SendIssue") throw new NotSupportedException("Support/" + op);
            Exec("INSERT INTO issues(kind, type, message, description, data, assembly, process, client, user, owner, machine, version, created) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                ((char)Get<int>(issue, "Kind")).ToString(), Get<string>(issue, "Type"), Get<string>(issue, "Message"), Get<string>(issue, "Description"), Get<string>(issue, "Data"),
                Get<string>(issue, "Assembly"), Get<string>(issue, "Process"), Get<string>(issue, "Client"), Get<string>(issue, "User"), Get<string>(issue, "Owner"),
                Get<string>(issue, "Machine"), Get<int>(issue, "ProductVersion"), Get<string>(issue, "CreateDate"));
            return R(op, Scalar<long>("SELECT last_insert_rowid()"));
        }

        /// <summary>The company of a member, from what was signed up: CompanyConfig of 001, BinaryFormatter bytes.</summary>
        object CompanyInfo(string op, string user)
        {
            if (op != "GetCompanyInfo") throw new NotSupportedException("Configuration/" + op);
            var member = Query("SELECT company FROM members WHERE email = @p0", user ?? "").FirstOrDefault();
            if (member == null || !Validations.IsEmail(user)) return R(op, null);
            string domain = user.Substring(user.IndexOf('@') + 1).ToLowerInvariant();
            var config = new CompanyConfig
            {
                ID = Scalar<long>("SELECT value FROM counters WHERE name = @p0", "company:" + domain),
                Name = member[0] as string ?? domain, DisplayName = member[0] as string ?? domain, Domain = domain, UpdatedUtc = DateTime.UtcNow,
            };
            if (config.ID <= 0) config.ID = Next("company:" + domain, NewServerID());
            return R(op, Convert.ToBase64String(config.Serialize()));
        }
    }
}
