using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;
using System.Net;

namespace LiveBoxSharePointDriver
{
    /// <summary>
    /// Provides functionality that works with lists
    /// </summary>
    public class AllaVelDataClientContext : LiveBoxClientContext
    {

        #region ctors

        public AllaVelDataClientContext(string webFullUrl) : base(webFullUrl) { }
        public AllaVelDataClientContext(Uri webFullUrl) : base(webFullUrl) { }

        public AllaVelDataClientContext(string webFullUrl, CredentialCache credentialCache)
            : base(webFullUrl, credentialCache) { }
        public AllaVelDataClientContext(Uri webFullUrl, CredentialCache credentialCache)
            : base(webFullUrl, credentialCache) { }        
        #endregion

        #region shachmevofun AllaVelDataClientContext methods

        /// <summary>
        /// find web and list for the content and call DataMethods' RemoveFromList method for removing the item from the list.
        /// </summary>
        /// <param name="liveboxUID">UID of the document</param>
        /// <param name="listName">list the document is on</param>
        /// <param name="shadowWeb">if removing from a shadow workspace, out parameter will point to this web</param>
        /// <returns>true if found list, false otherise</returns>
        public bool RemoveOriginalContentItemFromWorkspaces(string liveboxUID, string listName, out Web shadowWeb)
        {
            bool result;

            // The root UID is everything before the last dash, so "ABC-DEF-0000001" gives
            // "ABC-DEF"; the shadow workspace is looked up under that root, not under the full
            // UID.
            string rootUID = GetRootUID(liveboxUID);
           
            shadowWeb = GetShadowWorkspace(rootUID);

            // remove from shadow
            if (shadowWeb != null)
            {
                // The last argument is true so the removal is committed to the server straight
                // away.
                result = RemoveFromList(shadowWeb, listName, liveboxUID, true);
            }
            else
            {
                // With no shadow workspace nothing is removed and shadowWeb stays null for the
                // caller.
                result = false;
            }

            return result;

        }

        /// <summary>
        /// find the list and call DataMethods' RemoveFromList method for removing the item from the list.
        /// </summary>
        /// <param name="parentWeb">parent web for query</param>
        /// <param name="listName">list name to remove</param>
        /// <param name="liveboxUID">folder LiveBoxUID</param>
        /// <param name="commit">true if an update is needed after removal</param>
        /// <returns>true if succeeded, false otherwise</returns>
        private bool RemoveFromList(Web parentWeb, string listName, string liveboxUID, bool commit)
        {
            // A missing list is logged and reported as false rather than thrown, so callers only
            // check the return value.
            List list = GetList(parentWeb, listName);

            if (list == null)
            {
                LogWarning("RemoveFromList", string.Format("Could not find list '{0}'.", listName));
                return false;
            }

            return this.RemoveFromList(list, liveboxUID, commit);
        }

        /// <summary>
        /// Input with no dash makes LastIndexOf return -1, and Substring then throws; null or empty
        /// input returns an empty string instead.
        /// </summary>
        private static string GetRootUID(string liveboxUID)
        {
            if (string.IsNullOrEmpty(liveboxUID))
            {
                LogWarningStatic("AllaVelDataClientContext", "GetRootUID", "parameter is null or empty.");
                return string.Empty;
            }

            int lastIndexOfDash = liveboxUID.LastIndexOf('-');
            return liveboxUID.Substring(0, lastIndexOfDash);
        }

        /// <summary>
        /// The shadow workspace is a subweb of the "Shadows" web, titled by the root UID itself.
        /// </summary>
        public Web GetShadowWorkspace(string liveboxRootUID)
        {
            string shadowUID = liveboxRootUID;

            Web shadows = this.GetWebByTitle("Shadows");

            return GetWeb(shadows, shadowUID);
        }

     
        #region /Shadows/LiveboxUID methods


