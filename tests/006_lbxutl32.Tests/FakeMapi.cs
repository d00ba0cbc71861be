using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using veltatra.MAPI;

namespace lbxutl32.Tests
{
    /// <summary>A COM interface answered by the given calls (by method name); any other call fails with E_FAIL.</summary>
    sealed class Fake<T> : RealProxy
    {
        readonly Dictionary<string, Func<object[], uint>> calls;
        Fake(Dictionary<string, Func<object[], uint>> calls) : base(typeof(T)) { this.calls = calls; }
        public static T Of(Dictionary<string, Func<object[], uint>> calls) => (T)new Fake<T>(calls).GetTransparentProxy();
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var args = call.Args.ToArray();
            var type = ((MethodInfo)call.MethodBase).ReturnType;
            object ret = calls.TryGetValue(call.MethodName, out var f) ? f(args)
                : type == typeof(uint) ? 0x80004005u : type.IsValueType ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// A message store in memory standing in for the product's MAPI server: folders and messages with their
    /// properties, a folder's contents, a message's recipients. Rows come as {rows}, a row as {props}, a prop as {value}.
    /// </summary>
    sealed class FakeStore
    {
        public sealed class Item
        {
            public readonly Dictionary<uint, object> Props = new Dictionary<uint, object>();
            public readonly List<Item> Contents = new List<Item>();
            public readonly List<object[]> Recipients = new List<object[]>();
            public IMAPIOBJECT Object;
            public string EntryId => Hex((byte[])Props[PSETID.PR_ENTRYID]);
        }

        static readonly byte[] Store = { 0x5E, 1 };
        readonly Dictionary<string, Item> items = new Dictionary<string, Item>();
        readonly Dictionary<string, uint> names = new Dictionary<string, uint>();
        int next = 1;

        public static uint Tag(PT t, PIDTAG id) => PSETID.PROP_TAG(t, id);
        static string Hex(byte[] b) => BitConverter.ToString(b).Replace("-", "");

        public IMAPISupport Support => Fake<IMAPISupport>.Of(new Dictionary<string, Func<object[], uint>>
        {
            { "GetObject", a => Open(a[0], out a[1]) },
            { "OpenEntry", a => Open(a[1], out a[2]) },
            { "ReadBody", a => { a[2] = "Body text"; return 0; } },
            { "GetRecipientsTable", a => { a[1] = Table(Find(a[0]).Recipients); return 0; } },
            { "GetContentsTable", a => { var f = Find(a[0]); a[2] = Table(f.Contents.Select(m => new object[] { m.Props[PSETID.PR_ENTRYID] }).ToList()); return 0; } },
        });

        uint Open(object id, out object obj)
        {
            if (id is object[] ids) id = ids[ids.Length - 1];
            obj = items.TryGetValue(id is byte[] b ? Hex(b) : Convert.ToString(id), out Item i) ? i.Object : null;
            return obj == null ? 0x8004010Fu : 0;
        }
        Item Find(object obj) => items.Values.First(i => ReferenceEquals(i.Object, obj));

        static IMAPITABLE Table(List<object[]> rows)
        {
            int at = 0;
            return Fake<IMAPITABLE>.Of(new Dictionary<string, Func<object[], uint>>
            {
                { "SetColumns", a => 0 },
                { "GetRowCount", a => { a[0] = (uint)rows.Count; return 0; } },
                { "QueryRows", a =>
                    {
                        var set = rows.Skip(at).Take((int)a[0]).Select(r => (object)r.Select(v => (object)new[] { v }).ToArray()).ToArray();
                        at += set.Length;
                        a[2] = new object[] { set };
                        return 0;
                    } },
            });
        }

        Item Add(Item parent, MAPI_OBJTYPE type, string name)
        {
            var i = new Item();
            i.Props[PSETID.PR_ENTRYID] = new byte[] { 0xE0, (byte)next, (byte)(next++ >> 8) };
            i.Props[Tag(PT.BINARY, PIDTAG.STORE_ENTRYID)] = Store;
            i.Props[Tag(PT.I4, PIDTAG.OBJECT_TYPE)] = (int)type;
            i.Props[Tag(PT.UNICODE, PIDTAG.DISPLAY_NAME_W)] = name;
            i.Props[Tag(PT.BINARY, PIDTAG.RECORD_KEY)] = i.Props[PSETID.PR_ENTRYID];
            if (parent != null) { i.Props[Tag(PT.BINARY, PIDTAG.PARENT_ENTRYID)] = parent.Props[PSETID.PR_ENTRYID]; parent.Contents.Add(i); }
            var flags = new HashSet<string> { "IsUserDefined" };
            i.Object = Fake<IMAPIOBJECT>.Of(new Dictionary<string, Func<object[], uint>>
            {
                { "GetProps", a => { a[1] = new object[] { ((uint[])a[0]).Select(t => i.Props.TryGetValue(t, out var v) ? v : null).ToArray() }; return 0; } },
                { "SetProps", a => { var t = (uint[])a[0]; for (int k = 0; k < t.Length; k++) i.Props[t[k]] = ((object[])a[1])[k]; return 0; } },
                { "SaveChanges", a => 0 },
                { "GetIDsFromNames", a => { string n = Convert.ToString(((object[])((object[])a[1])[1])[0]); if (!names.TryGetValue(n, out uint id)) names[n] = id = (uint)(0x8000 + names.Count) << 16; a[3] = new[] { id }; return 0; } },
                { "GetContainerDescriptor", a => { a[0] = type != MAPI_OBJTYPE.MAPI_FOLDER ? null : Fake<IMAPIFOLDERDESCRIPTOR>.Of(new[] { "IsUserDefined", "FLAG_JUNK", "FLAG_WASTEBASKET", "FLAG_SENTITEMS" }
                    .ToDictionary(n => n, n => (Func<object[], uint>)(b => { b[0] = flags.Contains(n); return 0; }))); return a[0] == null ? 0x80004005u : 0; } },
            });
            items[i.EntryId] = i;
            return i;
        }

        public Item Folder(string name) => Add(null, MAPI_OBJTYPE.MAPI_FOLDER, name);

        public Item Message(Item folder, string subject, string sender, string senderMail, params string[] to)
        {
            var m = Add(folder, MAPI_OBJTYPE.MAPI_MESSAGE, subject);
            m.Props[Tag(PT.UNICODE, PIDTAG.SUBJECT_W)] = subject;
            m.Props[Tag(PT.UNICODE, PIDTAG.MESSAGE_CLASS)] = "IPM.Note";
            m.Props[Tag(PT.BINARY, PIDTAG.SEARCH_KEY)] = Guid.NewGuid().ToByteArray();
            m.Props[Tag(PT.UNICODE, PIDTAG.SENDER_NAME)] = sender;
            m.Props[Tag(PT.UNICODE, PIDTAG.SENDER_EMAIL_ADDRESS)] = senderMail;
            m.Props[Tag(PT.SYSTIME, PIDTAG.MESSAGE_DELIVERY_TIME)] = new DateTime(2024, 5, 6, 7, 8, 9);
            m.Props[Tag(PT.I4, PIDTAG.PidTagAccess)] = 0x2;
            foreach (string mail in to) m.Recipients.Add(new object[] { mail, mail, mail, (int)MAPI_RECIPIENT_TYPE.MAPI_TO });
            return m;
        }
    }
}
