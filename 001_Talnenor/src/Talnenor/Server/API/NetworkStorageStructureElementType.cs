/*
 * Enumerates kinds of network storage structure elements, with zero as Unknown.
 */
namespace Talnenor.Server.API
{
    public enum NetworkStorageStructureElementType
    {
        Unknown = 0,
        RootDirectory = 1,
        Folder = 2,
        File = 3,
        Shortcut = 4,
    }
}
