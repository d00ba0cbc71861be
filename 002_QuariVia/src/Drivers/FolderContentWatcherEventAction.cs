/*
 * Kinds of folder content change, with Undefined as the default zero value.
 */
namespace QuariVia.Drivers
{
    public enum FolderContentWatcherEventAction
    {
        Undefined,
        Added,
        Removed,
        Changed
    }
}
