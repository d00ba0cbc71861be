/*
 * Returns a Control for a given pair of object ID and element ID.
 */
using System.Windows.Forms;

namespace AlriTia.Controls.Search.HyperSearch
{
    public interface IExternalActivatedControl
    {
        Control GetActivatedControl(long objectID, long elementID);
    }
}
