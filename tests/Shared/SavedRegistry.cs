using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace Tests.Shared
{
    /// <summary>
    /// Registry values a fixture saves before the product (or the set-up) writes them and puts back on Restore() or
    /// Dispose(): "CU|key|name" in HKCU, "LM|key|name" in HKLM, "CU|key|*" for all the values of a key (values added
    /// since are deleted). A value that was missing is deleted again; the CLSID key the SQLite stand-in's registration
    /// created (stubs/SqliteServer, registered for 017's CLSID) is removed when it is left empty.
    /// </summary>
    sealed class SavedRegistry : IDisposable
    {
        public const string Clsid = @"Software\GardaRia\Impera\CLSID\{B0175150-0991-49C4-A9A0-B6993756FE20}";
        readonly List<Tuple<string, object>> saved = new List<Tuple<string, object>>();

        public SavedRegistry(params string[] values)
        {
            foreach (string v in values)
                using (var key = Hive(v).OpenSubKey(v.Split('|')[1]))
                    saved.Add(Tuple.Create(v, v.EndsWith("|*") ? All(key) : key == null ? null : key.GetValue(v.Split('|')[2])));
        }

        static object All(RegistryKey key)
        {
            var all = new Dictionary<string, object>();
            if (key != null) foreach (string n in key.GetValueNames()) all[n] = key.GetValue(n);
            return all;
        }

        static RegistryKey Hive(string v) { return v.StartsWith("LM") ? Registry.LocalMachine : Registry.CurrentUser; }

        /// <summary>A port of 127.0.0.1 nothing listens on (for the web-service stand-in).</summary>
        public static int FreeLoopbackPort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Restore()
        {
            foreach (var v in saved)
            {
                string[] p = v.Item1.Split('|');
                var all = v.Item2 as Dictionary<string, object>;
                if (all != null)
                    using (var key = Hive(v.Item1).CreateSubKey(p[1]))
                    {
                        foreach (string n in key.GetValueNames()) if (!all.ContainsKey(n)) key.DeleteValue(n, false);
                        foreach (var s in all) key.SetValue(s.Key, s.Value);
                    }
                else if (v.Item2 != null) using (var key = Hive(v.Item1).CreateSubKey(p[1])) key.SetValue(p[2], v.Item2);
                else using (var key = Hive(v.Item1).OpenSubKey(p[1], true)) if (key != null) key.DeleteValue(p[2], false);
            }
            using (var key = Registry.CurrentUser.OpenSubKey(Clsid))
                if (key != null && key.ValueCount == 0) Registry.CurrentUser.DeleteSubKeyTree(@"Software\GardaRia\Impera\CLSID");
        }

        public void Dispose() { Restore(); }
    }
}
