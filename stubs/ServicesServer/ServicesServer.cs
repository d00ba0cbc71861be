// Stands in for the product's own web-service server (Collaboration, Documents, DocumentsMonitor, Conversations,
// Signup, Tags, Support, Configuration .svc endpoints), which is not in the tree. Written from the calls of the client
// in 013_GardaRiaWebServicesClient (WCF BasicHttpBinding, SOAP 1.1, SOAPAction http://www.gardaria.com/<Contract>/<Op>):
// it answers POST <prefix><Name>.svc on System.Net.HttpListener, reads the request envelopes with System.Xml, does the
// work on what it is sent and keeps it in a SQLite file (Mono.Data.Sqlite). Only the operations the client calls are
// served. Signup is a plain stand-in: it keeps members (BinaryFormatter payloads of 001's Talnenor.Server.API.Signup
// classes), checks a login against them and hands out identity ranges above 1000000.
// Run: mono ServicesServer.exe [http://127.0.0.1:<port>/] [data folder]; then set HKCU\Software\GardaRia, value
// ServicesHost, to the prefix (the program does so when started with --register).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Mono.Data.Sqlite;

namespace ServicesServer
{
    public partial class ServicesServer
    {
        static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/", G = "http://www.gardaria.com/",
            C = "http://collaboration.example/", A = "http://schemas.microsoft.com/2003/10/Serialization/Arrays",
            XI = "http://www.w3.org/2001/XMLSchema-instance";
        const long MinimumIdentity = 1000000, RangeSize = 1000000;
        HttpListener listener;
        Thread loop;
        SqliteConnection db;
        readonly object gate = new object();
        readonly Dictionary<string, Transfer> transfers = new Dictionary<string, Transfer>();
        public string Prefix { get; private set; }
        public string DataFolder { get; private set; }

        class Transfer { public string UID, Client; public bool Write; public MemoryStream Data; }

        static void Main(string[] args)
        {
            var server = new ServicesServer();
            server.Start(args.FirstOrDefault(a => a.StartsWith("http")) ?? "http://127.0.0.1:8741/",
                args.FirstOrDefault(a => !a.StartsWith("http") && !a.StartsWith("--")));
            if (args.Contains("--register"))
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\GardaRia")) { key.SetValue("ServicesHost", server.Prefix); key.Flush(); }
            Console.WriteLine("Serving " + server.Prefix + " from " + server.DataFolder + "; Enter stops.");
            Console.ReadLine();
            server.Stop();
        }

        /// <summary>Starts listening on a loopback prefix such as http://127.0.0.1:8741/ (store: DataFolder/services.db).</summary>
        public void Start(string prefix, string dataFolder = null)
        {
            if (!prefix.EndsWith("/")) prefix += "/";
            if (!new Uri(prefix).IsLoopback) throw new ArgumentException("the stand-in serves loopback addresses only", "prefix");
            Prefix = prefix;
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "ServicesServer");
            Directory.CreateDirectory(DataFolder);
            db = new SqliteConnection("Data Source=" + Path.Combine(DataFolder, "services.db"));
            db.Open();
            foreach (string ddl in Schema) Exec("CREATE TABLE IF NOT EXISTS " + ddl);
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            loop = new Thread(Listen) { IsBackground = true };
            loop.Start();
        }

        public void Stop()
        {
            if (listener != null) listener.Close();
            listener = null;
            lock (gate) { if (db != null) db.Dispose(); db = null; }
        }

        static readonly string[] Schema = {
            "rows(tbl TEXT, id INTEGER, ver INTEGER, deleted INTEGER, modified TEXT, data TEXT, PRIMARY KEY(tbl, id))",
            "seen(client TEXT, tbl TEXT, id INTEGER, cid INTEGER, ver INTEGER, PRIMARY KEY(client, tbl, id))",
            "links(id INTEGER PRIMARY KEY, fromid INTEGER, toid INTEGER, type INTEGER, deleted INTEGER)",
            "counters(name TEXT PRIMARY KEY, value INTEGER)",
            "members(email TEXT PRIMARY KEY COLLATE NOCASE, userid INTEGER, firstname TEXT, lastname TEXT, company TEXT, password TEXT, client TEXT, adlogon TEXT, lastvisit TEXT)",
            "clients(client TEXT PRIMARY KEY, lower INTEGER, upper INTEGER, identity INTEGER, machineid TEXT, machinename TEXT, timezone INTEGER, version INTEGER)",
            "invitations(sender TEXT, email TEXT)",
            "documents(uid TEXT PRIMARY KEY, id INTEGER, rootuid TEXT, name TEXT, row TEXT, data BLOB, published INTEGER)",
            "activities(client TEXT, user TEXT, document TEXT, activity INTEGER, date TEXT)",
            "conversations(id INTEGER PRIMARY KEY, uid TEXT, client TEXT, user TEXT, subject TEXT, row TEXT)",
            "notifications(checkpoint INTEGER PRIMARY KEY, client TEXT, user TEXT, action INTEGER, workspace INTEGER, item INTEGER, category INTEGER)",
            "issues(id INTEGER PRIMARY KEY AUTOINCREMENT, kind TEXT, type TEXT, message TEXT, description TEXT, data TEXT, assembly TEXT, process TEXT, client TEXT, user TEXT, owner TEXT, machine TEXT, version INTEGER, created TEXT)",
            "statistics(client TEXT, user TEXT, session TEXT, command INTEGER, count INTEGER)",
            "resources(id INTEGER PRIMARY KEY, picture TEXT, reference INTEGER)",
            "cubes(user TEXT PRIMARY KEY, items BLOB)",
            "workspacecontent(user TEXT, request TEXT)",
        };

