using System;
using System.Collections.Generic;
using System.Linq;
using QuariVia.Data;
using QuariVia.Drivers;
using QuariVia.Outlook;
using Talnenor.Server.Client.Exchange;
using Talnenor.Server.Client.Helpers;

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

        /// <summary>
        /// The product's side of the server client's synchronisation (011 ExchangeEvents), on the local store: which
        /// items may be sent (live rows; a deleted row is still listed, so its deletion goes), tagging and untagging by
        /// the links that come down, the file of a document, new collaboration items; and the ids of the rows the engine
        /// creates.
        /// </summary>
        internal static void Attach()
        {
            ExchangeEvents.ValidateItem += (s, e) => e.Invalid = DataEngine.Instance.ExecuteScalar<long>("SELECT COUNT(*) FROM " + FieldMapping.Instance(e.Table).Table +
                " WHERE id = @id AND (@listed = 1 OR deleted IS NULL OR deleted = 0)", new Dictionary<string, object> { { "@id", e.ID }, { "@listed", e.Prepare } }) == 0;
            ExchangeEvents.TagContentItem += (s, e) => e.Handled = Tagging.Instance.Tag(e.ObjectID, e.ItemID, e.TagID) && FromServer(e);
            ExchangeEvents.UntagContentItem += (s, e) => e.Handled = Tagging.Instance.UnTag(e.ObjectID, e.ItemID, Tagging.Instance.GetTag(e.TagID)) && FromServer(e);
            ExchangeEvents.LocationQuery += (s, e) => { var document = ElementsFactory.Instance.GenerateDocument(e.ID); if (document != null) e.Location = document.Path; };
            ExchangeEvents.InsertCollaborationItem += (s, e) => LocalDriversEngine.Instance.CreateCollaborationSpace(e.Url, e.ID, e.Type);
            Talnenor.Server.Client.General.NewID = DataEngine.Instance.GenerateID;
        }

        /// <summary>The link came from the server, so it is not sent back (Tagging marks it as a local change).</summary>
        private static bool FromServer(TagEventArgs e)
        {
            return DataEngine.Instance.ExecuteSQL("UPDATE links SET synched = 1 WHERE from_item_id = @item AND to_item_id = @tag",
                new Dictionary<string, object> { { "@item", e.ItemID }, { "@tag", e.TagID } });
        }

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
