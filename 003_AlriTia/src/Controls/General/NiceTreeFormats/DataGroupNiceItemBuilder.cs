/*
 * Fills check-group tree items from data objects, adding an icon, a selection rectangle and search
 * text on top of the base builder's work. The shared instance is built with the parameterless
 * constructor, which passes default(T) (null) as the item to check. The other constructor passes a
 * list of items to check.
 */
using System.Collections.Generic;
using QuariVia.Data;
using AlriTia.Proxies;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Controls.Complex;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class DataGroupNiceItemBuilder<T>
        :
        NiceItemWithPreCheckExternalBuilder<T, NiceItemCheckGroup>
        where T : class, IData
    {

        /// <summary>
        /// Backing field for Instance, created on first access and kept from then on.
        /// </summary>
        private static DataGroupNiceItemBuilder<T> instance;

        public DataGroupNiceItemBuilder():base(ElementDataNiceFormat<T>.Instance, default(T))
        {}
        public DataGroupNiceItemBuilder(List<T> itemsToCheck) : base(ElementDataNiceFormat<T>.Instance, itemsToCheck)
        { }

        public static DataGroupNiceItemBuilder<T> Instance
        {
            get
            {
                if (instance == null)
                    instance = new DataGroupNiceItemBuilder<T>();

                return instance;
            }
        }

        public override void BuildItem(T item,NiceItemCheckGroup toBuild)
        {
            // The base builder runs first, so the icon, selection rectangle and search text set
            // below override anything it assigned to the same properties.
            base.BuildItem(item, toBuild);
            
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            toBuild.ShowSelectionRect = true;
            toBuild.SearchString = item.SearchText;
        }
    }
}
