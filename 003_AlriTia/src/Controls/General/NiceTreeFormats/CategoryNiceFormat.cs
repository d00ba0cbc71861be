/*
 * Describes how category records appear as rows in the tree control: the caption is the row text,
 * the ID is the unique key, every row is 20 pixels high and no custom paint handler is supplied.
 * One shared instance is reached through Instance.
 */
using QuariVia.Data;
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Proxies;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class CategoryNiceFormat : INiceTreeItemFormat<CategoryClass>
    {
        static CategoryNiceFormat instance;
        #region INiceTreeItemFormat<CategoryClass> Members

        public bool IsJIT
        {
            get
            {
                return true;
            }
        }
        public string GetText(CategoryClass tag)
        {
            return tag.Caption;
        }

        public long UniqueID(CategoryClass item)
        {
            return item.ID;
        }

        public System.Windows.Forms.PaintEventHandler GetPaintHandler(CategoryClass item)
        {
            // Null means no custom painting for any category row.
            return null;
        }

        public int GetHeight(CategoryClass Item)
        {
            return 20;
        }

        #endregion
        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private CategoryNiceFormat()
        {
        }

        public static CategoryNiceFormat Instance
        {
            get
            {
                if (instance == null)
                    instance = new CategoryNiceFormat();
                return instance;
            }
        }
    }
}
