/*
 * Display format for tree items that are IData objects: the caption as text, the ID as the unique
 * key and a fixed row height of 20, with no paint handler. One shared instance per item type T is
 * created on first access of Instance, and the private constructor prevents any other instances.
 */
using System.Windows.Forms;
using QuariVia.Data;
using static AlriTia.Controls.Complex.NiceTree4;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class ElementDataNiceFormat<T> : INiceTreeItemFormat<T> where T : class, IData
    {
        public const int Height = 20;
        private static INiceTreeItemFormat<T> instance;
        public bool IsJIT { get { return false; } }
        public static INiceTreeItemFormat<T> Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ElementDataNiceFormat<T>();
                }
                return instance;
            }
        }
        ElementDataNiceFormat(){ }

        public string GetText(T tag)
        {
            return tag.Caption;
        }

        public long UniqueID(T item)
        {
            return item.ID;
        }

        public PaintEventHandler GetPaintHandler(T item)
        {
            return null;
        }

        public int GetHeight(T Item)
        {
            return Height;
        }
    }
}
