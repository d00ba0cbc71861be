/*
 * Turns share targets into tree items. The base builder is given the items to pre-check, either as
 * a list or as a single item, and it lays out each item first. This builder then adds the target's
 * icon, a selection rectangle and the target's search text.
 */
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using System.Collections.Generic;
using QuariVia.Data;
using AlriTia.Proxies;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    /// <summary>
    /// Builds share targets as items with pre-check boxes, an icon and a search string.
    /// </summary>
    internal class ShareWithBuilder : NiceItemWithPreCheckExternalBuilder<IShareWith, NiceItem>
    {
        public ShareWithBuilder(INiceTreeItemFormat<IShareWith> format,
                                List<IShareWith> itemsToCheck)
            : base(format, itemsToCheck)
        {}

        public ShareWithBuilder(INiceTreeItemFormat<IShareWith> format, IShareWith item)
            : base(format, item)
        {
        }

        public override void BuildItem(IShareWith item, NiceItem toBuild)
        {
            base.BuildItem(item, toBuild);
            // The icon and the search text are read from the target itself, on every build.
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            toBuild.ShowSelectionRect = true;
            toBuild.SearchString = item.SearchText;
        }
    }
}
