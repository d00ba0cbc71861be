/*
 * Wraps a SQLite service reached over COM so the rest of the program can run commands and read
 * tables. ImperaDb is a singleton that owns two CSQliteSvr32 connections, one for each database
 * path read from the current user's registry, and reopens either one when its property is read
 * while disconnected. It also turns DbCommand parameters into parallel name, type-name and value
 * arrays. CSQliteSvr32 gets its IRemoteSQliteSupport object from a managed type named in the
 * registry or through CoCreateInstance, and needs Init before Open; Open stores the cookie that
 * every later server call passes back. Results arrive as nested object arrays, which vaArgs2Table
 * turns into DataTables, and a failure in GenerateId makes EInterfaceError post WM_CLOSE to
 * windows with fixed names.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Collections.Generic;

using pelvevio.sqlite32;
using pelvevio.COM;

namespace pelvevio.Impera
{
    /// <summary>
    /// Error cleanup: TraceDebugInfo closes windows found by class name first, then windows found
    /// by title.
    /// </summary>
    public static class EInterfaceError
    {
        /// <summary>
        /// The two FindWindow overloads let either a class name or a window title be passed, with
        /// the other argument sent as a null pointer.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        static extern IntPtr FindWindow([In, MarshalAs(UnmanagedType.LPStr)] string z1, IntPtr z);
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        static extern IntPtr FindWindow(IntPtr z, [In, MarshalAs(UnmanagedType.LPStr)] string z2);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        static extern int PostMessage(IntPtr hWnd, uint umsg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", CharSet = CharSet.Ansi)]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lParam);
        [DllImport("user32.dll", EntryPoint = "DestroyWindow")]
        static extern bool DestroyWindow(IntPtr hWnd);

        [DllImport("Kernel32.dll", EntryPoint = "OpenProcess")]
        static extern int OpenProcess(int dwa, bool finherit, int id);
        [DllImport("Kernel32.dll", EntryPoint = "TerminateProcess")]
        static extern bool TerminateProcess(int h, int u);

        // @p Property
        public static bool RestartOnError { get; set; }
        // @end

        public static void TraceDebugInfo(Exception ex)
        {
            #region clean up
            // The exception argument is not read; the class-name lookups run before the title
            // lookups.
            CloseLocalServices();
            CloseLocalProcesses();
            #endregion
        }
        /// <summary>
        /// Each class name gets a "T" prefix before lookup, so the names searched are Twnchrnex32
        /// and Twnchrnex64.
        /// </summary>
        private static void CloseLocalServices()
        {
            // @Note: CloseLocalImpera:
            string[] zTray = new string[] { "wnchrnex32", "wnchrnex64" };
            IntPtr Htray = IntPtr.Zero;
            // The loop keeps looking up the same class name until no window matches or the same
            // window is found again. Closing is posted, not sent, so a window that ignores WM_CLOSE
            // (0x0010) or closes slowly ends the lookup for that class name.
            foreach (string className in zTray) { IntPtr Hlast = IntPtr.Zero; while (IntPtr.Zero != (Htray = FindWindow("T" + className, IntPtr.Zero)) && Htray != Hlast) { _wCloseEx(Htray, className); Hlast = Htray; } }
        }

        private static void CloseLocalProcesses()
        {
            // Hlast is reset for each title, so a window that stays open under one title does not
            // stop the search for the next title.
            IntPtr Hx = IntPtr.Zero; string[] zRx = new[] { "lbxtray", "lbxworker", "lbxex" };
            // These names are matched as window titles, with a null class, unlike the class-name
            // lookup in CloseLocalServices; the same rule applies, ending when the same window is found again.
            foreach (string windowName in zRx) { IntPtr Hlast = IntPtr.Zero; while (IntPtr.Zero != (Hx = FindWindow(IntPtr.Zero, windowName)) && Hx != Hlast) { _wCloseEx(Hx, windowName); Hlast = Hx; } }
        }

        /// <summary>
        /// Only posts WM_CLOSE with zero wParam and lParam; the name argument and PostMessage's
        /// return value are not used, so the caller cannot tell whether the post succeeded.
        /// </summary>
        static void _wCloseEx(IntPtr H, string z) { PostMessage(H, 0x0010, 0, 0); }
    }

    #region svr ImperaDb
    /// <summary>
    /// Process-wide access point holding two connections: Server for the database named by the
    /// ImperaDataSource registry value, and MsoHub for the database named by the second registry
    /// value.
    /// </summary>
    [ComVisible(false)]
    public class ImperaDb
    {
        private CSQliteSvr32 Server;
        private CSQliteSvr32 MsoHub;

        #region QSvr
        /// <summary>
        /// Because the constructor is private, Instance is the only object. Revoke runs during
        /// static initialization, so the registry is read and both connections are attempted the
        /// first time the class is touched.
        /// </summary>
        private ImperaDb() { Revoke(); }

        public static readonly ImperaDb Instance = new ImperaDb();
        #endregion

        #region QSvr32 Property
        /// <summary>
        /// When Connected is false, reading this property calls Open with the path read fresh from
        /// the registry, then returns Server whether or not Open worked. Revoke always assigns
        /// Server, so the result is not null; a failed reopen only shows up as the SQl methods
        /// returning their not-connected defaults.
        /// </summary>
        public CSQliteSvr32 Svr32
        {
            get
            {
                if (!Server.Connected)
                    Server.Open(_ImperaDb);
                return Server;
            }
        }
        /// <summary>
        /// Same reopen-on-read rule as Svr32, for the second database path from _HubDb.
        /// </summary>
        public CSQliteSvr32 MsoSvr32
        {
            get
            {
                if (!MsoHub.Connected)
                    MsoHub.Open(_HubDb);

                return MsoHub;
            }
        }
        #endregion

        #region QuerySvr
        public bool ExecuteNonQuery(System.Data.Common.DbCommand command)
        {
            List<string> psz = new List<string>(); List<object> psv = new List<object>(); List<string> psvt = new List<string>();
            if (null == command)
                return false;
            // With no parameters, the command goes through the one-argument SQlExecute, which
            // calls Execute instead of ExecuteStmt and accepts only a zero return code.
            if (command.Parameters.Count <= 0)
                return Svr32.SQlExecute(command.CommandText);

            // Parameters are read in collection order, so index i of each array refers to the same
            // parameter.
            foreach (System.Data.IDataParameter p in command.Parameters)
            {
                psz.Add(p.ParameterName);
                psv.Add(p.Value);
                psvt.Add(_GetSqliteType(p.DbType));
            }
            // #: Execute Module;
            return Svr32.SQlExecute(command.CommandText, psz.ToArray(), psvt.ToArray(), psv.ToArray());
        }
        /// <summary>
        /// Packs parameters the same way as ExecuteNonQuery. Returns null only for a null command;
        /// when not connected, or when the server fails, the result is an empty table with no
        /// columns.
        /// </summary>
        public DataTable ExecuteReader(System.Data.Common.DbCommand command)
        {
            List<string> psz = new List<string>(); List<object> psv = new List<object>(); List<string> psvt = new List<string>();
            if (null == command)
                return null;
            if (command.Parameters.Count <= 0)
                return Svr32.SQlSelectTable(command.CommandText);

            foreach (System.Data.IDataParameter p in command.Parameters)
            {
                psz.Add(p.ParameterName);
                psv.Add(p.Value);
                psvt.Add(_GetSqliteType(p.DbType));
            }
            // #: Execute Module;
            return Svr32.SQlSelectTable(command.CommandText, psz.ToArray(), psvt.ToArray(), psv.ToArray());
        }
        /// <summary>
        /// Returns the raw nested array instead of a table: element 0 holds the column names and
        /// type codes, and element 1 holds the rows, in the shape vaArgs2Table reads. Returns null
        /// for a null command or when not connected.
        /// </summary>
        public object[] ExecuteReaderInfo(System.Data.Common.DbCommand command)
        {
            List<string> psz = new List<string>(); List<object> psv = new List<object>(); List<string> psvt = new List<string>();
            if (null == command)
                return null;
            if (command.Parameters.Count <= 0)
                return Svr32.SQlSelectTableInfo(command.CommandText);

            foreach (System.Data.IDataParameter p in command.Parameters)
            {
                psz.Add(p.ParameterName);
                psv.Add(p.Value);
                psvt.Add(_GetSqliteType(p.DbType));
            }
            // #: Execute Module;
            return Svr32.SQlSelectTableInfo(command.CommandText, psz.ToArray(), psvt.ToArray(), psv.ToArray());
        }

        /// <summary>
        /// Runs the whole query through ExecuteReader and keeps only the first column of the first
        /// row. Returns null for a null command, no rows or no columns; a database NULL comes back
        /// from the DataRow as DBNull.Value, not null.
        /// </summary>
        public object ExecuteScalar(System.Data.Common.DbCommand command)
        {
            object result = null;
            using (System.Data.DataTable t = this.ExecuteReader(command))
            {
                if (null != t && t.Rows.Count > 0 && t.Columns.Count > 0)
                    result = t.Rows[0][0];
            }
            return result;
        }
        #endregion

        #region QDbh
        /// <summary>
        /// The type code that SQlCheckColumn writes is discarded; only its success flag is
        /// returned. Each read of Svr32 may attempt a reopen.
        /// </summary>
        public bool FieldExists(string TableName, string Index)
        {
            int columnType = 0;

            if (null != Svr32)
                return Svr32.SQlCheckColumn(TableName, Index, out columnType);
            return false;
        }
        #endregion

        /// <summary>
        /// Asks the server's NextId for the next value under a fixed key path and value name,
        /// passing increment. If the call throws, EInterfaceError cleanup runs; if nothing was
        /// assigned, nextId stays null, which Convert.ToInt64 turns into 0. So 0 covers both
        /// failure and a null server.
        /// </summary>
        public long GenerateId(int increment)
        {
            object nextId = null;
            if (null == Svr32)
                return 0;
            try
            {
                Svr32.SupportObj.NextId(false, "Software\\GardaRia\\Impera\\Client", "PrimaryIdentity", increment, out nextId);
            }
            catch (System.Exception er) { EInterfaceError.TraceDebugInfo(er); }

            return Convert.ToInt64(nextId);
        }

        /// <summary>
        /// Closes both connections and reopens them with paths read again from the registry, so a
        /// changed data source takes effect. LogOn is not repeated. If Close fails on one
        /// connection it stays connected, and Open returns true without reconnecting because Open
        /// requires !Connected.
        /// </summary>
        public bool Reconnect()
        {
            Server.Close();
            MsoHub.Close();

            Server.Open(_ImperaDb);
            MsoHub.Open(_HubDb);

            return Server.Connected && MsoHub.Connected;
        }

        /// <summary>
        /// Builds new connection objects, logs each one on through Init and opens it. The result
        /// reflects only whether Server opened, not MsoHub. The previous objects are left to their
        /// finalizers, which call Release.
        /// </summary>
        public bool Revoke()
        {
            #region _REV
            bool fRet = false;
            Server = new CSQliteSvr32();
            MsoHub = new CSQliteSvr32();

            Server.Init("pass");
            fRet = Server.Open(_ImperaDb);
            MsoHub = new CSQliteSvr32();
            MsoHub.Init("pass");
            MsoHub.Open(_HubDb);
            return fRet;
            #endregion
        }

        // @p Static Name
        public static string _ImperaDb
        {
            // Opens the key read-only on every read, so callers see current registry contents. A
            // missing key gives an empty string, and so does a missing value, because
            // Convert.ToString of null returns empty; Open rejects empty paths.
            get
            {
                using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\GardaRia\\Impera", false))
                {
                    if (null != Key)
                        return Convert.ToString(Key.GetValue("ImperaDataSource"));
                }
                return string.Empty;
            }
        }
        // @p Static Name
        public static string _HubDb
        {
            // Same lookup as _ImperaDb, but for the second database's value name.
            get
            {
                using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\GardaRia\\Impera", false))
                {
                    if (null != Key)
                        return Convert.ToString(Key.GetValue("CHubOutlookDataSource"));
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a DbType to the type name sent with each parameter. Any type without a case, such
        /// as Guid, Decimal, Single or Binary, falls back to nvarchar. Date and DateTime share
        /// datetime, Time maps to timestamp, and Double shares numeric with VarNumeric.
        /// </summary>
        public static string _GetSqliteType(System.Data.DbType type)
        {
            switch (type)
            {
                case System.Data.DbType.AnsiStringFixedLength: return "varchar";
                case System.Data.DbType.StringFixedLength: return "nvarchar";
                case System.Data.DbType.String: return "nvarchar";
                case System.Data.DbType.AnsiString: return "varchar";
                case System.Data.DbType.Boolean: return "bit";
                case System.Data.DbType.Byte: return "tinyint";
                case System.Data.DbType.Int16: return "smallint";
                case System.Data.DbType.Int32: return "int";
                case System.Data.DbType.Int64: return "bigint";
                case System.Data.DbType.Time: return "timestamp";
                case System.Data.DbType.DateTime: return "datetime";
                case System.Data.DbType.Date: return "datetime";
                case System.Data.DbType.VarNumeric: return "numeric";
                case System.Data.DbType.Double: return "numeric";
            }
            return "nvarchar";
        }

    }
    #endregion

}



namespace pelvevio.COM
{
    using System.Runtime.InteropServices;

    #region ~COM

    // Summary COM API
    static class COMAPI
    {
        /// <summary>
        /// The context flags are marshalled as a 32-bit value, and the HRESULT is returned as uint,
        /// so success is 0.
        /// </summary>
        [DllImport("Ole32.dll", EntryPoint = "CoCreateInstance")]
        public static extern uint CoCreateInstance(ref Guid rclsid, IntPtr pUnkOuter, [MarshalAs(UnmanagedType.U4)] CLSCTX Context,
                                                                   ref Guid iid, out IntPtr ppv);

        // @function
        public static bool GetServer(ref Guid riid, ref Guid iid, out IntPtr ppv)
        {
            ppv = IntPtr.Zero;
            // First asks for an out-of-process server with the 32-bit flag. If no interface
            // pointer comes back, it retries with CLSCTX_LOCAL_SERVER alone, and the second call's
            // HRESULT then decides the result.
            uint hr = CoCreateInstance(ref riid, IntPtr.Zero, CLSCTX.CLSCTX_LOCAL_SERVER | CLSCTX.CLSCTX_ACTIVATE_32_BIT_SERVER, ref iid, out ppv);
            if (IntPtr.Zero == ppv)
                hr = CoCreateInstance(ref riid, IntPtr.Zero, CLSCTX.CLSCTX_LOCAL_SERVER, ref iid, out ppv);

            // @Note: Query~Validity
            return (hr == 0 && IntPtr.Zero != ppv);
        }

        // Where COM activation does not exist (Mono), HKCU\Software\GardaRia\Impera\CLSID\{clsid} may name a managed
        // stand-in: values CodeBase (assembly path) and Class (type name). Without that key this returns null.
        public static object GetManagedServer(Guid rclsid)
        {
            // The CLSID is formatted with braces and in upper case to build the subkey name,
            // giving {B0175150-0991-49C4-A9A0-B6993756FE20} for the server class. CreateInstance
            // returns null when Class names no type in the loaded assembly.
            using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\GardaRia\\Impera\\CLSID\\" + rclsid.ToString("B").ToUpperInvariant(), false))
                return null == Key ? null : System.Reflection.Assembly.LoadFrom(Convert.ToString(Key.GetValue("CodeBase"))).CreateInstance(Convert.ToString(Key.GetValue("Class")), false);
        }
    }
    #endregion
}



namespace pelvevio.sqlite32
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Data;

    /// <summary>
    /// One connection to the COM-hosted SQLite service. The lifecycle is Init, then Open, then the
    /// SQl methods, then Close and Release. Every SQl method checks Connected first and returns a
    /// default (empty, null, false or -1) instead of calling the server when not connected.
    /// </summary>
    [ComVisible(false)]
    public class CSQliteSvr32
    {
        #region CSQLiteSvr
        /// <summary>
        /// Format for DateTime parameters before they cross to the server; it has no fractional
        /// part, so milliseconds are dropped.
        /// </summary>
        private const string DBTIME_FORMAT_STRING = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// These ids are static but not readonly because GetServer takes them by ref; they serve
        /// both COM activation and the managed registry lookup.
        /// </summary>
        private static Guid CLSIID_RPCSERVER = new Guid("B0175150-0991-49C4-A9A0-B6993756FE20");
        private static Guid IID_IRemoteCSQliteSupport = new Guid("00212C15-8B1E-4091-A259-CD6F6D1C8B62");
        #endregion

        // untagptr=IntPtr
        private IntPtr m_LPSERVER = IntPtr.Zero;

        // open or connected channel <-> proxy, connections.
        private bool m_bConnected = false;

        #region CSQliteSvr32 Properies: Authentication
        #region Host Supports
        /// <summary>
        /// Set only by Init and cleared by Release; it is public so ImperaDb can call NextId
        /// directly.
        /// </summary>
        public IRemoteSQliteSupport SupportObj { get; private set; }

        public bool LoggedIn { get; private set; }

        #endregion

        /// <summary>
        /// Needs all three conditions: a server object, a successful LogOn and an open database.
        /// Release clears the first two and leaves m_bConnected as it was, but this property still
        /// reads false.
        /// </summary>
        public bool Connected { get { return null != SupportObj && LoggedIn && m_bConnected; } }
        /// <summary>
        /// Handle from Connect that is passed to every server call; it is -1 before the first Open
        /// and 0 after Close.
        /// </summary>
        public int Cookie { get; private set; }
        public string DBNAME { get; private set; }
        #endregion

        #region CSQLiteSvr32 Method by Lookup : SQlite: Query
        /// <summary>
        /// Requests at most one row and returns its values as a flat list; a null or empty field
        /// list becomes *. The row is taken from vaArgs[1][0], which skips the column block at
        /// vaArgs[0].
        /// </summary>
        public List<object> SQlReadFields(string zTable, string zFields, string zSql)
        {
            var fields = new List<object>();
            if (Connected)
            {
                object[] vaArgs;
                uint rc = SupportObj.ReadTable(Cookie, zTable, string.IsNullOrEmpty(zFields) ? "*" : zFields, zSql, 1, out vaArgs);
                if (0 == rc && ValidVavals(vaArgs))
                    fields.AddRange((object[])((object[])vaArgs[1])[0]);
            }
            return fields;
        }
        /// <summary>
        /// Unlike the table readers, this returns whatever ReadField assigned without looking at
        /// its return code.
        /// </summary>
        public object SQlReadField(string zTable, string zFields, string zSql)
        {
            object value = null;
            if (Connected)
                SupportObj.ReadField(Cookie, zTable, zFields, zSql, out value);
            return value;
        }
        /// <summary>
        /// Same as the three-part overload, but takes one complete SQL statement.
        /// </summary>
        public object SQlReadField(string zSql)
        {
            object value = null;
            if (Connected)
                SupportObj.ReadField(Cookie, zSql, out value);
            return value;
        }

        /// <summary>
        /// The table is named after zTable and filled only when rc is 0. nOptMaxRows is passed to
        /// ReadTable; SQlReadFields and the three-part SQlSelectRow pass 1.
        /// </summary>
        public DataTable SQlSelectTable(string zTable, string zFields, string zSql, int nOptMaxRows)
        {
            DataTable t = new DataTable(zTable);
            if (Connected)
            {
                object[] vaArgs;
                uint rc = SupportObj.ReadTable(Cookie, zTable, string.IsNullOrEmpty(zFields) ? "*" : zFields, zSql, nOptMaxRows, out vaArgs);
                if (0 == rc)
                    vaArgs2Table(ref t, vaArgs);
            }
            return t;
        }
        public DataTable SQlSelectTable(string zSql)
        {
            DataTable t = new DataTable();
            object[] TableInfo; // t.Columns
            // The null and length checks skip filling when the result is empty, which leaves a
            // table with no columns.
            if (Connected && 0 == SupportObj.ReadTable(Cookie, zSql, out TableInfo) && null != TableInfo && TableInfo.Length > 0)
                vaArgs2Table(ref t, TableInfo);
            return t;
        }

        /// <summary>
        /// Vals is normalized before the Connected check, which replaces elements of the caller's
        /// array: DateTime values become strings and DBNull becomes null. The three arrays travel
        /// to ExecuteData as one object[] of names, types and values.
        /// </summary>
        public DataTable SQlSelectTable(string zStmt, string[] zColumns, string[] zSqlType, object[] Vals)
        {
            DataTable t = new DataTable();
            NormalizeDataArray(ref Vals);
            if (Connected)
            {
                object[] OutputDest;
                if (0 == SupportObj.ExecuteData(Cookie, zStmt, new object[] { zColumns, zSqlType, Vals }, out OutputDest))
                    vaArgs2Table(ref t, OutputDest);
            }
            return t;
        }
        /// <summary>
        /// Returns the raw nested result, or null when not connected; the ExecuteData return code
        /// is not consulted.
        /// </summary>
        public object[] SQlSelectTableInfo(string zStmt, string[] zColumns, string[] zSqlType, object[] Vals)
        {
            #region QuerySvr
            object[] OutputDest = null;
            NormalizeDataArray(ref Vals);
            if (Connected)
            {
                SupportObj.ExecuteData(Cookie, zStmt, new object[] { zColumns, zSqlType, Vals }, out OutputDest);
            }
            #endregion
            return OutputDest;
        }
        /// <summary>
        /// Same as the parameterized form but for plain SQL: null when not connected, and
        /// ReadTable's code is not consulted.
        /// </summary>
        public object[] SQlSelectTableInfo(string zSql)
        {
            object[] TableInfo = null;
            if (Connected)
                SupportObj.ReadTable(Cookie, zSql, out TableInfo);
            return TableInfo;
        }

        /// <summary>
        /// Returns the first row, or null when not connected or there are no rows; the row stays
        /// attached to its table, so its columns can still be read by name.
        /// </summary>
        public DataRow SQlSelectRow(string zSql)
        {
            if (Connected)
            {
                DataTable table = SQlSelectTable(zSql);
                if (null != table && table.Rows.Count > 0)
                    return table.Rows[0];
            }
            return null;
        }
        public DataRow SQlSelectRow(string zStmt, string[] zColumns, string[] zSqlType, object[] Vals)
        {
            if (Connected)
            {
                DataTable table = SQlSelectTable(zStmt, zColumns, zSqlType, Vals);
                if (null != table && table.Rows.Count > 0)  return table.Rows[0];
            }
            return null;
        }
        public DataRow SQlSelectRow(string zTable, string zFields, string zSql)
        {
            if (Connected)
            {
                // Asks the server for one row only.
                DataTable table = SQlSelectTable(zTable, zFields, zSql, 1);
                if (null != table && table.Rows.Count > 0)
                    return table.Rows[0];
            }
            return null;
        }
        #endregion

        #region CSQLiteSvr32 Method by Lookup : SQlite : Execute
        /// <summary>
        /// Keys become column names and values become new values, paired by the dictionary's
        /// enumeration order. A null or empty dictionary returns false without calling the server.
        /// </summary>
        public bool SQlUpdate(string zTable, string zSql, IDictionary<string, object> args)
        {
            bool fRet = false; string[] vaIndex; object[] vaVal;
            if (Connected && Dictionary2VarArgs(args, out vaIndex, out vaVal))
                fRet = 0 == (int)SupportObj.Update(Cookie, zTable, zSql, new object[] { vaIndex, vaVal });
            return fRet;
        }
        /// <summary>
        /// Single-column form: builds the same names-and-values pair with one entry each, and
        /// converts Value the same way.
        /// </summary>
        public bool SQlUpdate(string zTable, string zField, string zSql, object Value)
        {
            bool fRet = false;
            if (Connected)
                fRet = 0 == (int)SupportObj.Update(Cookie, zTable, zSql, new object[2] { new string[1] { zField }, new object[1] { Obj2VaCompatible(Value) } });
            return fRet;
        }

        /// <summary>
        /// T is set to 0 first so it has a value even when not connected; the result is true only
        /// on a zero return code, which FieldExists passes on as its answer.
        /// </summary>
        public bool SQlCheckColumn(string zTable, string zColumn, out int T)
        {
            bool fRet = false;
            T = 0;
            if (Connected)
                fRet = 0 == SupportObj.QueryColumnType(Cookie, zTable, zColumn, out T);
            return fRet;
        }
        /// <summary>
        /// fCreate chooses between an insert through Create and an update through Update; zSql is
        /// not used when creating.
        /// </summary>
        public bool SQlCreate(string zTable, string zSql, IDictionary<string, object> args, bool fCreate)
        {
            if(fCreate)
                return SQlCreate(zTable, args);
            return SQlUpdate(zTable, zSql, args);
        }
        public bool SQlCreate(string zTable, IDictionary<string, object> args)
        {
            bool fRet = false; string[] vaIndex = null; object[] vaVal = null;
            if (Connected && Dictionary2VarArgs(args, out vaIndex, out vaVal))
                fRet = 0 == (int)SupportObj.Create(Cookie, zTable, new object[] { vaIndex, vaVal });
            return fRet;
        }
        /// <summary>
        /// Treats RC_DONE as success as well as 0, while Update and Create accept only 0.
        /// </summary>
        public bool SQlDelete(string zTable, string zSql)
        {
            bool fRet = false;
            uint rc = 0;
            if (Connected)
            {
                rc = SupportObj.Delete(Cookie, zTable, zSql);
                fRet = 0 == rc || (uint)RCResult.RC_DONE == rc;
            }
            return fRet;
        }
        /// <summary>
        /// Only a zero return code counts as success here; unlike the parameterized overload,
        /// RC_DONE counts as failure.
        /// </summary>
        public bool SQlExecute(string zStmt)
        {
            bool fRet = false;
            if (Connected)
                fRet = 0 == SupportObj.Execute(Cookie, zStmt);
            return fRet;

        }
        public bool SQlExecute(string zStmt, string[] zColumns, string[] zSqlType, object[] Vals)
        {
            // rc starts at RC_ERROR, so when not connected the final test sees that code instead
            // of a zero.
            uint rc = (uint)RCResult.RC_ERROR;
            #region QuerySvr32
            NormalizeDataArray(ref Vals);
            if (Connected)
                rc = SupportObj.ExecuteStmt(Cookie, zStmt, new object[] { zColumns, zSqlType, Vals });
            #endregion
            return 0 == rc || (uint)RCResult.RC_DONE == rc;
        }
        /// <summary>
        /// Returns Execute's code as an int, with -1 when not connected; an unchecked cast also
        /// makes any uint code above int.MaxValue negative.
        /// </summary>
        public int Eval(string z)
        {
            if (Connected)
                return (int)SupportObj.Execute(Cookie, z);
            return -1;
        }
        #endregion

        /// <summary>
        /// Does its work only while there is no server pointer and no server object; otherwise it
        /// just returns the current LoggedIn. A managed type registered for the class id wins over
        /// COM activation, and the argument is passed on to LogOn.
        /// </summary>
        public bool Init(string zSQlite3CPP_BUILD_DLL_PATH)
        {
            if (IntPtr.Zero == m_LPSERVER && null == SupportObj)
            {
                IntPtr LP = IntPtr.Zero;
                object Managed = COM.COMAPI.GetManagedServer(CLSIID_RPCSERVER);
                // When a managed object exists, GetServer is skipped, so LP stays IntPtr.Zero and
                // Release later has no raw pointer to free.
                bool cRet = null != Managed || COM.COMAPI.GetServer(ref CLSIID_RPCSERVER, ref IID_IRemoteCSQliteSupport, out LP);

                if (cRet)
                {
                    m_LPSERVER = LP;
                    // Uses the registered managed object if present; otherwise it wraps the raw
                    // interface pointer in a runtime callable wrapper for IRemoteSQliteSupport.
                    SupportObj = (IRemoteSQliteSupport)(Managed ?? Marshal.GetTypedObjectForIUnknown(m_LPSERVER, typeof(IRemoteSQliteSupport)));
                    LoggedIn = (0 == SupportObj.LogOn(zSQlite3CPP_BUILD_DLL_PATH));
                }
            }
            return LoggedIn;
        }
        /// <summary>
        /// Needs a non-empty path, a logged-on server and no open database; on success it stores
        /// the cookie and the path. Called again while connected, it changes nothing and returns
        /// true.
        /// </summary>
        public bool Open(string zDb)
        {
            int cookie;
            if (!String.IsNullOrEmpty(zDb) && LoggedIn && !Connected && null != SupportObj && 0 == SupportObj.Connect(zDb, out cookie))
            {
                Cookie = cookie;
                DBNAME = zDb;
                m_bConnected = true;
                // Optimize is called only when the server hands back cookie 0.
                if (cookie == 0)
                {
                    Optimize();
                }
            }
            return m_bConnected;
        }
        /// <summary>
        /// State is reset only when Disconnect returns 0. A failed disconnect leaves the object
        /// connected and returns false, and calling Close when not connected also returns false.
        /// </summary>
        public bool Close()
        {
            bool fRet = false;
            if (this.Connected)
            {
                if (false != (fRet = (0 == SupportObj.Disconnect(Cookie))))
                {
                    Cookie = 0;
                    m_bConnected = false;
                    DBNAME = string.Empty;
                }
            }
            return fRet;
        }

        /// <summary>
        /// Releases the wrapper and, on the COM path, the pointer from CoCreateInstance, then
        /// clears SupportObj and m_LPSERVER so Init can run again. It does not call Close or reset
        /// Cookie or m_bConnected.
        /// </summary>
        public void Release()
        {
            if (null != SupportObj && Marshal.IsComObject(SupportObj))
                Marshal.ReleaseComObject(SupportObj);

            if (IntPtr.Zero != m_LPSERVER)
                Marshal.Release(m_LPSERVER);
            SupportObj = null;
            m_LPSERVER = IntPtr.Zero;
            LoggedIn = false;
        }
        /// <summary>
        /// Cookie starts at -1, while Close later sets it to 0.
        /// </summary>
        public CSQliteSvr32() { Cookie = -1; m_LPSERVER = IntPtr.Zero; }
        /// <summary>
        /// Runs Release on the finalizer thread, so an object that is dropped without Release still
        /// frees its COM references.
        /// </summary>
        ~CSQliteSvr32() { Release(); }

        // @p static sz
        static bool Dictionary2VarArgs(IDictionary<string, object> args, out string[] vaIndex, out object[] vaVal)
        {
            // Relies on Keys and Values enumerating in the same order, so index i of both arrays
            // belongs to the same entry; values are then normalized like parameters.
            if(null != args && args.Count > 0)
            {
                vaIndex = (new List<string>(args.Keys)).ToArray();
                vaVal = (new List<object>(args.Values)).ToArray();
                NormalizeDataArray(ref vaVal);
                return true;
            }
            vaIndex = null;
            vaVal = null;
            return false;
        }

        // @x static
        static void NormalizeDataArray(ref object[] Vars)
        {
            // Replaces elements in place; a null or empty array is left untouched.
            if(null != Vars && Vars.Length > 0)
            {
                for (int i = 0; i < Vars.Length; i++)
                    Vars[i] = Obj2VaCompatible(Vars[i]);
            }
        }

        /// <summary>
        /// DateTime becomes text in DBTIME_FORMAT_STRING and DBNull becomes null; every other value
        /// passes through unchanged.
        /// </summary>
        static object Obj2VaCompatible(object obj)
        {
            if (null != obj && obj is DateTime)
                return ((DateTime)obj).ToString(DBTIME_FORMAT_STRING);
            if (null != obj && obj is DBNull)
                return null;
            if (null != obj && obj == DBNull.Value)
                return null;
            return obj;
        }

        /// <summary>
        /// vaArgs[0] must be an object[] holding a string[] of column names and an int[] of type
        /// codes at matching indexes; vaArgs[1] holds rows, each an object[] in column order.
        /// Columns are added even with no rows, so an empty result keeps its schema, and any other
        /// shape throws on the casts.
        /// </summary>
        static void vaArgs2Table(ref DataTable dt, IList<object> vaArgs)
        {
            int n = 0;
            if (vaArgs == null || vaArgs.Count <= 0)
                return;
            dt.BeginInit();
            // For example, names [id, name] with codes [1, 99] give an Int32 column and a String
            // column, since 99 has no mapping.
            foreach (var columnName in (string[])((object[])vaArgs[0])[0])
            {
                dt.Columns.Add(columnName, vaType2Type(((int[])((object[])vaArgs[0])[1])[n]));
                n++;
            }
            dt.EndInit();
            // Row loading is bracketed by BeginLoadData and EndLoadData; EndLoadData sits outside
            // the ValidVavals test so it runs even when there are no rows.
            dt.BeginLoadData();
            {
                if (ValidVavals(vaArgs))
                {
                    // Iterate rows;
                    for (int j = 0; j < ((object[])vaArgs[1]).Length; j++)
                        dt.Rows.Add((object[])((object[])vaArgs[1])[j]);
                }
                dt.EndLoadData();
            }
        }

        // @x static
        static bool ValidVavals(IList<object> vaArgs)
        {
            // True only when there is a second element that is a non-empty object[]; a result with
            // columns and no rows fails this test.
            if (null != vaArgs && vaArgs.Count > 1 && vaArgs[1] is object[] && ((object[])vaArgs[1]).Length > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Several codes share a type (0 and 1, 13 and 15, 18 and 19), and any code without a case,
        /// such as 6 or 20, gives String.
        /// </summary>
        public static Type vaType2Type(int n)
        {
                 if (0 == n || 1 == n) return typeof(Int32);
            else if (2 == n)        return typeof(Int16);
            else if (3 == n)        return typeof(Byte);
            else if (4 == n)        return typeof(Int64);
            else if (5 == n)        return typeof(Boolean);
            else if (10 == n)       return typeof(byte[]);
            else if (12 == n)       return typeof(float);
            else if (13 == n || 15 == n) return typeof(Double);
            else if (14 == n)       return typeof(decimal);
            else if (18 == n || 19 == n) return typeof(DateTime);
            return typeof(String);
        }

        // @x function
        public void Optimize()
        {
        }
    }
}
