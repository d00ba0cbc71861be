/*
 * Read-only view of a wrapped data item: its ID, the item itself and its child items.
 */
using QuariVia.Data;

namespace AlriTia.Controls.Complex.ActionsItems
{
    public interface IDataContentItem<T> where T : IBaseData
    {
        long ID { get; }

        T DataItem { get; }

        IDataContentItemsCollection<T> SubItems { get; }

    }
}
