/*
 * Event data pairing a dialog's DialogResult with the list of created items, typed to any IData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuariVia.Data;

namespace AlriTia.Windows.Tagging
{
    public class CreateDataItemsEventArgs<T> : EventArgs where T : IData
    {
        public DialogResult DialogResult { get; set; }
        public List<T> CreatedItems { get; set; }
    }
}
