// Stands in for the product's native inter-process event server (the COM local server, probably wnchrnex32/64.exe, that
// hosts the event source behind 018's veltatra.OLE32.wnchrnESource32: Notify / E_NextCall and the shared property store
// getProp/setProp), which is not in the tree. A loopback TCP hub: every process's wnchrnESource32 opens two connections
// to it when HKCU\Software\GardaRia\Impera, value EventHub, names its address ("127.0.0.1:<port>"); without that value
// the bus stays inside each process. The hub does not read the messages: it passes each Notify frame to every other
// subscribed connection and keeps the property values (the serialized bytes) by slot number. As the native server's
// Notify returns after it has called every sink, the sender is told when every other process has handled the message.
// Frame: byte op, int slot, int length (-1 = null), bytes. Ops: 'A' subscribe this connection, 'N' message (slot: the
// sender's call number; passed on with the hub's), 'K' a process has handled the hub's call (slot), 'D' to the sender
// when all have (or have gone), slot its call number; 'S' set property, 'G' get property (both answered with 'R' on
// the same connection).
// Run: mono EventHub.exe [port] [--register]   (port 0 or none = a free one; --register writes the EventHub value).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EventHub
{
    public sealed class EventHub : IDisposable
    {
        public const string Key = @"Software\GardaRia\Impera", Value = "EventHub";
        readonly TcpListener listener;
        readonly List<Stream> subscribers = new List<Stream>();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly Dictionary<int, byte[]> props = new Dictionary<int, byte[]>();
        /// <summary>Calls being handled, by the hub's call number: the sender, its call number, the connections yet to answer.</summary>
        readonly Dictionary<int, Tuple<Stream, int, HashSet<Stream>>> calls = new Dictionary<int, Tuple<Stream, int, HashSet<Stream>>>();
        int lastCall;

        /// <summary>"127.0.0.1:port", the value the processes read.</summary>
        public string Address { get; private set; }

        public EventHub(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Address = IPAddress.Loopback + ":" + ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "EventHub" }.Start();
        }

        static void Main(string[] args)
        {
            int port;
            using (var hub = new EventHub(args.Length > 0 && int.TryParse(args[0], out port) ? port : 0))
            {
                if (args.Contains("--register"))
                    using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Key)) { key.SetValue(Value, hub.Address); key.Flush(); }
                Console.WriteLine("Event hub on " + hub.Address + "; Enter stops.");
                Console.ReadLine();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }   // listener stopped
        }

        void Serve(TcpClient c)
        {
            Stream s = c.GetStream();
            try
            {
                byte op; int slot; byte[] data;
                while (Read(s, out op, out slot, out data))
                    switch ((char)op)
                    {
                        case 'A': lock (subscribers) subscribers.Add(s); break;
                        case 'N':
                            Stream[] all;
                            lock (subscribers) all = subscribers.Where(x => x != s).ToArray();
                            int call;
                            lock (calls) calls[call = ++lastCall] = Tuple.Create(s, slot, new HashSet<Stream>(all));
                            foreach (var t in all) try { Write(t, op, call, data); } catch (IOException) { Handled(call, t); }
                            Handled(call, null);
                            break;
                        case 'K': Handled(slot, s); break;
                        case 'S':
                            lock (props) props[slot] = data;
                            Write(s, (byte)'R', slot, null);
                            break;
                        case 'G':
                            byte[] v;
                            lock (props) props.TryGetValue(slot, out v);
                            Write(s, (byte)'R', slot, v);
                            break;
                    }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (subscribers) subscribers.Remove(s);
                int[] open;
                lock (calls) open = calls.Keys.ToArray();
                foreach (int call in open) Handled(call, s);
                c.Close();
            }
        }

        /// <summary>Connection t has handled the call (or is gone); the sender gets 'D' when no connection is left to answer.</summary>
        void Handled(int call, Stream t)
        {
            Tuple<Stream, int, HashSet<Stream>> c;
            lock (calls)
            {
                if (!calls.TryGetValue(call, out c)) return;
                if (t != null) c.Item3.Remove(t);
                if (c.Item3.Count > 0) return;
                calls.Remove(call);
            }
            try { Write(c.Item1, (byte)'D', c.Item2, null); } catch (IOException) { } catch (ObjectDisposedException) { }
        }

        /// <summary>Writes one frame (the stream is locked so frames from several threads don't interleave).</summary>
        public static void Write(Stream s, byte op, int slot, byte[] data)
        {
            var b = new byte[9 + (data == null ? 0 : data.Length)];
            b[0] = op;
            BitConverter.GetBytes(slot).CopyTo(b, 1);
            BitConverter.GetBytes(data == null ? -1 : data.Length).CopyTo(b, 5);
            if (data != null) data.CopyTo(b, 9);
            lock (s) { s.Write(b, 0, b.Length); s.Flush(); }
        }

        /// <summary>Reads one frame; false at the end of the stream.</summary>
        public static bool Read(Stream s, out byte op, out int slot, out byte[] data)
        {
            op = 0; slot = 0; data = null;
            var head = new byte[9];
            if (!Fill(s, head)) return false;
            op = head[0];
            slot = BitConverter.ToInt32(head, 1);
            int n = BitConverter.ToInt32(head, 5);
            if (n >= 0 && !Fill(s, data = new byte[n])) return false;
            return true;
        }

        static bool Fill(Stream s, byte[] b)
        {
            for (int i = 0, r; i < b.Length; i += r)
                if ((r = s.Read(b, i, b.Length - i)) <= 0) return false;
            return true;
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients) foreach (var c in clients) c.Close();
        }
    }
}
