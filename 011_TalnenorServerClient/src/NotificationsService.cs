/*
 * Polls the server's tags web service for real-time notifications and keeps in the current user's
 * registry how far this station has read. GetRealTimeNotifications checks Enabled, ensures a
 * positive checkpoint, then either sends a request carrying user, version, client, checkpoint and
 * new-station flag or reads a local file, and deserializes the bytes. The stored checkpoint only
 * moves forward unless frozen, and the cached new-station flag is replaced by each collection
 * received.
 */
using System;
using Talnenor.Server.API;
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services.Client.TagsWebService;
using System.Threading;
using GardaRia.Web.Services;
using System.IO;
using System.Diagnostics;
using Registry = GardaRia.Utils.Registry;
using WebTagsService = GardaRia.Web.Services.Client.TagsWebService.TagsService;

namespace Talnenor.Server.Client
{
    internal static class NotificationsServiceWrapper
    {
        /// <summary>
        /// Without a service it returns an empty string, converted implicitly to
        /// Response&lt;string&gt;.
        /// </summary>
        public static Response<string> GetResponse(WebTagsService Service, GetRealTimeNotificationsArgsEx e)
        {
            if (Service is not null) return Service.GetRealTimeNotifications(e);
            return "";
        }
    }
    internal sealed class NotificationsService : BaseService<WebTagsService>, INotificationsService
    {
        /// <summary>
        /// The only instance, since the constructor is private.
        /// </summary>
        public static readonly NotificationsService Instance = new NotificationsService();

        private NotificationsService()
        {

        }

        protected override void Dispose()
        {
            try
            {
                // Close and Dispose errors are swallowed; base.Dispose runs regardless through
                // finally.
                if (service is not null) { service.Close(); service.Dispose(); }
            }
            catch { }
            finally { base.Dispose(); }
        }

        /// <summary>
        /// Null until first read from the registry by IsNewStation; afterwards overwritten by each
        /// received collection's flag.
        /// </summary>
        private static bool? isNewStation;

        private static bool freezeCheckPoint;

        public static bool FreezeCheckPoint { get => freezeCheckPoint; set => freezeCheckPoint = value; }

        /// <summary>
        /// Reports available from the base's current state, or else runs the base's availability
        /// probe.
        /// </summary>
        bool INotificationsService.IsAvailable { get { if (base.IsAvailable) return true; return base.IsServiceAvailable(); } }
        public override void Abort()
        {
            try
            {
                if (Service is not null) Service.Abort();
            }
            catch { }
        }

        protected override bool Suspend
        {
            get
            {
                return ServicesNeutralizer.SuspendNotificationsService;
            }
        }

        /// <summary>
        /// The setter ignores its value and always suspends, so this property can only switch the
        /// service off.
        /// </summary>
        private bool Disabled { get => ServicesNeutralizer.SuspendNotificationsService; set => ServicesNeutralizer.SuspendNotificationsService = true; }

