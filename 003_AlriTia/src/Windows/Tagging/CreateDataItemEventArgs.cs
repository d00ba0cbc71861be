/*
 * Event data for a single created item plus the dialog result. It is built directly or by
 * narrowing a multi-item CreateDataItemsEventArgs to its first item. The Create<K> overloads turn
 * event args for a subtype K into args for T by casting the item.
 */
using System;
using System.Windows.Forms;
using QuariVia.Data;

namespace AlriTia.Windows.Tagging
{
    public class CreateDataItemEventArgs<T>:EventArgs where T:IData
    {
        public DialogResult DialogResult { get; set; }

        public T CreatedItem { get; set; }

        public CreateDataItemEventArgs()
        {
        }

        public CreateDataItemEventArgs(CreateDataItemsEventArgs<T> e)
        {
            this.DialogResult = e.DialogResult;
            // A null or empty CreatedItems list yields default(T), and any items after the first
            // are dropped.
            this.CreatedItem = e.CreatedItems != null && e.CreatedItems.Count > 0 ? e.CreatedItems[0] : default(T);
        }

        public static CreateDataItemEventArgs<T> Create<K>(CreateDataItemsEventArgs<K> e)
            where K:T
        {
            return new CreateDataItemEventArgs<T>
            {
                DialogResult = e.DialogResult,
                CreatedItem = e.CreatedItems != null && e.CreatedItems.Count > 0 ? (T)e.CreatedItems[0]:default(T)
            };
        }

      public static CreateDataItemEventArgs<T> Create<K>(CreateDataItemEventArgs<K> e)
            where K:T
        {
            return new CreateDataItemEventArgs<T>
            {
                DialogResult = e.DialogResult,
                CreatedItem = (T)e.CreatedItem
            };
        }



    }
}
