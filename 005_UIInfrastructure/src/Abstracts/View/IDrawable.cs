/*
 * Contract for objects that paint themselves onto a supplied Graphics surface.
 */
using System.Drawing;

namespace UIInfrastructure.Abstracts.View
{
    public interface IDrawable
    {
        void Draw(Graphics graphics);
    }
}
