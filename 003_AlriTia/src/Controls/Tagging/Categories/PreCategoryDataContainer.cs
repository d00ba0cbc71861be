/*
 * A category that takes an ID and caption and passes true and no root-folder definition to its
 * base.
 */
using QuariVia.Data;

namespace AlriTia.Controls.Tagging.Categories
{
    public class PreCategoryDataContainer : CategoryClass
    {
        public PreCategoryDataContainer(long _ID, string _Caption)
            : base(_ID, _Caption, true, RootFolderENUM._NoDefinition_)
        { }
    }
}
