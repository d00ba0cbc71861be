/*
 * Wraps one data item together with its ID and an optional collection of child items. The ID is
 * copied from the item once, in the constructor, so replacing DataItem later leaves ID unchanged.
 * SubItems stays null unless the two-argument constructor is used.
 */
using QuariVia.Data;

namespace AlriTia.Controls.Complex.ActionsItems
{
    public class DataContentItem<T>: IDataContentItem<T>
        where T : IBaseData
    {

        IDataContentItemsCollection<T> subItems;

        public DataContentItem(T item, IDataContentItemsCollection<T> subItems): this(item)
        {
            this.subItems = subItems;
        }
       
        public DataContentItem(T item)
        {
            this.DataItem = item;
            this.ID = item.ID;
        }

        public long ID
        {
            get;
            set;
        }

        public T DataItem
        {
            get;
            set;
        }

        public IDataContentItemsCollection<T> SubItems
        {
            get
            {
                return subItems;
            }
        }
    }
}
