using System;
using static AlriTia.Controls.Complex.NiceTree4;
using QuariVia.Data;
using AlriTia.Controls.Complex;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    /// <summary>
    /// Builds items for Categories using the composite pattern, such that different builders could be used which would provide new properties.
    /// </summary>
    internal class CategoryNiceItemCompositeBuilder : NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup>
    {
        /// <summary>
        /// The <see cref="IUseExternalBuilder{T,K}"/> builder that is used to build the item
        /// </summary>
        private readonly IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> builder;
        /// <summary>
        /// A custom action invoked after the item has been built.
        /// </summary>
        private Action<CategoryClass, NiceItemCheckGroup> _AfterBuild;

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryNiceItemCompositeBuilder"/> class.
        /// </summary>
        /// <param name="builder">
        /// The builder.
        /// </param>
        public CategoryNiceItemCompositeBuilder(IUseExternalBuilder<CategoryClass, NiceItemCheckGroup> builder)
            : base(builder.Format)
        {
            this.builder = builder;
        }

        /// <summary>
        /// Attempts to build an item from a _category
        /// </summary>
        /// <param name="item">
        /// The _category that will be represented.
        /// </param>
        /// <param name="toBuild">
        /// The <see cref="NiceItemCheckGroup"/> to build.
        /// </param>
        public override void BuildItem(CategoryClass item, NiceItemCheckGroup toBuild)
        {
            // Building is delegated entirely to the inner builder, and this class's base build
            // never runs. AfterBuild then gets the same item and sees, and may override, what the
            // inner builder set.
            this.builder.Build(item, toBuild);
            if(AfterBuild != null)
                AfterBuild(item, toBuild);
        }

        /// <summary>
        /// Gets or sets AfterBuild.
        /// </summary>
        public Action<CategoryClass, NiceItemCheckGroup> AfterBuild
        {
            get { return _AfterBuild; }
            set { _AfterBuild = value; }
        }

        /// <summary>
        /// Gets or sets the text appended after build, as held by the inner builder.
        /// </summary>
        public override Func<CategoryClass, NiceItemCheckGroup, string> AppendTextAfterBuild
        {
            // This holds no state of its own. Reads and writes go straight to the inner builder,
            // so the value is shared with everything else that uses that builder.
            get { return this.builder.AppendTextAfterBuild; }
            set { this.builder.AppendTextAfterBuild = value;
            }
        }
    }
}