        void Listen()
        {
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            XElement body;
            try
            {
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) request = XDocument.Parse(reader.ReadToEnd());
                XElement call = request.Root.Element(S + "Body").Elements().First();
                string service = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);
                lock (gate) body = new XElement(G + (call.Name.LocalName + "Response"), Dispatch(service, call.Name.LocalName, call));
            }
            catch (Exception e)
            {
                status = 500;
                body = new XElement(S + "Fault", new XElement("faultcode", "s:Server"), new XElement("faultstring", e.Message));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", body)).ToString(SaveOptions.DisableFormatting));
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (HttpListenerException) { }
        }

        object Dispatch(string service, string op, XElement call)
        {
            if (op == "IsAvailable" || op == "IsAvailableEx")
                return R(op, (int)Get<int>(call, "Version")); // the client counts any other answer as "disabled"
            switch (service)
            {
                case "Collaboration": return Collaboration(op, call.Element(G + "e"));
                case "Documents": return Documents(op, call);
                case "DocumentsMonitor": return ReportActivity(op, call);
                case "Conversations": return Conversation(op, call);
                case "Signup": return Signup(op, Convert.FromBase64String(call.Elements().First().Value));
                case "Tags": return Tags(op, call.Element(G + "e"));
                case "Support": return SendIssue(op, call.Element(G + "Issue"));
                case "Configuration": return CompanyInfo(op, Get<string>(call, "User"));
            }
            throw new NotSupportedException(service + "/" + op);
        }

        // ---------- request and answer helpers ----------
        static XElement R(string op, object value) { return new XElement(G + (op + "Result"), value); }

        static T Get<T>(XElement parent, string name, T otherwise = default(T))
        {
            XElement e = parent == null ? null : parent.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            if (e == null || e.Attribute(XI + "nil") != null) return otherwise;
            if (typeof(T) == typeof(byte[])) return (T)(object)Convert.FromBase64String(e.Value);
            if (typeof(T) == typeof(DateTime)) return (T)(object)System.Xml.XmlConvert.ToDateTime(e.Value, System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            if (typeof(T) == typeof(bool)) return (T)(object)System.Xml.XmlConvert.ToBoolean(e.Value);
            return (T)Convert.ChangeType(e.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        static XElement Child(XElement parent, string name) { return parent == null ? null : parent.Elements().FirstOrDefault(x => x.Name.LocalName == name); }

        static string[] Strings(XElement parent, string name)
        {
            XElement e = Child(parent, name);
            return e == null ? new string[0] : e.Elements().Select(x => x.Value).ToArray();
        }

        static long[] Longs(XElement parent, string name) { return Strings(parent, name).Select(long.Parse).ToArray(); }

        static XElement Array(XNamespace ns, string name, string type, IEnumerable<object> items)
        {
            return new XElement(ns + name, new XAttribute(XNamespace.Xmlns + "a", A), items.Select(i => new XElement(A + type, i)));
        }

        // ---------- storage helpers (values always go in as parameters) ----------
        SqliteCommand Command(string sql, object[] args)
        {
            var command = new SqliteCommand(sql, db);
            for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return command;
        }

        int Exec(string sql, params object[] args) { using (var c = Command(sql, args)) return c.ExecuteNonQuery(); }

        T Scalar<T>(string sql, params object[] args)
        {
            using (var c = Command(sql, args))
            {
                object v = c.ExecuteScalar();
                return v == null || v is DBNull ? default(T) : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        List<object[]> Query(string sql, params object[] args)
        {
            var rows = new List<object[]>();
            using (var c = Command(sql, args))
            using (var r = c.ExecuteReader())
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    rows.Add(row);
                }
            return rows;
        }

        long Next(string counter, long first = 1)
        {
            long value = Math.Max(Scalar<long>("SELECT value FROM counters WHERE name = @p0", counter) + 1, first);
            Exec("INSERT OR REPLACE INTO counters(name, value) VALUES (@p0, @p1)", counter, value);
            return value;
        }

        /// <summary>Hands out the next identity range (above 1000000); clients and the server itself each own one.</summary>
        long[] NewRange()
        {
            long upper = Next("ranges") * RangeSize + MinimumIdentity;
            return new[] { upper - RangeSize + 1, upper };
        }

        /// <summary>An ID for an object the server creates, from the server's own identity range.</summary>
        long NewServerID()
        {
            long[] range = Query("SELECT lower, upper FROM clients WHERE client = '(server)'").Select(r => new[] { (long)r[0], (long)r[1] }).FirstOrDefault();
            if (range == null)
            {
                range = NewRange();
                Exec("INSERT INTO clients(client, lower, upper, identity) VALUES ('(server)', @p0, @p1, @p0)", range[0], range[1]);
            }
            long id = Next("serverid", range[0]);
            if (id > range[1]) throw new InvalidOperationException("server identity range is used up");
            return id;
        }
    }
}
