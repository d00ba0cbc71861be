// Stands in for the product's native out-of-process COM SQLite server (CLSID B0175150-0991-49C4-A9A0-B6993756FE20,
// interface pelvevio.IRemoteSQliteSupport), which is not in the tree and cannot be activated without COM. It does the
// SQLite work in-process over Mono.Data.Sqlite (the system libsqlite3), with the argument and result shapes that
// pelvevio.sqlite32.CSQliteSvr32 expects. 017's CSQliteSvr32.Init loads it instead of calling CoCreateInstance when
// HKCU\Software\GardaRia\Impera\CLSID\{B0175150-0991-49C4-A9A0-B6993756FE20} holds CodeBase (path of SqliteServer.dll)
// and Class ("SqliteServer.RemoteSQliteServer"); running `mono SqliteServer.exe` writes them (Register()).
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using pelvevio;

namespace SqliteServer
{
    public class RemoteSQliteServer : IRemoteSQliteSupport
    {
        const uint S_OK = 0, RC_DONE = 101, E_FAIL = 0x80004005;
        readonly Dictionary<int, SqliteConnection> Connections = new Dictionary<int, SqliteConnection>();
        int NextHandle;

        static void Main()
        {
            Register();
            Console.WriteLine(@"HKCU\Software\GardaRia\Impera\CLSID\{B0175150-0991-49C4-A9A0-B6993756FE20} -> " + typeof(RemoteSQliteServer).Assembly.Location);
        }

