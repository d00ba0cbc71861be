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
    /// and the properties are shared by all of them. When HKCU\Software\GardaRia\Impera, value EventHub, names
    /// the address of the hub that stands in for the native server (stubs/EventHub), messages also go to and
    /// come from the other processes, and the properties are kept by the hub. As the native server calls each sink,
    /// Notify returns once the other processes have run their handlers (the caller reads what they stored).
    /// </summary>
    public sealed class wnchrnESource32 : IDisposable
    {
        static readonly List<wnchrnESource32> sources = new List<wnchrnESource32>();
        static readonly Dictionary<int, object> props = new Dictionary<int, object>();
        static readonly HubLink hub = HubLink.Open();
        public event InterProcessNotification E_NextCall;
        public bool Connected { get; private set; }
        // Messages from other processes are raised on the thread that advised (as a COM STA source would), else at once.
        System.Threading.SynchronizationContext context;
        public wnchrnESource32(bool advise) { if (advise) Advise(); }
        public bool Advise() { context = System.Threading.SynchronizationContext.Current; lock (sources) if (!sources.Contains(this)) sources.Add(this); return Connected = true; }
        public bool Revoke() { lock (sources) sources.Remove(this); Connected = false; return true; }
        public void Release() => Revoke();
        public void Dispose() => Revoke();
        /// <summary>Sends the message to every connected source (a single array argument is the message itself).</summary>
        public void Notify(params object[] va)
        {
            if (va != null && va.Length == 1 && va[0] is object[] inner) va = inner;
            if (hub != null) hub.Send(va);
            Deliver(va, false);
        }
        /// <summary>Raises the message on every source of this process; done runs once all of them have handled it.</summary>
        static void Deliver(object[] va, bool remote, Action done = null)
        {
            wnchrnESource32[] all;
            lock (sources) all = sources.ToArray();
            int left = all.Length + 1;
            Action one = () => { if (System.Threading.Interlocked.Decrement(ref left) == 0) done?.Invoke(); };
            foreach (var s in all)
                if (remote && s.context != null) s.context.Post(_ => { try { s.E_NextCall?.Invoke(va); } finally { one(); } }, null);
                else try { s.E_NextCall?.Invoke(va); } finally { one(); }
            one();
        }
        /// <summary>Properties are kept by slot number, so every module naming a slot (by enum or number) shares it.</summary>
        public object getProp(Enum id) => getProp(Convert.ToInt32(id));
        public void setProp(Enum id, object value) => setProp(Convert.ToInt32(id), value);
        public object getProp(int id) { if (hub != null) return hub.Get(id); lock (props) return props.TryGetValue(id, out var v) ? v : null; }
        public void setProp(int id, object value) { if (hub != null) hub.Set(id, value); else lock (props) props[id] = value; }

        /// <summary>
        /// This process's two loopback connections to the hub: one subscribed (messages both ways, read on a background
        /// thread), one for property calls. Frames: byte op, int slot, int length (-1 = null), BinaryFormatter bytes.
        /// A message goes out with its call number in the slot; each process that gets it answers 'K' once its sources
        /// have handled it, and the hub answers the sender 'D' with the call number when all have.
        /// </summary>
        sealed class HubLink
        {
            readonly System.IO.Stream events, requests;
            readonly Dictionary<int, System.Threading.ManualResetEventSlim> calls = new Dictionary<int, System.Threading.ManualResetEventSlim>();
            int lastCall;
            System.Threading.Thread listener;
            HubLink(System.IO.Stream e, System.IO.Stream r) { events = e; requests = r; }

            internal static HubLink Open()
            {
                string address;
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\GardaRia\Impera"))
                    address = key?.GetValue("EventHub") as string;
                if (string.IsNullOrEmpty(address)) return null;
                try
                {
                    int colon = address.LastIndexOf(':');
                    string host = address.Substring(0, colon);
                    int port = int.Parse(address.Substring(colon + 1));
                    var link = new HubLink(new System.Net.Sockets.TcpClient(host, port).GetStream(), new System.Net.Sockets.TcpClient(host, port).GetStream());
                    Write(link.events, (byte)'A', 0, null);
                    (link.listener = new System.Threading.Thread(link.Listen) { IsBackground = true, Name = "wnchrnESource32" }).Start();
                    return link;
                }
                catch (Exception ex) { System.Diagnostics.Debug.WriteLine("EventHub " + address + ": " + ex.Message); return null; }
            }

            /// <summary>
            /// Sends the message and waits (at most 30 s) until the other processes have handled it; meanwhile a UI
            /// thread goes on pumping, so a handler that calls back into this process is served, as during a COM call.
            /// </summary>
            internal void Send(object[] va)
            {
                var done = new System.Threading.ManualResetEventSlim();
                int id = System.Threading.Interlocked.Increment(ref lastCall);
                lock (calls) calls[id] = done;
                Write(events, (byte)'N', id, Serialize(va));
                bool ui = System.Threading.SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext;
                for (var end = DateTime.Now.AddSeconds(30); System.Threading.Thread.CurrentThread != listener && !done.Wait(10) && DateTime.Now < end;)
                    if (ui) System.Windows.Forms.Application.DoEvents();
                lock (calls) calls.Remove(id);
            }
            /// <summary>Returns once the hub holds the value.</summary>
            internal void Set(int id, object value)
            {
                lock (requests) { Write(requests, (byte)'S', id, Serialize(value)); Read(requests, out _, out _, out _); }
            }
            internal object Get(int id)
            {
                lock (requests)
                {
                    Write(requests, (byte)'G', id, null);
                    return Read(requests, out _, out _, out byte[] data) ? Deserialize(data) : null;
                }
            }

            void Listen()
            {
                try
                {
                    while (Read(events, out byte op, out int slot, out byte[] data))
                    {
                        int call = slot;
                        if (op == 'N') Deliver((object[])Deserialize(data), true, () => Write(events, (byte)'K', call, null));
                        else if (op == 'D') lock (calls) if (calls.TryGetValue(call, out var done)) done.Set();
                    }
                }
                catch (Exception ex) { System.Diagnostics.Debug.WriteLine("EventHub: " + ex.Message); }
            }

            static byte[] Serialize(object o)
            {
                if (o == null) return null;
                using (var m = new System.IO.MemoryStream()) { new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(m, o); return m.ToArray(); }
            }
            static object Deserialize(byte[] b)
            {
                if (b == null) return null;
                using (var m = new System.IO.MemoryStream(b)) return new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(m);
            }
            static void Write(System.IO.Stream s, byte op, int slot, byte[] data)
            {
                var b = new byte[9 + (data?.Length ?? 0)];
                b[0] = op;
                BitConverter.GetBytes(slot).CopyTo(b, 1);
                BitConverter.GetBytes(data == null ? -1 : data.Length).CopyTo(b, 5);
                data?.CopyTo(b, 9);
                lock (s) { s.Write(b, 0, b.Length); s.Flush(); }
            }
            static bool Read(System.IO.Stream s, out byte op, out int slot, out byte[] data)
            {
                op = 0; slot = 0; data = null;
                var head = new byte[9];
                if (!Fill(s, head)) return false;
                op = head[0]; slot = BitConverter.ToInt32(head, 1);
                int n = BitConverter.ToInt32(head, 5);
                return n < 0 || Fill(s, data = new byte[n]);
            }
            static bool Fill(System.IO.Stream s, byte[] b)
            {
                for (int i = 0, r; i < b.Length; i += r)
                    if ((r = s.Read(b, i, b.Length - i)) <= 0) return false;
                return true;
            }
        }
    }

    /// <summary>
    /// OLE property sets of documents. StgOpenStorageEx is Windows' own: here the user-defined set (FMTID_UDP) of an
    /// Office Open XML file is read by property name from its part docProps/custom.xml, where Office keeps that set.
    /// Other sets and other files read as nothing; nothing is written.
    /// </summary>
    public static class DCOM
    {
        static readonly Guid FMTID_UDP = new Guid("D5CDD505-2E9C-101B-9397-08002B2CF9AE");
        public static bool WriteMultiple(string path, ref Guid fmtid, object[] names, object[] values, VarEnum[] types) => false;
        public static object ReadMultiple(string path, ref Guid fmtid, object[] names)
        {
            var values = new object[names?.Length ?? 0];
            if (fmtid != FMTID_UDP || !System.IO.File.Exists(path)) return values;
            try
            {
                using (var file = System.IO.File.OpenRead(path))
                using (var zip = new System.IO.Compression.ZipArchive(file))
                {
                    var part = zip.GetEntry("docProps/custom.xml");
                    if (part == null) return values;
                    System.Xml.Linq.XElement props;
                    using (var s = part.Open()) props = System.Xml.Linq.XElement.Load(s);
                    for (int i = 0; i < values.Length; i++)
                        foreach (var p in props.Elements())
                            if (string.Equals((string)p.Attribute("name"), Convert.ToString(names[i]), StringComparison.OrdinalIgnoreCase))
                                foreach (var v in p.Elements()) { values[i] = v.Value; break; }
                }
            }
            catch (System.IO.InvalidDataException) { } // not a package: a compound file or plain bytes
            return values;
        }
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
