/*
 * Builds a category item shown as a child. The base category build runs first, and then the item
 * is indented further and shown without a check box.
 */
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    /// <summary>
    /// Builds items as children
    /// </summary>
    internal class ChildCategoryNiceItemBuilder : CategoryNiceItemBuilder
    {
        #region Public Methods and Operators

        [Updated("Jordan","15/1/2013")]
        public override void BuildItem(CategoryClass item, NiceItemCheckGroup toBuild)
        {
           base.BuildItem(item,toBuild);

            // This adds to the indent that the base build just set, so it has to run after
            // base.BuildItem.
            toBuild.Indent += 4;
            toBuild.IsCheckItem = false;
            toBuild.CheckRectangleSavePlace = true;
        }

        #endregion
    }
}
