/*
 * Provides a lazily created singleton that hands out the client services, with each getter first
 * running Init, which succeeds only once a handler of the static Initialize event returns true.
 * Static events let the host cancel or redirect document uploads and learn of locked or deleted
 * documents; the internal On* helpers raise them with typeof(Services) as sender.
 * GenerateWorkspacePortalUrl reads a tag row from the local database, checks its fields and turns
 * it into a portal link through HttpQueryString and GeneratePortalUrl. The exchange service is
 * created on first use and disposed in the finalizer.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.IO.Compression;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Reflection;

using Talnenor.Server.Client.Helpers;
using Talnenor.Server.Client.Data;
using Talnenor.Server.Client.Data.Tables;

namespace Talnenor.Server.Client
{
    /// <summary>
    /// A handler can set Cancel to stop the upload, or set Handled together with a non-empty Target
    /// to hand back a different target.
    /// </summary>
    public sealed class DocumentUploadEventArgs : System.ComponentModel.CancelEventArgs
    {
#region constructors
        /// <summary>
        /// Used only to build Empty, whose Location and UID stay null.
        /// </summary>
        private DocumentUploadEventArgs()
        {
        }
#endregion constructors

#region properties
        public readonly string Location;
        public readonly string UID;
        private bool handled = false;
        /// <summary>
        /// OnDocumentUpload reads Target only when this is true.
        /// </summary>
        public bool Handled
        {
            get { return this.handled; }
            set { this.handled = value; }
        }
        private string target = null;
        public string Target
        {
            get { return this.target; }
            set { this.target = value; }
        }
#endregion properties

        /// <summary>
        /// Both values are required; null or empty throws ArgumentNullException.
        /// </summary>
        public DocumentUploadEventArgs(string Location, string UID)
        {
            if (string.IsNullOrEmpty(Location)) throw new ArgumentNullException("Location");
            if (string.IsNullOrEmpty(UID)) throw new ArgumentNullException("UID");

            this.Location = Location;
            this.UID = UID;
        }

        /// <summary>
        /// The new modifier hides EventArgs.Empty with an instance of this type.
        /// </summary>
        public static readonly new DocumentUploadEventArgs Empty = new DocumentUploadEventArgs();
    }

    /// <summary>
    /// Notification only: nothing set by a handler is read back.
    /// </summary>
    public sealed class DocumentLockedEventArgs : System.EventArgs
    {
#region constructors
        private DocumentLockedEventArgs()
        {
        }
#endregion constructors

#region properties
        public readonly string Location;
        public readonly string UID;
#endregion properties

        public DocumentLockedEventArgs(string Location, string UID)
        {
            if (string.IsNullOrEmpty(Location)) throw new ArgumentNullException("Location");
            if (string.IsNullOrEmpty(UID)) throw new ArgumentNullException("UID");

            this.Location = Location;
            this.UID = UID;
        }

        public static readonly new DocumentLockedEventArgs Empty = new DocumentLockedEventArgs();
    }

    /// <summary>
    /// Carries just the UID, since a deleted document has no location to report.
    /// </summary>
    public sealed class DocumentDeletedEventArgs : System.EventArgs
    {
#region constructors
        private DocumentDeletedEventArgs()
        {
        }
#endregion constructors

#region properties
        public readonly string UID;
#endregion properties

        public DocumentDeletedEventArgs(string UID)
        {
            if (string.IsNullOrEmpty(UID)) throw new ArgumentNullException("UID");

            this.UID = UID;
        }

        public static readonly new DocumentDeletedEventArgs Empty = new DocumentDeletedEventArgs();
    }

    [Diagnostic.Support("support@vendor.example")]
    public sealed class Services
    {
        /// <summary>
        /// The events are static, so handlers get typeof(Services) as sender rather than an
        /// instance.
        /// </summary>
        public static event EventHandler<DocumentUploadEventArgs> DocumentUpload = null;
        public static event EventHandler<DocumentLockedEventArgs> DocumentLocked = null;
        public static event EventHandler<DocumentDeletedEventArgs> DocumentDeleted = null;

        /// <summary>
        /// Returns whether the upload may go on; with no subscriber it returns true with Target
        /// null. Target is passed out only when a handler set Handled and a non-empty Target, e.g.
        /// Handled true with Target "" leaves Target null.
        /// </summary>
        internal static bool OnDocumentUpload(string Location, string UID, out string Target)
        {
            Target = null;
            if (DocumentUpload == null) return true;

            DocumentUploadEventArgs e = new DocumentUploadEventArgs(Location, UID);
            // All subscribers share the one args object, so later handlers see what earlier ones
            // set and the final Cancel value decides the result.
            DocumentUpload(typeof(Services), e);

            if (e.Handled && !string.IsNullOrEmpty(e.Target)) Target = e.Target;
            return !e.Cancel;
        }

        internal static void OnDocumentLocked(string Location, string UID)
        {
            if (DocumentLocked == null) return;

            DocumentLockedEventArgs e = new DocumentLockedEventArgs(Location, UID);
            DocumentLocked(typeof(Services), e);
        }

        internal static void OnDocumentDeleted(string UID)
        {
            if (DocumentDeleted == null) return;

            DocumentDeletedEventArgs e = new DocumentDeletedEventArgs(UID);
            DocumentDeleted(typeof(Services), e);
        }

        /// <summary>
        /// Readable by anyone, but only code in this assembly sets it.
        /// </summary>
        public static string CurrentlySynchedObject { get; internal set; }

        /// <summary>
        /// Created by the Exchange getter and released only by the finalizer.
        /// </summary>
        private TalnenorService exchange = null;

        private static Services instance = null;
        /// <summary>
        /// The first read creates the instance and runs Init, ignoring its result, so an instance
        /// is returned even if initialization failed; each service getter retries Init later.
        /// </summary>
        public static Services Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Services();
                    Init();
                }

                return instance;
            }
        }

        private Services()
        {
        }

        /// <summary>
        /// Exceptions from disposing the exchange are swallowed so the finalizer never throws.
        /// </summary>
        ~Services()
        {
            try
            {
                if (null != exchange) ((IDisposable)exchange).Dispose();
            }
            catch
            {
            }

            exchange = null;
        }

        public delegate bool InitializeEventHandler();

        /// <summary>
        /// The host does the real setup here; with several subscribers only the last handler's
        /// return value reaches Init.
        /// </summary>
        public static event InitializeEventHandler Initialize = null;

        public static bool Initialized { get; private set; }

        /// <summary>
        /// Only clears the flag, so the next Init runs the Initialize handler again; the exchange
        /// object is kept.
        /// </summary>
        public static void Uninitialize()
        {
            Debug.WriteLine("Uninitialize", typeof( Services).Name);
            Initialized = false;
        }

        /// <summary>
        /// Returns false once General.IsExited is set, true if already initialized, and otherwise
        /// true only when an Initialize handler exists and returns true. A thrown exception is
        /// reported through Diagnostic.Errors.OnError and leaves Initialized false.
        /// </summary>
        internal static bool Init()
        {
            if (General.IsExited)
            {
                Debug.WriteLine("IsExisted return true", typeof(Services).Name + ".Init");
                return false;
            }

            if (Initialized) return true;
                


            try
            {
                if (null == Initialize)
                {
                    Debug.WriteLine("Initialize event is not handled", typeof(Services).Name + ".Init");
                    return false;
                }

                if (!Initialize())
                {
                    Debug.WriteLine("Initialize return false", typeof(Services).Name + ".Init");
                    return false;
                }

                Initialized = true;
            }
            catch (Exception ex)
            {
                Diagnostic.Errors.OnError(typeof(Services), ex);
                Initialized = false;
            }

            return Initialized;
        }

        public static string PortalUrl
        {
            get
            {
               
                // The trailing slash matters because GeneratePortalUrl appends "portalpage.aspx"
                // directly.
                return GardaRia.Web.Services.Client.ServiceFactory.Instance.IsStaging ?
                    "http://staging.example:888/" :  "http://portal.example/";
            }
        }

        public static string UserArgument
        {
            get
            {
                // Empty when no local user is known; otherwise the user value is appended as is
                // after "email=".
                if (string.IsNullOrEmpty(General.LocalUser)) return "";
                return "signed=1&email=" + General.LocalUser;
            }
        }

        /// <summary>
        /// A non-positive ID throws before the try block; every other failure, including missing
        /// data, returns null.
        /// </summary>
        public static string GenerateWorkspacePortalUrl(Int64 ID, Talnenor.Server.API.HttpQueryStringView View)
        {
            string ret = null;
            Debug.WriteLine("GenerateWorkspacePortalUrl", AppDomain.CurrentDomain.FriendlyName);

            if (!(ID > 0)) throw new ArgumentOutOfRangeException("ID");

            try
            {
                Dictionary<string, object> result = null;
                // The given ID may be the local id or the synch id, and deleted rows are skipped.
                string query = ("SELECT id, caption, objectid, synchid FROM tags WHERE (id = " + ID + " OR synchid = " + ID + ") AND (deleted IS NULL OR deleted = 0) LIMIT 1" );
                using (DbCommand command = Helpers.SqlHelper.CreateCommand(query))
                    result = Helpers.SqlHelper.ReadRow(command);

                // A row with fewer than three columns is treated the same as no row.
                if (null == result || result.Count <= 2)
                {

                    System.Diagnostics.Debug.WriteLine("tag #" + ID + " is not found", "GenerateWorkspacePortalUrl");
                    return null;
                }


                                
                string caption = null;
                object val;
                if (!(result.TryGetValue("id", out val) && null != val && !(val is DBNull))) return null;
                // The local id replaces the argument because the match may have been on synchid,
                // e.g. argument 42 matching a row with id 7 and synchid 42 gives ID 7.
                ID = (Int64)val;
                val = null;

                if (!(ID > 0))
                {
                    System.Diagnostics.Debug.WriteLine("undefined identity", "GenerateWorkspacePortalUrl");
                    return null;
                }

                if (!(result.TryGetValue("objectid", out val) && null != val && !(val is DBNull))) return null;
                Int64 categoryID = (Int64)val;
                val = null;

                if (!(categoryID > 0))
                {
                    
                    System.Diagnostics.Debug.WriteLine("undefined category", "GenerateWorkspacePortalUrl");
                    return null;
                }

                // A category that is not a system category is sent as 0.
                if (!Talnenor.Server.API.SystemCategories.IsDefined(categoryID)) categoryID = 0;

                Int64 synchId;
                // A null or non-positive synchid falls back to the local id, so the row above with
                // a NULL synchid gives synchId 7.
                if (!(result.TryGetValue("synchid", out val) && null != val && !(val is DBNull))) synchId = ID;
                else synchId = (Int64)val;

                if (!(synchId > 0)) synchId = ID;

                if (!(result.TryGetValue("caption", out val) && null != val && !(val is DBNull))) return null;
                caption = (string)val;

                if (string.IsNullOrEmpty(caption))
                {                  
                    System.Diagnostics.Debug.WriteLine("undefined name", "GenerateWorkspacePortalUrl");
                    return null;
                }


                // Services are initialized only after the database checks pass.
                if (!Init())
                {
                    System.Diagnostics.Debug.WriteLine("cannot initialize services", "GenerateWorkspacePortalUrl");
                    return null;
                }

                Talnenor.Server.API.HttpQueryString Qry = Talnenor.Server.API.HttpQueryString.CreateNewFromWorkspace(synchId, categoryID, caption, Talnenor.Server.API.HttpQueryStringError.NoError, View);
                if (null != Qry) ret = GeneratePortalUrl(Qry);
                
            }
            catch (Exception ex)
            {
                Diagnostic.Errors.OnError(typeof(Services), ex);
            }

            return ret;
        }
        /// <summary>
        /// A null Query throws inside the try, so it ends as a warning and a null result like any
        /// other failure. The result is PortalUrl plus "portalpage.aspx?qry=" plus the query
        /// string, or null if either part is empty.
        /// </summary>
        private static string GeneratePortalUrl(Talnenor.Server.API.HttpQueryString Query)
        {

            try
            {
                if (null == Query) throw new ArgumentNullException("Query");
                string PortalUrl = Services.PortalUrl;

                if (string.IsNullOrEmpty( PortalUrl)) return null;

                string HttpQuery = Query.GetQueryString();
                if (string.IsNullOrEmpty(HttpQuery)) return null;


                return PortalUrl + "portalpage.aspx?qry=" + HttpQuery;
            }
            catch (Exception ex)
            {
                Diagnostic.Errors.OnWarning(typeof(Services), ex);

            }
            return null;

        }

        /// <summary>
        /// Init's result is ignored here. Returns true when the overall test passes or no failing
        /// entry is found; otherwise the first failing entry's Name and Message come back in the
        /// out values.
        /// </summary>
        public bool TestServiceConnection(out string Service, out string Message)
        {
            Init();

            Service = null;
            Message = null;

            GardaRia.Web.Services.Client.ServiceAvailability.TestResult[] results;
            bool Result = GardaRia.Web.Services.Client.ServiceAvailability.TestServiceConnection(API.General.Version, out results, true);
            if (Result) return true;

            GardaRia.Web.Services.Client.ServiceAvailability.TestResult result = Array.Find(results, delegate(GardaRia.Web.Services.Client.ServiceAvailability.TestResult r) { return !r.Pass; });
            if (null == result) return true;

            Service = result.Name;
            Message = result.Message;

            return false;
        }

#region services
        /// <summary>
        /// Each service getter runs Init without checking its result and returns a shared
        /// singleton.
        /// </summary>
        public IStatisticsService Statistics
        {
            get
            {
                Init();
                return Talnenor.Server.Client.Statistics.Instance;
            }
        }

         /// <summary>
         /// Unlike the other getters, this one hands out an object owned by this instance, created
         /// on first use.
         /// </summary>
         internal IImperaService Exchange
        {
            get
            {
                Init();
                if (null == exchange) exchange = new TalnenorService();
                return exchange;
            }
        }

        /// <summary>
        /// Static, unlike the other service getters, so it needs no Services instance.
        /// </summary>
        public static IClientExchange ClientExchange
        {
            get
            {
                Init();
                return Talnenor.Server.Client.Exchange.ClientExchange.Instance;
            }
        }

        public IDocumentsService Documents
        {
            get
            {
                Init();
                return Talnenor.Server.Client.Documents.Instance;
            }
        }

        public IDocumentsMonitor DocumentsMonitor
        {
            get
            {
                Init();
                return Talnenor.Server.Client.DocumentsMonitor.Instance;
            }
        }

        public ISignupService Signup
        {
            get
            {
                Init();
                return SignupService.Instance;
            }
        }

        public ITagsService Tags
        {
            get
            {
                Init();
                return TagsService.Instance;
            }
        }


        public INotificationsService Notifications
        {
            get
            {
                Init();
                return NotificationsService.Instance;
            }
        }

        public IConversationsService Conversations
        {
            get
            {
                Init();
                return ConversationsService.Instance;
            }
        }

        public IConfigurationsService Configurations
        {
            get
            {
                Init();
                return ConfigurationsService.Instance;
            }
        }
#endregion services


        /// <summary>
        /// Forwards to ServiceFactory.DisableFactory, so the setting affects every user of that
        /// factory.
        /// </summary>
        public static bool DisableServicesFactory
        {
            get { return GardaRia.Web.Services.Client.ServiceFactory.DisableFactory; }
            set {  GardaRia.Web.Services.Client.ServiceFactory.DisableFactory=value; }
        }

    }
}
