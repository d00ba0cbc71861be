/*
 * Fills tree items from IData objects. The base builder gets the shared ElementDataNiceFormat
 * instance and either a list of items to check or a single item, and does the common work.
 * BuildItem then adds each item's search text and icon.
 */
using System.Drawing;
using QuariVia.Outlook;
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Proxies;
using AlriTia.SimpleControls.Buttons;
using QuariVia.Data;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class DataItemBuilder<T> : NiceItemWithPreCheckExternalBuilder<T, NiceItem> where T : class, IData
    {
        public DataItemBuilder(System.Collections.Generic.List<T> itemsToCheck) : base(ElementDataNiceFormat<T>.Instance, itemsToCheck)
        {
        }

        public DataItemBuilder(T item) : base(ElementDataNiceFormat<T>.Instance, item)
        {
        }

        public override void BuildItem(T item, NiceItem toBuild)
        {
            // The base runs first, so whatever it puts in SearchString or Icon is replaced by the
            // two values set below.
            base.BuildItem(item, toBuild);

            toBuild.SearchString = item.SearchText;

            // The icon is looked up by the item's IconID in the shared icon library.
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
        }
    }
}
