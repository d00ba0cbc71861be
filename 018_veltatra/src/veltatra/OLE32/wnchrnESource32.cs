using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace veltatra.OLE32
{
    public delegate void InterProcessNotification(object[] va);

    [Flags] public enum STGM : uint { READ = 0, WRITE = 1, READWRITE = 2, SHARE_DENY_NONE = 0x40, SHARE_DENY_WRITE = 0x20, SHARE_EXCLUSIVE = 0x10, CREATE = 0x1000, DIRECT = 0 }
    /// <summary>Storage options as passed to IMAPIProp::OpenProperty's ulInterfaceOptions.</summary>
    [Flags] public enum VOPTS : uint { STGM_SHARE_DENY_WRITE = 0x20 }

    /// <summary>
    /// The event bus between the product's modules with its shared property store. The product's native
    /// event source is not in the tree: here every source of this process receives what any of them notifies,
    /// and the properties are shared by all of them.
    /// </summary>
    public sealed class wnchrnESource32 : IDisposable
    {
        static readonly List<wnchrnESource32> sources = new List<wnchrnESource32>();
        static readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public event InterProcessNotification E_NextCall;
        public bool Connected { get; private set; }
        public wnchrnESource32(bool advise) { if (advise) Advise(); }
        public bool Advise() { lock (sources) if (!sources.Contains(this)) sources.Add(this); return Connected = true; }
        public bool Revoke() { lock (sources) sources.Remove(this); Connected = false; return true; }
        public void Release() => Revoke();
        public void Dispose() => Revoke();
        /// <summary>Sends the message to every connected source (a single array argument is the message itself).</summary>
        public void Notify(params object[] va)
        {
            if (va != null && va.Length == 1 && va[0] is object[] inner) va = inner;
            wnchrnESource32[] all;
            lock (sources) all = sources.ToArray();
            foreach (var s in all) s.E_NextCall?.Invoke(va);
        }
        /// <summary>Properties are kept by slot number, so every module naming a slot (by enum or number) shares it.</summary>
        public object getProp(Enum id) => getProp(Convert.ToInt32(id));
        public void setProp(Enum id, object value) => setProp(Convert.ToInt32(id), value);
        public object getProp(int id) { lock (props) return props.TryGetValue(id, out var v) ? v : null; }
        public void setProp(int id, object value) { lock (props) props[id] = value; }
    }

    /// <summary>OLE property sets of documents: StgOpenStorageEx is Windows' own, so nothing is read or written here.</summary>
    public static class DCOM
    {
        public static bool WriteMultiple(string path, ref Guid fmtid, object[] names, object[] values, VarEnum[] types) => false;
        public static object ReadMultiple(string path, ref Guid fmtid, object[] names) => new object[names?.Length ?? 0];
    }
}

namespace veltatra.OLE32
{
    /// <summary>IPersistFile calls on a raw interface pointer (v-table slots 6 and 7).</summary>
    public static class IPERSISFILE
    {
        delegate uint SaveFn(IntPtr self, IntPtr fileName, [MarshalAs(UnmanagedType.Bool)] bool remember);
        delegate uint SaveCompletedFn(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string fileName);
        public static bool Save(IntPtr h, IntPtr fileName, bool remember)
            => CCOM.CGetComSlotDlg(h, 6, typeof(SaveFn)) is SaveFn f && CCOM.SUCCEEDED(f(h, fileName, remember));
        public static bool SaveCompleted(IntPtr h, string fileName)
            => CCOM.CGetComSlotDlg(h, 7, typeof(SaveCompletedFn)) is SaveCompletedFn f && CCOM.SUCCEEDED(f(h, fileName));
    }

    /// <summary>IOleWindow::GetWindow (v-table slot 3) on a raw interface pointer.</summary>
    public static class IOLEWINDOW
    {
        public static bool GetWindow(IntPtr i, out IntPtr hwnd) { hwnd = CCOM.getPTR(i, 3); return hwnd != IntPtr.Zero; }
        public static IntPtr Ptr2Window(IntPtr i, bool fRelease)
        {
            GetWindow(i, out IntPtr r);
            if (fRelease) CCOM.Release(i);
            return r;
        }
    }
}
