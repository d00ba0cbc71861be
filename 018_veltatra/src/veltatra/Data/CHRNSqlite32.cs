using System;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Microsoft.Win32;

using veltatra.WinAPI;

namespace veltatra.Data
{
    /// <summary>
    /// Wraps one out-of-process database component. The lifecycle is Init (create and log on), then
    /// Open, then queries, then Close, then Release. Every query method checks Connected first and
    /// returns its empty default otherwise, so nothing reaches the component before Open succeeds.
    /// </summary>
    [ComVisible(false)]
    public class CHRNSqlite32
    {
        /// <summary>
        /// Raw interface pointer from CoCreateInstance. Release frees it separately from the
        /// runtime wrapper, so both must be cleared together.
        /// </summary>
        private IntPtr m_obj;
        private Boolean m_opened;
        private ICHRNSqlite m_CHRNSqlite;
        private Boolean m_bLogged;
        private Int32 m_Cookie;
        private String m_zDBNAME;

        public CHRNSqlite32()
        {
            // -1 marks "no database opened yet". Close sets it to 0 instead, so the two values
            // tell "never opened" from "closed".
            this._Set_m_Cookie(-1);
            m_obj = IntPtr.Zero;
        }

        private static Guid CLSID_wnCHRN_Sqlite_Das = new Guid("{63DDD680-8A72-4D02-BBFF-2144E7E955A9}");
        private static Guid IID_wnCHRN_Sqlite3_Das = new Guid("{63DDD67F-8A72-4D02-BBFF-2144E7E955A9}");

        #region [ Property ]

        public ICHRNSqlite SupportObj { get { return this.m_CHRNSqlite; } }

        private void _Set_m_CHRNSqlite(ICHRNSqlite CHRNSqlite)
        { this.m_CHRNSqlite = CHRNSqlite; }

        public Boolean LoggedIn { get { return this.m_bLogged; } }

        private void _Set_m_Login(Boolean Login)
        { this.m_bLogged = Login; }

        /// <summary>
        /// True only when the component exists, logon succeeded and Open succeeded. Every read and
        /// write gates on this.
        /// </summary>
        public Boolean Connected
        {
            get
            {
                if (null != this.SupportObj && this.LoggedIn)
                {
                    return this.m_opened;
                }
                return false;
            }
        }

        public Int32 Cookie { get { return this.m_Cookie; } }

        private void _Set_m_Cookie(Int32 Cookie)
        { this.m_Cookie = Cookie; }

        public String DBNAME { get { return this.m_zDBNAME; } }

        private void _Set_m_DBNAME(String zDBNAME)
        { this.m_zDBNAME = zDBNAME; }

        #endregion

        #region [ Extended Properties ]

        /// <summary>
        /// Returns the values of the first row only, because ReadTable is asked for at most 1 row.
        /// The result is an empty list when not connected, when the call fails, or when there are
        /// no rows.
        /// </summary>
        public List<Object> SQlReadFields(String zTable, String zFields, String zSql)
        {
            List<Object> objs = new List<Object>();
            if (this.Connected)
            {
                Object[] result = null;
                // An empty or null field list is replaced by BibleV42.STAR before the call.
                if (0 == this.SupportObj.ReadTable(this.Cookie, zTable, (String.IsNullOrEmpty(zFields) ? BibleV42.STAR : zFields), zSql, 1, out result))
                {
                    if (_FIsValidTable(result))
                    {
                        // result[1] holds the rows, and each row is an object array. For example,
                        // { header, [[7, "a"]] } yields [7, "a"].
                        objs.AddRange((Object[])((Object[])result[1])[0]);
                    }
                }
            }
            return objs;
        }

        public Object SQlReadField(String zTable, String zFields, String zSql)
        {
            Object obj = null;
            if (this.Connected)
            {
                // The component's return code is ignored, so a failed read and a null value both
                // return null.
                this.SupportObj.ReadField(this.Cookie, zTable, zFields, zSql, out obj);
            }
            return obj;
        }

        public Object SQlReadField(String zSql)
        {
            Object obj = null;
            if (this.Connected)
            {
                this.SupportObj.ReadField(this.Cookie, zSql, out obj);
            }
            return obj;
        }

        /// <summary>
        /// The table is named after zTable and gets its columns even when there are no rows. It
        /// stays empty when not connected or when ReadTable returns non-zero.
        /// </summary>
        public DataTable SQlSelectTable(String zTable, String zFields, String zSql, Int32 nOptMaxRows)
        {
            DataTable dataTable = new DataTable(zTable);
            if (this.Connected)
            {
                Object[] result = null;
                if (0 == this.SupportObj.ReadTable(this.Cookie, zTable, (String.IsNullOrEmpty(zFields) ? BibleV42.STAR : zFields), zSql, nOptMaxRows, out result))
                {
                    _Init_DataTable(ref dataTable, result);
                }
            }
            return dataTable;
        }

