using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;

namespace QuariVia.Outlook
{
    /// <summary>
    /// In-process hub of core requests between the UI parts and the host (older name
    /// TalnenorRequestsGateway). With no subscriber a Fire* call does nothing.
    /// </summary>
    public sealed class ImperaRequestsGateway
    {
        public static readonly ImperaRequestsGateway Instance = new ImperaRequestsGateway();

        private ImperaRequestsGateway() { }

        public delegate void ClearFilterDelegate();
        public delegate void ContentDelegate(long ObjectID, long ItemID);
        public delegate void ExternalElementChangedDelegate(long objectID, long itemID, bool isMultiSelect);
        public delegate void ParseDragAndDropDataDelegate(DragEventArgs e, Dictionary<long, List<long>> objectItems);
        public delegate void ItemSyncDelegate(long ID, long ObjectID, string UID);

        public event ClearFilterDelegate ClearFilter;
        public event ContentDelegate AfterDeleteContent;
        public event ContentDelegate DocumentOpened;
        public event ExternalElementChangedDelegate ExternalElementChanged;
        public event ParseDragAndDropDataDelegate ParseDragAndDropData;
        public event ItemSyncDelegate SendingItem;
        public event ItemSyncDelegate RecievedItem;

        /// <summary>Set by the UI: returns the selected items as object id → item ids.</summary>
        public Func<Dictionary<long, List<long>>> RetrieveCurrentSelectedItems { get; set; }

        public Dictionary<long, List<long>> GetCurrentSelectedItems()
        {
            var f = RetrieveCurrentSelectedItems;
            return f == null ? new Dictionary<long, List<long>>() : f();
        }

        public void FireClear() { var h = ClearFilter; if (h != null) h(); }

        public void FireAfterDeleteContent(long objectID, long itemID)
        {
            var h = AfterDeleteContent;
            if (h != null) h(objectID, itemID);
            NerveCenter.Instance.FireElementUpdated(objectID, itemID, DataUpdateType.Existence);
        }

        public void FireExternalElementChanged(long objectID, long itemID, bool isMultiSelect)
        {
            var h = ExternalElementChanged;
            if (h != null) h(objectID, itemID, isMultiSelect);
        }

        public void FireOnDocumentOpened(long documentID)
        {
            var h = DocumentOpened;
            if (h != null) h((long)SystemObjects.Documents, documentID);
        }

        /// <summary>Lets the host turn its own drag formats into object id → item ids.</summary>
        public void FireParseDragAndDropData(DragEventArgs e, out Dictionary<long, List<long>> objectItems)
        {
            objectItems = new Dictionary<long, List<long>>();
            var h = ParseDragAndDropData;
            if (h != null) h(e, objectItems);
        }

        /// <summary>The host reports an item it sent.</summary>
        public void OnSendingtItem(long id, long objectID, string uid)
        {
            var h = SendingItem;
            if (h != null) h(id, objectID, uid);
            NerveCenter.Instance.FireElementUpdated(objectID, id, DataUpdateType.Existence);
        }

        /// <summary>The host reports an item it received.</summary>
        public void OnRecievedItem(long id, long objectID, string uid)
        {
            var h = RecievedItem;
            if (h != null) h(id, objectID, uid);
            NerveCenter.Instance.FireElementUpdated(objectID, id, DataUpdateType.Existence);
        }
    }
}
