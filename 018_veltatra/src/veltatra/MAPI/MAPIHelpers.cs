using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using veltatra.WinAPI;

namespace veltatra.MAPI
{
    public enum RTEX { RTEX_AND = 0, RTEX_OR = 1, RTEX_NOT = 2, RTEX_CONTENT = 3, RTEX_ISPROPERTYRESTRICTION = 4, RTEX_EXISTS = 8 }
    [Flags] public enum FuzzyLevel : uint { FL_FULLSTRING = 0, FL_SUBSTRING = 1, FL_PREFIX = 2, FL_IGNORECASE = 0x10000, FL_IGNORENONSPACE = 0x20000, FL_LOOSE = 0x40000 }
    public enum RELOP { RELOP_LT = 0, RELOP_LE = 1, RELOP_GT = 2, RELOP_GE = 3, RELOP_EQ = 4, RELOP_NE = 5, RELOP_RE = 6 }
    public enum SENSITIVITY { SENSITIVITY_NONE = 0, SENSITIVITY_PERSONAL = 1, SENSITIVITY_PRIVATE = 2, SENSITIVITY_TYPE_CONFIDENTIAL = 3 }
    public enum EncodingPreference { ANSI = 0, UNICODE = 1 }
    [Flags] public enum FLAG_RTF { SYNC_RTF_CHANGED = 1, SYNC_BODY_CHANGED = 2, SYNC_TRUSTED = 4 }
    public enum ChrnfileContentType { chrnftYPE_ALL = 0 }
    public enum FOLDERTYPE { FOLDER_ROOT = 0, FOLDER_GENERIC = 1, FOLDER_SEARCH = 2 }

