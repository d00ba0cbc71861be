/*
 * Holds suspension flags for eight named services in one static, case-insensitive dictionary,
 * keyed by each property's own name. Every property getter and setter goes through GetSetting and
 * SetSetting, and SuspendAll and ResumeAll simply write all eight flags. A flag that was never set
 * reads as false. While ServiceFactory.DisableFactory is true, every flag reads as true whatever
 * was stored.
 */
using System;
using System.Collections.Generic;
using GardaRia.Web.Services.Client;

namespace Talnenor.Server.Client
{
    public static class ServicesNeutralizer
    {
        /// <summary>
        /// Key is the property name and a true value means suspended. Because the class is static,
        /// one dictionary is shared by every caller.
        /// </summary>
        private static readonly Dictionary<string, bool> items;

        static ServicesNeutralizer()
        {
            // Keys compare ignoring case under the current culture, so "suspendtagsservice" and
            // "SuspendTagsService" share one entry.
            items = new Dictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Returns true for an empty name or when the factory is disabled, so both cases read as
        /// suspended. A name that was never written reads as false.
        /// </summary>
        private static bool GetSetting(string Name)
        {
            if (String.IsNullOrEmpty(Name) || ServiceFactory.DisableFactory)
                return true;
            bool result;
            return items.TryGetValue(Name, out result) ? result : false;
        }

        /// <summary>
        /// Removing an existing key before Add turns Add into an overwrite; without the Remove, a
        /// second write for the same name would throw. Empty names are ignored.
        /// </summary>
        private static void SetSetting(string Name, bool value)
        {
            if (String.IsNullOrEmpty(Name)) return;
            if (items.ContainsKey(Name))
                items.Remove(Name);
            items.Add(Name, value);
        }

        public static void SuspendAll()
        {
            SuspendExchangeService = true;
            SuspendDocumentsService = true;
            SuspendDocumentsMonitorService = true;
            SuspendTagsService = true;
            SuspendNotificationsService = true;
            SuspendConversationsService = true;
            SuspendSignupService = true;
            SuspendConfigurationsService = true;
        }

        /// <summary>
        /// Stores false for all eight flags. The order of writes differs from SuspendAll, but no
        /// flag depends on another.
        /// </summary>
        public static void ResumeAll()
        {
            SuspendTagsService = false;
            SuspendExchangeService = false;
            SuspendDocumentsService = false;
            SuspendDocumentsMonitorService = false;
            SuspendNotificationsService = false;
            SuspendConversationsService = false;
            SuspendSignupService = false;
            SuspendConfigurationsService = false;
        }

        /// <summary>
        /// Getter and setter must use the same key string; a typo in either would read or write a
        /// separate entry.
        /// </summary>
        public static bool SuspendExchangeService
        {
            get
            {
                return GetSetting("SuspendExchangeService");
            }
            set
            {
                SetSetting("SuspendExchangeService", value);
            }
        }

        public static bool SuspendDocumentsService
        {
            get
            {
                return GetSetting("SuspendDocumentsService");
            }
            set
            {
                SetSetting("SuspendDocumentsService", value);
            }
        }

        public static bool SuspendDocumentsMonitorService
        {
            get
            {
                return GetSetting("SuspendDocumentsMonitorService");
            }
            set
            {
                SetSetting("SuspendDocumentsMonitorService", value);
            }
        }

        public static bool SuspendTagsService
        {
            get
            {
                return GetSetting("SuspendTagsService");
            }
            set
            {
                SetSetting("SuspendTagsService", value);
            }
        }

        public static bool SuspendNotificationsService
        {
            get
            {
                return GetSetting("SuspendNotificationsService");
            }
            set
            {
                SetSetting("SuspendNotificationsService", value);
            }
        }

        public static bool SuspendConversationsService
        {
            get
            {
                return GetSetting("SuspendConversationsService");
            }
            set
            {
                SetSetting("SuspendConversationsService", value);
            }
        }

        public static bool SuspendConfigurationsService
        {
            get
            {
                return GetSetting("SuspendConfigurationsService");
            }
            set
            {
                SetSetting("SuspendConfigurationsService", value);
            }
        }

        public static bool SuspendSignupService
        {
            get
            {
                return GetSetting("SuspendSignupService");
            }
            set
            {
                SetSetting("SuspendSignupService", value);
            }
        }
    }
}
