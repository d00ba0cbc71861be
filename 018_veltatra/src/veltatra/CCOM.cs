using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace veltatra
{
    /// <summary>
    /// Static COM helpers. A pointer is either a real COM interface pointer (its v-table slots are called) or
    /// a handle from <see cref="Register"/> for a managed object that stands in for a host object: there slot n
    /// is the member marked [CCOM.Slot(n)] and the object answers every interface id.
    /// </summary>
    public static class CCOM
    {
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
        public sealed class SlotAttribute : Attribute { public readonly int Slot; public SlotAttribute(int slot) { Slot = slot; } }

        static readonly Dictionary<IntPtr, object> table = new Dictionary<IntPtr, object>();
        public static IntPtr Register(object o) { lock (table) { var h = GCHandle.ToIntPtr(GCHandle.Alloc(o)); table[h] = o; return h; } }
        public static object GetObject(IntPtr p) { lock (table) return table.TryGetValue(p, out var o) ? o : null; }

        delegate uint GetIntFn(IntPtr self, out int v);
        delegate uint GetPtrFn(IntPtr self, out IntPtr v);
        delegate uint GetBoolFn(IntPtr self, out short v);
        delegate uint GetBstrFn(IntPtr self, [MarshalAs(UnmanagedType.BStr)] out string v);
        delegate uint GetVarFn(IntPtr self, [MarshalAs(UnmanagedType.Struct)] out object v);
        delegate uint SetIntFn(IntPtr self, int v);
        delegate uint SetBoolFn(IntPtr self, short v);
        delegate uint SetVarFn(IntPtr self, [MarshalAs(UnmanagedType.Struct)] object v);
        delegate uint CallFn(IntPtr self);

        static MemberInfo Member(object o, int slot)
        {
            foreach (var m in o.GetType().GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (m.GetCustomAttribute<SlotAttribute>() is SlotAttribute a && a.Slot == slot) return m;
            return null;
        }
        static object GetSlot(IntPtr p, int slot)
        {
            var o = GetObject(p);
            return Member(o, slot) switch { PropertyInfo pi => pi.GetValue(o), MethodInfo mi => mi.Invoke(o, null), _ => null };
        }
        static bool SetSlot(IntPtr p, int slot, object v)
        {
            var o = GetObject(p);
            switch (Member(o, slot))
            {
                case PropertyInfo pi: pi.SetValue(o, v is IConvertible && pi.PropertyType.IsPrimitive ? Convert.ChangeType(v, pi.PropertyType) : v); return true;
                case MethodInfo mi: mi.Invoke(o, mi.GetParameters().Length == 0 ? null : new[] { v }); return true;
            }
            return false;
        }
        static T Slot<T>(IntPtr p, int slot) where T : class
            => (T)(object)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(Marshal.ReadIntPtr(p), slot * IntPtr.Size), typeof(T));

        public static bool SUCCEEDED(uint hr) => (int)hr >= 0;
        public static Delegate CGetComSlotDlg(IntPtr p, int slot, Type t)
        {
            if (p == IntPtr.Zero) return null;
            var o = GetObject(p);
            if (o == null) return Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(Marshal.ReadIntPtr(p), slot * IntPtr.Size), t);
            return Member(o, slot) is MethodInfo mi ? Delegate.CreateDelegate(t, o, mi, false) : null;
        }
        public static int GetInt(IntPtr p, int slot)
        {
            if (p == IntPtr.Zero) return 0;
            if (GetObject(p) != null) return Convert.ToInt32(GetSlot(p, slot) ?? 0);
            return Slot<GetIntFn>(p, slot)(p, out int v) == 0 ? v : 0;
        }
        public static IntPtr getPTR(IntPtr p, int slot)
        {
            if (p == IntPtr.Zero) return IntPtr.Zero;
            if (GetObject(p) != null) { var v = GetSlot(p, slot); return v is IntPtr h ? h : v == null ? IntPtr.Zero : Register(v); }
            return Slot<GetPtrFn>(p, slot)(p, out IntPtr r) == 0 ? r : IntPtr.Zero;
        }
        public static bool getBOOL(IntPtr p, int slot)
        {
            if (p == IntPtr.Zero) return false;
            if (GetObject(p) != null) return Convert.ToBoolean(GetSlot(p, slot) ?? false);
            return Slot<GetBoolFn>(p, slot)(p, out short v) == 0 && v != 0;
        }
        public static string getBSTR(IntPtr p, int slot)
        {
            if (p == IntPtr.Zero) return null;
            if (GetObject(p) != null) return Convert.ToString(GetSlot(p, slot));
            return Slot<GetBstrFn>(p, slot)(p, out string v) == 0 ? v : null;
        }
        public static object getVAR(IntPtr p, int slot)
        {
            if (p == IntPtr.Zero) return null;
            if (GetObject(p) != null) return GetSlot(p, slot);
            return Slot<GetVarFn>(p, slot)(p, out object v) == 0 ? v : null;
        }
        public static bool setINT(IntPtr p, int slot, int v)
            => p != IntPtr.Zero && (GetObject(p) != null ? SetSlot(p, slot, v) : SUCCEEDED(Slot<SetIntFn>(p, slot)(p, v)));
        public static bool setBOOL(IntPtr p, int slot, bool v)
            => p != IntPtr.Zero && (GetObject(p) != null ? SetSlot(p, slot, v) : SUCCEEDED(Slot<SetBoolFn>(p, slot)(p, (short)(v ? -1 : 0))));
        public static bool setVAR(IntPtr p, int slot, object v)
            => p != IntPtr.Zero && (GetObject(p) != null ? SetSlot(p, slot, v) : SUCCEEDED(Slot<SetVarFn>(p, slot)(p, v)));
        public static bool Invoke(IntPtr p, int slot)
        {
            if (p == IntPtr.Zero) return false;
            if (GetObject(p) is object o) { if (Member(o, slot) is MethodInfo mi) { mi.Invoke(o, null); return true; } return false; }
            return SUCCEEDED(Slot<CallFn>(p, slot)(p));
        }
        public static bool QueryInterface(IntPtr p, ref Guid iid, out IntPtr v)
        {
            v = IntPtr.Zero;
            if (p == IntPtr.Zero) return false;
            if (GetObject(p) != null) { v = p; return true; }
            return Marshal.QueryInterface(p, ref iid, out v) >= 0 && v != IntPtr.Zero;
        }
        public static bool QueryInterface(IntPtr p, Guid iid, out IntPtr v) => QueryInterface(p, ref iid, out v);
        public static void Release(IntPtr p) { if (p != IntPtr.Zero && GetObject(p) == null) Marshal.Release(p); }
        /// <summary>Releases a runtime-callable wrapper once and gives its remaining count (0 for anything else).</summary>
        public static int ReleaseComObj(object o) => o != null && Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0;
        public static bool VerifyControl(Control c, bool handle) => c != null && !c.IsDisposed && !c.Disposing && (!handle || c.IsHandleCreated);
        public static void ReleaseControl(Control c) { if (c != null && !c.IsDisposed) c.Dispose(); }
        public static void TraceDebugInfo(string where, Exception ex) => Debug.WriteLine(where + ": " + ex);
        public static string GetClassName(IntPtr h) => Control.FromHandle(h)?.GetType().FullName ?? string.Empty;
        /// <summary>Last write time of a file as a file time (UTC when utc is set), 0 when it does not exist.</summary>
        public static long GetFileStamp(string path, bool utc)
            => File.Exists(path) ? (utc ? File.GetLastWriteTimeUtc(path).ToFileTimeUtc() : File.GetLastWriteTime(path).ToFileTime()) : 0;
    }

    /// <summary>Holds one bound interface pointer of a host object and its connection-point advise.</summary>
    public class UCOMSINK : IDisposable
    {
        public sealed class SinkInfo { public IntPtr LPUNK; public IntPtr hFrame; public int Cookie; public IConnectionPoint Point; }
        public readonly SinkInfo Info = new SinkInfo();

        public bool BindToPtr(IntPtr pUnk, ref Guid iid)
        {
            Release();
            if (!CCOM.QueryInterface(pUnk, ref iid, out Info.LPUNK)) return false;
            if (CCOM.GetObject(Info.LPUNK) is IWin32Window w) Info.hFrame = w.Handle;
            else if (CCOM.GetObject(Info.LPUNK) == null && CCOM.QueryInterface(Info.LPUNK, ref IIDLIB.IID_IOleWindow, out IntPtr ow))
            { Info.hFrame = CCOM.getPTR(ow, 3); CCOM.Release(ow); }
            return true;
        }
        public bool BindToObject(object unk, ref Guid iid)
        {
            if (unk == null) { Release(); return false; }
            if (!Marshal.IsComObject(unk)) return BindToPtr(CCOM.Register(unk), ref iid);
            IntPtr p = Marshal.GetIUnknownForObject(unk);
            try { return BindToPtr(p, ref iid); } finally { Marshal.Release(p); }
        }
        public object Object => CCOM.GetObject(Info.LPUNK) ?? (Info.LPUNK == IntPtr.Zero ? null : Marshal.GetObjectForIUnknown(Info.LPUNK));
        public bool Advise(object sink, ref Guid iid)
        {
            if (!(Object is IConnectionPointContainer cpc)) return false;
            cpc.FindConnectionPoint(ref iid, out Info.Point);
            if (Info.Point == null) return false;
            Info.Point.Advise(sink, out Info.Cookie);
            return true;
        }
        public void Release()
        {
            if (Info.Point != null) { try { Info.Point.Unadvise(Info.Cookie); } catch (Exception ex) { CCOM.TraceDebugInfo("Unadvise", ex); } Info.Point = null; }
            CCOM.Release(Info.LPUNK);
            Info.LPUNK = Info.hFrame = IntPtr.Zero;
        }
        public void Dispose() => Release();
    }
}
