/*
 * Exposes a read-only rectangle for an object's bounds.
 */
using System.Drawing;

namespace AlriTia.Controls.Wall.Abstracts
{
    public interface IHaveBounds
    {
        Rectangle Bounds { get; }
    }
}
