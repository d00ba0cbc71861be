using System;
using System.IO;
using System.Reflection;
using QuariVia.Assistants;

namespace LiveBox
{
    /// <summary>
    /// Which product program this process is, from the entry assembly's name.
    /// </summary>
    public static class LiveBoxApplication
    {
        private static KnownApplications? current;

        public static KnownApplications Current
        {
            get
            {
                if (current == null)
                {
                    var entry = Assembly.GetEntryAssembly();
                    string name = entry == null ? "" : Path.GetFileNameWithoutExtension(entry.Location).ToLowerInvariant();
                    if (name == "livedoxservice" || name == "lbxworker") current = KnownApplications.LiveDoxService;
                    else if (name == "livebox" || name == "lbxtray") current = KnownApplications.LiveBoxUI;
                    else if (name.Contains("toolbox")) current = KnownApplications.LiveBoxToolbox;
                    else if (name.Contains("qatests")) current = KnownApplications.LiveBoxQATests;
                    else if (name.Contains("livedox")) current = KnownApplications.LiveDox;
                    else current = KnownApplications.Other;
                }
                return current.Value;
            }
            set { current = value; }
        }

        public static bool IsInLiveDox { get { return (Current & (KnownApplications.LiveDox | KnownApplications.LiveDoxService)) != 0; } }
        public static bool IsInAnyLiveBoxApplication { get { return (Current & KnownApplications.LiveBoxApplication) != 0; } }
        public static bool IsInToolboxApplication { get { return (Current & KnownApplications.LiveBoxToolbox) != 0; } }
    }
}
