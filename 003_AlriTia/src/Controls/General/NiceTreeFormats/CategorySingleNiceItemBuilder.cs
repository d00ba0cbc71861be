using QuariVia.Data;
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Proxies;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    /// <summary>
    /// Builds an item from an existing _category
    /// </summary>
    internal class CategorySingleNiceItemBuilder : NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup>
    {
        /// <summary>
        /// The _category that's currently in use.
        /// </summary>
        public CategoryClass Category { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategorySingleNiceItemBuilder"/> class.
        /// </summary>
        /// <param name="category">
        /// The category to display in this item
        /// </param>
        public CategorySingleNiceItemBuilder(CategoryClass category)
            : base(CategoryNiceFormat.Instance)
        {
            this.Category = category;
        }

        /// <summary>
        /// The item argument is ignored; the result always shows Category. Category must be
        /// non-null before building, because its IconID and SearchText are read here.
        /// </summary>
        public override void BuildItem(CategoryClass item, NiceItemCheckGroup toBuild)
        {
            base.BuildItem(this.Category, toBuild);
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(Category.IconID);
            toBuild.ShowSelectionRect = true;
            toBuild.SearchString = Category.SearchText;
        }
    }
}
