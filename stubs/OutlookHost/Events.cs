// Stands in for the COM connection points of an Office host's objects (IConnectionPointContainer/IConnectionPoint):
// the sinks 018 advises are kept by cookie and, when the host raises an event, called by member name, as the host's
// IDispatch::Invoke would. Shared by the Outlook stand-in and the Word stand-in (stubs/WordHost links this file).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;

namespace OutlookHost
{
    /// <summary>One connection point: the sinks advised to it, called by member name when the host raises an event.</summary>
    public sealed class Point : IConnectionPoint
    {
        readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
        int next;
        public void GetConnectionInterface(out Guid g) { g = Guid.Empty; }
        public void GetConnectionPointContainer(out IConnectionPointContainer c) { c = null; }
        public void Advise(object s, out int cookie) { sinks[cookie = ++next] = s; }
        public void Unadvise(int cookie) { sinks.Remove(cookie); }
        public void EnumConnections(out IEnumConnections e) { e = null; }
        public int Count => sinks.Count;
        /// <summary>Calls the event on every sink; ref arguments come back in args.</summary>
        public void Raise(string name, params object[] args)
        {
            foreach (var s in new List<object>(sinks.Values))
                s.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, s, args);
        }
    }

    /// <summary>Connection points by interface id (made on first request).</summary>
    public class Source : IConnectionPointContainer
    {
        readonly Dictionary<Guid, Point> points = new Dictionary<Guid, Point>();
        public void EnumConnectionPoints(out IEnumConnectionPoints e) { e = null; }
        public void FindConnectionPoint(ref Guid g, out IConnectionPoint p) { p = Events(g); }
        internal Point Events(Guid g) { if (!points.TryGetValue(g, out var x)) points[g] = x = new Point(); return x; }
        internal Point Events(Type sinkInterface) => Events(sinkInterface.GUID);
    }
}
