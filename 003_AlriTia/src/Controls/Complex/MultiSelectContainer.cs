using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlriTia.Controls.Complex
{
    /// <summary>
    /// The selection of a list of items. A plain click selects only the clicked item; with
    /// IsMultiSelect, a Ctrl-click (or any click when OnlyClickForMultiSelect is set) toggles the
    /// item in the selection. The kind string names the sort of items selected: a selection holds
    /// one kind at a time, so selecting another kind starts a new selection.
    /// ItemAdded/ItemRemoved report each change unless HoldEvents is set.
    /// </summary>
    internal class MultiSelectContainer<T> : IDisposable where T : class
    {
        private readonly List<T> items = new List<T>();
        private string kind;

        public event Action<T> ItemAdded;
        public event Action<T> ItemRemoved;

        public bool IsMultiSelect { get; set; }
        public bool DeselectOnItemClick { get; set; }
        public bool OnlyClickForMultiSelect { get; set; }
        public bool HoldEvents { get; set; }

        /// <summary>
        /// A copy of the selected items, in selection order.
        /// </summary>
        public List<T> ListOfItems
        {
            get { return new List<T>(items); }
        }

        public bool CanSelectItemClicked(T item, string itemKind)
        {
            return item != null;
        }

        public void ItemClicked(T item)
        {
            ItemClicked(item, null);
        }

        public void ItemClicked(T item, string itemKind)
        {
            if (item == null)
            {
                ClearSelection();
                return;
            }
            bool toggle = IsMultiSelect && itemKind == kind
                && (OnlyClickForMultiSelect || (Control.ModifierKeys & Keys.Control) == Keys.Control);
            if (toggle)
            {
                if (items.Contains(item))
                    RemoveSelection(item);
                else
                    Add(item, itemKind);
            }
            else if (items.Count == 1 && items[0] == item)
            {
                if (DeselectOnItemClick)
                    RemoveSelection(item);
            }
            else
                SelectNew(item, itemKind);
        }

        /// <summary>
        /// Adds the item to the selection (replacing it when multi-selection is off or the kind
        /// differs).
        /// </summary>
        public void TrySelect(T item, string itemKind)
        {
            if (item == null || items.Contains(item))
                return;
            if (!IsMultiSelect || itemKind != kind)
                SelectNew(item, itemKind);
            else
                Add(item, itemKind);
        }

        public void SelectNew(T item, string itemKind)
        {
            foreach (T selected in ListOfItems)
                if (selected != item)
                    RemoveSelection(selected);
            if (item != null && !items.Contains(item))
                Add(item, itemKind);
            kind = itemKind;
        }

        public void RemoveSelection(T item)
        {
            if (!items.Remove(item))
                return;
            if (!HoldEvents && ItemRemoved != null)
                ItemRemoved(item);
        }

        public void ClearSelection()
        {
            foreach (T selected in ListOfItems)
                RemoveSelection(selected);
        }

        private void Add(T item, string itemKind)
        {
            kind = itemKind;
            items.Add(item);
            if (!HoldEvents && ItemAdded != null)
                ItemAdded(item);
        }

        public void Dispose()
        {
            items.Clear();
            ItemAdded = null;
            ItemRemoved = null;
        }
    }
}