        public DataTable SQlSelectTable(String zSql)
        {
            DataTable dataTable = new DataTable();
            if (this.Connected)
            {
                Object[] result = null;
                if (0 == this.SupportObj.ReadTable(this.Cookie, zSql, out result))
                {
                    if (null != result && result.Length > 0)
                    {
                        _Init_DataTable(ref dataTable, result);
                    }
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Vals are normalised before the connection check, and the caller's array is changed in
        /// place: DateTime values become strings and DBNull becomes null.
        /// </summary>
        public DataTable SQlSelectTable(String zStmt, String[] zColumns, String[] zSqlType, Object[] Vals)
        {
            DataTable dataTable = new DataTable();
            _FixDateTimes(ref Vals);
            if (this.Connected)
            {
                Object[] result = null;
                // The component expects exactly this three-slot layout: column names, SQL type
                // names, values.
                Object[] objs = new Object[3] {zColumns, zSqlType, Vals};

                if (0 == this.SupportObj.ExecuteData(this.Cookie, zStmt, objs, out result))
                {
                    _Init_DataTable(ref dataTable, result);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Returns the raw result of ExecuteData, so the caller must know the layout { header, rows
        /// }. The return code is ignored, and the result is null when not connected.
        /// </summary>
        public Object[] SQlSelectTableInfo(String zStmt, String[] zColumns, String[] zSqlType, Object[] Vals)
        {
            Object[] result = null;
            _FixDateTimes(ref Vals);
            if (this.Connected)
            {
                Object[] objs = new Object[3] {zColumns, zSqlType, Vals};
                this.SupportObj.ExecuteData(this.Cookie, zStmt, objs, out result);
            }
            return result;
        }

        public Object[] SQlSelectTableInfo(String zSql)
        {
            Object[] result = null;
            if (this.Connected)
            {
                this.SupportObj.ReadTable(this.Cookie, zSql, out result);
            }
            return result;
        }

        /// <summary>
        /// The whole result is loaded into a DataTable and only the first row is returned. Returns
        /// null when there are no rows.
        /// </summary>
        public DataRow SQlSelectRow(String zSql)
        {
            if (this.Connected)
            {
                DataTable dataTable = this.SQlSelectTable(zSql);
                if (null != dataTable)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        return dataTable.Rows[0];
                    }
                }
            }
            return null;
        }

        public DataRow SQlSelectRow(String zStmt, String[] zColumns, String[] zSqlType, Object[] Vals)
        {
            if (this.Connected)
            {
                DataTable dataTable = this.SQlSelectTable(zStmt, zColumns, zSqlType, Vals);
                if (null != dataTable)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        return dataTable.Rows[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Passes 1 as the row limit, so only one row is fetched.
        /// </summary>
        public DataRow SQlSelectRow(String zTable, String zFields, String zSql)
        {
            if (this.Connected)
            {
                DataTable dataTable = this.SQlSelectTable(zTable, zFields, zSql, 1);
                if (null != dataTable)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        return dataTable.Rows[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false without calling the component when args is null or empty.
        /// </summary>
        public Boolean SQlUpdate(String zTable, String zSql, IDictionary<String, Object> args)
        {
            Boolean ret = false;
            if (this.Connected)
            {
                String[] nNames = null;
                Object[] nObjs = null;
                if (_FGetInfo(args, out nNames, out nObjs))
                {
                    // Two-slot layout: column names, then values, in the dictionary's enumeration
                    // order. Keys and values come from the same enumeration, so their positions
                    // match.
                    Object[] objs = new Object[2] {nNames, nObjs};
                    ret = (0 == (Int32)this.SupportObj.Update(this.Cookie, zTable, zSql, objs));
                }
            }
            return ret;
        }

        public Boolean SQlUpdate(String zTable, String zField, String zSql, Object Value)
        {
            Boolean ret = false;
            if (this.Connected)
            {
                Object[] objs = new Object[2];
                objs[0] = new String[1] {zField};
                // A single value gets the same DateTime and DBNull conversion as the dictionary
                // form.
                objs[1] = new Object[1] {_FFix_DBNull(Value)};
                ret = (0 == (Int32)this.SupportObj.Update(this.Cookie, zTable, zSql, objs));
            }
            return ret;
        }

        public Boolean SQlCheckColumn(String zTable, String zColumn, out Int32 T)
        {
            T = 0;
            Boolean ret = false;
            if (this.Connected)
            {
                // T stays 0 when not connected. When the call fails it holds whatever the
                // component wrote.
                ret = (0 == this.SupportObj.QueryColumnType(this.Cookie, zTable, zColumn, out T) ? true : false);
            }
            return ret;
        }

        /// <summary>
        /// With fCreate true, zSql is ignored and a record is inserted. Otherwise zSql selects the
        /// records to update.
        /// </summary>
        public Boolean SQlCreate(String zTable, String zSql, IDictionary<String, Object> args, Boolean fCreate)
        {
            if (fCreate)
            {
                return this.SQlCreate(zTable, args);
            }
            return this.SQlUpdate(zTable, zSql, args);
        }

        public Boolean SQlCreate(String zTable, IDictionary<String, Object> args)
        {
            Boolean ret = false;
            if (this.Connected)
            {
                String[] nNames = null;
                Object[] nObjs = null;
                if (_FGetInfo(args, out nNames, out nObjs))
                {
                    Object[] objs = new Object[2] {nNames, nObjs};
                    ret = (0 == (Int32)this.SupportObj.Create(this.Cookie, zTable, objs));
                }
            }
            return ret;
        }

        public Boolean SQlDelete(String zTable, String zSql)
        {
            Boolean ret = false;
            UInt32 rc = 0;
            if (this.Connected)
            {
                rc = this.SupportObj.Delete(this.Cookie, zTable, zSql);
                // Return codes 0 and 101 both count as success.
                ret = (0 == rc ? true : (101u == rc ? true : false));
            }
            return ret;
        }

        public Boolean SQlExecute(String zStmt)
        {
            Boolean ret = false;
            if (this.Connected)
            {
                ret = (0 == this.SupportObj.Execute(this.Cookie, zStmt) ? true : false);
            }
            return ret;
        }

        public Boolean SQlExecute(String zStmt, String[] zColumns, String[] zSqlType, Object[] Vals)
        {
            // Starts at 1 so that the not-connected case maps to false below.
            UInt32 rc = 1;
            _FixDateTimes(ref Vals);
            if (this.Connected)
            {
                Object[] objs = new Object[3] {zColumns, zSqlType, Vals};
                rc = this.SupportObj.ExecuteStmt(this.Cookie, zStmt, objs);
            }
            // Return codes 0 and 101 both count as success, the same rule as SQlDelete.
            return (0 == rc ? true : (101u == rc ? true : false));
        }

        /// <summary>
        /// Returns the component's raw code cast to Int32, or -1 when not connected.
        /// </summary>
        public Int32 Eval(String z)
        {
            if (this.Connected)
            {
                return (Int32)this.SupportObj.Execute(this.Cookie, z);
            }
            return -1;
        }
        #endregion

        #region [ Public Method ]
        /// <summary>
        /// Creates the component only once. A later call just reports the current logon state. The
        /// path is passed to LogOn.
        /// </summary>
        public Boolean Init(String zSQlite3CPP_BUILD_DLL_PATH)
        {
            if (IntPtr.Zero == this.m_obj)
            {
                IntPtr ptr = IntPtr.Zero;
                Boolean got;
                // Asks for the 64-bit local server first, then retries without that flag.
                got = CCOM.SUCCEEDED(OLEAUTO.CoCreateInstance(ref CLSID_wnCHRN_Sqlite_Das, IntPtr.Zero, CLSCTX.CLSCTX_LOCAL_SERVER | CLSCTX.CLSCTX_ACTIVATE_64_BIT_SERVER, ref IID_wnCHRN_Sqlite3_Das, out ptr));
                if (false == got)
                {
                    got = CCOM.SUCCEEDED(OLEAUTO.CoCreateInstance(ref CLSID_wnCHRN_Sqlite_Das, IntPtr.Zero, CLSCTX.CLSCTX_LOCAL_SERVER, ref IID_wnCHRN_Sqlite3_Das, out ptr));
                }
                if (got)
                {
                    this.m_obj = ptr;
                    // The runtime wrapper and m_obj hold separate references, and Release drops
                    // both.
                    this._Set_m_CHRNSqlite((ICHRNSqlite)Marshal.GetTypedObjectForIUnknown(this.m_obj, typeof(ICHRNSqlite)));
                    this._Set_m_Login((0 == this.SupportObj.LogOn(zSQlite3CPP_BUILD_DLL_PATH) ? true : false));
                }
            }
            return this.LoggedIn;
        }

        /// <summary>
        /// Fails without side effects if zDb is empty, logon has not happened, or a database is
        /// already open. Only one database per instance can be open at a time.
        /// </summary>
        public Boolean Open(String zDb)
        {
            Int32 myCookie;
            if (String.IsNullOrEmpty(zDb) == false && this.LoggedIn &&  this.Connected == false
                && null != this.SupportObj
                && this.SupportObj.Connect(zDb, out myCookie) == 0)
            {
                // The cookie from Connect identifies this database in every later call.
                this._Set_m_Cookie(myCookie);
                this._Set_m_DBNAME(zDb);
                this.m_opened = true;
            }
            return this.m_opened;
        }

        public Boolean Close()
        {
            Boolean ret = false;
            if (this.Connected)
            {
                Boolean bRC;
                Boolean bTgt;
                bTgt = 0 == this.SupportObj.Disconnect(this.Cookie);
                bRC = bTgt;
                // State is reset only when Disconnect returns 0. On failure the instance still
                // counts as connected.
                if (false != bRC)
                {
                    this._Set_m_Cookie(0);
                    this.m_opened = false;
                    this._Set_m_DBNAME(String.Empty);
                }
                ret = bRC;
            }
            return ret;
        }

        /// <summary>
        /// Clears logon but not m_opened or the cookie. Connected still returns false afterwards,
        /// because SupportObj is null.
        /// </summary>
        public void Release()
        {
            if (null != this.SupportObj)
            {
                Marshal.ReleaseComObject(this.SupportObj);
            }
            if (IntPtr.Zero != this.m_obj)
            {
                Marshal.Release(this.m_obj);
            }
            _Set_m_CHRNSqlite(null);
            this.m_obj = IntPtr.Zero;
            this._Set_m_Login(false);
        }

        #endregion

        #region [ NonPublic Method ]

        private static Boolean _FGetInfo(IDictionary<String, Object> src, out String[] zColumns, out Object[] ObjectVals)
        {
            if (null != src && src.Count > 0)
            {
                // Keys and Values of one dictionary enumerate in matching order, which keeps names
                // and values paired by index.
                zColumns = (new List<System.String>(src.Keys)).ToArray();
                ObjectVals = (new List<System.Object>(src.Values)).ToArray();
                _FixDateTimes(ref ObjectVals);
                return true;
            }
            zColumns = null;
            ObjectVals = null;
            return false;
        }

        private static void _FixDateTimes(ref Object[] Vals)
        {
            if (null != Vals && Vals.Length > 0)
            {
                for (Int32 i = 0; i < Vals.Length; i++)
                {
                    Vals[i] = _FFix_DBNull(Vals[i]);
                }
            }
        }

        /// <summary>
        /// DateTime becomes a string in the BibleV42.DTFS format. DBNull becomes null. Any other
        /// value, null included, passes through unchanged.
        /// </summary>
        private static Object _FFix_DBNull(Object src)
        {
            if (null != src && src is DateTime)
            {
                return ((DateTime)src).ToString(BibleV42.DTFS);
            }
            if (null != src && src is DBNull)
            {
                return null;
            }
            if (null != src && src == DBNull.Value)
            {
                return null;
            }
            return src;
        }

        /// <summary>
        /// src[0] is { String[] names, Int32[] typeCodes } with one type code per name. src[1] is
        /// an Object[] of row arrays. Columns are added even when there are no rows.
        /// </summary>
        private static void _Init_DataTable(ref DataTable Table, IList<Object> src)
        {
            Int32 index = 0;
            if (null != src && src.Count > 0)
            {
                Table.BeginInit();
                // A names array longer than the type array throws an index error.
                foreach (String Name in (String[])((Object[])src[0])[0])
                {
                    Table.Columns.Add(Name, _FToValueType(((Int32[])((Object[])src[0])[1])[index]));
                    ++index;
                }
                Table.EndInit();
                Table.BeginLoadData();
                if (_FIsValidTable(src))
                {
                    for (Int32 i = 0; i < ((Object[])src[1]).Length; i++)
                    {
                        // Row values are matched to columns by position. Each value must convert
                        // to that column's type.
                        Table.Rows.Add((Object[])((Object[])src[1])[i]);
                    }
                }
                Table.EndLoadData();
            }
        }

        /// <summary>
        /// True only when a second element exists, is an object array, and has at least one row.
        /// </summary>
        private static Boolean _FIsValidTable(IList<Object> src)
        {
            if (null != src && src.Count > 1 && src[1] is Object[])
            {
                if (((Object[])src[1]).Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the component's column type codes to CLR types. Any code not listed, including
        /// negative ones, becomes String.
        /// </summary>
        private static System.Type _FToValueType(Int32 T)
        {
            if (0 == T || 1 == T)
            {
                return typeof(Int32);
            }
            if (2 == T)
            {
                return typeof(Int16);
            }
            if (3 == T)
            {
                return typeof(Byte);
            }
            if (4 == T)
            {
                return typeof(Int64);
            }
            if (5 == T)
            {
                return typeof(Boolean);
            }
            if (10 == T)
            {
                return typeof(Byte[]);
            }
            if (12 == T)
            {
                return typeof(Single);
            }
            if (13 == T || 15 == T)
            {
                return typeof(Double);
            }
            if (14 == T)
            {
                return typeof(Decimal);
            }
            if (18 == T || 19 == T)
            {
                return typeof(DateTime);
            }
            return typeof(String);
        }

        #endregion
    }
}
