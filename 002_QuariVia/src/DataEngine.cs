using System;
using System.Collections.Generic;
using System.Data;
using pelvevio.Impera;

namespace QuariVia
{
    /// <summary>
    /// Gateway to the local SQLite database; every call goes through 017's ImperaDb.Svr32.
    /// </summary>
    public sealed class DataEngine
    {
        public static readonly DataEngine Instance = new DataEngine();

        private DataEngine() { }

        /// <summary>
        /// First column of the first row converted to T; default(T) when there is no row or the
        /// value is null.
        /// </summary>
        public T ExecuteScalar<T>(string sql)
        {
            using (DataTable dt = GenerateDataTable(sql))
            {
                if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
                    return default(T);
                return ConvertValue<T>(dt.Rows[0][0]);
            }
        }

        public T ExecuteScalar<T>(string sql, Dictionary<string, object> parameters)
        {
            using (DataTable dt = GenerateDataTable(sql, parameters))
            {
                if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
                    return default(T);
                return ConvertValue<T>(dt.Rows[0][0]);
            }
        }

        internal static T ConvertValue<T>(object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            if (value is T)
                return (T)value;
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t == typeof(bool) && value is string)
                return (T)(object)(((string)value) == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase));
            return (T)Convert.ChangeType(value, t);
        }

        public DataTable GenerateDataTable(string sql)
        {
            return ImperaDb.Instance.Svr32.SQlSelectTable(sql) ?? new DataTable();
        }

        /// <summary>
        /// Parameterized query: names start with '@'; values are passed separately.
        /// </summary>
        public DataTable GenerateDataTable(string sql, Dictionary<string, object> parameters)
        {
            if (parameters == null || parameters.Count == 0)
                return GenerateDataTable(sql);
            string[] names, types; object[] values;
            ToParameters(parameters, out names, out types, out values);
            return ImperaDb.Instance.Svr32.SQlSelectTable(sql, names, types, values) ?? new DataTable();
        }

        public int TableCount(string table)
        {
            return TableCount(table, null);
        }

        public int TableCount(string table, string where)
        {
            string sql = "SELECT COUNT(*) FROM [" + table + "]";
            if (!string.IsNullOrEmpty(where))
                sql += " WHERE " + where;
            return ExecuteScalar<int>(sql);
        }

        public bool ExecuteSQL(string sql)
        {
            return ImperaDb.Instance.Svr32.SQlExecute(sql);
        }

        public bool ExecuteSQL(string sql, Dictionary<string, object> parameters)
        {
            if (parameters == null || parameters.Count == 0)
                return ExecuteSQL(sql);
            string[] names, types; object[] values;
            ToParameters(parameters, out names, out types, out values);
            return ImperaDb.Instance.Svr32.SQlExecute(sql, names, types, values);
        }

        public bool CreateRow(string table, Dictionary<string, object> values)
        {
            return ImperaDb.Instance.Svr32.SQlCreate(table, values);
        }

        public bool ModifyRow(string table, Dictionary<string, object> values, string where)
        {
            return ImperaDb.Instance.Svr32.SQlUpdate(table, where, values);
        }

        /// <summary>
        /// Next primary identity from the database server's identity range.
        /// </summary>
        public long GenerateID()
        {
            return ImperaDb.Instance.GenerateId(1);
        }

        private static void ToParameters(Dictionary<string, object> parameters, out string[] names, out string[] types, out object[] values)
        {
            names = new string[parameters.Count];
            types = new string[parameters.Count];
            values = new object[parameters.Count];
            int i = 0;
            foreach (var p in parameters)
            {
                names[i] = p.Key;
                values[i] = p.Value is bool ? ((bool)p.Value ? 1L : 0L) : p.Value is Enum ? Convert.ToInt64(p.Value) : (p.Value ?? DBNull.Value);
                types[i] = ImperaDb._GetSqliteType(DbTypeOf(p.Value));
                i++;
            }
        }

        private static DbType DbTypeOf(object v)
        {
            if (v is long || v is int || v is short || v is bool || v is Enum) return DbType.Int64;
            if (v is double || v is float || v is decimal) return DbType.Double;
            if (v is DateTime) return DbType.DateTime;
            if (v is byte[]) return DbType.Binary;
            return DbType.String;
        }
    }
}
