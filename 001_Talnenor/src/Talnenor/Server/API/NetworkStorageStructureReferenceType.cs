/*
 * Two enums classify storage structure references and root directories, each reserving zero for
 * None or Unknown.
 */
namespace Talnenor.Server.API
{
    public enum NetworkStorageStructureReferenceType
    {
        None = 0,
        Category,
        Document,
        Workspace,
        Folder,
    }

    public enum NetworkStorageStructureRootDirectory
    {
        Unknown = 0,
        Users,
        Folders,
        Workspaces,
    }
}