    /// <summary>MAPI property tags and property-set ids.</summary>
    public static class PSETID
    {
        public static uint PROP_TAG(PT type, PIDTAG id) => ((uint)id << 16) | (uint)type;
        public static uint CHANGE_PROP_TYPE(uint tag, PT type) => (tag & 0xFFFF0000u) | (uint)type;
        public static readonly uint PR_ENTRYID = PROP_TAG(PT.PT_BINARY, PIDTAG.PidTagEntryId);
        public static readonly uint PR_PARENT_ENTRYID = PROP_TAG(PT.PT_BINARY, PIDTAG.PidTagParentEntryId);
        public static readonly uint PR_STORE_ENTRYID = PROP_TAG(PT.PT_BINARY, PIDTAG.PidTagStoreEntryId);
        public static readonly uint PR_RECORD_KEY = PROP_TAG(PT.PT_BINARY, PIDTAG.PidTagRecordKey);
        public static readonly uint PR_SEARCH_KEY = PROP_TAG(PT.PT_BINARY, PIDTAG.PidTagSearchKey);
        public static readonly uint PR_FOLDER_TYPE = PROP_TAG(PT.PT_LONG, PIDTAG.PidTagFolderType);
        public static readonly uint PR_OBJECT_TYPE = PROP_TAG(PT.PT_LONG, PIDTAG.PidTagObjectType);
        public static readonly uint PR_ATTACH_CONTENTID = PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagAttachContentId);
        public static readonly uint PR_SUBJECT_A = PROP_TAG(PT.PT_STRING8, PIDTAG.PidTagSubject);
        public static readonly Guid _PSETID_Appointment = new Guid("00062002-0000-0000-C000-000000000046");
        public static readonly Guid _PSETID_Task = new Guid("00062003-0000-0000-C000-000000000046");
        public static readonly Guid _PSETID_Address = new Guid("00062004-0000-0000-C000-000000000046");
        public static readonly Guid _PSETID_Common = new Guid("00062008-0000-0000-C000-000000000046");
        public static readonly Guid _PSETID_Meeting = new Guid("6ED8DA90-450B-101B-98DA-00AA003F1305");
        public static readonly Guid _PS_PUBLIC_STRINGS = new Guid("00020329-0000-0000-C000-000000000046");
        public static readonly Guid _PS_INTERNET_HEADERS = new Guid("00020386-0000-0000-C000-000000000046");
    }

    public static class MAPIDataUtils
    {
        public static string EntryIdToString(byte[] id) => id == null ? null : BitConverter.ToString(id).Replace("-", "");
    }

    /// <summary>A MAPI object of the product's MAPI server and its property calls.</summary>
    public class MAPIOBJECT : IDisposable
    {
        public IMAPIOBJECT INTERFACE { get; private set; }
        readonly bool owned;
        public MAPIOBJECT(IMAPIOBJECT obj) : this(obj, true) { }
        public MAPIOBJECT(IMAPIOBJECT obj, bool release) { INTERFACE = obj; owned = release; }
        /// <summary>The values of the tags (one row), empty when the call fails.</summary>
        public List<object> GetProps(uint[] tags)
            => new List<object>(INTERFACE != null && CCOM.SUCCEEDED(INTERFACE.GetProps(tags, out object[] v)) && v != null ? v.Length > 0 && v[0] is object[] row ? row : v : new object[0]);
        public bool SetProps(uint[] tags, object[] values) => INTERFACE != null && CCOM.SUCCEEDED(INTERFACE.SetProps(tags, values));
        /// <summary>Named properties: property set, id (or name) and type of each value, at the same index.</summary>
        public bool SetProps(object[] sets, object[] ids, PT[] types, object[] values)
            => INTERFACE != null && CCOM.SUCCEEDED(INTERFACE.SetPropsEx(ids.Length, new object[] { sets, ids, Array.ConvertAll(types, t => (int)t) }, values));
        public bool SaveChanges(MAPI_SAVE_FLAGS flags) => INTERFACE != null && CCOM.SUCCEEDED(INTERFACE.SaveChanges(flags));
        public void Release() { if (owned) CCOM.ReleaseComObj(INTERFACE); INTERFACE = null; }
        public void Dispose() => Release();
    }

    /// <summary>The session with the product's MAPI server (CLSID_wnchrn), a native COM server outside this tree.</summary>
    public sealed class MAPISUPPORT
    {
        public static readonly MAPISUPPORT Session = new MAPISUPPORT();
        public IMAPISupport Support { get; private set; }
        public bool Connected => Support != null;
        /// <summary>Creates the MAPI server out of process; with fAdvise its notifications are raised by globalMdbEvent.</summary>
        public bool BindLocalServer(bool fAdvise)
        {
            if (Support != null) return true;
            try
            {
                if (CCOM.SUCCEEDED(OLEAUTO.CoCreateInstance(ref IIDLIB.CLSID_wnchrn, IntPtr.Zero, CLSCTX.CLSCTX_LOCAL_SERVER, ref IIDLIB.IID_IUnknown, out IntPtr p)))
                { Support = (IMAPISupport)Marshal.GetObjectForIUnknown(p); Marshal.Release(p); }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is InvalidCastException) { CCOM.TraceDebugInfo("BindLocalServer", ex); }
            return Support != null;
        }
        /// <summary>Binds a MAPI server this process already holds (a host's own, or a managed stand-in) when none is bound.</summary>
        public bool BindLocalServer(IMAPISupport sup) { if (Support == null) Support = sup; return Support != null; }
        public void Release() { CCOM.ReleaseComObj(Support); Support = null; }
        public MAPIOBJECT GetObject(params object[] ids)
        {
            if (Support == null) return null;
            object arg = ids.Length == 1 ? ids[0] : ids;
            return CCOM.SUCCEEDED(Support.GetObject(arg, out IMAPIOBJECT o)) ? new MAPIOBJECT(o, true) : null;
        }
        public string BinToHex(object bin) => Support != null && bin is byte[] b && CCOM.SUCCEEDED(Support.BinToHex(b, out object h)) ? Convert.ToString(h) : null;
        /// <summary>The message stores of the session, opened one by one from the stores table.</summary>
        public IEnumerable<IMAPIOBJECT> GetMsgStores()
        {
            if (Support == null || !CCOM.SUCCEEDED(Support.GetMsgStoresTable(out IMAPITABLE t))) yield break;
            t.SetColumns(new[] { PSETID.PR_ENTRYID });
            // A row set is {rows}, a row {props}, a prop {value} (as frmSync and OXAPPUTIL read them).
            while (CCOM.SUCCEEDED(t.QueryRows(1, 0, out object[] rows)) && rows?.Length > 0 && rows[0] is object[] set && set.Length > 0)
                if (set[0] is object[] r && r.Length > 0 && r[0] is object[] p && CCOM.SUCCEEDED(Support.GetObject(p[0], out IMAPIOBJECT store)))
                    yield return store;
            CCOM.ReleaseComObj(t);
        }
        /// <summary>The attachments of a message, opened one by one from its attachment table.</summary>
        public IEnumerable<MAPIOBJECT> GetAttachments(IMAPIOBJECT msg)
        {
            if (Support == null || !CCOM.SUCCEEDED(Support.GetAttachmentsTable(msg, out IMAPITABLE t))) yield break;
            uint attachNumberTag = PSETID.PROP_TAG(PT.PT_LONG, PIDTAG.PidTagAttachNumber);
            t.SetColumns(new[] { attachNumberTag }, 0);
            while (CCOM.SUCCEEDED(t.QueryRows(1, 0, out object[] rows)) && rows?.Length > 0 && rows[0] is object[] set && set.Length > 0)
                if (set[0] is object[] r && r.Length > 0 && r[0] is object[] p && CCOM.SUCCEEDED(Support.OpenAttach(msg, Convert.ToInt32(p[0]), out IMAPIOBJECT a)))
                    yield return new MAPIOBJECT(a, true);
            CCOM.ReleaseComObj(t);
        }
        /// <summary>Saves an attachment's data to a file (temp folder unless fUseTemp is false) and gives its path.</summary>
        public bool SaveAttach(MAPIOBJECT att, bool fUseTemp, out string path)
        {
            path = null;
            if (Support == null || att?.INTERFACE == null) return false;
            var v = att.GetProps(new[] { PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagAttachLongFilename) });
            string name = v.Count > 0 && v[0] is string s ? s : Guid.NewGuid().ToString("N");
            if (!CCOM.SUCCEEDED(att.INTERFACE.OpenProperty(PSETID.PROP_TAG(PT.PT_BINARY, PIDTAG.PidTagAttachDataBinary), IIDLIB.IID_IStream.ToByteArray(), 0, 0, out object st))) return false;
            bool ok = CCOM.SUCCEEDED(Support.HrStreamToFile((System.Runtime.InteropServices.ComTypes.IStream)st, fUseTemp ? Path.Combine(Path.GetTempPath(), name) : name, true, out object p));
            CCOM.ReleaseComObj(st);
            path = Convert.ToString(p);
            return ok;
        }
    }

    public static class MAPIRESEXUTIL
    {
        /// <summary>
        /// Registers a custom message class with the MAPI server. Its icons (manifest resources of
        /// asm) are written to a folder of their own, which is given to the server as the template.
        /// </summary>
        public static bool Register(System.Reflection.Assembly asm, string ipmClass, string[] icons)
        {
            var sup = MAPISUPPORT.Session.Support;
            if (sup == null || asm == null || string.IsNullOrEmpty(ipmClass)) return false;
            string dir = Path.Combine(Path.GetTempPath(), ipmClass);
            Directory.CreateDirectory(dir);
            foreach (string name in icons ?? new string[0])
                using (Stream s = asm.GetManifestResourceStream(name))
                    if (s != null) using (var f = File.Create(Path.Combine(dir, Path.GetFileName(name)))) s.CopyTo(f);
            return CCOM.SUCCEEDED(sup.RegIPMClassEx(ipmClass, dir));
        }

        /// <summary>Creates a search folder under the folder's parent with the restriction as its criteria.</summary>
        public static IMAPIOBJECT GetSearchObject(IMAPIOBJECT folder, object res, bool recursive)
        {
            var sup = MAPISUPPORT.Session.Support;
            if (sup == null || folder == null) return null;
            if (!CCOM.SUCCEEDED(sup.CreateFolder(folder, Guid.NewGuid().ToString("N"), string.Empty, MAPI_FOLDER_TYPE.FOLDER_SEARCH, out IMAPIOBJECT search))) return null;
            if (!CCOM.SUCCEEDED(folder.GetProps(new[] { PSETID.PR_ENTRYID }, out object[] ids))) return null;
            sup.SetSearchCriteria(search, res, new object[] { ((object[])ids[0])[0] }, recursive ? MAPI_SEARCH_FLAG.RECURSIVE_SEARCH | MAPI_SEARCH_FLAG.RESTART_SEARCH : MAPI_SEARCH_FLAG.RESTART_SEARCH);
            return search;
        }
    }

    public sealed class OBJECT_NOTIFICATIONEX : IDisposable
    {
        public string SEntryId, EntryId, PEntryId, OldEntryId, OldParentId;
        public MAPI_fnev ulEventType;
        public MAPI_OBJTYPE ulObjectType;
        public uint[] ulTags;
        /// <summary>The ids the object was known by before the event: the old ones of a move, else the current ones.</summary>
        public string ParentIdEx => string.IsNullOrEmpty(OldParentId) ? PEntryId : OldParentId;
        public string EntryIdEx => string.IsNullOrEmpty(OldEntryId) ? EntryId : OldEntryId;
        public void Dispose() { }
    }

    /// <summary>Named-property ids of the task property set (PSETID_Task).</summary>
    public static class PSETID_Task
    {
        public const int dtdue = 0x8105, owner = 0x811F;
    }

    public sealed class CSProp { public uint Tag; public object NativeValue; }

    /// <summary>One row of a MAPI table: its values with their property tags.</summary>
    public sealed class CSRow : IDisposable
    {
        readonly object[] values; readonly uint[] tags;
        public CSRow(object[] values, uint[] tags) { this.values = values ?? new object[0]; this.tags = tags; }
        public int Count => values.Length;
        /// <summary>A row that carries values, none of them missing.</summary>
        public bool Valid => values.Length > 0 && Array.TrueForAll(values, v => v != null);
        public CSProp this[int i] => new CSProp { Tag = tags != null && i < tags.Length ? tags[i] : 0, NativeValue = values[i] };
        public void Dispose() { }
    }

    public sealed class CSRowSet : IEnumerator, IDisposable
    {
        readonly object[] rows; int index = -1;
        public CSRowSet(object[] rows) { this.rows = rows ?? new object[0]; }
        public object Current => new CSRow(rows[index] as object[], null);
        public bool MoveNext() => ++index < rows.Length;
        public void Reset() => index = -1;
        public void Dispose() { }
    }

    public sealed class TABLE_NOTIFICATION : IDisposable
    {
        public MAPI_fnev fnev;
        public MAPI_fTableEventType ulEventType;
        public MAPI_E hResult;
        public byte[] propIndex, propPrior;
        public CSRow row;
        public void Dispose() => row?.Dispose();
    }

    [ComImport, Guid("00020404-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumVariant
    {
        /// <summary>Fetches one VARIANT (celt 1) into rgVar.</summary>
        [PreserveSig] int Next(int celt, [MarshalAs(UnmanagedType.Struct)] out object rgVar, out uint pceltFetched);
        [PreserveSig] int Skip(int celt);
        [PreserveSig] int Reset();
        IEnumVariant Clone();
    }
}
