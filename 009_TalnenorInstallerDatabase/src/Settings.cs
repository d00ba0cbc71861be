using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Talnenor.Installer.Database
{
    /// <summary>
    /// The product's settings in the registry: HKCU\Software\GardaRia\Impera (database paths, the same values 017
    /// reads), its Client subkey (registration, user identity) and HKLM\Software\GardaRia\Impera (machine values).
    /// Values are cached once read; Reset drops the cache.
    /// </summary>
    public static class Settings
    {
        public const string KeyName = @"Software\GardaRia\Impera", ClientKeyName = KeyName + @"\Client";
        static readonly Dictionary<string, string> cache = new Dictionary<string, string>();

        static string Read(RegistryKey hive, string key, string name)
        {
            lock (cache)
            {
                string value, id = hive.Name + "\\" + key + "\\" + name;
                if (!cache.TryGetValue(id, out value))
                    using (RegistryKey k = hive.OpenSubKey(key, false))
                        cache[id] = value = null == k ? null : Convert.ToString(k.GetValue(name));
                return value;
            }
        }

        static void Write(string key, string name, string value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key)) k.SetValue(name, value ?? "");
            Reset();
        }

        static int ReadInt(RegistryKey hive, string key, string name)
        {
            int value;
            return int.TryParse(Read(hive, key, name), out value) ? value : 0;
        }

        public static void Reset()
        {
            lock (cache) cache.Clear();
        }

        /// <summary>
        /// A stored registration: HKCU ...\Impera\Client, value Registration = "userID;email" (written by 011's
        /// LocalRegistration at sign-in, cleared at sign-out), with a positive user ID and an e-mail.
        /// </summary>
        public static bool HasRegistration
        {
            get
            {
                long id;
                string[] parts = (Read(Registry.CurrentUser, ClientKeyName, "Registration") ?? "").Split(new[] { ';' }, 2);
                return parts.Length == 2 && long.TryParse(parts[0], out id) && id > 0 && parts[1].Contains("@");
            }
        }

        public static string UserIdentity
        {
            get { return Read(Registry.CurrentUser, ClientKeyName, "UserIdentity"); }
            set { Write(ClientKeyName, "UserIdentity", value); }
        }

        /// <summary>A user whose database has not been set up yet (no ImperaDataSource).</summary>
        public static bool IsNewUser
        {
            get { return string.IsNullOrEmpty(ImperaDataSource); }
        }

        /// <summary>Path of the main database (017 ImperaDb opens it).</summary>
        public static string ImperaDataSource
        {
            get { return Read(Registry.CurrentUser, KeyName, "ImperaDataSource"); }
            set { Write(KeyName, "ImperaDataSource", value); }
        }

        /// <summary>
        /// Where the setup creates the main database: the stored ImperaDataSource, else impera.db in the user's local
        /// application data folder (GardaRia\Impera); empty when that folder is unknown.
        /// </summary>
        public static string TalnenorDataSource
        {
            get
            {
                if (!string.IsNullOrEmpty(ImperaDataSource)) return ImperaDataSource;
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return string.IsNullOrEmpty(folder) ? "" : System.IO.Path.Combine(folder, @"GardaRia", "Impera", "impera.db");
            }
        }

        /// <summary>The product version the user's database was last set up for (0 = setup pending).</summary>
        public static int ProductUpdate
        {
            get { return ReadInt(Registry.CurrentUser, KeyName, "ProductUpdate"); }
            set { Write(KeyName, "ProductUpdate", value.ToString()); }
        }

        /// <summary>The installed product version (HKLM ...\Impera, value ProductVersion).</summary>
        public static int ProductVersion
        {
            get { return ReadInt(Registry.LocalMachine, KeyName, "ProductVersion"); }
        }

        public static string MachineID
        {
            get { return Read(Registry.LocalMachine, ClientKeyName, "MachineID"); }
        }

        /// <summary>Name of the setup's single-instance mutex; per user when perUser is true.</summary>
        public static string MutexName(bool perUser)
        {
            return "GardaRia.Impera.SetupDB" + (perUser ? "." + Environment.UserName : "");
        }
    }
}
