// Collaboration.svc of the stand-in server: the server tables (IMP_*) as rows of 001's DataValueCollection text, the
// per-client mapping of server rows (what each client has seen, at which row version) and the calls 011 makes on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Talnenor.Server.API;

namespace ServicesServer
{
    public partial class ServicesServer
    {
        static readonly string[] Tables = { "IMP_Users", "IMP_Tags", "IMP_TagsTypes", "IMP_ContentItems", "IMP_Documents", "IMP_Links" };
        static readonly Dictionary<string, string[]> IdentifierFields = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase) {
            { "IMP_Users", new[] { "Email" } }, { "IMP_Tags", new[] { "UID", "Name", "CategoryID:Category", "ParentID:Parent", "IsPublic" } },
            { "IMP_ContentItems", new[] { "UID" } }, { "IMP_Documents", new[] { "UID" } }, { "IMP_TagsTypes", new[] { "Name" } } };
        // The links pass names the local tables (011 ClientExchange.LocateTable) of the mappings it sends.
        static readonly Dictionary<string, string> LocalTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "people", "IMP_Users" }, { "tags", "IMP_Tags" }, { "tagstypes", "IMP_TagsTypes" }, { "contentitems", "IMP_ContentItems" }, { "documents", "IMP_Documents" } };

        object Collaboration(string op, XElement e)
        {
            XElement args = Child(e, "Args");
            string client = Get<string>(args, "Client") ?? "", user = Get<string>(args, "User") ?? "";
            if (op != "UpdateBusinessActivitiesCube" && string.IsNullOrEmpty(client)) throw new ArgumentException("UNDEFINED CLIENT");
            string table = Get<string>(e, "Table");
            if (table != null && LocalTables.ContainsKey(table)) table = LocalTables[table];
            if (table != null && !Tables.Contains(table, StringComparer.OrdinalIgnoreCase)) throw new ArgumentException("unknown table " + table);
            if (table != null) table = Tables.First(t => string.Equals(t, table, StringComparison.OrdinalIgnoreCase));
            switch (op)
            {
                case "ExecuteReadCommand":
                    if (Get<int>(e, "Function") == 1)
                        return Result(op, G, Array(G, "Items", "long", Fill(table, Get<string>(e, "Filter"), Get<string>(e, "Sort")).Cast<object>()), new XElement(G + "Suceed", true));
                    return Result(op, G, Array(G, "Values", "string", Select(client, table, Longs(e, "Items"))), new XElement(G + "Suceed", true));
                case "ExecuteWriteCommand":
                    return Result(op, G, new XElement(G + "AffectedRows", Write(client, user, table, Get<int>(e, "Function"), Strings(e, "Values"))));
                case "GetChanges": return GetChanges(client, table, Child(e, "Items"));
                case "GetNewItems": return GetNewItems(client, table);
                case "UpdateLinks": return UpdateLinks(Child(e, "Links"), Get<bool>(e, "Last"), Get<long>(e, "Workspace"));
                case "ClearClientHistory":
                    Exec("DELETE FROM seen WHERE client = @p0", client);
                    return Result(op, G, new XElement(G + "Suceed", true));
                case "GetAvailableResources":
                    var fieldValues = LiveRows(table).Select(r => Value(r.Item2, Get<string>(e, "Field"))).Where(v => v != null).Select(v => v.ToInt64(null));
                    var available = Query("SELECT id FROM resources").Select(r => (long)r[0]).Intersect(fieldValues).Cast<object>();
                    return Result(op, G, Array(G, "Items", "long", available));
                case "GetResources":
                    var items = Longs(e, "Items").SelectMany(id => Query("SELECT id, picture, reference FROM resources WHERE id = @p0", id));
                    return Result(op, G, new XElement(G + "Items", items.Select(r => new XElement(G + "ResourceInfo",
                        new XElement(G + "ID", r[0]), new XElement(G + "Picture", r[1]), new XElement(G + "Reference", r[2])))));
                case "AddResource":
                    XElement item = Child(e, "Item");
                    Exec("INSERT OR REPLACE INTO resources(id, picture, reference) VALUES (@p0, @p1, @p2)", Get<long>(item, "ID"), Get<string>(item, "Picture"), Get<long>(item, "Reference"));
                    return Result(op, G, new XElement(G + "Suceed", true));
                case "WriteStatisticRecord":
                    XElement record = Child(e, "Item");
                    Exec("INSERT INTO statistics(client, user, session, command, count) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        Get<string>(record, "Client") ?? client, Get<string>(record, "User") ?? user, Get<string>(record, "Session"), Get<long>(record, "Command"), Get<int>(record, "Count"));
                    return Result(op, G, new XElement(G + "Suceed", true));
                case "TranslateUsers":
                    var byEmail = LiveRows("IMP_Users").Where(r => Value(r.Item2, "Email") != null).ToLookup(r => Value(r.Item2, "Email").ToString().ToLowerInvariant(), r => r.Item1);
                    return Result(op, G, Array(G, "Users", "long", Strings(e, "Users").Select(u => (object)byEmail[(u ?? "").ToLowerInvariant()].FirstOrDefault())));
                case "GetChangedTables":
                    return Result(op, G, Array(G, "Tables", "string", Strings(e, "Tables").Where(t => Tables.Contains(t, StringComparer.OrdinalIgnoreCase) && HasChanges(client, t))));
                case "GetExtID":
                    var ext = new XElement("Items");
                    foreach (string cid in Strings(e, "ExtCID"))
                    {
                        var match = LiveRows("IMP_TagsTypes").Concat(LiveRows("IMP_Tags")).FirstOrDefault(r => Value(r.Item2, "ExtCID") != null && Value(r.Item2, "ExtCID").ToString() == cid);
                        if (match != null) ext.Add(new XElement("Item", new XAttribute("ExtCID", cid), new XAttribute("ExtID", match.Item1)));
                    }
                    return Result(op, G, new XElement(G + "CIDXml", ext.ToString()));
                case "AddUsers": return Result(op, G, new XElement(G + "ResultXml", Convert.ToBase64String(AddUsers(client, Unzip(Get<byte[]>(e, "ArgsXml"))))));
                case "RemoveUndefinedClientRows":
                    foreach (long cid in Longs(e, "Items")) Exec("DELETE FROM seen WHERE client = @p0 AND tbl = @p1 AND cid = @p2", client, table, cid);
                    return Result(op, G);
                case "UpdateWorkspaceContent":
                    var request = XDocument.Parse(Get<string>(e, "Request"));
                    Exec("INSERT INTO workspacecontent(user, request) VALUES (@p0, @p1)", user, request.ToString());
                    var response = new XElement("Response", new XAttribute("Items", request.Root.Elements().Count()), new XAttribute("Stored", Scalar<long>("SELECT COUNT(*) FROM workspacecontent WHERE user = @p0", user)));
                    return Result(op, G, new XElement(G + "Response", response.ToString()));
                case "UpdateClientExchange": return UpdateClientExchange(client, table, Get<string>(e, "Conversion"), Get<bool>(e, "PreClean"));
                case "CanView":
                    var row = Row(table, Get<long>(e, "ID"));
                    return Result(op, G, new XElement(G + "Can", row != null && !row.Item2));
                case "GetUserInfo": return GetUserInfo(Get<string>(e, "Email"));
                case "UpdateBusinessActivitiesCube":
                    var cube = BusinessActivitiesCubeItemCollection.Deserialize(Get<byte[]>(e, "Items"));
                    string owner = cube.User ?? "";
                    Exec("INSERT OR REPLACE INTO cubes(user, items) VALUES (@p0, @p1)", owner, cube.Serialize());
                    return Result(op, G, new XElement(G + "Items", Convert.ToBase64String(Scalar<byte[]>("SELECT items FROM cubes WHERE user = @p0", owner))));
            }
            throw new NotSupportedException("Collaboration/" + op);
        }

        /// <summary>The result DataContract: Handled first, then the members in name order (ex stays nil).</summary>
        static XElement Result(string op, XNamespace ns, params XElement[] members)
        {
            var all = members.Concat(new[] { new XElement(ns + "Handled", true) }).OrderBy(m => m.Name.LocalName, StringComparer.Ordinal);
            return new XElement(G + (op + "Result"), new XAttribute(XNamespace.Xmlns + "i", XI), all);
        }

        // ---------- rows ----------
        Tuple<long, bool, string, long> Row(string table, long id)
        {
            return Query("SELECT id, deleted, data, ver FROM rows WHERE tbl = @p0 AND id = @p1", table, id)
                .Select(r => Tuple.Create((long)r[0], (long)r[1] != 0, (string)r[2], (long)r[3])).FirstOrDefault();
        }

        IEnumerable<Tuple<long, DataValueCollection>> LiveRows(string table)
        {
            return Query("SELECT id, data FROM rows WHERE tbl = @p0 AND deleted = 0 ORDER BY id", table)
                .Select(r => Tuple.Create((long)r[0], DataValueCollection.FromString((string)r[1], General.TimeZone)));
        }

        static IConvertible Value(DataValueCollection row, string field)
        {
            IConvertible v = string.IsNullOrEmpty(field) ? null : row[field];
            return v is DBNullEx ? null : v;
        }

        long SaveRow(string table, long id, string data, bool deleted)
        {
            long ver = Next("version");
            Exec("INSERT OR REPLACE INTO rows(tbl, id, ver, deleted, modified, data) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                table, id, ver, deleted ? 1 : 0, DateTime.UtcNow.ToString("o"), data);
            return ver;
        }

        void See(string client, string table, long id, long ver, long? cid = null)
        {
            long known = Scalar<long>("SELECT cid FROM seen WHERE client = @p0 AND tbl = @p1 AND id = @p2", client, table, id);
            Exec("INSERT OR REPLACE INTO seen(client, tbl, id, cid, ver) VALUES (@p0, @p1, @p2, @p3, @p4)", client, table, id, cid ?? known, ver);
        }

        long[] Fill(string table, string filter, string sort)
        {
            IEnumerable<Tuple<long, DataValueCollection>> rows = LiveRows(table).ToList();
            foreach (Match m in Regex.Matches(filter ?? "", @"\[?(\w+)\]?\s*(=|<>|!=|>=|<=|>|<|IS NOT NULL|IS NULL|LIKE)\s*('(?:[^']|'')*'|[-\d.]+)?", RegexOptions.IgnoreCase))
            {
                string field = m.Groups[1].Value, op = m.Groups[2].Value.ToUpperInvariant(), text = m.Groups[3].Value;
                rows = rows.Where(r => Matches(Value(r.Item2, field), op, text)).ToList();
            }
            IOrderedEnumerable<Tuple<long, DataValueCollection>> sorted = rows.OrderBy(r => 0);
            foreach (string part in (sort ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] words = part.Trim().Split(' ');
                string field = words[0].Trim('[', ']');
                Func<Tuple<long, DataValueCollection>, IComparable> key = r => field.Equals("ID", StringComparison.OrdinalIgnoreCase) ? r.Item1 : (IComparable)Value(r.Item2, field);
                sorted = words.Last().Equals("DESC", StringComparison.OrdinalIgnoreCase) ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
            }
            return sorted.ThenBy(r => r.Item1).Select(r => r.Item1).ToArray();
        }

        static bool Matches(IConvertible value, string op, string text)
        {
            if (op == "IS NULL") return value == null;
            if (op == "IS NOT NULL") return value != null;
            if (value == null) return false;
            int cmp;
            if (text.StartsWith("'"))
            {
                string s = text.Substring(1, text.Length - 2).Replace("''", "'");
                if (op == "LIKE") return Regex.IsMatch(value.ToString(), "^" + Regex.Escape(s).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase);
                cmp = string.Compare(value.ToString(), s, StringComparison.OrdinalIgnoreCase);
            }
            else cmp = value.ToDecimal(null).CompareTo(decimal.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
            switch (op) { case "=": return cmp == 0; case ">": return cmp > 0; case "<": return cmp < 0; case ">=": return cmp >= 0; case "<=": return cmp <= 0; default: return cmp != 0; }
        }

        IEnumerable<object> Select(string client, string table, long[] ids)
        {
            var values = new List<object>();
            foreach (long id in ids.Distinct())
            {
                var row = Row(table, id);
                if (row == null || row.Item2) continue;
                values.Add(row.Item3);
                // a row the client already maps is now known at this version; a new row is the client's once it maps it
                Exec("UPDATE seen SET ver = @p3 WHERE client = @p0 AND tbl = @p1 AND id = @p2", client, table, id, row.Item4);
            }
            return values;
        }

        /// <summary>
        /// Function 16 inserts, 4 updates (merging the fields sent), 8 deletes; answers the rows applied. A tag written
        /// raises its real-time notification, as the Tags service does.
        /// </summary>
        int Write(string client, string user, string table, int function, string[] values)
        {
            int affected = 0;
            foreach (string text in values)
            {
                DataValueCollection sent = DataValueCollection.FromString(text, General.TimeZone);
                var row = Row(table, sent.ID);
                if (function == 8)
                {
                    if (row == null) continue;
                    See(client, table, sent.ID, SaveRow(table, sent.ID, row.Item3, true));
                }
                else if (function == 16 || function == 4)
                {
                    if (function == 4 && (row == null || row.Item2)) continue;
                    if (row != null && !row.Item2)
                    {
                        DataValueCollection stored = DataValueCollection.FromString(row.Item3, General.TimeZone);
                        foreach (var field in sent) stored[field.Key] = field.Value;
                        sent = stored;
                    }
                    See(client, table, sent.ID, SaveRow(table, sent.ID, sent.ToString(), false), function == 16 && row == null ? sent.ID : (long?)null);
                }
                else throw new ArgumentException("unknown write function " + function);
                affected++;
                if (table == "IMP_Tags")
                    Notify(client, user, function == 8 ? RealTimeNotificationActionType.TagRemoved : row == null || row.Item2 ? RealTimeNotificationActionType.NewTag : RealTimeNotificationActionType.WorkspaceModified,
                        sent.ID, sent.ID, Convert.ToInt64(Value(DataValueCollection.FromString(Row(table, sent.ID).Item3, General.TimeZone), "Category") ?? 0L));
            }
            return affected;
        }

        static XElement Mapping(long cid, long sid)
        {
            return new XElement(C + "MappingID", new XElement(C + "ClientID", new XElement(G + "ID", cid)), new XElement(C + "ServerID", new XElement(G + "ID", sid)));
        }

        /// <summary>Sorts the client's unsynched items against the server rows and what this client has seen of them.</summary>
        XElement GetChanges(string client, string table, XElement items)
        {
            var added = new List<long>();
            var lists = new Dictionary<string, List<XElement>> { { "ClientDeleted", new List<XElement>() }, { "ClientModified", new List<XElement>() },
                { "Conflicts", new List<XElement>() }, { "ServerDeleted", new List<XElement>() }, { "ServerModified", new List<XElement>() } };
            var listed = new HashSet<long>();
            foreach (XElement item in items == null ? new XElement[0] : items.Elements())
            {
                long cid = Get<long>(item, "ID"), sid = Get<long>(item, "SynchID");
                bool deleted = Get<bool>(item, "IsDeleted");
                if (sid <= 0) { if (!deleted) added.Add(cid); continue; }
                listed.Add(sid);
                var row = Row(table, sid);
                long seen = Scalar<long>("SELECT ver FROM seen WHERE client = @p0 AND tbl = @p1 AND id = @p2", client, table, sid);
                string list = row == null || row.Item2 ? "ServerDeleted" : deleted ? "ClientDeleted" : row.Item4 > seen && seen > 0 ? "Conflicts" : "ClientModified";
                lists[list].Add(Mapping(cid, sid));
                if (list == "ServerDeleted" && row != null) See(client, table, sid, row.Item4, cid);
            }
            foreach (object[] s in Query("SELECT s.id, s.cid, r.deleted, r.ver FROM seen s JOIN rows r ON r.tbl = s.tbl AND r.id = s.id WHERE s.client = @p0 AND s.tbl = @p1 AND r.ver > s.ver", client, table))
            {
                if (listed.Contains((long)s[0]) || (long)s[1] <= 0) continue;
                lists[(long)s[2] != 0 ? "ServerDeleted" : "ServerModified"].Add(Mapping((long)s[1], (long)s[0]));
                if ((long)s[2] != 0) See(client, table, (long)s[0], (long)s[3]);
            }
            var members = new List<XElement> { new XElement(C + "ClientAdded", added.Select(id => new XElement(G + "ClientID", new XElement(G + "ID", id)))) };
            members.AddRange(lists.Select(l => new XElement(C + l.Key, l.Value)));
            return Result("GetChanges", C, members.ToArray());
        }

        bool HasChanges(string client, string table)
        {
            return Scalar<long>("SELECT COUNT(*) FROM rows r LEFT JOIN seen s ON s.client = @p0 AND s.tbl = r.tbl AND s.id = r.id " +
                "WHERE r.tbl = @p1 AND ((s.id IS NULL AND r.deleted = 0) OR r.ver > s.ver)", client, table) > 0;
        }

        /// <summary>Rows this client has not been given yet, with the keys it matches them by.</summary>
        XElement GetNewItems(string client, string table)
        {
            var fresh = Query("SELECT r.id, r.data FROM rows r LEFT JOIN seen s ON s.client = @p0 AND s.tbl = r.tbl AND s.id = r.id WHERE r.tbl = @p1 AND r.deleted = 0 AND s.id IS NULL", client, table);
            string[] fields;
            IdentifierFields.TryGetValue(table, out fields);
            fields = fields ?? new string[0];
            var elements = fresh.Select(r =>
            {
                DataValueCollection row = DataValueCollection.FromString((string)r[1], General.TimeZone);
                // "Key:Field" names a key of 001's typed identifier and the row field it comes from; keys without a value are left out
                var keys = fields.Select(f => f.Split(':')).Where(f => Value(row, f.Last()) != null).ToArray();
                return new XElement(G + "SerializableElementIdentifier", Array(G, "Fields", "string", keys.Select(f => f[0])),
                    new XElement(G + "ID", r[0]), new XElement(G + "Table", table),
                    Array(G, "Values", "string", keys.Select(f => (object)Convert.ToString(Value(row, f.Last()), System.Globalization.CultureInfo.InvariantCulture))));
            });
            return Result("GetNewItems", C, new XElement(C + "Elements", elements),
                new XElement(C + "ServerAdded", fresh.Select(r => new XElement(G + "ServerID", new XElement(G + "ID", r[0])))));
        }

        /// <summary>Records the client's id mapping ("C" or "S" line, then hex "key,value" lines); answers ids the server lacks.</summary>
        XElement UpdateClientExchange(string client, string table, string conversion, bool preClean)
        {
            if (preClean) Exec("DELETE FROM seen WHERE client = @p0 AND tbl = @p1", client, table);
            var undefined = new List<object>();
            using (var reader = new StringReader(conversion ?? ""))
            {
                bool server = reader.ReadLine() == "S";
                for (string line; !string.IsNullOrEmpty(line = (reader.ReadLine() ?? "").Trim());)
                {
                    string[] pair = line.Split(',');
                    long cid = Convert.ToInt64(pair[server ? 1 : 0], 16), sid = Convert.ToInt64(pair[server ? 0 : 1], 16);
                    var row = Row(table, sid);
                    if (row == null) { undefined.Add(sid); continue; }
                    long seen = Scalar<long>("SELECT ver FROM seen WHERE client = @p0 AND tbl = @p1 AND id = @p2", client, table, sid);
                    See(client, table, sid, seen > 0 ? seen : row.Item4, cid);
                }
            }
            return Result("UpdateClientExchange", G, Array(G, "UndefinedItems", "long", undefined), new XElement(G + "Updated", true));
        }

        XElement UpdateLinks(XElement links, bool last, long workspace)
        {
            foreach (XElement link in links == null ? new XElement[0] : links.Elements())
            {
                long id = Get<long>(Child(link, "ID"), "ID");
                if (id <= 0) id = NewServerID();
                Exec("INSERT OR REPLACE INTO links(id, fromid, toid, type, deleted) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    id, Get<long>(Child(link, "FromId"), "ID"), Get<long>(Child(link, "ToId"), "ID"), Get<int>(link, "Type"), Get<bool>(link, "IsDeleted") ? 1 : 0);
            }
            var stored = !last ? null : Query("SELECT id, fromid, toid, type, deleted FROM links WHERE @p0 <= 0 OR fromid = @p0 OR toid = @p0 ORDER BY id", workspace)
                .Select(l => new XElement(G + "ClientLink", new XElement(G + "FromId", new XElement(G + "ID", l[1])), new XElement(G + "ID", new XElement(G + "ID", l[0])),
                    new XElement(G + "IsDeleted", (long)l[4] != 0), new XElement(G + "ToId", new XElement(G + "ID", l[2])), new XElement(G + "Type", l[3])));
            return Result("UpdateLinks", G, new XElement(G + "Errors", ""), new XElement(G + "Links", stored));
        }

        /// <summary>Finds or creates IMP_Users rows by e-mail; answers Source (client id) -> Target (server id).</summary>
        byte[] AddUsers(string client, string xml)
        {
            var request = new AddUsersRequest();
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            request.Read(doc.DocumentElement);
            var answers = new List<AddUsersResponse.User>();
            foreach (var user in request.Users ?? new AddUsersRequest.User[0])
            {
                if (user == null || string.IsNullOrEmpty(user.Email)) continue;
                var found = LiveRows("IMP_Users").FirstOrDefault(r => string.Equals(Convert.ToString(Value(r.Item2, "Email")), user.Email, StringComparison.OrdinalIgnoreCase));
                long id = found != null ? found.Item1 : NewServerID();
                if (found == null)
                {
                    var row = new DataValueCollection(id);
                    row["Email"] = user.Email;
                    row["FullName"] = user.Name ?? "";
                    SaveRow("IMP_Users", id, row.ToString(), false);
                }
                answers.Add(new AddUsersResponse.User { Source = user.ID, Target = id });
            }
            var answer = new XmlDocument();
            XmlNode node = answer.AppendChild(answer.CreateElement("Response"));
            new AddUsersResponse { Users = answers.ToArray() }.Write(node);
            return Zip(node.OuterXml);
        }

        XElement GetUserInfo(string email)
        {
            var member = Query("SELECT email, firstname, lastname, lastvisit FROM members WHERE email = @p0", email ?? "").FirstOrDefault();
            var user = LiveRows("IMP_Users").FirstOrDefault(r => string.Equals(Convert.ToString(Value(r.Item2, "Email")), email, StringComparison.OrdinalIgnoreCase));
            string name = member != null ? (member[1] + " " + member[2]).Trim() : user != null ? Convert.ToString(Value(user.Item2, "FullName")) : "";
            var info = new XElement(G + "Info", new XElement(G + "Email", email), new XElement(G + "HasVisit", member != null && member[3] is string),
                new XElement(G + "Image", user != null ? Convert.ToString(Value(user.Item2, "PictureID")) : ""), new XElement(G + "IsMember", user != null || member != null),
                new XElement(G + "IsRegistered", member != null), new XElement(G + "LastVisit", member != null && member[3] is string ? DateTime.Parse((string)member[3], null, System.Globalization.DateTimeStyles.RoundtripKind) : DateTime.MinValue),
                new XElement(G + "Name", name));
            return Result("GetUserInfo", G, info);
        }

        static byte[] Zip(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (var mem = new MemoryStream())
            {
                using (var zip = new GZipStream(mem, CompressionMode.Compress, true)) zip.Write(data, 0, data.Length);
                return mem.ToArray();
            }
        }

        static string Unzip(byte[] data)
        {
            using (var zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var reader = new StreamReader(zip, Encoding.UTF8)) return reader.ReadToEnd();
        }
    }
}
