/*
 * Routes shell notifications about files and folders to the local engines, keyed by a
 * CollaborationSpaces row id. ExecuteCommand handles renames and content changes first, then
 * checks that the row exists and that shell communication is not suspended before it dispatches
 * browse, remove, share, add and copy-link commands. Helpers read the space's ImperaID and
 * location from CollaborationSpaces and pass them to LocalDriversEngine, FilesManager or
 * ActionItems. One instance is created lazily and shared through Instance. The static
 * RemoveFromLiveboxEx deletes a space row together with its document or tag rows.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;
using Errors = Diagnostic.Errors;
using QuariVia.Drivers;
using pelvevio.Impera;

namespace QuariVia.Drivers
{
    public class ShellFilesManager
    {
        private static ShellFilesManager instance;

        /// <summary>
        /// The instance is created on the first read and the same object is returned on every later
        /// read.
        /// </summary>
        public static ShellFilesManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new ShellFilesManager();

                return instance;
            }
        }

        /// <summary>
        /// Maps a shell command plus a file-or-folder flag to one action. The return value tells
        /// the shell whether to activate sharing options: the share branch returns true.
        /// Exceptions, commands that match no branch, and a file browse whose lookup gives no
        /// positive id also reach the final true.
        /// </summary>
        public Boolean ExecuteCommand(ShellEventType Command, Int64 ID, Boolean fIsFile)
        {
            try
            {
                // Rename and content-change events are forwarded before the existence and
                // suspension checks below, so they are handled even while shell communication is
                // suspended.
                if (Command == ShellEventType.MoveOrRename && fIsFile == false)
                {
                    LocalDriversEngine.Instance.OnRenameFolder(ID);
                    return false;
                }
                else if (Command == ShellEventType.MoveOrRename && fIsFile == true)
                {
                    LocalDriversEngine.Instance.OnRenameFile(ID);
                    return false;
                }
                else if (Command == ShellEventType.ContentChanged && fIsFile == true)
                {
                    LocalDriversEngine.Instance.HandleDocumentChanged(ID);
                    return false;
                }
                // From here on, ID must name an existing CollaborationSpaces row; otherwise the
                // command is dropped with false.
                Int32 count = DataEngine.Instance.TableCount("CollaborationSpaces", "[id]=" + ID);

                if (count <= 0)
                {
                    Debug.WriteLine("Invalid ID", "ExecuteCommand");
                    return false;
                }

                // While the configuration flag is set, every remaining command is ignored and
                // returns false.
                if (Configuration.Instance.SuspendShellCommunicationRecieved == true)
                    return false;

                Int64 CollaborationSpaceID = ID;
                Int64 ImperaID = DataEngine.Instance.ExecuteScalar<Int64>("Select ImperaID from CollaborationSpaces where id = " + CollaborationSpaceID);

                if (Command == ShellEventType.Browse && fIsFile == false)
                {
                    Debug.WriteLine("SHELL: Browse folder");
                    Int64 WorkspaceID = DataEngine.Instance.ExecuteScalar<Int64>("Select ImperaID from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
                    // A folder browse opens a page only for a positive ImperaID; otherwise it just
                    // returns false.
                    if (WorkspaceID > 0)
                    {
                        LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(WorkspaceID);
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (Command == ShellEventType.Browse && fIsFile == true)
                {
                    Debug.WriteLine("SHELL: Browse file");
                    Int64 SpaceID = DataEngine.Instance.ExecuteScalar<Int64>("Select ImperaID from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
                    // When SpaceID is not positive, there is no return here, so control falls
                    // through to the final return true.
                    if (SpaceID > 0)
                    {
                        LocalDriversEngine.Instance.OpenDocumentShadowWorkspacePage(SpaceID);
                        return false;
                    }
                }
                else if (Command == ShellEventType.Remove && fIsFile == true)
                {
                    Debug.WriteLine("SHELL: Remove file");
                    FilesManager.Instance.OnRemoveDocument(CollaborationSpaceID);
                    // The location is read after OnRemoveDocument, and the view for that location
                    // is refreshed.
                    FilesManager.Instance.Refresh(Convert.ToString(ImperaDb.Instance.Svr32.SQlReadField("CollaborationSpaces", "location", "[id]=" + CollaborationSpaceID)));
                    return false;
                }
                else if ((Command == ShellEventType.Share1 || Command == ShellEventType.Share2) && fIsFile == true)
                {
                    Debug.WriteLine("SHELL: Share file");
                    VerifyAddFileToLiveBox(CollaborationSpaceID);
                    return true; //Return value for shell to activate sharing options "immediately"
                }
                else if (Command == ShellEventType.AddFile && fIsFile == false)
                {
                    Debug.WriteLine("SHELL: Add folder to Allavel");
                    OnAddingFolderTroughTheShell(CollaborationSpaceID);
                    return false;
                }
                else if (Command == ShellEventType.AddFile && fIsFile == true)
                {
                    Debug.WriteLine("SHELL: Add file to Allavel");
                    FilesManager.Instance.AddFileToLiveBox_Call(CollaborationSpaceID);
                    return false;
                }
                else if (Command == ShellEventType.CopyPublicLink)
                {
                    Debug.WriteLine("SHELL: Copy public link");
                    Int64 DocumentID = DataEngine.Instance.ExecuteScalar<Int64>("Select ImperaID from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
                    // VerifyDocumentShadow runs before the URL is built.
                    Int64 SpaceID = ActionItems.Instance.VerifyDocumentShadow(DocumentID);
                    // The UID lookup uses DocumentID, not the SpaceID returned by VerifyDocumentShadow.
                    String DocumentUID = DataEngine.Instance.ExecuteScalar<String>("Select UID from Documents where id = " + DocumentID + " LIMIT 1");
                    String URL = LocalDriversEngine.Instance.GetDocumentURL(DocumentUID);
                    General.Instance.CopyToClipboard(URL);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            return true;
        }

        /// <summary>
        /// A workspace has content when at least one links row points to it and is not marked
        /// deleted; a NULL Deleted value counts as not deleted.
        /// </summary>
        private Boolean HasContent(Int64 WorkspaceID)
        {
            Int64 LinkID = DataEngine.Instance.ExecuteScalar<Int64>("Select id from links where to_item_id = " + WorkspaceID + " AND (Deleted = 0 OR Deleted IS NULL) LIMIT 1");
            return (LinkID > 0);
        }

        /// <summary>
        /// Directory.GetFiles lists only the top level of Path, so files in subfolders are not
        /// visited. A missing or unreadable directory throws, and the error is reported by the
        /// catch below.
        /// </summary>
        public void RemoveFolderFiles(String Path, Int64 FolderID)
        {
            try
            {
                String[] files = System.IO.Directory.GetFiles(Path);
                foreach (String file in files)
                {
                    // Called once per file in Path, with the space whose location is that file.
                    Int64 FileSpaceID = DataEngine.Instance.ExecuteScalar<Int64>("Select id from CollaborationSpaces where location = @location LIMIT 1", new System.Collections.Generic.Dictionary<string, object> { { "@location", file } });
                    // Files with no matching space row are skipped.
                    if (FileSpaceID > 0)
                        FilesManager.Instance.OnRemoveDocument(FileSpaceID);
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Does nothing unless SpaceID is positive and all three fields come back.
        /// </summary>
        public static Boolean RemoveFromLiveboxEx(Int64 SpaceID)
        {
            Boolean ret = false;
            if (SpaceID > 0)
            {
                var DT = ImperaDb.Instance.Svr32.SQlReadFields("COLLABORATIONSPACES", "[ImperaType],[ImperaID],[Location]", "[ID]=" + SpaceID);
                                
                if (DT != null && DT.Count == 3)
                {
                    // DT holds the fields in the order requested: type, id, location.
                    Int64 ImperaType = Convert.ToInt64(DT[0]);
                    Int64 ImperaID = Convert.ToInt64(DT[1]);
                    String ROOTUID = Convert.ToString(ImperaDb.Instance.Svr32.SQlReadField("DOCUMENTS", "ROOTUID", "[ID]=" + ImperaID));
                    // ImperaType 2 is stored in TAGS; every other type is stored in DOCUMENTS.
                    String TableName = (ImperaType == 2) ? "TAGS" : "DOCUMENTS";
                    // The space row is deleted before its target rows. For example, type 1 with
                    // ROOTUID "abc" deletes every DOCUMENTS row whose ROOTUID is 'abc'. Type 2
                    // deletes the TAGS row whose ID is ImperaID, and so does a document with an
                    // empty ROOTUID.
                    ImperaDb.Instance.Svr32.SQlExecute("DELETE FROM COLLABORATIONSPACES WHERE ID=" + SpaceID);

                    //Remove all versions
                    if (ImperaType != 2 && !String.IsNullOrEmpty(ROOTUID))
                        ImperaDb.Instance.Svr32.SQlExecute("DELETE FROM DOCUMENTS WHERE [ROOTUID]='" + ROOTUID.Replace("'", "''") + "'");
                    else
                        ImperaDb.Instance.Svr32.SQlExecute("DELETE FROM " + TableName + " WHERE [ID]=" + ImperaID);
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates a shadow workspace for the space's document and then adds the file. When
        /// ShadowOf is non-zero, nothing happens at all.
        /// </summary>
        public void VerifyAddFileToLiveBox(Int64 CollaborationSpaceID)
        {
            System.Diagnostics.Debug.WriteLine("VerifyAddFileToLiveBox: " + CollaborationSpaceID);

            Int64 ImperaID = DataEngine.Instance.ExecuteScalar<Int64>("Select ImperaID from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
            Int64 ImperaShadow = DataEngine.Instance.ExecuteScalar<Int64>("Select ShadowOf from documents where id = " + ImperaID + " LIMIT 1");//Do not allow a shadow workspace to share its content
            if (ImperaShadow == 0)
            {
                Int64 _docExists = DataEngine.Instance.ExecuteScalar<Int64>("Select id from documents where id = " + ImperaID + " LIMIT 1");
                if (_docExists > 0)
                {
                    String docName = DataEngine.Instance.ExecuteScalar<String>("Select Name from documents where id = " + ImperaID + " LIMIT 1");
                    String docUID = DataEngine.Instance.ExecuteScalar<String>("Select UID from documents where id = " + ImperaID + " LIMIT 1");

                    // Passes the document id, its name and UID together with the Documents object type
                    // and the DocumentsWorkspaces category.
                    ActionItems.Instance.CreateShadowWorkspace(_docExists, (long)SystemObjects.Documents, docName, (long)SystemObjects.DocumentsWorkspaces, null, docUID);
                }

                // Runs for any non-shadow entry, even when no documents row was found and no
                // shadow workspace was created.
                FilesManager.Instance.AddFileToLiveBox_Call(CollaborationSpaceID);
            }
        }

        /// <summary>
        /// Reads the space's ImperaID and location, then hands both to LocalDriversEngine with the
        /// original space id. Nothing happens when the ImperaID is not positive.
        /// </summary>
        public void OnAddingFolderTroughTheShell(Int64 CollaborationSpaceID)
        {
            Debug.WriteLine("On Created Workspace was called #" + CollaborationSpaceID);
            try
            {
                Int64 spaceID = GetSpaceID(CollaborationSpaceID);
                if (spaceID > 0)
                {
                    String URL = GetURL(CollaborationSpaceID);
                    LocalDriversEngine.Instance.OnAddingLocalFolderToLiveDox(URL, spaceID, CollaborationSpaceID);
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Returns the space's ImperaID column, which callers treat as the linked item's id.
        /// </summary>
        private Int64 GetSpaceID(Int64 CollaborationSpaceID)
        {
            return DataEngine.Instance.ExecuteScalar<Int64>("select imperaid from collaborationspaces where id = " + CollaborationSpaceID + " LIMIT 1");
        }

        /// <summary>
        /// Returns the stored location of the space, which the callers use as a URL or as a local
        /// path.
        /// </summary>
        public String GetURL(Int64 CollaborationSpaceID)
        {
            return DataEngine.Instance.ExecuteScalar<string>("select location from collaborationspaces where id = " + CollaborationSpaceID + " LIMIT 1");
        }
    }
}
