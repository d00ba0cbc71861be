// Stands in for the native MAPI server's search folders and restrictions (IMAPISupport CreateResexObject, CreateFolder,
// SetSearchCriteria, OpenContainer, DeleteFolder; IResEx and the IS*ResEx restriction blocks) over the host's folders
// and items, and for the app server's filter window (lbxex) answering the add-in's FILTER request. Jobs: Filter (the
// explorer filtered by record ids into a search folder) and Clear (back to the folder before).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra;
using veltatra.MAPI;
using veltatra.OLE32;
using lbxutl32;
using lbxutl32.MSO;
using lbxutl32.Remote;

namespace OutlookHost
{
    /// <summary>A restriction block as IResEx.Create makes it, filled through the IS*ResEx setters; Test applies it to an object's properties.</summary>
    sealed class Restriction : ISContentResEx, ISOrResEx, ISAndResEx, ISExistsResEx
    {
        readonly RTEX kind;
        uint tag;
        FuzzyLevel fuzzy;
        string value;
        object[] subs = new object[0];
        internal Restriction(RTEX kind) { this.kind = kind; }
        uint ISContentResEx.ulfuzzy(FuzzyLevel mod) { fuzzy = mod; return 0; }
        uint ISContentResEx.ultag(uint t) { tag = t; return 0; }
        uint ISContentResEx.value(object va) { value = Convert.ToString(va); return 0; }
        uint ISOrResEx.lpres(object[] va) { subs = va ?? new object[0]; return 0; }
        uint ISAndResEx.lpres(object[] va) { subs = va ?? new object[0]; return 0; }
        uint ISExistsResEx.ultag(uint t) { tag = t; return 0; }

        internal bool Test(Dictionary<uint, object> props)
        {
            switch (kind)
            {
                case RTEX.RTEX_AND: return subs.All(r => ((Restriction)r).Test(props));
                case RTEX.RTEX_OR: return subs.Any(r => ((Restriction)r).Test(props));
                case RTEX.RTEX_EXISTS: return props.ContainsKey(tag);
                default:
                    // a multi-valued property passes when one of its values does
                    if (!props.TryGetValue(tag, out object v) || v == null || value == null) return false;
                    var cmp = (fuzzy & FuzzyLevel.FL_IGNORECASE) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                    return (v is Array a ? a.Cast<object>() : new[] { v }).Select(Convert.ToString).Any(s =>
                        ((uint)fuzzy & 0xFFFF) == (uint)FuzzyLevel.FL_SUBSTRING ? s.IndexOf(value, cmp) >= 0
                        : ((uint)fuzzy & 0xFFFF) == (uint)FuzzyLevel.FL_PREFIX ? s.StartsWith(value, cmp)
                        : string.Equals(s, value, cmp));
            }
        }
    }

    sealed class ResEx : IResEx
    {
        public uint Create(RTEX rt, out object va)
        {
            va = rt == RTEX.RTEX_AND || rt == RTEX.RTEX_OR || rt == RTEX.RTEX_CONTENT || rt == RTEX.RTEX_EXISTS ? new Restriction(rt) : null;
            return va == null ? 0x80040102u /* MAPI_E_NO_SUPPORT */ : 0;
        }
    }

    /// <summary>A search folder: its criteria, the folders it searches, and (as Items) what it found there.</summary>
    public sealed partial class Folder
    {
        internal Restriction Criteria;
        internal readonly List<Folder> Scope = new List<Folder>();
        internal void Search()
        {
            Items.List.Clear();
            foreach (var f in Scope) Items.List.AddRange(f.Items.List.Where(m => Criteria != null && Criteria.Test(m.Mapi.Props)));
            Mapi.Props[PSETID.PROP_TAG(PT.PT_LONG, PIDTAG.PidTagContentCount)] = Items.Count;
        }
    }

    public sealed partial class MapiServer
    {
        /// <summary>The message store the host's folders are in (opened by its entry id).</summary>
        internal void OpenStore(byte[] id)
        {
            string storeId = MAPIDataUtils.EntryIdToString(id);
            if (Objects.ContainsKey(storeId)) return;
            var store = new MapiProps(this);
            store.Props[PSETID.PR_ENTRYID] = store.Props[PSETID.PR_STORE_ENTRYID] = id;
            store.Props[PSETID.PR_OBJECT_TYPE] = (int)MAPI_OBJTYPE.MAPI_STORE;
            Objects[storeId] = store;
        }

        static Stored Of(object mapi) => Stored.All.FirstOrDefault(o => ReferenceEquals(o.Mapi.Object, mapi));
        static Stored ById(object id) { string s = id is byte[] b ? MAPIDataUtils.EntryIdToString(b) : Convert.ToString(id); return Stored.All.FirstOrDefault(o => o.EntryID == s); }

        uint Support_CreateResexObject(object[] a) { a[0] = new ResEx(); return 0; }

        // CreateFolder(parent, name, comment, type, out folder): a subfolder of a host folder
        uint Support_CreateFolder(object[] a)
        {
            if (!(Of(a[0]) is Folder parent)) return 0x80040108u; // MAPI_E_INVALID_OBJECT
            var f = new Folder(this, Convert.ToString(a[1]), (FOLDERTYPE)(int)a[3]);
            f.Mapi.Props[PSETID.PR_PARENT_ENTRYID] = parent.Mapi.Props[PSETID.PR_ENTRYID];
            Console.WriteLine("mapi CreateFolder " + a[3] + " in " + parent.Name);
            a[4] = f.Mapi.Object;
            return 0;
        }

