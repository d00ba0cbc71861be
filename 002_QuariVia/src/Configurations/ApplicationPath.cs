using System;
using System.IO;
using GardaRia.Utils;

namespace QuariVia.Configurations
{
    /// <summary>
    /// Product folders and programs. The install folder comes from HKLM "...\Impera" value
    /// "ApplicationPath", else the folder of this assembly.
    /// </summary>
    public static class ApplicationPath
    {
        public static string Application
        {
            get
            {
                string p = Registry.GetValue(Registry.LocalMachineRegistryKeyFullName, "ApplicationPath");
                if (string.IsNullOrEmpty(p))
                    p = AssemblyFolder;
                return p.EndsWith(Path.DirectorySeparatorChar.ToString()) ? p : p + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>Per-user data folder (created when missing).</summary>
        public static string Common
        {
            get
            {
                string p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GardaRia", "Impera") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>Folder where processes drop shell-command files for the worker.</summary>
        public static string Communication
        {
            get
            {
                string p = Path.Combine(Common, "Communication") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>Folder this assembly was loaded from (CodeBase: Location names a shadow copy when shadow copying is on).</summary>
        private static string AssemblyFolder { get { return Path.GetDirectoryName(new Uri(typeof(ApplicationPath).Assembly.CodeBase).LocalPath); } }

        /// <summary>The database setup program, shipped next to this assembly.</summary>
        public static string SetupDbAppPath { get { return Path.Combine(AssemblyFolder, "TalnenorInstallerExecute.exe"); } }
        public static string LiveDoxIconTrayAppPath { get { return Application + "lbxtray.exe"; } }
        public static string LiveDoxServiceAppPath { get { return Application + "lbxworker.exe"; } }
    }
}
