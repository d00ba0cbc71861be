/*
 * Supplies TaskConversationItem entries to a sidebar feed from a task table. LoadData records the
 * element and, when a DataProvider is set, loads the table from DataProvider.Tasks(). It then
 * reapplies the filter from BuildFilter. The nested collection wraps each table row as an item.
 */
using System;
using QuariVia.Data;
using AlriTia.Controls.Complex.ActionsItems;
namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    public class TasksFeedDataSources : CustomDataSources<TaskConversationItem>
    {
        public TasksFeedDataSources()
        {
            items = new TasksFeedItemsCollection();
        }

        public override void LoadData(IData element)
        {
            LoadData(element, false);
        }

        public override void LoadData(IData element, bool reload)
        {
            if (element == null) throw  new ArgumentNullException("element");
            // Returns early only when not forced, a table is already loaded and the same element
            // instance is current. The check uses reference identity, so a distinct but equal
            // element still reloads.
            if (!reload && items.Table!=null && ReferenceEquals(CurrentElement,element)) return;
            CurrentElement = element;
            // With no DataProvider, the existing table is kept and only the filter is rebuilt.
            if(DataProvider!=null)
            {
                items.Table = DataProvider.Tasks();
            }
            items.Filter = BuildFilter();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (items != null) items.Dispose();
        }

        private class TasksFeedItemsCollection : DataContentItemsCollection<TaskConversationItem>
        {
            /// <summary>
            /// Each row becomes a TaskConversationItem built from that row and wrapped in a
            /// DataContentItem.
            /// </summary>
            protected override DataContentItem<TaskConversationItem> GenerateItem(long ID, System.Data.DataRow row)
            {
                TaskConversationItem data = new TaskConversationItem(row);
                return new DataContentItem<TaskConversationItem>(data);
            }
        }
    }
}
