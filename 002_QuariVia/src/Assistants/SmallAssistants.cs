using System;
using System.Collections.Generic;
using System.Linq;
using QuariVia.Data;
using QuariVia.Outlook;

namespace QuariVia.Assistants
{
    /// <summary>Starts messages to people.</summary>
    public sealed class Sharing
    {
        public static readonly Sharing Instance = new Sharing();

        private Sharing() { }

        /// <summary>A new message to the address: in the mail client when it is connected, else mailto:.</summary>
        public void ComposeMail(string email)
        {
            if (string.IsNullOrEmpty(email)) return;
            if (OutlookRequestsGateway.Instance.FireSendEmail("", new[] { email }, new[] { email }, new[] { true }, new string[0], "", null, true, new List<long>()) == 0)
                ProcessAssistant.Instance.Start("mailto:" + email);
        }

        public void ComposeMail(long contactID)
        {
            var c = ElementsFactory.Instance.GenerateContact(contactID);
            if (c != null) ComposeMail(c.Email);
        }
    }

    /// <summary>Versions of a document (documents sharing its rootuid).</summary>
    public sealed class VersionsEngine
    {
        public static readonly VersionsEngine Instance = new VersionsEngine();

        private VersionsEngine() { }

        /// <summary>Id of the newest version (the document itself when it is the newest).</summary>
        public long GetLastVersionID(long documentID)
        {
            return Explore.Instance.GetSameVersions(documentID).DefaultIfEmpty(documentID).Max();
        }
    }

    /// <summary>Exchange of local changes with the server.</summary>
    public sealed class Exchange
    {
        public static readonly Exchange Instance = new Exchange();

        private Exchange() { }

        public ExchangeStatus Status { get; } = new ExchangeStatus();

        public sealed class ExchangeStatus
        {
            /// <summary>Marks the workspace changed so the next synchronisation sends it, and runs one.</summary>
            public void Synchronize(long workspaceID)
            {
                DataEngine.Instance.ModifyRow("tags", new Dictionary<string, object> { { "synched", 0 } }, "[id]=" + workspaceID);
                ServiceCommunication.Instance.SynchronizeCollaboration();
            }
        }
    }

    /// <summary>Options read once per use from the local settings.</summary>
    public sealed class StaticOptions
    {
        public static readonly StaticOptions Instance = new StaticOptions();

        private StaticOptions() { }

        public UIOptionsSet UIOptions { get; } = new UIOptionsSet();

        public sealed class UIOptionsSet
        {
            public UIInterfaceOptions GetUIInterfaceOptions()
            {
                int delay;
                return new UIInterfaceOptions
                {
                    QuickViewEnabled = Configuration.GetLocalSettings("QuickViewEnabled", "1") == "1",
                    QuickViewDelay = int.TryParse(Configuration.GetLocalSettings("QuickViewDelay", "800"), out delay) ? delay : 800
                };
            }
        }

        public sealed class UIInterfaceOptions
        {
            public bool QuickViewEnabled { get; set; }
            /// <summary>Milliseconds of hover before the quick view opens.</summary>
            public int QuickViewDelay { get; set; }
        }
    }
}
