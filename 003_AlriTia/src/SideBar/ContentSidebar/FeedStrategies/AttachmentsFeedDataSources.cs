/*
 * Supplies attachment items for a content sidebar feed. LoadData fetches a DataTable of
 * attachments for an element and hands it to a collection that turns each row into an
 * AttachmentConversationItem. When a DataProvider exists, AllThread chooses between its
 * thread-wide query and its no-thread query. Without a provider, the Explore singleton's no-thread
 * query is used whatever the flag says.
 */
using System;
using System.Data;
using AlriTia.Controls.Complex.ActionsItems;
using QuariVia.Assistants;
using QuariVia.Data;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    public class AttachmentsFeedDataSources : CustomDataSources<AttachmentConversationItem>
    {
        public AttachmentsFeedDataSources()
        {
            items = new AttachmentsFeedItemsCollection();
        }

        public override void LoadData(IData element)
        {
            LoadData(element, false);
        }

        private class AttachmentsFeedItemsCollection : DataContentItemsCollection<AttachmentConversationItem>
        {
            protected override DataContentItem<AttachmentConversationItem> GenerateItem(long ID, DataRow row)
            {
                return new DataContentItem<AttachmentConversationItem>(new AttachmentConversationItem(row));
            }
        }

        private bool _allThread;
        public bool AllThread
        {
            get => _allThread;
            set => _allThread = value;
        }

        public override void LoadData(IData element, bool reload)
        {
            if (element == null) throw new ArgumentNullException("element");
            // A repeat call for the same instance with a table already loaded returns early.
            // Changing AllThread alone therefore does not refetch unless reload is true.
            if (!reload && items.Table != null && ReferenceEquals(CurrentElement, element)) return;

            CurrentElement = element;
            DataTable attachmentsTable;
            if (DataProvider != null)
            {
                if (AllThread)
                    attachmentsTable = DataProvider.GetOutlookItemAttachements(element.ID);
                else
                {
                    attachmentsTable = DataProvider.GetOutlookItemAttachementsNoThread(element.ID);
                }
            }
            else
            {
                attachmentsTable = Explore.Instance.GetOutlookItemAttachementsNoThread(element.ID);
            }
            items.Table = attachmentsTable;
            // The filter is rebuilt after the new table is assigned, so it applies to the fresh
            // rows.
            items.Filter = BuildFilter();
        }
    }
}
