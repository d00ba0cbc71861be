/*
 * Fills check-group tree items from category records. The base builder is given
 * CategoryNiceFormat's shared instance, and this class then adds the category's icon, a selection
 * rectangle and its search text.
 */
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using QuariVia.Data;
using AlriTia.Proxies;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class CategoryNiceItemBuilder : NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup>
    {
        static CategoryNiceItemBuilder instance;
        public CategoryNiceItemBuilder()
            : base(CategoryNiceFormat.Instance)
        {
        }

        public static CategoryNiceItemBuilder Instance
        {
            get
            {
                if (instance == null)
                    instance = new CategoryNiceItemBuilder();
                return instance;
            }
        }
        public override void BuildItem(CategoryClass item, NiceItemCheckGroup toBuild)
        {
            // The base build runs first, and the category-specific properties are assigned after
            // it.
            base.BuildItem(item, toBuild);

            // The icon is looked up by the category's IconID in the shared icon library.
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            toBuild.ShowSelectionRect = true;

            toBuild.SearchString = item.SearchText;
        }
    }
}
