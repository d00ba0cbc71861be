// Stands in for Outlook's object model (Application, NameSpace, Explorers/Explorer, Inspectors/Inspector, Selection,
// MAPIFolder, MailItem, Accounts, PropertyAccessor) as far as the add-in 015 and 018's wrappers reach it: members by
// name (late binding), events through connection points whose sinks are called by member name, as Outlook's
// IDispatch::Invoke would. Explorers and inspectors are WinForms windows.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using veltatra.MAPI;

namespace OutlookHost
{
    /// <summary>A window (explorer, inspector) that is also an event source.</summary>
    public class SourceForm : Form, IConnectionPointContainer
    {
        internal readonly Source Source = new Source();
        public void EnumConnectionPoints(out IEnumConnectionPoints e) { e = null; }
        public void FindConnectionPoint(ref Guid g, out IConnectionPoint p) { Source.FindConnectionPoint(ref g, out p); }
    }

    /// <summary>A 1-based collection (Count, Item(i)).</summary>
    public class Items<T> : Source
    {
        public readonly List<T> List = new List<T>();
        public int Count => List.Count;
        public object Item(object i) => List[Convert.ToInt32(i) - 1];
    }

    public sealed class PropertyAccessor
    {
        readonly MapiProps mapi;
        internal PropertyAccessor(MapiProps mapi) { this.mapi = mapi; }
        /// <summary>A property by its proptag address (".../proptag/0xTTTTPPPP").</summary>
        public object GetProperty(string name)
            => mapi.Props.TryGetValue(Convert.ToUInt32(name.Substring(name.LastIndexOf('/') + 1), 16), out var v) ? v
                : throw new System.Runtime.InteropServices.COMException("property not found", unchecked((int)0x8004010F));
    }