        /// <summary>Writes the registry setting that makes CSQliteSvr32 use this type (current user).</summary>
        public static void Register(string keyPath = @"Software\GardaRia\Impera\CLSID\{B0175150-0991-49C4-A9A0-B6993756FE20}")
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue("CodeBase", typeof(RemoteSQliteServer).Assembly.Location);
                key.SetValue("Class", typeof(RemoteSQliteServer).FullName);
            }
        }

        public uint SetRegIds(bool fUseLM, string zVaKey, string[] zVaIds, string[] zVaVals)
        {
            using (RegistryKey key = (fUseLM ? Registry.LocalMachine : Registry.CurrentUser).CreateSubKey(zVaKey))
                for (int i = 0; i < zVaIds.Length; i++) key.SetValue(zVaIds[i], zVaVals[i]);
            return S_OK;
        }

        // The counter is kept as text (the form 011's LocalIdentity reads) and the new value is returned.
        public uint NextId(bool fUseLM, string zVaKey, string zVaValue, int inc, out object vaVal)
        {
            using (RegistryKey key = (fUseLM ? Registry.LocalMachine : Registry.CurrentUser).CreateSubKey(zVaKey))
            {
                long id = Convert.ToInt64(key.GetValue(zVaValue, 0L)) + inc;
                key.SetValue(zVaValue, id.ToString());
                vaVal = id;
            }
            return S_OK;
        }

        // The argument is the fixed "pass" of ImperaDb; the system libsqlite3 has no encryption, so it is not used.
        public uint LogOn(string zSQlDllPath) { return S_OK; }

        public uint Connect(string zDb, out int phDb)
        {
            phDb = -1;
            try
            {
                var c = new SqliteConnection("Data Source=" + zDb);
                c.Open();
                Connections[phDb = NextHandle++] = c;
                return S_OK;
            }
            catch (Exception) { return E_FAIL; }
        }

        public uint Disconnect(int hDb)
        {
            SqliteConnection c;
            if (!Connections.TryGetValue(hDb, out c)) return E_FAIL;
            Connections.Remove(hDb);
            c.Dispose();
            return S_OK;
        }

        public uint LogOff()
        {
            foreach (var c in Connections.Values) c.Dispose();
            Connections.Clear();
            return S_OK;
        }

        // A statement that yields a row returns its first value as the code (Eval reads COUNT results this way).
        public uint Execute(int hDb, string zStmt)
        {
            return Run(hDb, zStmt, null, cmd => { object v = cmd.ExecuteScalar(); return v is long ? unchecked((uint)(long)v) : S_OK; });
        }

        public uint Delete(int hDb, string zTable, string zSql)
        {
            return Run(hDb, "DELETE FROM [" + zTable + "]" + Where(zSql), null, cmd => { cmd.ExecuteNonQuery(); return RC_DONE; });
        }

        public uint ReadField(int hDb, string zTable, string zField, string zSql, out object val)
        {
            return ReadField(hDb, "SELECT " + zField + " FROM [" + zTable + "]" + Where(zSql) + " LIMIT 1", out val);
        }

        public uint ReadField(int hDb, string zSql, out object val)
        {
            object v = null;
            uint rc = Run(hDb, zSql, null, cmd => { v = cmd.ExecuteScalar(); return S_OK; });
            val = v is DBNull ? null : v;
            return rc;
        }

        public uint ReadTable(int hDb, string zTable, string zFields, string zSql, int nMax, out object[] vaArgs)
        {
            return ReadTable(hDb, "SELECT " + zFields + " FROM [" + zTable + "]" + Where(zSql) + (nMax > 0 ? " LIMIT " + nMax : ""), out vaArgs);
        }

        public uint ReadTable(int hDb, string zSql, out object[] vaArgs)
        {
            return ExecuteData(hDb, zSql, null, out vaArgs);
        }

        public uint Create(int hDb, string zTable, object[] pVar)
        {
            var cols = (string[])pVar[0];
            var names = new string[cols.Length];
            for (int i = 0; i < cols.Length; i++) names[i] = "@p" + i;
            return Run(hDb, "INSERT INTO [" + zTable + "] ([" + string.Join("],[", cols) + "]) VALUES (" + string.Join(",", names) + ")",
                new object[] { names, null, pVar[1] }, cmd => { cmd.ExecuteNonQuery(); return S_OK; });
        }

        public uint Update(int hDb, string zTable, string zSql, object[] pVar)
        {
            var cols = (string[])pVar[0];
            var names = new string[cols.Length]; var sets = new string[cols.Length];
            for (int i = 0; i < cols.Length; i++) sets[i] = "[" + cols[i] + "]=" + (names[i] = "@p" + i);
            return Run(hDb, "UPDATE [" + zTable + "] SET " + string.Join(",", sets) + Where(zSql),
                new object[] { names, null, pVar[1] }, cmd => { cmd.ExecuteNonQuery(); return S_OK; });
        }

        // Gives the column's type code (as CSQliteSvr32.vaType2Type reads it); fails when the column does not exist.
        public uint QueryColumnType(int hDb, string zTable, string zIndex, out int pVarType)
        {
            int t = 0;
            uint rc = Run(hDb, "SELECT [" + zIndex + "] FROM [" + zTable + "] LIMIT 0", null, cmd =>
            {
                using (var r = cmd.ExecuteReader()) t = TypeCode(r.GetFieldType(0));
                return S_OK;
            });
            pVarType = t;
            return rc;
        }

        public uint ExecuteStmt(int hDb, string zStmt, object[] vaArgs)
        {
            return Run(hDb, zStmt, vaArgs, cmd => { cmd.ExecuteNonQuery(); return S_OK; });
        }

        // Result: { { string[] columns, int[] type codes }, object[] rows (each an object[]) }.
        public uint ExecuteData(int hDb, string zStmt, object[] vaArgs, out object[] vaData)
        {
            object[] data = null;
            uint rc = Run(hDb, zStmt, vaArgs, cmd =>
            {
                using (var r = cmd.ExecuteReader())
                {
                    var rows = new List<object>();
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                        rows.Add(row);
                    }
                    var cols = new string[r.FieldCount]; var types = new int[r.FieldCount];
                    for (int i = 0; i < cols.Length; i++) { cols[i] = r.GetName(i); types[i] = TypeCode(r.GetFieldType(i)); }
                    data = new object[] { new object[] { cols, types }, rows.ToArray() };
                }
                return S_OK;
            });
            vaData = data;
            return rc;
        }

        // Runs one command on the handle's connection; vaArgs = { string[] names, string[] sqltypes, object[] values }.
        uint Run(int hDb, string zSql, object[] vaArgs, Func<SqliteCommand, uint> body)
        {
            SqliteConnection c;
            if (!Connections.TryGetValue(hDb, out c)) return E_FAIL;
            try
            {
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = zSql;
                    if (null != vaArgs && vaArgs.Length > 2 && null != vaArgs[0])
                    {
                        var names = (string[])vaArgs[0]; var values = (object[])vaArgs[2];
                        for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue(names[i], values[i] ?? DBNull.Value);
                    }
                    return body(cmd);
                }
            }
            catch (Exception) { return E_FAIL; }
        }

        static string Where(string zSql) { return string.IsNullOrEmpty(zSql) ? "" : " WHERE " + zSql; }

        static int TypeCode(Type t)
        {
            if (t == typeof(long)) return 4;
            if (t == typeof(int)) return 1;
            if (t == typeof(short)) return 2;
            if (t == typeof(byte)) return 3;
            if (t == typeof(bool)) return 5;
            if (t == typeof(byte[])) return 10;
            if (t == typeof(float)) return 12;
            if (t == typeof(double)) return 13;
            if (t == typeof(decimal)) return 14;
            if (t == typeof(DateTime)) return 18;
            return 8;
        }
    }
}
