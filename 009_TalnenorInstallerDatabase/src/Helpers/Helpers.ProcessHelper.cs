using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Threading;

namespace Talnenor.Installer.Database.Helpers
{
    /// <summary>
    /// Every caller must hold unrestricted security permission, because the class queries the
    /// Windows identity and creates named kernel objects.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
    public static class ProcessHelper
    {
        /// <summary>
        /// Cached on first read and never refreshed, so the name stays fixed for the life of the
        /// process.
        /// </summary>
        private static string appName;
        private static bool? isAdministrator;
        private static bool? isSystemUser;
        private static bool? isGuestUser;
        /// <summary>
        /// Set before the lookup runs, so a failed or null identity is never retried and the flags
        /// stay null.
        /// </summary>
        private static bool userIdentified = false;

        /// <summary>
        /// Gets value determining whether application is started with Administrator user credentials
        /// </summary>
        public static bool IsAdministrator
        {
            // When identification fails, the flag stays null and this returns false.
            get
            {
                if (isAdministrator == null)
                    IdentifyCurrentUser();
                // Null means the identity could not be read, which is reported as not an
                // administrator.
                return isAdministrator ?? false;
            }
        }

        /// <summary>
        /// Gets value determining whether application is started with System user credentials
        /// </summary>
        public static bool IsSystemUser
        {
            get
            {
                if (isSystemUser == null)
                    IdentifyCurrentUser();
                return isSystemUser ?? false;
            }
        }

        /// <summary>
        /// Gets value determining whether application is started with Guest user credentials
        /// </summary>
        public static bool IsGuestUser
        {
            get
            {
                if (isGuestUser == null)
                    IdentifyCurrentUser();
                return isGuestUser ?? false;
            }
        }

        /// <summary>
        /// Identifies user credentials of the caller
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        private static void IdentifyCurrentUser()
        {
            // Runs at most once per process; each later call returns at once without changing the
            // flags.
            if (!userIdentified)
            {
                try
                {
                    // Marked first so an exception thrown below does not make the next property
                    // read repeat the lookup.
                    userIdentified = true;
                    System.Security.Principal.WindowsIdentity current = System.Security.Principal.WindowsIdentity.GetCurrent();
                    // With no identity, all three flags remain null and each property returns
                    // false.
                    if (current == null)
                        return;
                    // Each flag is written only while it is still null, so a value already set is
                    // never overwritten.
                    if (isSystemUser == null)
                        isSystemUser = current.IsSystem;
                    System.Security.Principal.WindowsPrincipal windowsPrincipal = new System.Security.Principal.WindowsPrincipal(current);
                    if (isAdministrator == null)
                        isAdministrator = windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator) || windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.PowerUser);
                    if (isGuestUser == null)
                        isGuestUser = windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Guest);
                }
                catch (Exception x)
                {
                    Debug.WriteLine(x.Message, x.GetType().FullName);
                }
            }
        }

        /// <summary>
        /// Gets locally unique application name
        /// </summary>
        public static string ApplicationName
        {
            get
            {
                if (appName == null)
                {
                    appName = System.IO.Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) ?? "";
                    // Upper-cased so the name is the same however the executable file name is
                    // cased, for example "setup.exe" becomes "SETUP".
                    appName = appName.ToUpper();
                }
                return appName;
            }
        }

        /// <summary>
        /// Tryes to create new mutex object using défined naming schema
        /// </summary>
        /// <param name="name">Name of the mutex object</param>
        /// <param name="created">Determines whether mutex object has been created by method call</param>
        /// <returns>Mutex object or null if unable to create mutex</returns>
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static Mutex CreateMutex(string name, out bool created)
        {
            Mutex ret = null;
            try
            {
                // The mutex is not owned on return; created is false if another process already
                // holds a mutex with this name.
                ret = new Mutex(false, name, out created);
            }
            catch (Exception x)
            {
                Debug.WriteLine(x.Message, x.GetType().FullName);
                // The out parameter must be assigned on every path, so a failure gives null and
                // false.
                created = false;
            }
            return ret;
        }

        public static string GetUserIdentityFromArgs(string[] args)
        {
            string ret = null;
            if (args != null && args.Length > 0)
            {
                string param = Array.Find(args, a => a.Length > "/u:".Length && a.StartsWith("/u:", StringComparison.CurrentCultureIgnoreCase));
                if (!string.IsNullOrEmpty(param))
                    ret = param.Substring("/u:".Length);
            }
            // Null when args is null or empty or no argument matches.
            return ret;
        }
    }
}
