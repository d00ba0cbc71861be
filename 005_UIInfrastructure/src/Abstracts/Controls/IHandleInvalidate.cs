/*
 * Contract offering two invalidation calls: a plain one and a double-buffered one.
 */
namespace UIInfrastructure.Abstracts.Controls
{
    public interface IHandleInvalidate
    {
        void Invalidate();
        void InvalidateDoubleBuffered();
    }
}
