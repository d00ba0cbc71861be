/*
 * A hover picture box that carries one wall document item and derives its tooltip text from that
 * item through the shared text resources. ResetEvents clears the item, so a reused instance drops
 * its reference.
 */
using QuariVia.Data;
using QuariVia.Presentations;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.Items
{
    internal class WallDataPictureBox : PictureBoxOver, IWallDataPictureBox, IHaveCustomTooltip
    {
        private BaseDocumentClass item;

        #region IWallDataPictureBox Members

        public BaseDocumentClass Item
        {
            get { return item; }
            set { item = value; }
        }

        #endregion

        public string Description
        {
            get { return TextsResources.Instance.GetWallDocumentItemText(Item); }
        }

        public override void ResetEvents()
        {
            Item = null;
        }

        #region IHaveCustomTooltip Members

        public string CustomToolTip
        {
            get { return Description; }
            // Assignments are discarded; the tooltip always follows Item.
            set { }
        }

        #endregion
    }
}
