/*
 * Checks whether this machine has a usable network and whether each known web service answers with
 * the expected version. A suitable network interface is found by a scan and cached in a static
 * field. A handler registered in the static constructor clears that cache whenever the system
 * reports a change in network availability, so the next query scans again. IsNetworkAvailable
 * builds on that cache and is gated by DisableAnyNetwork, which in staging mode pings the staging
 * host. TestServiceConnection runs the network check, creates each service through ServiceFactory,
 * calls its IsAvailable and collects one TestResult per service.
 */
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Permissions;

namespace GardaRia.Web.Services.Client {
    public static class ServiceAvailability {
        /// <summary>
        /// Lower bound compared with NetworkInterface.Speed, which is reported in bits per second;
        /// slower interfaces are skipped.
        /// </summary>
        private const int minimumSpeed = 1024;

        /// <summary>
        /// Cached result of the last scan; null means no scan yet, no suitable interface found, or
        /// the cache was cleared by a network change.
        /// </summary>
        private static NetworkInterface currentNetworkInterface;
        /// <summary>
        /// Last computed availability, kept so that a drop from available to unavailable can be
        /// logged.
        /// </summary>
        private static bool isNetworkAvailable;

        #region Construction

        [NetworkInformationPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        static ServiceAvailability() {
            // The static constructor runs before any member of this class is first used, so the
            // cache is always watched for network changes.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(OnNetworkAvailabilityChanged);
        }

        #endregion

        #region Event handlers

        [NetworkInformationPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        private static void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e) {
            // Only a cached interface needs clearing; with nothing cached the next call scans
            // anyway.
            if (currentNetworkInterface != null) {
                Debug.WriteLine("Network status changed", "Network");
                currentNetworkInterface = null;
            }
        }

        #endregion

        [NetworkInformationPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static NetworkInterface CurrentNetworkInterface() {
            try {
                // The scan runs only when nothing is cached, so repeated calls stay cheap until a
                // network change clears the field.
                if (currentNetworkInterface == null) {
                    if (NetworkInterface.GetIsNetworkAvailable()) {
                        NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                        foreach (NetworkInterface networkInterface in interfaces) {
                            // The first interface that is up, is neither loopback nor tunnel, and
                            // runs at least minimumSpeed is chosen, in the order
                            // GetAllNetworkInterfaces returns them; for example a loopback
                            // interface is skipped by type while an Ethernet adapter that is up at
                            // 100 Mbps is taken.
                            if (networkInterface.OperationalStatus != OperationalStatus.Up ||
                                networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback ||
                                networkInterface.NetworkInterfaceType == NetworkInterfaceType.Tunnel) {
                                Debug.WriteLine(networkInterface.Name + " network type is not suitable (Status:=" + networkInterface.OperationalStatus + ",Type:=" + networkInterface.NetworkInterfaceType + ").", "Network");
                            } else if (networkInterface.Speed < minimumSpeed) {
                                Debug.WriteLine(networkInterface.Name + " network speed is not suitable (Speed:=" + networkInterface.Speed + ").", "Network");
                            } else {
                                currentNetworkInterface = networkInterface;
                                Debug.WriteLine(currentNetworkInterface.Name, "Network");
                                break;
                            }
                        }
                    }
                }
            } catch {
                // A failure during the scan leaves nothing cached, so this call returns null and
                // the next one scans again.
                currentNetworkInterface = null;
            }

            return currentNetworkInterface;
        }

        [NetworkInformationPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static bool IsNetworkAvailable() {
            // In staging mode this can ping the staging host for up to 10 seconds; returning here
            // leaves isNetworkAvailable unchanged.
            if (DisableAnyNetwork)
                return false;

            var oldValue = isNetworkAvailable;

            try {
                // Reset before the check so that an exception inside it leaves the result false.
                isNetworkAvailable = false;

                var networkInterface = CurrentNetworkInterface();
                if (networkInterface != null) {
                    isNetworkAvailable = true;
                }
            } catch {
                //No error handling is provided
            } finally {
                // Logs only the change from available to unavailable, not every false result.
                if (oldValue && !isNetworkAvailable)
                    Debug.WriteLine("Unavailable", "Network");
            }

            return isNetworkAvailable;
        }

        /// <summary>
        /// Immutable outcome of one service check; Name and Message are never null because null
        /// inputs become empty strings.
        /// </summary>
        public sealed class TestResult {
            public readonly string Name;
            public readonly string Message;
            public readonly TimeSpan Elapsed;
            public readonly bool Pass;
            public readonly int Attempts;

            public TestResult(string Name, string Message, TimeSpan Elapsed, bool Pass, int Attempts) {
                this.Name = Name ?? "";
                this.Message = Message ?? "";
                this.Elapsed = Elapsed;
                this.Pass = Pass;
                this.Attempts = Attempts;
            }
        }


        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        private static bool TestServiceConnection<T>(ServiceFactory.ServiceContructor<T> Contructor, int Version, out TestResult Result) where T : class, IWebService {
            var name = typeof(T).Name;

            var pass = false;
            string message = null;
            var elapsed = TimeSpan.Zero;
            var start = DateTime.Now;
            int attempts = 0;
            IWebService service = null;

            try {
                if (Contructor == null)
                    throw new Exception("Undefined service");

                if (Version <= 0)
                    throw new Exception("Invalid version");

                if (!IsNetworkAvailable())
                    throw new Exception("Network is unavailable");

                service = Contructor();

                if (service == null)
                    throw new Exception("Cannot create service");

                Exception ex = null;
                // Makes up to three calls to IsAvailable. An answer different from Version ends
                // the loop at once as a disabled service, a matching answer ends it with success,
                // and only an exception leads to another attempt; a match on the first try leaves
                // attempts at 1.
                while (attempts++ < 3) {
                    try {
                        if (service.IsAvailable(Version) != Version) {
                            ex = new Exception("Service is disabled");
                            break;
                        } else {
                            break;
                        }
                    } catch (Exception e) {
                        ex = e;
                    }
                }

                // Rethrowing sends the last failure into the catch below, where its message
                // becomes the result message.
                if (ex != null)
                    throw ex;
                else
                    pass = true;
            } catch (Exception ex) {
                Debug.WriteLine(ex.ToString(), "TestServiceConnection<" + typeof(T).Name + ">");
                message = ex.Message;
            }
            finally {
                // Elapsed spans the whole check, including the network test and service creation.
                elapsed = DateTime.Now - start;

                if (message == null)
                    message = "";

                // A pass turns into a fail if a message was set or the check took more than 15
                // seconds; for example 16.7 seconds is truncated by the int cast to "Connection
                // took 16 seconds".
                if (pass) {
                    if (!string.IsNullOrEmpty(message))
                        pass = false;
                    else
                        if (elapsed.TotalSeconds > 15) {
                            pass = false;
                            message = "Connection took " + (int) elapsed.TotalSeconds + " seconds";
                        }
                }

                // Assigned in finally so the out parameter is set on every path.
                Result = new TestResult(name, message, elapsed, pass, attempts);

                // The service is disposed whether or not the test passed; errors from Dispose are
                // swallowed so they cannot replace the result.
                var disposable = service as IDisposable;
                if (disposable != null) {
                    try {
                        disposable.Dispose();
                    } catch {
                        //No error handling is provided
                    }
                }
            }

            return Result.Pass;
        }

        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static bool TestServiceConnection(int Version, out TestResult[] Results, bool stopOnFail) {
            bool result = true;
            int resultsCount = 0;
            // Results grows by doubling: capacity 1, then 2 after the first test, 4 after the
            // second and 8 after the fourth, so eight tests need no further growth.
            Results = new TestResult[1];

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            var factory = ServiceFactory.Instance;

            if (!TestServiceConnection(factory.CreateDocumentsMonitorService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateTagsService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateDocumentsService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateCollaborationService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateConversationsService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateSupportService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateUpdateService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            if (resultsCount >= Results.Length)
                Array.Resize(ref Results, resultsCount*2);

            if (!TestServiceConnection(factory.CreateSignupService, Version, out Results[resultsCount++])) {
                if (stopOnFail)
                    return false;
                result = false;
            }

            // Trims the array to the number of tests run, which is 8 when all services were tried.
            if (resultsCount != Results.Length)
                Array.Resize(ref Results, resultsCount);

            return result;
        }

        [NetworkInformationPermission(SecurityAction.Demand, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static bool Ping(string hostName) {
            // A null or empty host name, a failed ping and any exception from Send all give false.
            if (!string.IsNullOrEmpty(hostName))
                try {
                    var pingSender = new Ping();

                    // Ten seconds, passed to Send as 10000 milliseconds.
                    var timeout = new TimeSpan(0, 0, 10);

                    var reply = pingSender.Send(hostName, (int)timeout.TotalMilliseconds);

                    return reply != null && reply.Status == IPStatus.Success;
                }
                catch {
                }

            return false;
        }

        public static bool DisableAnyNetwork {
            get {
                // Outside staging mode networking is never disabled; in staging it is disabled
                // whenever the staging host does not answer a ping.
                if (ServiceFactory.Instance.IsStaging)
                    return !IsStagingStationAvailable;

                return false;
            }
        }

        public static bool IsStagingStationAvailable {
            get {
                try {
                    // Any exception while reading the staging host is caught and reported as
                    // unavailable.
                    var hostStaging = ServiceFactory.KnownServicesHost.Staging;
                    return Ping(hostStaging.Host);
                }
                catch {
                }

                return false;
            }
        }

    }
}
