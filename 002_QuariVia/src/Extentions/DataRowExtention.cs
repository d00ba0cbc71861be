/*
 * Extension helpers read typed values from DataRow columns, turning database nulls into defaults
 * instead of letting the conversion throw. The defaults are an empty string, 0, DateTime.MinValue
 * and false. getInt64 converts a loosely typed object to Int64 and returns 0 for anything it
 * cannot handle.
 */
using System;
using System.Data;

namespace QuariVia.Extentions
{
    public static class DataRowExtention
    {
        public static string ExtractString(this DataRow row, string column)
        {
            // A null column yields string.Empty.
            if (row.IsNull(column) || DBNull.Value.Equals(row[column]))
                return string.Empty;
            else
                return Convert.ToString(row[column]);
        }

        public static Int32 ExtractInt32(this DataRow row, string column)
        {
            if (row.IsNull(column))
                return 0;
            else
                return Convert.ToInt32(row[column]);
        }

        public static Int64 ExtractInt64(this DataRow row, string column)
        {
            if (row.IsNull(column))
                return 0;
            else
                return Convert.ToInt64(row[column]);
        }

        public static DateTime ExtractDateTime(this DataRow row, string column)
        {
            if (row.IsNull(column))
                return DateTime.MinValue;
            else
                return Convert.ToDateTime(row[column]);
        }

        public static Boolean ExtractBoolean(this DataRow row, string column)
        {
            if (row.IsNull(column))
                return false;
            else
                return Convert.ToBoolean(row[column]);
        }

        /// <summary>
        /// Strings are parsed, so "42" gives 42 and "x" gives 0, because a failed TryParse leaves c
        /// at 0. Int32 and Int64 values are converted directly, and true gives 1 while false gives
        /// 0. Null, DBNull and every other type, such as Decimal or Double, give 0.
        /// </summary>
        public static Int64 getInt64(Object va)
        {
            Int64 c = 0;
            if (va != null && !(va is DBNull) && !DBNull.Value.Equals(va))
            {
                if (va is String)
                    Int64.TryParse((String)va, out c);
                else if (va is Int64 || va is Int32)
                    c = Convert.ToInt64(va);
                else if (va is Boolean)
                    c = ((Boolean)va == true) ? 1 : 0;
            }
            return c;
        }
    }
}