        // SetSearchCriteria(folder, restriction, folders to search, flags): restart runs the search over the folders' items, stop ends it
        uint Support_SetSearchCriteria(object[] a)
        {
            if (!(Of(a[0]) is Folder f) || (int)f.Mapi.Props[PSETID.PR_FOLDER_TYPE] != (int)FOLDERTYPE.FOLDER_SEARCH) return 0x80040108u;
            var flags = (MAPI_SEARCH_FLAG)a[3];
            if ((flags & MAPI_SEARCH_FLAG.STOP_SEARCH) != 0) return 0; // what was found stays
            if (a[1] != null) f.Criteria = a[1] as Restriction ?? throw new ArgumentException("not a restriction");
            if (a[2] is object[] ids) { f.Scope.Clear(); f.Scope.AddRange(ids.Select(ById).OfType<Folder>()); }
            if (f.Criteria == null || f.Scope.Count == 0) return 0x80040605u; // MAPI_E_NOT_INITIALIZED
            f.Search();
            Console.WriteLine("mapi SetSearchCriteria in " + string.Join(",", f.Scope.Select(x => x.Name)) + ": " + f.Items.Count + " found");
            return 0;
        }

        // OpenContainer(store, entry id, out folder)
        uint Support_OpenContainer(object[] a)
        {
            var f = a[0] == null ? null : ById(a[1]) as Folder;
            a[2] = f?.Mapi.Object;
            return f == null ? 0x8004010Fu : 0;
        }

        // DeleteFolder(parent, entry id, delete): removes a subfolder of parent from the store
        uint Support_DeleteFolder(object[] a)
        {
            var parent = Of(a[0]) as Folder;
            var f = ById(a[1]) as Folder;
            if (parent == null || f == null || !f.Mapi.Props.TryGetValue(PSETID.PR_PARENT_ENTRYID, out var p) || parent.EntryID != MAPIDataUtils.EntryIdToString((byte[])p)) return 0x8004010Fu;
            Stored.All.Remove(f);
            Objects.Remove(f.EntryID);
            Console.WriteLine("mapi DeleteFolder in " + parent.Name);
            return 0;
        }
    }

    static partial class Program
    {
        /// <summary>An item as the product leaves it once tagged: PidNameIdWorks holds the record ids of its workspaces.</summary>
        static void TagItem(MailItem m, params long[] ids)
            => m.Mapi.Props[PSETID.CHANGE_PROP_TYPE(Server.NamedId(PRPSPCMSG.PidNameIdWorks), PT.PT_MV_UNICODE)] = ids.Select(i => i.ToString()).ToArray();

        static bool IsSearch(Folder f) => Convert.ToInt32(f.Mapi.Props[PSETID.PR_FOLDER_TYPE]) == (int)FOLDERTYPE.FOLDER_SEARCH;

        /// <summary>The folder the explorer shows (a search folder by its parent) and its items.</summary>
        static string Shown()
        {
            var f = (Folder)Explorer.CurrentFolder;
            string name = IsSearch(f) ? "search folder in " + Stored.All.OfType<Folder>().First(p => p.EntryID == MAPIDataUtils.EntryIdToString((byte[])f.Mapi.Props[PSETID.PR_PARENT_ENTRYID])).Name : f.Name;
            return name + ", items " + string.Join("|", f.Items.List.Select(m => m.Subject));
        }

        /// <summary>
        /// Offer (workspaces 101, 205), Minutes (102) and Plan (101, in Projects) are tagged. FILTER asks the app server for its
        /// filter window; the host, as lbxex, answers with the user's pick there (workspace 101) the way the window's callback
        /// does, and the add-in filters the explorer (on Inbox) by it.
        /// </summary>
        static void Filter()
        {
            TagItem(Offer, 101, 205); TagItem((MailItem)Inbox.Items.Item(2), 102); TagItem((MailItem)Projects.Items.Item(1), 101);
            Server.OpenStore((byte[])Inbox.Mapi.Props[PSETID.PR_STORE_ENTRYID]);
            var bus = new wnchrnESource32(true);
            InterProcessNotification answer = va =>
            {
                if (Convert.ToString(va[0]) == "lbxui" && va[1] is object[] r && Convert.ToInt32(r[0]) == (int)LSEVENT.E_FILTER)
                    LBoxReq.ClientRequest_ExternalFilter(new Dictionary<long, List<long>> { { 1, new List<long> { 101 } } }, false);
            };
            bus.E_NextCall += answer;
            Press("MELDEVO_FILTER");
            bus.E_NextCall -= answer;
            Console.WriteLine("filter: " + Shown());
        }

        /// <summary>CLEAR: the explorer goes back to the folder it was in, and the search folder is gone from the store.</summary>
        static void Clear()
        {
            Press("MELDEVO_CLEAR");
            Console.WriteLine("clear: " + Shown() + ", search folders " + Stored.All.OfType<Folder>().Count(IsSearch));
        }
    }
}
