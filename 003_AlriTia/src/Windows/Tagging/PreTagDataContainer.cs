using QuariVia.Data;

namespace AlriTia.Windows.Tagging
{
    /// <summary>
    /// A tag being prepared in the UI (not stored yet): the dialogs fill it, then create it.
    /// </summary>
    public class PreTagDataContainer : TagClass
    {
    }

    /// <summary>
    /// A contact being prepared in the UI (not stored yet).
    /// </summary>
    public class PreContactDataContainer : ContactClass
    {
    }
}
