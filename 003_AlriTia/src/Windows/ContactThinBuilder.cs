using System.Collections.Generic;
using AlriTia.Auxilliary;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Proxies;
using QuariVia.Data;

namespace AlriTia.Windows
{
    /// <summary>
    /// Строитель конкретного класса контакта.
    /// </summary>
    [NoNeedForUIFacade]
    class ContactThinBuilder : NiceItemWithPreCheckExternalBuilder<IThinContact, Controls.Complex.NiceItem>
    {
        /// <summary>
        /// Создание для построения и предварительной проверки (метод
        /// PreCheckItem).
        /// </summary>
        /// <param name="format"></param>
        /// <param name="itemsToCheck"></param>
        public ContactThinBuilder(INiceTreeItemFormat<IThinContact> format, List<IThinContact> itemsToCheck) :
            base(format,itemsToCheck)
        {
        }
        /// <summary>
        /// Создание для построения и предварительной проверки (метод
        /// PreCheckItem) единичного элемента.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="item"></param>
        public ContactThinBuilder(INiceTreeItemFormat<IThinContact> format, IThinContact item) :
            base(format,item)
        {          
        } 
        /// <summary>
        /// Вносит основные данные контакта внутрь обобщенного типа.
        /// </summary>
        /// <param name="item">элемент из которого будут браться данные.</param>
        /// <param name="toBuild">обобщенный тип для внесения данных.</param>
        public override void BuildItem(IThinContact item, Controls.Complex.NiceItem toBuild)
        {
            //Тип данных контакт!

            base.BuildItem(item, toBuild);

            // Runs after base.BuildItem, so the icon set here wins over any icon the base set. The
            // icon comes from the shared icon library by the contact's IconID.
            toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);

            // Thin contact items always show the selection frame.
            toBuild.ShowSelectionRect = true;

            // The item's search string is the thin contact's SearchText.
            toBuild.SearchString = item.SearchText;
        }
    }
}
