using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuariVia.Data;
using static AlriTia.Extra.More.Forms;

namespace AlriTia
{
    /// <summary>
    /// Extension methods of the UI (namespace AlriTia, so every AlriTia.* file sees them).
    /// </summary>
    public static class MoreExtensions
    {
        public static void LoadList<T>(this ComboBox comboBox, List<ListItem<T>> items)
        {
            comboBox.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// The object of the selected entry, or default when nothing (or another kind of entry) is
        /// selected.
        /// </summary>
        public static T GetSelectedValue<T>(this ComboBox comboBox)
        {
            var item = comboBox.SelectedItem as ListItem<T>;
            return item == null ? default(T) : item.Obj;
        }

        /// <summary>
        /// Index of the first entry whose tag matches: equals(entry's tag, tag). -1 if none.
        /// </summary>
        public static int IndexOf(this ComboBox comboBox, ITag tag, Func<ITag, ITag, bool> equals)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                var item = comboBox.Items[i] as ListItem<ITag>;
                if (item != null && equals(item.Obj, tag))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// True when the two lists differ: other counts, or an item of one without an equal in the
        /// other.
        /// </summary>
        public static bool CompareLists<T>(this List<T> list, List<T> other, Func<T, T, bool> equals)
        {
            if (list == null || other == null)
                return !ReferenceEquals(list, other);
            if (list.Count != other.Count)
                return true;
            return list.Exists(a => !other.Exists(b => equals(a, b)))
                || other.Exists(b => !list.Exists(a => equals(a, b)));
        }
    }
}
