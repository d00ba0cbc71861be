// Stands in for the product's native MAPI server (CLSID_wnchrn, interfaces IMAPISupport / IMAPIOBJECT of 018) and
// Outlook's account manager, over the host's own folders and items (Outlook.cs): each answers the calls the add-in
// makes, by name; any other call fails with E_FAIL and is printed as "mapi ? <name>".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using veltatra;
using veltatra.MAPI;

namespace OutlookHost
{
    /// <summary>An interface answered by the given calls (by method name); the arguments are the call's, out/ref ones written back.</summary>
    sealed class Fake<T> : RealProxy
    {
        readonly Dictionary<string, Func<object[], uint>> calls;
        readonly Func<string, object[], uint> other;
        Fake(Dictionary<string, Func<object[], uint>> calls, Func<string, object[], uint> other) : base(typeof(T)) { this.calls = calls; this.other = other; }
        /// <summary>other, when given, answers every call not in calls (by name and arguments).</summary>
        public static T Of(Dictionary<string, Func<object[], uint>> calls, Func<string, object[], uint> other = null) => (T)new Fake<T>(calls, other).GetTransparentProxy();
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var args = call.Args.ToArray();
            var type = ((MethodInfo)call.MethodBase).ReturnType;
            object ret;
            if (calls.TryGetValue(call.MethodName, out var f) || other != null) { ret = f != null ? f(args) : other(call.MethodName, args); if (type == typeof(int)) ret = unchecked((int)(uint)ret); }
            else { Console.WriteLine("mapi ? " + call.MethodName); ret = type == typeof(uint) ? 0x80004005u : type.IsValueType ? Activator.CreateInstance(type) : null; }
            return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
        }
    }

    /// <summary>The MAPI side of a host item or folder: its properties by tag, named properties by name.</summary>
    public sealed partial class MapiProps
    {
        public readonly Dictionary<uint, object> Props = new Dictionary<uint, object>();
        public readonly IMAPIOBJECT Object;
        /// <summary>A folder's container descriptor (null for items).</summary>
        public Func<IMAPIFOLDERDESCRIPTOR> Descriptor;
        public MapiProps(MapiServer server)
        {
            Object = Fake<IMAPIOBJECT>.Of(new Dictionary<string, Func<object[], uint>>
            {
                { "GetProps", a => { a[1] = new object[] { ((uint[])a[0]).Select(t => Props.TryGetValue(t, out var v) ? v : null).ToArray() }; return 0; } },
                { "SetProps", a => { var t = (uint[])a[0]; for (int k = 0; k < t.Length; k++) Props[t[k]] = ((object[])a[1])[k]; return 0; } },
                { "SaveChanges", a => 0 },
                { "GetIDsFromNames", a => { a[3] = new[] { server.NamedId(Convert.ToString(((object[])((object[])a[1])[1])[0])) }; return 0; } },
                { "GetContainerDescriptor", a => { a[0] = Descriptor?.Invoke(); return a[0] == null ? 0x80004005u : 0; } },
            });
        }
    }

    /// <summary>The MAPI session: objects by entry id or by their MAPI object, the named-property ids, the accounts.</summary>
    public sealed partial class MapiServer
    {
        readonly Dictionary<string, uint> names = new Dictionary<string, uint>();
        public readonly Dictionary<string, MapiProps> Objects = new Dictionary<string, MapiProps>();
        public readonly List<string> ImapAccounts = new List<string>();
        /// <summary>Objects opened so far.</summary>
        public int Calls;
        public uint NamedId(string name) { if (!names.TryGetValue(name, out uint id)) names[name] = id = (uint)(0x8000 + names.Count) << 16; return id; }

        uint Open(object id, out object obj)
        {
            if (id is object[] ids) id = ids[ids.Length - 1];
            Calls++;
            Console.WriteLine("mapi GetObject " + (id is IMAPIOBJECT ? "object" : id is byte[] b ? MAPIDataUtils.EntryIdToString(b) : id));
            obj = id is IMAPIOBJECT ? id : Objects.TryGetValue(id is byte[] bin ? MAPIDataUtils.EntryIdToString(bin) : Convert.ToString(id), out var p) ? p.Object : null;
            return obj == null ? 0x8004010Fu : 0;
        }

        public IMAPISupport Support => Fake<IMAPISupport>.Of(new Dictionary<string, Func<object[], uint>>
        {
            { "GetObject", a => Open(a[0], out a[1]) },
            { "OpenEntry", a => Open(a[1], out a[2]) },
            { "BinToHex", a => { a[1] = MAPIDataUtils.EntryIdToString(a[0] as byte[]); return 0; } },
            { "GetAccMgrEx", a => { a[0] = AccountManager; return 0; } },
        }, More);

        /// <summary>Calls answered in other files (Jobs/*.cs): a method Support_&lt;call&gt;(object[] args) of this class.</summary>
        uint More(string name, object[] a)
        {
            var m = GetType().GetMethod("Support_" + name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (m != null) return (uint)m.Invoke(this, new object[] { a });
            Console.WriteLine("mapi ? " + name);
            return 0x80004005u;
        }

        /// <summary>Outlook's account manager: EnumerateAccounts gives the IMAP accounts (by display name, PROP 0x0002001F).</summary>
        IOlkAccountMgrEx AccountManager => Fake<IOlkAccountMgrEx>.Of(new Dictionary<string, Func<object[], uint>>
        {
            { "EnumerateAccounts", a =>
                {
                    int at = 0;
                    a[2] = Fake<IEnumVariant>.Of(new Dictionary<string, Func<object[], uint>>
                    {
                        { "Next", n =>
                            {
                                if (at >= ImapAccounts.Count) { n[1] = null; n[2] = 0u; return 1; }
                                string name = ImapAccounts[at++];
                                n[1] = Fake<IOlkAccountEx>.Of(new Dictionary<string, Func<object[], uint>> { { "GetProps", g => { g[1] = new object[] { name }; return 0; } } });
                                n[2] = 1u;
                                return 0;
                            } },
                    });
                    return 0;
                } },
        });
    }
}