        /// <summary>
        /// get the shadows list of a LiveBox Shadow Workspace
        /// </summary>
        /// <param name="shadowUID">shadow UID</param>
        /// <returns>a shadow list for the shadow UID</returns>
        public bool TryGetShadowsList(string shadowUID, out List list)
        {
            
            // The out value is set first so it is null on every failure path, including when
            // OpenWeb or GetByTitle throws.
            list = null;

            try
            {
                // The path is "Shadows/<shadowUID>", relative to the site collection root.
                Web shadowWeb = base.Site.OpenWeb("Shadows" + "/" + shadowUID);

                List candidate = shadowWeb.Lists.GetByTitle("ShadowsList");
                this.Load(candidate);
                this.ExecuteQuery();
                list = candidate;
            }
            catch (Exception exc)
            {
                this.LogError("TryGetShadowsList", exc, true);
            }

            if (list == null)
            {
                LogWarning("TryGetShadowsList", "Could not find shadows list.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// get the workspace named Shadows
        /// </summary>
        /// <returns>a web object for the Shadows workspace</returns>
        public Web GetShadowsWeb()
        {
            return this.GetWebByTitle("Shadows");
        }

        /// <summary>
        /// create a LiveBox Shadow Workspace to operate on or return an existing web
        /// </summary>
        /// <param name="liveBoxRootUID">shadow UID</param>
        /// <returns>true if the subweb of Shadows is available, false otherwise</returns>
        public bool GetOrCreateShadowWorkspace(string liveBoxRootUID, string description, out string liveboxUID, out Web web)
        {
           
            LogInfo("GetOrCreateShadowWorkspace", "Begin.");


            // Guarded early because the root UID becomes both the subweb URL and its title.
            if (string.IsNullOrEmpty(liveBoxRootUID))
            {
                LogError("GetOrCreateShadowWorkspace", "Cannot create shadow workspace. RootUID is null or empty.");
                liveboxUID = null;
                web = null;
                return false;
            }


            string webTemplate = this.GetWorkspaceTemplate(LBSPProtocol.LBSiteTemplate.LiveBoxShadowWorkspace);

            // Create or reuse a subweb under Shadows whose URL and title are both the root UID,
            // built from the shadow workspace template.
            bool webCreated = TryCreateSite(GetShadowsWeb(), liveBoxRootUID, liveBoxRootUID, false, webTemplate, description, false, out web);
            
            // Cleared before the early return so the out value is defined when creation fails.
            liveboxUID = null;

            if (!webCreated)
            {
                return false;
            }

            bool checkWeb = false;

            if (!checkWeb)
                liveboxUID = GetAndIncExpectedLiveBoxUIDFromShadowWeb(web, liveBoxRootUID);

            // Fallback when no shadow web came back from the counter step: the root UID plus
            // "-00000001".
            if (liveboxUID == null)
                liveboxUID = liveBoxRootUID + "-" + "00000001";

            LogInfo("GetOrCreateShadowWorkspace", "End. Success.");

            return true;

        }


        /// <summary>
        /// Reads the next version number from the web property bag, stores the number plus one, and
        /// returns the UID built from the number read; each call hands out a new ID.
        /// </summary>
        private string GetAndIncExpectedLiveBoxUIDFromShadowWeb(Web shadowWeb, string liveBoxRootUID)
        {
            if (shadowWeb == null)
                return null;

            // get the LBWorkspaceSubUIDsCounter property
            object counter;
            bool found = TryGetWebProperty(shadowWeb, LBSPProtocol.ShadowWeb_SubUIDsCounter, out counter);
            // Stays 1 when the property is absent. If the stored text does not parse, TryParse
            // sets it to 0, so the ID is built from 0 and 1 is stored.
            int intCounter = 1; // default in case property was not found

            if (found && counter != null)
            {
                string val = counter.ToString();
                int.TryParse(val, out intCounter);
            }

            // The incremented counter is written before the UID is built so the next caller gets
            // the following number.
            shadowWeb.AllProperties[LBSPProtocol.ShadowWeb_SubUIDsCounter] = intCounter + 1;

            shadowWeb.Update();
            // This round trip commits the counter; the read and the write are separate steps, so
            // two clients running at the same time can get the same number.
            this.ExecuteQuery();

            // build the liveboxUIDswith the counter
            string suffix = string.Format("-{0:X7}", intCounter);
            
            return liveBoxRootUID + suffix;
        }
        #endregion

        #endregion
    }
}
