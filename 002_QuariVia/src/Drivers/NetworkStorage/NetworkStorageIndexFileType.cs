/*
 * Internal classifications for network storage index entries by object kind and by file kind, each
 * starting at None = 0 with later members numbered implicitly.
 */
namespace QuariVia.Drivers.NetworkStorage
{
    #region Local Enums
    internal enum NetworkStorageIndexObjectType :int
    {
        None = 0,
        Document,
        Category,
        Workspace,
        Folder
    }

    internal enum NetworkStorageIndexFileType : int
    {
        None = 0,
        File,
        Folder,
        Shortcut,

    }
    #endregion
}