    /// <summary>A stored object (folder or item) with its MAPI side in the MAPI stand-in.</summary>
    public abstract class Stored
    {
        static int next = 1;
        internal readonly MapiProps Mapi;
        internal static readonly List<Stored> All = new List<Stored>();
        protected Stored(MapiServer server, MAPI_OBJTYPE type, string name, Folder parent)
        {
            All.Add(this);
            Mapi = new MapiProps(server);
            byte[] id = { 0xE0, (byte)next, (byte)(next++ >> 8) };
            Mapi.Props[PSETID.PR_ENTRYID] = id;
            Mapi.Props[PSETID.PR_RECORD_KEY] = id;
            Mapi.Props[PSETID.PR_STORE_ENTRYID] = new byte[] { 0x5E, 1 };
            Mapi.Props[PSETID.PR_OBJECT_TYPE] = (int)type;
            Mapi.Props[PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagDisplayName)] = name;
            if (parent != null) Mapi.Props[PSETID.PR_PARENT_ENTRYID] = parent.Mapi.Props[PSETID.PR_ENTRYID];
            server.Objects[EntryID] = Mapi;
        }
        public string EntryID => MAPIDataUtils.EntryIdToString((byte[])Mapi.Props[PSETID.PR_ENTRYID]);
        public string StoreID => MAPIDataUtils.EntryIdToString((byte[])Mapi.Props[PSETID.PR_STORE_ENTRYID]);
        public object MAPIOBJECT => Mapi.Object;
        public PropertyAccessor PropertyAccessor => new PropertyAccessor(Mapi);
    }

    public sealed partial class Folder : Stored
    {
        /// <summary>The folder's kind as its descriptor tells it (IsUserDefined, FLAG_DRAFT, FLAG_JUNK, FLAG_OUTBOX, FLAG_WASTEBASKET ...).</summary>
        internal readonly HashSet<string> Flags = new HashSet<string>();
        public Items<MailItem> Items { get; } = new Items<MailItem>();
        public Folder(MapiServer server, string name, FOLDERTYPE type, params string[] flags) : base(server, MAPI_OBJTYPE.MAPI_FOLDER, name, null)
        {
            Flags.UnionWith(flags);
            Mapi.Props[PSETID.PR_FOLDER_TYPE] = (int)type;
            Mapi.Props[PSETID.PROP_TAG(PT.PT_LONG, PIDTAG.PidTagContentCount)] = 0;
            Mapi.Descriptor = () => Fake<IMAPIFOLDERDESCRIPTOR>.Of(new Dictionary<string, Func<object[], uint>>(), (name2, a) => { a[0] = Flags.Contains(name2); return 0; });
        }
        public string Name => Convert.ToString(Mapi.Props[PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagDisplayName)]);
        public bool WebViewOn => false;
        internal MailItem Add(MapiServer server, string subject)
        {
            var m = new MailItem(server, subject, this);
            Items.List.Add(m);
            Mapi.Props[PSETID.PROP_TAG(PT.PT_LONG, PIDTAG.PidTagContentCount)] = Items.Count;
            return m;
        }
    }

    public sealed partial class MailItem : Stored
    {
        public MailItem(MapiServer server, string subject, Folder parent) : base(server, MAPI_OBJTYPE.MAPI_MESSAGE, subject, parent)
        {
            Mapi.Props[PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagSubject)] = subject;
            Mapi.Props[PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagMessageClass)] = "IPM.Note";
            Mapi.Props[PSETID.PR_SEARCH_KEY] = Guid.NewGuid().ToByteArray();
            Mapi.Props[PSETID.PROP_TAG(PT.PT_LONG, PIDTAG.PidTagAccess)] = 0x2;
        }
        public int Class => 43; // olMail
        public string Subject => Convert.ToString(Mapi.Props[PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagSubject)]);
        public bool Submitted { get; set; }
    }

    public sealed partial class Selection : Items<object> { }

    public sealed partial class Explorer : SourceForm
    {
        internal Explorer(Folder folder) { current = folder; Text = "Inbox - Outlook"; Width = 900; Height = 600; CommandBars = new CommandBars { Window = this }; }
        Folder current;
        public Selection Selection { get; } = new Selection();
        public object CurrentFolder
        {
            get => current;
            set { var f = (Folder)value; if (f == current) return; bool cancel = false; var args = new object[] { f, cancel }; Source.Events(veltatra.IIDLIB.IID_IExplorerEvents_10).Raise("BeforeFolderSwitch", args); if ((bool)args[1]) return; current = f; Source.Events(veltatra.IIDLIB.IID_IExplorerEvents_10).Raise("FolderSwitch"); }
        }
        public object CurrentView => null;
        public CommandBars CommandBars { get; }
        public new void Activate() { base.Activate(); }
        /// <summary>Selects the items and raises SelectionChange.</summary>
        internal void Select(params object[] items)
        {
            Selection.List.Clear(); Selection.List.AddRange(items);
            Source.Events(veltatra.IIDLIB.IID_IExplorerEvents_10).Raise("SelectionChange");
        }
    }

    public sealed partial class Inspector : SourceForm
    {
        internal Inspector(MailItem item) { CurrentItem = item; Text = item.Subject + " - Message"; CommandBars = new CommandBars(); }
        public object CurrentItem { get; }
        public CommandBars CommandBars { get; }
        public bool IsWordMail() => false;
        public object WordEditor => null;
    }

    public sealed class Account { public string UserName { get; set; } public string SmtpAddress { get; set; } }

    public sealed partial class NameSpace
    {
        public Items<Account> Accounts { get; } = new Items<Account>();
        public object GetItemFromID(string entryId, object storeId = null) => Find(entryId);
        public object GetFolderFromID(string entryId, object storeId = null) => Find(entryId);
        object Find(string id)
        {
            foreach (var o in Stored.All) if (o.EntryID == id) return o;
            throw new System.Runtime.InteropServices.COMException("not found", unchecked((int)0x8004010F));
        }
    }

    public sealed partial class Application : Source
    {
        public Application(string version) { Version = version; Session = new NameSpace(); }
        public string Version { get; }
        public NameSpace Session { get; }
        public Items<Explorer> Explorers { get; } = new Items<Explorer>();
        public Items<Inspector> Inspectors { get; } = new Items<Inspector>();
        public object ActiveWindow => Form.ActiveForm;
        internal Point AppEvents => Events(veltatra.IIDLIB.IID_IApplicationEvents_10);
    }
}
