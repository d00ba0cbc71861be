using System;
using System.Linq;
using Microsoft.SharePoint.Client;
using System.Collections.Generic;

namespace LiveBoxSharePointDriver
{
    /// <summary>
    /// Provides functionality for LiveBoxes documents (based on DataClient)
    /// </summary>
    public class AllaVelDocumentsClientContext : AllaVelDataClientContext
    {
        #region ctors

        public AllaVelDocumentsClientContext(string webFullUrl) : base(webFullUrl) { }
        public AllaVelDocumentsClientContext(Uri webFullUrl) : base(webFullUrl) { }

        public AllaVelDocumentsClientContext(string webFullUrl, System.Net.CredentialCache credentialCache)
            : base(webFullUrl, credentialCache) { }

        public AllaVelDocumentsClientContext(Uri webFullUrl, System.Net.CredentialCache credentialCache)
            : base(webFullUrl, credentialCache) { }

        #endregion

        #region share-
        #region file functionallities

        #region upload file (shachmef)
        /// <summary>
        /// Create a new file in the specified List
        /// </summary>
        /// <param name="listTitle">The title of the list to upload the file to</param>
        /// <param name="fileName">The file name that will be used to locate the file in the list</param>
        /// <returns>a bool indicating if the ilfe was uploaded successfully</returns>
        public bool UploadFile(Web parentWeb, string listTitle, string fileName, FileCreationInformation fci, string liveboxUID)
        {
            LogInfo("UploadFile", "Begin.");
            
            try
            {
                // GetByTitle returns a proxy that is not null here, so a missing list shows up as
                // an exception from ExecuteQuery and is caught below.
                List currentList = parentWeb.Lists.GetByTitle(listTitle);
                
                if (currentList == null)
                {
                    LogWarning("UploadFile", string.Format("Could not find list '{0}'.", listTitle));
                    return false;
                }

                fci.Url = string.Format("{0}/{1}/{2}", parentWeb.ServerRelativeUrl, listTitle, fileName);

                // add the file may create the refresh list
                Microsoft.SharePoint.Client.File uploadFile = currentList.RootFolder.Files.Add(fci); 

                // update list item                             
                if (this.HasPendingRequest)
                    this.ExecuteQuery();
         
            }
            catch (Exception exc)
            {
                // Every server error is logged and turned into false, so UploadFile never throws.
                this.LogError("UploadFile", exc, true);
                return false;
            }

            LogInfo("UploadFile", "End. Success.");

            return true;
        }
        #endregion

        #region get file

        /// <summary>
        /// Returns the first file in the folder whose LiveBoxUID field equals the given value, or
        /// null when none matches.
        /// </summary>
        public Microsoft.SharePoint.Client.File GetFile(string relativePath, string liveboxUID)
        {            
            Folder folder = base.Web.GetFolderByServerRelativeUrl(relativePath);
            FileCollection Files = folder.Files;
            IQueryable<Microsoft.SharePoint.Client.File> query = from item in Files
                                                                 where (string)item.ListItemAllFields["LiveBoxUID"] == liveboxUID
                                                                 select item;
            IEnumerable<Microsoft.SharePoint.Client.File> fileCollection = base.LoadQuery(query);
            this.ExecuteQuery();
            return fileCollection.FirstOrDefault();
        }

        #endregion

        #region rename file
        public bool RenameFile(string relativePath, string fileName, string fileNewName)
        {
            
            // The file name is passed in as the LiveBoxUID to match, so the file is found by that
            // field, not by its name.
            Microsoft.SharePoint.Client.File file = this.GetFile(relativePath, fileName);

            if (file != null)
            {
                ListItem newFileItem = file.ListItemAllFields;
                newFileItem["Title"] = fileNewName;
                // Setting FileLeafRef renames the stored file itself; Title alone changes only the
                // shown title.
                newFileItem["FileLeafRef"] = fileNewName;
                newFileItem.Update();
                // update list item                             
                if (this.HasPendingRequest)
                    this.ExecuteQuery();

                return true;

            }
            else
            {
                return false;
            }
        }
        #endregion

        #region delete file
        public bool DeleteFile(string folderRelativePath, string filename)
        {
            Microsoft.SharePoint.Client.File file = this.GetFile(folderRelativePath, filename);
            
            return this.DeleteFile(file);
        }

        public bool DeleteFile(Microsoft.SharePoint.Client.File file)
        {
            // A null file counts as "not found" and no call is made to the server.
            if (file == null)
                return false;

            file.DeleteObject();
            this.ExecuteQuery();

            return true;
        }
        #endregion

        #region upload to shadow workspace

