using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Microsoft.SharePoint.Client;

namespace LiveBoxSharePointDriver
{
    /// <summary>
    /// Base of the LiveBox SharePoint contexts: a ClientContext with logging and the web, list, site and
    /// property-bag helpers the AllaVel contexts build on.
    /// </summary>
    public class LiveBoxClientContext : ClientContext
    {
        #region ctors

        public LiveBoxClientContext(string webFullUrl) : base(webFullUrl) { }
        public LiveBoxClientContext(Uri webFullUrl) : base(webFullUrl) { }

        public LiveBoxClientContext(string webFullUrl, CredentialCache credentialCache)
            : base(webFullUrl) { Credentials = credentialCache; }
        public LiveBoxClientContext(Uri webFullUrl, CredentialCache credentialCache)
            : base(webFullUrl) { Credentials = credentialCache; }

        #endregion

        #region log

        protected void LogInfo(string method, string message)
        {
            Trace.TraceInformation("{0}.{1}: {2}", GetType().Name, method, message);
        }

        protected void LogWarning(string method, string message)
        {
            LogWarningStatic(GetType().Name, method, message);
        }

        protected static void LogWarningStatic(string className, string method, string message)
        {
            Trace.TraceWarning("{0}.{1}: {2}", className, method, message);
        }

        protected void LogError(string method, string message)
        {
            Trace.TraceError("{0}.{1}: {2}", GetType().Name, method, message);
        }

        protected void LogError(string method, Exception exc, bool withStackTrace)
        {
            LogError(method, withStackTrace ? exc.ToString() : exc.Message);
        }

        #endregion

        #region webs and lists

        /// <summary>
        /// returns the list, or null (logged) when the web has no list by that title
        /// </summary>
        protected List GetList(Web web, string listTitle)
        {
            if (web == null)
                return null;

            try
            {
                List list = web.Lists.GetByTitle(listTitle);
                Load(list);
                ExecuteQuery();
                return list;
            }
            catch (ServerException exc)
            {
                LogWarning("GetList", exc.Message);
                return null;
            }
        }

        /// <summary>
        /// deletes the items of the list whose LiveBoxUID field is the given UID
        /// </summary>
        /// <returns>true if the list could be searched, false otherwise</returns>
        protected bool RemoveFromList(List list, string liveboxUID, bool commit)
        {
            try
            {
                IEnumerable<File> files = LoadQuery(list.RootFolder.Files
                    .Where(item => (string)item.ListItemAllFields[LBSPProtocol.LiveBoxUID] == liveboxUID));
                ExecuteQuery();

                foreach (File file in files)
                    file.DeleteObject();

                if (commit)
                    ExecuteQuery();

                return true;
            }
            catch (Exception exc)
            {
                LogError("RemoveFromList", exc, true);
                return false;
            }
        }

        /// <summary>
        /// the subweb of this context's web with the given title, or null
        /// </summary>
        protected Web GetWebByTitle(string title)
        {
            return GetWeb(Web, title);
        }

        /// <summary>
        /// the subweb of parentWeb with the given title, or null
        /// </summary>
        protected Web GetWeb(Web parentWeb, string title)
        {
            if (parentWeb == null)
                return null;

            try
            {
                IEnumerable<Web> webs = LoadQuery(parentWeb.Webs.Where(w => w.Title == title));
                ExecuteQuery();
                return webs.FirstOrDefault();
            }
            catch (ServerException exc)
            {
                LogWarning("GetWeb", exc.Message);
                return null;
            }
        }

        /// <summary>
        /// the LiveBox site definitions on the server are named after the LBSiteTemplate entries
        /// </summary>
        protected string GetWorkspaceTemplate(LBSPProtocol.LBSiteTemplate template)
        {
            return template.ToString();
        }

        /// <summary>
        /// creates the subweb parentWeb/url, or returns the existing one unless failIfExists is set
        /// </summary>
        /// <returns>true if the web is available, false otherwise</returns>
        protected bool TryCreateSite(Web parentWeb, string url, string title, bool useSamePermissionsAsParentSite,
            string template, string description, bool failIfExists, out Web web)
        {
            web = null;

            if (parentWeb == null)
            {
                LogError("TryCreateSite", "Parent web was not found.");
                return false;
            }

            try
            {
                Load(parentWeb, w => w.ServerRelativeUrl);
                ExecuteQuery();

                string webUrl = parentWeb.ServerRelativeUrl.TrimEnd('/') + "/" + url;
                IEnumerable<Web> existing = LoadQuery(parentWeb.Webs.Where(w => w.ServerRelativeUrl == webUrl));
                ExecuteQuery();

                web = existing.FirstOrDefault();
                if (web != null)
                {
                    if (!failIfExists)
                        return true;

                    LogWarning("TryCreateSite", string.Format("Site '{0}' already exists.", webUrl));
                    web = null;
                    return false;
                }

                web = parentWeb.Webs.Add(new WebCreationInformation
                {
                    Url = url,
                    Title = title,
                    Description = description,
                    WebTemplate = template,
                    UseSamePermissionsAsParentSite = useSamePermissionsAsParentSite
                });
                ExecuteQuery();
                return true;
            }
            catch (Exception exc)
            {
                LogError("TryCreateSite", exc, true);
                web = null;
                return false;
            }
        }

        #endregion

        #region web properties

        protected bool TryGetWebProperty(Web web, string key, out object value)
        {
            Load(web, w => w.AllProperties);
            ExecuteQuery();

            return web.AllProperties.FieldValues.TryGetValue(key, out value);
        }

        protected void SetWebProperty(Web web, string key, string value, bool commit)
        {
            web.AllProperties[key] = value;

            if (commit)
            {
                web.Update();
                ExecuteQuery();
            }
        }

        #endregion
    }
}
