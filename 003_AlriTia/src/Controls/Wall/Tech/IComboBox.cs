/*
 * A combo box over IComeToLife that exposes the WinForms item collection, selection by index or by
 * object, a change event and a settable string mark.
 */
using System;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    public interface IComboBox : IComeToLife
    {
        event EventHandler SelectedIndexChanged;

        int SelectedIndex { get; set; }
        object SelectedItem { get; set; }
        ComboBox.ObjectCollection Items { get; }
        string InternalLoadedItemsMark { get; set; }

    }
}
