/*
 * Builds WCF client objects for the named web services over a basic HTTP binding, one shared
 * factory instance serving all callers. Each public Create method picks a host, either the
 * resolved ServicesHost or, for the update and release services, always the production host, and
 * passes a service name to one generic creator. The creator builds a binding and an endpoint named
 * after the service, then calls the client type's (Binding, EndpointAddress) constructor through
 * reflection. The resolved host, the staging flag and the system proxy are each worked out once
 * and then cached on the instance. Creation runs under one lock, registers each client with
 * ServiceMonitor, and hands back null instead of throwing when the factory is disabled,
 * disconnected or construction fails.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using GardaRia.Utils;
using GardaRia.Web.Services.Client.DocumentsMonitorWebService;
using GardaRia.Web.Services.Client.TagsWebService;
using GardaRia.Web.Services.Client.DocumentsWebService;
using GardaRia.Web.Services.Client.UpdateWebService;
using GardaRia.Web.Services.Client.CollaborationWebService;
using GardaRia.Web.Services.Client.ConversationsWebService;
using GardaRia.Web.Services.Client.SupportWebService;
using GardaRia.Web.Services.Client.SignupWebService;
using GardaRia.Web.Services.Client.ConfigurationWebService;
using System.Security.Cryptography;

namespace GardaRia.Web.Services.Client {
    internal sealed class ServiceFactory {
        /// <summary>
        /// Checked at every creation call, so setting it to true makes each later Create method
        /// return null until it is set back to false.
        /// </summary>
        public static bool DisableFactory { get; set; }

        #region Singleton
        /// <summary>
        /// 1048576 bytes (1 MiB) caps the buffer, the buffer pool and the largest message accepted
        /// in one reply.
        /// </summary>
        private const int MAX_BUFFER_SIZE = 1048576;
        private IWebProxy proxy;
        /// <summary>
        /// Set once the system proxy lookup has run, even when the lookup failed, so a null proxy
        /// is cached and never looked up again.
        /// </summary>
        private bool initProxy;
        /// <summary>
        /// Null means the staging setting has not been read yet, or the last read threw.
        /// </summary>
        private bool? m_IsStaging;
        private static ServiceFactory instance;
        /// <summary>
        /// Nothing in this class sets it back to false, so after Disconnect every creation call in
        /// the process returns null.
        /// </summary>
        private static bool Disconnected = false;

        public static ServiceFactory Instance {
            get {
                // Lazily creates the shared instance on first access; there is no lock around this
                // check.
                if (instance == null)
                    instance = new ServiceFactory();
                return instance;
            }
        }

        public static void Disconnect() {
            Disconnected = true;
        }

        private Uri servicesHost;
        private string customServicesHost;
        public string CustomServicesHost {
            get {
                if (customServicesHost == null) {
                    // Reads the user's registry value once; a missing value becomes an empty
                    // string, so the lookup is not repeated.
                    customServicesHost = Registry.GetValue(Registry.CurrentUserCompanyNodeFullName, "ServicesHost") ?? "";
                }
                return customServicesHost;
            }
            // Null or empty input is stored as an empty string and other input is trimmed, which
            // keeps the getter from reading the registry again.
            set { customServicesHost = string.IsNullOrEmpty(value) ? "" : value.Trim(); }
        }

        public Uri ServicesHost {
            get {
                if (servicesHost == null) {
                    var custom = CustomServicesHost;
                    // Falls back to a known host when no custom value is set or the value is not
                    // an absolute URI; for example, "myhost/" fails TryCreate and staging or
                    // production is used instead.
                    if (string.IsNullOrEmpty(custom) ||
                        !Uri.TryCreate(custom, UriKind.Absolute, out servicesHost)) {
                        servicesHost =
                        IsStaging ? KnownServicesHost.Staging : KnownServicesHost.Production;
                    }
                    // After the first resolution the custom value is cleared, so
                    // CustomServicesHost reports empty while the resolved host stays cached in
                    // servicesHost.
                    customServicesHost = "";
                }
                return servicesHost;
            }
            // Replaces the cached host directly; the next creation call uses it with no registry
            // lookup.
            internal set { servicesHost = value; }
        }
        /// <summary>
        /// Serializes client creation, which also keeps the one-time proxy lookup in GetProxy from
        /// running twice at once, since CreateBinding is only called under this lock.
        /// </summary>
        private readonly object lockCreateInstance = new object();
        #endregion
        private ServiceFactory() {
        }

        public DocumentsMonitorService CreateDocumentsMonitorService() {
            return CreateDocumentsMonitorService(ServicesHost);
        }
        public TagsService CreateTagsService() {
            return CreateTagsService(ServicesHost);
        }
        public DocumentsService CreateDocumentsService() {
            return this.CreateDocumentsService(ServicesHost);
        }
        public UpdateService CreateUpdateService() {
            // Ignores any custom or staging host and always targets production.
            return this.CreateUpdateService(KnownServicesHost.Production);
        }
        public CollaborationService CreateCollaborationService() {
            return CreateCollaborationService(ServicesHost);
        }
        public ConversationsService CreateConversationsService() {
            return CreateConversationsService(ServicesHost);
        }
        public SupportService CreateSupportService() {
            return CreateSupportService(ServicesHost);
        }
        public ReleaseService CreateReleaseService() {
            // Also targets production, and is built from UpdateClient with the "Update" name, so
            // it reaches the same endpoint as the update service.
            return CreateReleaseService(KnownServicesHost.Production);
        }
        public SignupService CreateSignupService() {
            return CreateSignupService(ServicesHost);
        }
        public ConfigurationService CreateConfigurationService() {
            return CreateConfigurationService(ServicesHost);
        }
        private DocumentsMonitorService CreateDocumentsMonitorService(Uri servicesHost) {
            return CreateInstance<DocumentsMonitorClient>("DocumentsMonitor", servicesHost);
        }
        private SupportService CreateSupportService(Uri servicesHost) {
            return CreateInstance<SupportClient>("Support", servicesHost);
        }
        private ReleaseService CreateReleaseService(Uri servicesHost) {
            return CreateInstance<UpdateClient>("Update", servicesHost);
        }

        private UpdateService CreateUpdateService(Uri servicesHost) {
            return CreateInstance<UpdateClient>("Update", servicesHost);
        }

        private TagsService CreateTagsService(Uri servicesHost) {
            return CreateInstance<TagsClient>("Tags", servicesHost);
        }

        private DocumentsService CreateDocumentsService(Uri servicesHost) {
            return CreateInstance<DocumentsClient>("Documents", servicesHost);
        }

        private CollaborationService CreateCollaborationService(Uri servicesHost) {
            return CreateInstance<CollaborationClient>("Collaboration", servicesHost);
        }
        private ConversationsService CreateConversationsService(Uri servicesHost) {
            return CreateInstance<ConversationsClient>("Conversations", servicesHost);
        }
        private SignupService CreateSignupService(Uri servicesHost) {
            return CreateInstance<SignupClient>("Signup", servicesHost);
        }
        private ConfigurationService CreateConfigurationService(Uri servicesHost) {
            return CreateInstance<ConfigurationClient>("Configuration", servicesHost);
        }
        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        [WebPermission(SecurityAction.Demand, Unrestricted = true)]
        private T CreateInstance<T>(string Name, Uri servicesHost)
            where T : class, ICommunicationObject {
            // Disabled or disconnected factories return null before taking the lock, so callers
            // must handle a null client.
            if (DisableFactory || Disconnected)
                return null;
            lock (lockCreateInstance) {
                T svc;
                try {
                    var typeName = typeof(T).Name;
                    BasicHttpBinding binding = CreateBinding(Name, servicesHost);
                    if (binding == null)
                        throw new Exception("cannot create " + typeName + " service binding");
                    EndpointAddress address = CreateEndPoint(Name, servicesHost);
                    if (address == null)
                        throw new Exception("cannot create " + typeName + " service end point");
                    // The client type must expose a public constructor taking exactly (Binding,
                    // EndpointAddress); without it the exception below is caught and null is
                    // returned.
                    var ctor = typeof(T).GetConstructor(new Type[] { typeof(Binding), typeof(EndpointAddress) });
                    if (ctor == null)
                        throw new Exception("connot use " + typeName + " constructor");
                    svc = (T)ctor.Invoke(new object[] { binding, address });
                    if (svc == null)
                        throw new Exception("cannot create a new instance for " + typeName + " service");
                    // Monitoring hooks are attached only after the constructor succeeds, so a
                    // failed creation registers nothing.
                    ServiceMonitor.AddCommunicationHandlers(svc);
                    ServiceMonitor.OnCreated(svc);
                } catch (Exception ex) {
                    svc = null;
                    ServiceMonitor.OnError(this, ex, ServiceMonitor.GetCurrentMethod());
                }
                return svc;
            }
        }

        [WebPermission(SecurityAction.Demand, Unrestricted = true)]
        private IWebProxy GetProxy(Uri servicesHost) {
            // Returns the cached proxy, or the cached null once a lookup has already run.
            if (proxy != null || initProxy)
                return proxy;

            string proxyAddress = null;
            try {
                proxy = WebRequest.GetSystemWebProxy();
                // Resolves the proxy address only for the log line; if the lookup throws, the
                // catch below drops the proxy to null.
                proxyAddress = proxy == null ? "NO PROXY" : proxy.GetProxy(servicesHost).ToString();
            } catch {
                // ignore
                proxy = null;
            } finally {
                WriteLine(proxyAddress, "ProxyAddress");
                initProxy = true;
            }
            return proxy;
        }

        /// <summary>
        /// Every client gets the same settings: two-minute open and close timeouts, five-minute
        /// send and receive timeouts, buffered UTF-8 text messages and maximum reader quotas.
        /// </summary>
        private BasicHttpBinding CreateBinding(string Name, Uri servicesHost) {
            if (string.IsNullOrEmpty(Name))
                throw new ArgumentNullException("Name");
            // The name has the form "BasicHttpBinding_" plus the service name, for example
            // "BasicHttpBinding_Tags".
            var binding = new BasicHttpBinding() {
                Name = "BasicHttpBinding_" + Name,
                CloseTimeout = TimeSpan.Parse("00:02:00"),
                OpenTimeout = TimeSpan.Parse("00:02:00"),
                ReceiveTimeout = TimeSpan.Parse("00:05:00"),
                SendTimeout = TimeSpan.Parse("00:05:00"),
                BypassProxyOnLocal = true,
                AllowCookies = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferSize = MAX_BUFFER_SIZE,
                MaxBufferPoolSize = MAX_BUFFER_SIZE,
                MaxReceivedMessageSize = MAX_BUFFER_SIZE,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                TransferMode = System.ServiceModel.TransferMode.Buffered,
                UseDefaultWebProxy = true,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
            };
            // Transport security is turned on only for https hosts; an http host such as the known
            // staging or production host gets no transport security.
            binding.Security.Mode = servicesHost.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            var proxy = GetProxy(servicesHost);
            if (proxy != null)
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            binding.Security.Transport.Realm = string.Empty;
            binding.Security.Message.AlgorithmSuite = SecurityAlgorithmSuite.Default;
            // Message-level settings only take effect in the message security modes; the mode set
            // above is Transport or None.
            binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            WriteLine("ReaderQuotas: " +
                "MaxArrayLength:=" + binding.ReaderQuotas.MaxArrayLength + ", " +
                "MaxBytesPerRead:=" + binding.ReaderQuotas.MaxBytesPerRead + ", " +
                "MaxDepth:=" + binding.ReaderQuotas.MaxDepth + ", " +
                "MaxNameTableCharCount:=" + binding.ReaderQuotas.MaxNameTableCharCount + ", " +
                "MaxStringContentLength:=" + binding.ReaderQuotas.MaxStringContentLength
                , GetType().Name
            );
            return binding;
        }

        private EndpointAddress CreateEndPoint(string Name, Uri servicesHost) {
            if (servicesHost == null)
                throw new ArgumentNullException("servicesHost");
            // The service name is resolved against the host as a relative URI, so a host ending in
            // "/" plus "Tags" gives "<host>/Tags.svc"; without the trailing slash, the last path
            // segment of the host would be replaced.
            return new EndpointAddress(new Uri(servicesHost, Name + ".svc"), new AddressHeader[0]);
        }

        private static void WriteLine(string message, string category = null) {
        }
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        internal bool IsStaging {
            get {
                // Delegates to isStaging, which caches its result after the first successful read.
                return isStaging();
            }
        }
        [RegistryPermission(SecurityAction.Demand, Unrestricted = true)]
        private bool isStaging() {
            if (m_IsStaging != null)
                return m_IsStaging.Value;
            string setting;
            try {
                // The "Configuration" value takes priority; a case-insensitive match to "Staging"
                // selects staging and any other non-empty value selects production.
                setting = Registry.GetValue(Registry.CurrentUserRegistryKeyFullName, "Configuration");
                if (string.IsNullOrEmpty(setting)) {
                    // Falls back to the "Staging" value only when "Configuration" is missing or
                    // empty, and only the exact string "1" counts as staging.
                    setting = Registry.GetValue(Registry.CurrentUserRegistryKeyFullName, "Staging");
                    m_IsStaging = setting == "1";
                } else
                    m_IsStaging = string.Compare(setting, "Staging", true) == 0;
            } catch {
                // A failed read leaves the flag unset, so the next call tries the registry again
                // while this call reports production.
                m_IsStaging = null;
            }
            return m_IsStaging == true;
        }
        /// <summary>
        /// Holds the fixed hosts, each built on first use and cached; Local is not used by any code
        /// in this class.
        /// </summary>
        internal static class KnownServicesHost {
            private static Uri production;
            private static Uri staging;
            private static Uri local;
            internal static Uri Local {
                get {
                    if (local == null)
                        local = new Uri("http://localhost:" + 3185 + "/");
                    return local;
                }
            }
            internal static Uri Staging {
                get {
                    if (staging == null)
                        staging = new Uri("http://staging.example" + ":" + 889 + "/");
                    return staging;
                }
            }
            internal static Uri Production {
                get {
                    if (production == null)
                        production = new Uri("http://services.example" + ":" + 80 + "/");
                    return production;
                }
            }
        }

        /// <summary>
        /// Describes a parameterless function that returns a service client constrained to
        /// IWebService; nothing in this class uses it.
        /// </summary>
        internal delegate T ServiceContructor<out T>()
            where T : class, IWebService;
    }
}
