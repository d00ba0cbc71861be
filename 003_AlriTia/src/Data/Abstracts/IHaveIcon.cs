/*
 * Exposes a read-only icon image together with its integer icon ID.
 */
using System.Drawing;

namespace AlriTia.Data.Abstracts
{
    public interface IHaveIcon
    {
        Image Icon { get; }
        int IconID { get; }
    }
}