        private static bool IsNewStation
        {
            get
            {
                if (!isNewStation.HasValue)
                {
                    // The value under the Client subkey wins, with the user's root key as
                    // fallback.
                    string storedCheckPoint = Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName + "\\Client", "NotificationsCheckPoint");
                    if (string.IsNullOrEmpty(storedCheckPoint)) storedCheckPoint = Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName, "NotificationsCheckPoint");
                    // A station counts as new when no parseable value is stored or the stored
                    // value is below MinimumCheckPoint; a stored "abc" therefore means new.
                    if (!string.IsNullOrEmpty(storedCheckPoint) && long.TryParse(storedCheckPoint, out long TryValue))
                        isNewStation = TryValue < RealTimeNotificationCollection.MinimumCheckPoint;
                    else isNewStation = true;

                }
                return isNewStation.Value;
            }
        }

        protected override WebTagsService CreateService()
        {
            Services.Init();
            return ServiceFactory.Instance.CreateTagsService();
        }

        protected override int InvokeIsAvailableMethod(WebTagsService Service, int Echo)
        {
            if (Service is null) throw new ArgumentNullException(nameof(Service));
            return Service.IsAvailable(Echo);
        }

        protected override int Version => API.General.Version;

        private string User => API.General.User;

        void INotificationsService.SetCheckPoint(long value) { CheckPoint = value; }

        public static long CheckPoint
        {
            get
            {
                // Rereads both registry locations on every access, with no caching. A stored value
                // below MinimumCheckPoint is raised to it: with a minimum of 100, a stored 5
                // returns 100.
                string storedCheckPoint = Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName + "\\Client", "NotificationsCheckPoint");
                if (string.IsNullOrEmpty(storedCheckPoint)) storedCheckPoint = Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName, "NotificationsCheckPoint");
                if (!string.IsNullOrEmpty(storedCheckPoint) && long.TryParse(storedCheckPoint, out long TryValue))
                    return TryValue < RealTimeNotificationCollection.MinimumCheckPoint ? RealTimeNotificationCollection.MinimumCheckPoint : TryValue;
                // Returning 0 for a new station is what makes GetRealTimeNotifications write
                // MinimumCheckPoint before its first request.
                if (IsNewStation) TryValue = 0;
                else TryValue = RealTimeNotificationCollection.MinimumCheckPoint;
                return TryValue;
            }
            set
            {
                // Writes only when not frozen and strictly above the current value, always under
                // the Client subkey; with current 500, setting 400 or 500 changes nothing.
                if (FreezeCheckPoint) return;
                if (value <= CheckPoint) return;
                Registry.SetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName + "\\Client", "NotificationsCheckPoint", value.ToString());
            }
        }

        private string ClientUID => API.General.Client;
        private string GetResponse(GetRealTimeNotificationsArgsEx e)
        {
            var R = "";
            if (e is null) throw new ArgumentNullException(nameof(e));
            try
            {
                // An unavailable service, a failed call or any exception all yield an empty
                // string; exceptions go to OnError instead of propagating.
                if (AssertIsServiceAvailable(out WebTagsService Service))
                    if (GetResponse<Response<string>, GetRealTimeNotificationsArgsEx>(e, (E) => NotificationsServiceWrapper.GetResponse(Service, E), out var dr))
                        R = dr.Value;
            }
            catch (Exception x) { R = ""; OnError(x); }
            return R;
        }

        public bool Enabled
        {
            get
            {
                if (Disabled) return false;
                // A missing version or client UID suspends the service through Disabled, so later
                // reads stop at the first check.
                if (Version <= 0) { Disabled = true; Debug.WriteLine("UNDEFINED VERSION", "NOTIFICATIONS SERVICE IS DISABLED"); return false; }
                if (string.IsNullOrEmpty(ClientUID)) { Disabled = true; Debug.WriteLine("UNDEFINED CLIENTUID", "NOTIFICATIONS SERVICE IS DISABLED"); return false; }
                return !Suspend;
            }
        }

        private RealTimeNotificationCollection GetRealTimeNotifications(string localPackage)
        {
            RealTimeNotificationCollection R = null;
            if (CheckPoint <= 0) CheckPoint = RealTimeNotificationCollection.MinimumCheckPoint;

            byte[] package = null;
            // A non-empty localPackage path replaces the server call; that file is read raw,
            // without base64 decoding or decompression.
            if (string.IsNullOrEmpty(localPackage))
            {
                GetRealTimeNotificationsArgsEx e = new GetRealTimeNotificationsArgsEx()
                {
                    User = User,
                    Version = Version,
                    Client = ClientUID,
                    CheckPoint = CheckPoint,
                    Timeout = 60,
                    NewStation = IsNewStation
                };
                var response = GetResponse(e);
                // The server reply is base64 text of compressed data, decoded and then
                // decompressed.
                if (response is not null) package = Compression.DecompressArray(Convert.FromBase64String(response));
            }
            else
            {
                package = File.ReadAllBytes(localPackage);
            }
            if (package is not null)
            {
                R = RealTimeNotificationCollection.Deserialize(package);
            }
            return R;
        }
        RealTimeNotificationCollection INotificationsService.GetRealTimeNotifications(string localPackage)
        {
            // Returns null when disabled; the private method also returns null when no package was
            // obtained.
            if (!Enabled) return null;
            var R = GetRealTimeNotifications(localPackage);
            if (R is not null)
            {
                // Adopts the collection's flag, so later requests send that NewStation value.
                isNewStation = R.IsNewStation;
            }
            return R;
        }
    }
}
