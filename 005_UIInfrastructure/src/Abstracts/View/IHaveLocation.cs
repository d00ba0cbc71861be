/*
 * Contract for objects with a readable and settable Point location.
 */
using System.Drawing;

namespace UIInfrastructure.Abstracts.View
{
    public interface IHaveLocation
    {
        Point Location { get; set; }

    }
}
