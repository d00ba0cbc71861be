/*
 * Widget kinds with explicit, non-contiguous values; 2, 4 and 5 are unassigned.
 */
namespace QuariVia.Widgets
{
    /// <summary>
    /// Widget Types Enumuration
    /// </summary>
    public enum WidgetTypeENUM
    {
        Communication = 1,
        Contacts = 3,
        Documents = 6,
        RelatedTags = 7,
        Preview = 8,
        Workspaces = 9
    }
}
