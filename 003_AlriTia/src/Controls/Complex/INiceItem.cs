/*
 * Declares an item with a unique ID, a settable height, an indent and a selection flag, which
 * paints itself from paint arguments.
 */
using System.Windows.Forms;
namespace AlriTia.Controls.Complex
{
    public interface INiceItem
    {
        long UniqueID { get; }
        int Height { get; set; }
        int Indent { get; }
        void Paint(PaintEventArgs pe);
        bool Selected { get; set; }
    }
}
