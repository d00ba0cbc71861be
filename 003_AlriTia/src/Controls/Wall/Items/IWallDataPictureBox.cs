/*
 * Internal picture box contract carrying a settable BaseDocumentClass item.
 */
using AlriTia.Controls.Wall.Tech;
using QuariVia.Data;

namespace AlriTia.Controls.Wall.Items
{
    interface IWallDataPictureBox : IPictureBox
    {
        BaseDocumentClass Item { get; set; }
    }
}
