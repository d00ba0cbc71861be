using QuariVia.Data.Visiting;

namespace QuariVia.Widgets
{
    /// <summary>
    /// Widget Visitor Host
    /// </summary>
    public interface IWidgetVisitorHost
    {
        /// <summary>
        /// Visits the visitor object.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        void Visit(IWidgetsVisitorManager visitor);
    }
}
