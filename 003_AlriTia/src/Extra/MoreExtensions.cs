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
        /// Fills the combo box with one TItem entry per object (the entry type sets its caption).
        /// </summary>
        public static void LoadList<T, TItem>(this ComboBox comboBox, List<T> list) where TItem : ListItem<T>, new()
        {
            comboBox.Items.AddRange(list.ConvertAll(obj => (object)new TItem { Obj = obj }).ToArray());
        }

        /// <summary>
        /// Adds one entry per element, showing its caption; the element is the entry's Tag.
        /// </summary>
        public static void LoadList<T>(this ListView listView, List<T> list) where T : IBaseData
        {
            listView.Items.AddRange(list.ConvertAll(obj => new ListViewItem(obj.Caption) { Tag = obj }).ToArray());
        }

        /// <summary>
        /// Adds one entry per element, shown by its caption.
        /// </summary>
        public static void LoadList<T>(this ListBox listBox, List<T> list) where T : IBaseData
        {
            listBox.DisplayMember = "Caption";
            listBox.Items.AddRange(list.ConvertAll(obj => (object)obj).ToArray());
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
        /// Index of the first entry whose object matches: equals(entry's tag, tag). -1 if none.
        /// </summary>
        public static int IndexOf(this ComboBox comboBox, ITag tag, Func<ITag, ITag, bool> equals)
        {
            return IndexOfObj(comboBox, tag, equals);
        }

        public static int IndexOf(this ComboBox comboBox, CategoryClass category, Func<CategoryClass, CategoryClass, bool> equals)
        {
            return IndexOfObj(comboBox, category, equals);
        }

        private static int IndexOfObj<T>(ComboBox comboBox, T tag, Func<T, T, bool> equals)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                var item = comboBox.Items[i] as ListItem<T>;
                if (item != null && equals(item.Obj, tag))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// DialogsAssistant.WrapControlFloat as an extension: the control in a floating window at
        /// the location.
        /// </summary>
        public static AlriTia.Windows.Abstracts.FlatWindow WrapControlFloat<T>(this T control, System.Drawing.Point location)
            where T : Control, AlriTia.Controls.Tagging.IDialogPaneProxy
        {
            return AlriTia.Windows.DialogsAssistant.WrapControlFloat(control, location);
        }

        /// <summary>
        /// Width the tag labels take side by side on a strip: their widths and horizontal margins.
        /// </summary>
        public static int CalcInnerWidth(this AlriTia.Controls.Complex.Tags.ToolStripTagControl[] items)
        {
            int width = 0;
            foreach (var item in items)
                width += item.Width + item.Margin.Horizontal;
            return width;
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
