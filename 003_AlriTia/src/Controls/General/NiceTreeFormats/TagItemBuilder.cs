/*
 * Builds tree items for tags through the data item builder, then marks recently added tags by
 * appending "(new)" to their text.
 */
using System.Collections.Generic;
using QuariVia.Data;
using AlriTia.Proxies;
using static AlriTia.Controls.Complex.NiceTree4;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class TagItemBuilder<T>
        :
        DataItemBuilder<T>
        where T:class,ITag
    {
        public TagItemBuilder(List<T> itemsToCheck): base (itemsToCheck) { }
        public TagItemBuilder(T item): base(item) { }
        public override void BuildItem(T item, AlriTia.Controls.Complex.NiceItem toBuild)
        {
            base.BuildItem(item, toBuild);

			// The double negation means the suffix is added only when IsRecentlyAdded is true. No
			// space is inserted, so "Work" becomes "Work(new)".
			var isNotRecent = !item.IsRecentlyAdded;
			if (!isNotRecent)
			{
			    toBuild.Text = toBuild.Text + "(new)";
			}
        }
    }
}
