/*
 * Reads and writes settings as string values under a fixed key in the current user's registry
 * hive, and exposes them as typed static properties. Reads turn a missing key, a missing value or
 * unparsable text into 0 or false. Writes do nothing when the key does not exist, since it is
 * opened rather than created.
 */
using System;
using System.Data;
using Microsoft.Win32;

namespace lbxutl32
{
    public static class LModuleRegistry
    {
        public static readonly string RGKEYIMPERA = @"Software\GardaRia\Impera";
        private const string IDR_INDEX_STATE = @"IndexingCompleted";
        private const string IDR_INDEX_TOTAL = @"MsoContainerCount";
        private const string IDR_INDEX_VALUE = @"MsoBookmark";
        private const string IDR_INDEX_RTL = @"MsoRTL";
        private const string IDR_SERVER_CLASS = @"MsoSvrId";
        private const string IDR_SERVER_HANDLE = @"MsoSvrHandle";

        private static object GetValue(string Key)
        {
            // The key is opened read-only. A missing key or value gives null, which the typed
            // readers below turn into an empty string and then 0.
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(LModuleRegistry.RGKEYIMPERA, false))
                if (null != r) return r.GetValue(Key);
            return null;
        }
        private static void SetValue(string Key, string Value)
        {
            // OpenSubKey with write access does not create the key, so the value is dropped if the
            // key is absent.
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(LModuleRegistry.RGKEYIMPERA, true))
                if (null != r) r.SetValue(Key, Value, RegistryValueKind.String);
        }
        /// <summary>
        /// Booleans are stored as "1" or "0" so that GetValueBool can read them back through the
        /// integer parser.
        /// </summary>
        private static void SetValue(string Key, bool Value) { SetValue(Key, (Value) ? "1" : "0"); }
        private static string GetValueString(string Key) { return Convert.ToString(GetValue(Key)); }
        /// <summary>
        /// Any nonzero integer reads as true, so a stored "2" gives true, while text such as "true"
        /// fails to parse and reads as false.
        /// </summary>
        private static bool GetValueBool(string Key) { int R = GetValueInt(Key); return (R != 0); }
        /// <summary>
        /// TryParse leaves R at 0 on failure, so "abc" or an empty string gives 0.
        /// </summary>
        private static int GetValueInt(string Key) { string s = GetValueString(Key); int R; Int32.TryParse(s, out R); return R; }

        public static bool RTL { get { return GetValueBool(IDR_INDEX_RTL); } set { SetValue(IDR_INDEX_RTL, value); } }
        public static bool INDEXING_COMPLETED { get { return GetValueBool(IDR_INDEX_STATE); } set { SetValue(IDR_INDEX_STATE, value); } }
        public static bool FLAG_DEBUGMODE { get { return GetValueBool("NoUI"); } }
        public static Int32 INDEX_TOTAL { get { return GetValueInt(IDR_INDEX_TOTAL); } set { SetValue(IDR_INDEX_TOTAL, value.ToString()); } }
        public static Int32 INDEX_VALUE { get { return GetValueInt(IDR_INDEX_VALUE); } set { SetValue(IDR_INDEX_VALUE, value.ToString()); } }

        /// <summary>
        /// Resets the count, the bookmark and the completion flag, each through its own registry
        /// write.
        /// </summary>
        public static void ClearIndexingRegistry()
        {
            INDEX_TOTAL = 0; INDEX_VALUE = 0;
            INDEXING_COMPLETED = false;
        }

        public static string MSOSERVERCLSID { get { return GetValueString(IDR_SERVER_CLASS); } set { SetValue(IDR_SERVER_CLASS, value); } }
        public static int MSOSERVERHANDLE { get { return GetValueInt(IDR_SERVER_HANDLE); } set { SetValue(IDR_SERVER_HANDLE, value.ToString()); } }
    }
}
