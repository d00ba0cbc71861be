// Stands in for Microsoft.SharePoint.Client.dll, Microsoft's SharePoint Client-Side Object Model (CSOM),
// which is not served to this build and would need a SharePoint server behind /_vti_bin/client.svc.
// Written from the calls LiveBoxSharePointDriver (008) makes, with only those members, over an in-memory
// "server": each site URL opened gets a site tree of webs, lists (document libraries), files with their
// list-item fields and web property bags, kept for the life of the process. As in CSOM, loads, adds,
// updates and deletes are queued and carried out by ExecuteQuery, which throws ServerException when a
// queued request names a web, list or folder that does not exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;

namespace Microsoft.SharePoint.Client
{
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
    }

    internal class WebData
    {
        public string Url, Title, Description, Template;
        public bool UseSamePermissionsAsParentSite;
        public readonly List<WebData> Webs = new List<WebData>();
        public readonly Dictionary<string, ListData> Lists = new Dictionary<string, ListData>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        // every web gets the document library the site templates provide
        public WebData(string url, string title)
        {
            Url = url;
            Title = title;
            Lists["Shared Documents"] = new ListData(this, url + "/Shared Documents");
        }

        public IEnumerable<WebData> All() => new[] { this }.Concat(Webs.SelectMany(w => w.All()));
    }

    internal class ListData
    {
        public readonly WebData Web;
        public readonly string Url;
        public readonly List<FileData> Files = new List<FileData>();
        public ListData(WebData web, string url) { Web = web; Url = url; }
    }

    internal class FileData
    {
        public byte[] Content;
        public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();
        public string Name => (string)Fields["FileLeafRef"];
    }

    public class ClientObject
    {
        internal readonly ClientContext Context;
        private readonly HashSet<string> loaded = new HashSet<string>();
        private bool allLoaded;

        internal ClientObject(ClientContext context) { Context = context; }

        // throws ServerException when the object is not on the server
        internal virtual void Resolve() { }

        internal void MarkLoaded(IEnumerable<string> names)
        {
            if (names == null) allLoaded = true; else loaded.UnionWith(names);
        }

        public bool IsPropertyAvailable(string propertyName) => allLoaded || loaded.Contains(propertyName);
    }

    public class ClientObjectCollection<T> : ClientObject, IQueryable<T> where T : ClientObject
    {
        private readonly IQueryable<T> query;

        internal ClientObjectCollection(ClientContext context, Func<IEnumerable<T>> items) : base(context)
        {
            query = Current(items).AsQueryable();
        }

        // read from the server each time the collection (or a query on it) is run
        private static IEnumerable<T> Current(Func<IEnumerable<T>> items)
        {
            foreach (T item in items().ToList())
                yield return item;
        }

        public Type ElementType => typeof(T);
        public Expression Expression => query.Expression;
        public IQueryProvider Provider => query.Provider;
        public IEnumerator<T> GetEnumerator() => query.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ClientContext
    {
        private static readonly Dictionary<string, WebData> sites = new Dictionary<string, WebData>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Action> pending = new List<Action>();
        internal readonly WebData Root;

        public ClientContext(string webFullUrl) : this(new Uri(webFullUrl)) { }

        public ClientContext(Uri webFullUrl)
        {
            lock (sites)
            {
                string key = webFullUrl.GetLeftPart(UriPartial.Path).TrimEnd('/');
                if (!sites.TryGetValue(key, out Root))
                    sites[key] = Root = new WebData(Uri.UnescapeDataString(webFullUrl.AbsolutePath).TrimEnd('/'), "");
            }
            Site = new Site(this);
            Web = new Web(this, Root.Url);
        }

        public ICredentials Credentials { get; set; }
        public Site Site { get; }
        public Web Web { get; }
        public bool HasPendingRequest => pending.Count > 0;

        internal void Enqueue(Action request) => pending.Add(request);

        internal WebData FindWeb(string url) =>
            Root.All().FirstOrDefault(w => string.Equals(w.Url, url, StringComparison.OrdinalIgnoreCase))
            ?? throw new ServerException("The web '" + url + "' does not exist.");

        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            List<string> names = retrievals.Length == 0 ? null : retrievals
                .Select(r => ((r.Body as UnaryExpression)?.Operand ?? r.Body) as MemberExpression)
                .Select(m => m.Member.Name).ToList();
            Enqueue(() => { clientObject.Resolve(); clientObject.MarkLoaded(names); });
        }

        public IEnumerable<T> LoadQuery<T>(IQueryable<T> clientObjects) where T : ClientObject
        {
            List<T> result = new List<T>();
            Enqueue(() =>
            {
                result.Clear();
                foreach (T item in clientObjects.ToList())
                {
                    item.MarkLoaded(null);
                    result.Add(item);
                }
            });
            return result;
        }

        public void ExecuteQuery()
        {
            Action[] batch = pending.ToArray();
            pending.Clear();
            lock (sites)
                foreach (Action request in batch)
                    request();
        }
    }

    public class Site : ClientObject
    {
        internal Site(ClientContext context) : base(context) { }

        public Web OpenWeb(string strUrl) => new Web(Context, Context.Root.Url + "/" + strUrl.Trim('/'));
    }

    public class WebCreationInformation
    {
        public string Url { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string WebTemplate { get; set; }
        public bool UseSamePermissionsAsParentSite { get; set; }
    }

    public class Web : ClientObject
    {
        private PropertyValues allProperties;

        internal Web(ClientContext context, string url) : base(context) { ServerRelativeUrl = url; }

        internal WebData Data => Context.FindWeb(ServerRelativeUrl);
        internal override void Resolve() { WebData unused = Data; }

        public string ServerRelativeUrl { get; }
        public string Title => Data.Title;
        public ListCollection Lists => new ListCollection(this);
        public WebCollection Webs => new WebCollection(this);
        public PropertyValues AllProperties => allProperties ?? (allProperties = new PropertyValues(this));

        // in this stand-in the folders are the root folders of the lists
        public Folder GetFolderByServerRelativeUrl(string serverRelativeUrl) => new Folder(Context, () =>
            Context.Root.All().SelectMany(w => w.Lists.Values)
                .FirstOrDefault(l => string.Equals(l.Url, serverRelativeUrl.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
            ?? throw new ServerException("File Not Found: " + serverRelativeUrl));

        public void Update()
        {
            PropertyValues properties = AllProperties;
            Context.Enqueue(() => properties.Commit());
        }
    }

    public class WebCollection : ClientObjectCollection<Web>
    {
        private readonly Web parent;

        internal WebCollection(Web parent)
            : base(parent.Context, () => parent.Data.Webs.Select(w => new Web(parent.Context, w.Url)))
        {
            this.parent = parent;
        }

        public Web Add(WebCreationInformation parameters)
        {
            string url = parent.ServerRelativeUrl + "/" + parameters.Url;
            Context.Enqueue(() =>
            {
                WebData parentData = parent.Data;
                if (parentData.Webs.Any(w => string.Equals(w.Url, url, StringComparison.OrdinalIgnoreCase)))
                    throw new ServerException("A site already exists at URL " + url + ".");
                parentData.Webs.Add(new WebData(url, parameters.Title)
                {
                    Description = parameters.Description,
                    Template = parameters.WebTemplate,
                    UseSamePermissionsAsParentSite = parameters.UseSamePermissionsAsParentSite
                });
            });
            return new Web(Context, url);
        }
    }

    public class PropertyValues : ClientObject
    {
        private readonly Web web;
        private readonly Dictionary<string, object> changes = new Dictionary<string, object>();

        internal PropertyValues(Web web) : base(web.Context) { this.web = web; }

        public object this[string fieldName]
        {
            get { object value; return FieldValues.TryGetValue(fieldName, out value) ? value : null; }
            set { changes[fieldName] = value; }
        }

        public Dictionary<string, object> FieldValues
        {
            get
            {
                Dictionary<string, object> values = new Dictionary<string, object>(web.Data.Properties);
                foreach (KeyValuePair<string, object> change in changes)
                    values[change.Key] = change.Value;
                return values;
            }
        }

        internal void Commit()
        {
            Dictionary<string, object> stored = web.Data.Properties;
            foreach (KeyValuePair<string, object> change in changes)
                stored[change.Key] = change.Value;
            changes.Clear();
        }
    }

    public class ListCollection : ClientObject
    {
        private readonly Web web;

        internal ListCollection(Web web) : base(web.Context) { this.web = web; }

        public List GetByTitle(string title) => new List(web, title);
    }

    public class List : ClientObject
    {
        private readonly Web web;
        private readonly string title;

        internal List(Web web, string title) : base(web.Context) { this.web = web; this.title = title; }

        internal ListData Data
        {
            get
            {
                ListData list;
                if (!web.Data.Lists.TryGetValue(title, out list))
                    throw new ServerException("List '" + title + "' does not exist at site with URL '" + web.ServerRelativeUrl + "'.");
                return list;
            }
        }

        internal override void Resolve() { ListData unused = Data; }

        public Folder RootFolder => new Folder(Context, () => Data);
    }

    public class Folder : ClientObject
    {
        private readonly Func<ListData> list;

        internal Folder(ClientContext context, Func<ListData> list) : base(context) { this.list = list; }

        public FileCollection Files => new FileCollection(Context, list);
    }

    public class FileCreationInformation
    {
        public string Url { get; set; }
        public byte[] Content { get; set; }
        public bool Overwrite { get; set; }
    }

    public class FileCollection : ClientObjectCollection<File>
    {
        private readonly Func<ListData> list;

        internal FileCollection(ClientContext context, Func<ListData> list)
            : base(context, () => { ListData l = list(); return l.Files.Select(f => new File(context, () => l, f)); })
        {
            this.list = list;
        }

        public File Add(FileCreationInformation parameters)
        {
            FileData data = new FileData { Content = (byte[])parameters.Content.Clone() };
            data.Fields["FileLeafRef"] = parameters.Url.Substring(parameters.Url.LastIndexOf('/') + 1);
            Context.Enqueue(() =>
            {
                ListData l = list();
                FileData old = l.Files.FirstOrDefault(f => string.Equals(f.Name, data.Name, StringComparison.OrdinalIgnoreCase));
                if (old != null)
                {
                    if (!parameters.Overwrite)
                        throw new ServerException("A file with the name " + parameters.Url + " already exists.");
                    foreach (KeyValuePair<string, object> field in old.Fields.Where(f => !data.Fields.ContainsKey(f.Key)))
                        data.Fields[field.Key] = field.Value;
                    l.Files.Remove(old);
                }
                l.Files.Add(data);
                StampLiveBoxUID(l.Web, data);
            });
            return new File(Context, list, data);
        }

        // Stands for LiveBox's server side (not in the tree): the driver names the coming document and its
        // LiveBoxUID in the web's pending-version properties, and the server gives the file that field.
        private static void StampLiveBoxUID(WebData web, FileData file)
        {
            object name, uid;
            if (web.Properties.TryGetValue("_lb_pendinglatestversionname", out name) && Equals(name, file.Name)
                && web.Properties.TryGetValue("_lb_pendingLatestVersionLiveBoxUID", out uid))
                file.Fields["LiveBoxUID"] = uid;
        }
    }

    public class File : ClientObject
    {
        private readonly Func<ListData> list;
        private readonly FileData data;
        private ListItem item;

        internal File(ClientContext context, Func<ListData> list, FileData data) : base(context)
        {
            this.list = list;
            this.data = data;
        }

        public ListItem ListItemAllFields => item ?? (item = new ListItem(Context, data));

        public void DeleteObject() => Context.Enqueue(() => list().Files.Remove(data));
    }

    public class ListItem : ClientObject
    {
        private readonly FileData data;
        private readonly Dictionary<string, object> changes = new Dictionary<string, object>();

        internal ListItem(ClientContext context, FileData data) : base(context) { this.data = data; }

        // "FileLeafRef" is the file's name: setting it and calling Update renames the file
        public object this[string fieldName]
        {
            get { object value; return changes.TryGetValue(fieldName, out value) || data.Fields.TryGetValue(fieldName, out value) ? value : null; }
            set { changes[fieldName] = value; }
        }

        public void Update()
        {
            Context.Enqueue(() =>
            {
                foreach (KeyValuePair<string, object> change in changes)
                    data.Fields[change.Key] = change.Value;
                changes.Clear();
            });
        }
    }
}
