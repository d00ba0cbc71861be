/*
 * Drop-down wrapper whose selection opens the chosen data object through a UIFacade and then
 * empties the box, with an "Explore" placeholder enabled. Instances come from OutlookWrap, which
 * sets the facade right after construction because the constructor is protected.
 */
using System;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Controls.Search.SuperSearchBox;
using QuariVia.Data;

namespace AlriTia.Controls.General
{
    [UsingUIFacade(true)]
    [UIFacadeAssigned(false)]
    public class ImperaOutlookDropDownWrapper: ImperaDropDownWrapper, IUseUIFacade
    {

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade =  facade;
        }

        public static ImperaDropDownWrapper OutlookWrap(TextBox textBox, UIFacade uiFacade)
        {
            var wrapper = new ImperaOutlookDropDownWrapper(textBox);
            wrapper.SetUIFacade(uiFacade);
            return wrapper;
        }

        protected ImperaOutlookDropDownWrapper(TextBox textBox): base(textBox)
        {
            StandByText = "Explore";
            AutoStandBy = true;
        }

        public override void FireItemSelected()
        {
            var item = dropDown.SelectedItem as DropDownObjectItem<IData>;

            // Selections that carry no IData object are ignored; otherwise the drill-down runs
            // first, then the base steps record the item and hide the list, and finally the box is
            // cleared.
            if (item == null) return;
            UIFacade.DrillDown(item.Object);
            base.FireItemSelected();
            textBox.Clear();

        }

    }
}