        /// <summary>
        /// uploads a document to a shadow list on the server, represented by a Workspace
        /// </summary>
        /// <param name="documentName">the name of the file (may be changed further the line on the server)</param>
        /// <param name="rootUID">document root LiveBox UID</param>
        /// <param name="liveBoxUID">document current LiveBox UID </param>
        /// <param name="fileContent">the byte[] content of the file</param>
        /// <param name="overwrite">overwrite the existing file if exists in the shadow workspace</param>
        /// <param name="shadowServerRelativeUrl">[out] url to the shadow web</param>
        /// <param name="fileUrl">[out] url to the file</param>
        /// <returns>true on success, false otherwise</returns>
        public bool UploadDocumentToShadowWorkspace(string documentName, string description, string rootUID,
            string liveBoxUID, byte[] fileContent, bool overwrite, out string shadowServerRelativeUrl, out string fileUrl)
        {
            LogInfo("UploadDocumentToShadowWorkspace", string.Format("Begin. documentName = {0} liveBoxUID = {1} " +
                "rootUID = {2}", documentName, liveBoxUID, rootUID));
            
            // Checked first so no shadow workspace is created for an upload that cannot go ahead.
            if (fileContent == null || string.IsNullOrEmpty(rootUID) || string.IsNullOrEmpty(liveBoxUID))
            {
                LogError("UploadDocumentToShadowWorkspace", "One or more of the params fileContent, rootUID or liveBoxUID is null " +
                    "or empty.");
                shadowServerRelativeUrl = null;
                fileUrl = null;
                return false;
            }

            // get the Shadow Workspace
            string shadowLiveBoxUID;
            Web shadowWeb;
            
            bool result = this.GetOrCreateShadowWorkspace(rootUID, description, out shadowLiveBoxUID, out shadowWeb);
                
            if (result)
            {
                // get the server relative url
                if (!shadowWeb.IsPropertyAvailable("ServerRelativeUrl"))
                {
                    // ServerRelativeUrl is loaded only when it is not already there, saving a
                    // round trip for a web that was already loaded.
                    this.Load(shadowWeb, obj => obj.ServerRelativeUrl);
                    this.ExecuteQuery();
                }

                shadowServerRelativeUrl = shadowWeb.ServerRelativeUrl;

                // upload the file to the workspace
                FileCreationInformation fci = new FileCreationInformation
                {
                    Content = fileContent,
                    Overwrite = overwrite
                };

                // The pending-version properties are set before the upload, so they are already on
                // the web even if the upload then fails.
                this.NotifyServerAboutPendingVersionDataInShadow(shadowWeb, documentName, liveBoxUID);

                // A mismatch is only logged; the file is still stored under the caller's
                // liveBoxUID, not the one just handed out.
                if (string.Equals(shadowLiveBoxUID, liveBoxUID) == false)
                    this.LogWarning("UploadDocumentToShadowWorkspace", "liveBoxUID is different from liveBoxUIDfromShadow");

                result = this.UploadFile(shadowWeb, LBSPProtocol.ListTitles.SharedDocuments, documentName, fci, liveBoxUID);
                
                // fci.Url is set inside UploadFile before any server call, so it holds the
                // intended URL even when the upload fails.
                fileUrl = fci.Url;

                if (result)
                {
                    // uploading succeeded
                }
                else
                {
                    this.LogError("UploadDocumentToShadowWorkspace", "did not upload file. returned false.");
                }
            }
            else
            {
                this.LogError("UploadDocumentToShadowWorkspace", "Shadow Workspace Web was not created.");
                shadowServerRelativeUrl = null;
                fileUrl = null;
                result = false;
            }
            
            LogInfo("UploadDocumentToShadowWorkspace", string.Format("End. result = {0}", result));

            return result;
        }

        /// <summary>
        /// Errors are logged and swallowed, so a failed notification never stops the upload that
        /// follows.
        /// </summary>
        private void NotifyServerAboutPendingVersionDataInShadow(Web shadowWeb, string documentName, string liveBoxUID)
        {
            LogInfo("NotifyServerAboutPendingVersionDataInShadow", "Begin.");
            
            try
            {
                // get the server relative url if needed
                if (!shadowWeb.IsPropertyAvailable("ServerRelativeUrl"))
                {
                    this.Load(shadowWeb, x => x.ServerRelativeUrl);
                    this.ExecuteQuery();
                }

                // the latest version url for SharePoint in relative url is the document name
                SetWebProperty(shadowWeb, LBSPProtocol.Fields.PendingLatestVersionName, documentName, false);
                SetWebProperty(shadowWeb, LBSPProtocol.Fields.PendingLatestVersionLiveBoxUID, liveBoxUID, false);
                // The stored URL is relative to the shadow web, for example "Shared
                // Documents/report.docx", and is not escaped.
                string pendingVersionUrl = LBSPProtocol.ListTitles.SharedDocuments + "/" + documentName;
                SetWebProperty(shadowWeb, LBSPProtocol.Fields.PendingLatestVersionUrl, pendingVersionUrl, false);
                
                shadowWeb.Update();

                // All three property changes and the web update go to the server in one batch.
                if (this.HasPendingRequest)
                    this.ExecuteQuery();

            }
            catch (Exception exc)
            {
                this.LogError("NotifyServerAboutPendingVersionDataInShadow", exc, true);
                return;
            }

            LogInfo("NotifyServerAboutPendingVersionDataInShadow", "End. Success.");

        }

        private void UpdateLatestVersionDataInShadow(Web shadowWeb, string documentName)
        {
           LogInfo("UpdateLatestVersionDataInShadow", "Begin.");
            
            try
            {
                // get the server relative url if needed
                if (!shadowWeb.IsPropertyAvailable("ServerRelativeUrl"))
                {
                    this.Load(shadowWeb, x => x.ServerRelativeUrl);
                    this.ExecuteQuery();
                }

                SetWebProperty(shadowWeb, LBSPProtocol.Fields.LatestVersionName, documentName, false);
                
                // the latest version url for SharePoint in relative url is the document name
                string url = Uri.EscapeUriString(LBSPProtocol.ListTitles.SharedDocuments + "/" + documentName);
                SetWebProperty(shadowWeb, LBSPProtocol.Fields.LatestVersionUrl, url, false);

                shadowWeb.Update();

                if (this.HasPendingRequest)
                    this.ExecuteQuery();
            }
            catch (Exception exc)
            {
                this.LogError("UpdateLatestVersionDataInShadow", exc, true);
                return;
            }

            LogInfo("UpdateLatestVersionDataInShadow", "End. Success.");
        }
        #endregion
        #endregion
        #endregion
    }
}
