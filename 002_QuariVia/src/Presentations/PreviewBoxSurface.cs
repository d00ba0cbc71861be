/*
 * Places a preview box can appear, with Custom as the zero default.
 */
namespace QuariVia.Presentations
{
    /// <summary>
    /// Preview surface
    /// </summary>
    public enum PreviewBoxSurface
    {
        Custom = 0,
        Sidebar = 1,
        Wall = 2,
        Preview = 3
    }
}
