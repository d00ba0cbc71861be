using System;
using System.IO;

namespace Talnenor.Server.Client.Exchange
{
    /// <summary>
    /// Process-wide notifications raised by the synchronisation engine.
    /// </summary>
    public static class ExchangeEvents
    {
        public static event EventHandler BeforeSynchronize;
        public static event EventHandler AfterSynchronize;
        public static event EventHandler BeforeSynchronizeLinks;
        public static event EventHandler BeforeSynchronizeResources;
        public static event EventHandler<ItemSynchronizeEventArgs> BeforeSynchronizeServerItem;
        public static event EventHandler<ItemSynchronizeEventArgs> BeforeSynchronizeClientItem;
        public static event EventHandler<ItemSynchronizeEventArgs> AfterSynchronizeClientItem;
        public static event EventHandler<BeforeNewClientItemSynchronizeEventArgs> BeforeNewClientItemSynchronize;
        public static event EventHandler<ObjectSynchronizedEventArgs> ObjectSynchronizing;
        public static event EventHandler<ObjectSynchronizedEventArgs> ObjectSynchronized;
        public static event EventHandler<SynchronizeProgressEventArgs> SynchronizeProgress;
        public static event EventHandler<TagEventArgs> TagContentItem;
        public static event EventHandler<TagEventArgs> UntagContentItem;
        public static event EventHandler<ValidateItemEventArgs> ValidateItem;
        public static event EventHandler<LocationQueryEventArgs> LocationQuery;
        public static event EventHandler<InsertCollaborationItemEventArgs> InsertCollaborationItem;
        public static event ErrorEventHandler Error;

        private static bool Raise<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler == null) return false;
            handler(sender, e);
            return true;
        }

        private static void Raise(EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null) handler(sender, e);
        }

        internal static void OnBeforeSynchronize(object sender, EventArgs e) { Raise(BeforeSynchronize, sender, e); }
        internal static void OnAfterSynchronize(object sender, EventArgs e) { Raise(AfterSynchronize, sender, e); }
        internal static void OnBeforeSynchronizeLinks(object sender, EventArgs e) { Raise(BeforeSynchronizeLinks, sender, e); }
        internal static void OnBeforeSynchronizeResources(object sender, EventArgs e) { Raise(BeforeSynchronizeResources, sender, e); }
        internal static void OnBeforeSynchronizeServerItem(object sender, ItemSynchronizeEventArgs e) { Raise(BeforeSynchronizeServerItem, sender, e); }
        internal static void OnBeforeSynchronizeClientItem(object sender, ItemSynchronizeEventArgs e) { Raise(BeforeSynchronizeClientItem, sender, e); }
        internal static void OnAfterSynchronizeClientItem(object sender, ItemSynchronizeEventArgs e) { Raise(AfterSynchronizeClientItem, sender, e); }
        internal static void OnBeforeNewClientItemSynchronize(object sender, BeforeNewClientItemSynchronizeEventArgs e) { Raise(BeforeNewClientItemSynchronize, sender, e); }
        internal static void OnObjectSynchronizing(object sender, ObjectSynchronizedEventArgs e) { Raise(ObjectSynchronizing, sender, e); }
        internal static void OnObjectSynchronized(object sender, ObjectSynchronizedEventArgs e) { Raise(ObjectSynchronized, sender, e); }
        internal static void OnSynchronizeProgress(object sender, SynchronizeProgressEventArgs e) { Raise(SynchronizeProgress, sender, e); }
        internal static void OnTagContentItem(object sender, TagEventArgs e) { Raise(TagContentItem, sender, e); }
        internal static void OnUntagContentItem(object sender, TagEventArgs e) { Raise(UntagContentItem, sender, e); }
        internal static void OnInsertCollaborationItem(object sender, InsertCollaborationItemEventArgs e) { Raise(InsertCollaborationItem, sender, e); }

        /// <summary>
        /// False when nobody handles the query, so the caller falls back to its own answer.
        /// </summary>
        internal static bool OnValidateItem(object sender, ValidateItemEventArgs e) { return Raise(ValidateItem, sender, e); }
        internal static bool OnLocationQuery(object sender, LocationQueryEventArgs e) { return Raise(LocationQuery, sender, e); }

        internal static void OnError(object sender, ErrorEventArgs e)
        {
            ErrorEventHandler handler = Error;
            if (handler != null) handler(sender, e);
        }
    }
}
