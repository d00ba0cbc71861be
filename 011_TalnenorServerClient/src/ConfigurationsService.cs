using System;
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using Talnenor.Server.API;
using WebConfigurationService = GardaRia.Web.Services.Client.ConfigurationWebService.ConfigurationService;

namespace Talnenor.Server.Client
{
    /// <summary>
    /// Reads the company configuration of a user from the Configuration web service.
    /// </summary>
    [Diagnostic.Support("support@vendor.example")]
    internal sealed class ConfigurationsService : BaseService<WebConfigurationService>, IConfigurationsService
    {
        public static readonly ConfigurationsService Instance = new ConfigurationsService();

        private ConfigurationsService() { }

        protected override bool Suspend { get { return ServicesNeutralizer.SuspendConfigurationsService; } }

        protected override WebConfigurationService CreateService()
        {
            Services.Init();
            return ServiceFactory.Instance.CreateConfigurationService();
        }

        protected override int InvokeIsAvailableMethod(WebConfigurationService Service, int Echo)
        {
            if (Service == null) throw new ArgumentNullException("Service");
            return Service.IsAvailable(Echo);
        }

        public override void Abort()
        {
            try { if (service != null) service.Abort(); }
            catch { }
        }

        protected override void Dispose()
        {
            try { if (service != null) { service.Close(); service.Dispose(); } }
            catch { }
            finally { base.Dispose(); }
        }

        public CompanyConfig GetCompanyInfo(string User)
        {
            if (string.IsNullOrEmpty(User)) throw new ArgumentNullException("User");
            try
            {
                WebConfigurationService S;
                if (!AssertIsServiceAvailable(out S)) return null;
                byte[] data = S.GetCompanyInfo(User);
                if (data != null && data.Length > 0) return CompanyConfig.Deserialize(data);
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
            return null;
        }
    }
}
