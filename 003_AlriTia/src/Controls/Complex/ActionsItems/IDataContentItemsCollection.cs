/*
 * Declares a disposable, filterable collection of items wrapping IBaseData values, which can be
 * refreshed and read by position or by a long ID.
 */
using System;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Data.Abstracts;

namespace AlriTia.Controls.Complex.ActionsItems
{
    public interface IDataContentItemsCollection<T>: IDisposable where T: IBaseData
    {
        bool Refresh();
        string Filter { get; set; }
        int IndexOf(long ID);
        IDataContentItem<T> GetItem(long ID);
        IDataContentItem<T> this[int index] { get;}
        int Count { get; }
    }

}
