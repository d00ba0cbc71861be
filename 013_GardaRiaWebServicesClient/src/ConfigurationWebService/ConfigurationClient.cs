using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.ConfigurationWebService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class ConfigurationClient : ClientBase<Configuration>, Configuration, ConfigurationService, IWebService, IDisposable
    {
        public ConfigurationClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public IsAvailableResponse IsAvailable(IsAvailableRequest request) { return this.Channel.IsAvailable(request); }
        public GetCompanyInfoResponse GetCompanyInfo(GetCompanyInfoRequest request) { return this.Channel.GetCompanyInfo(request); }
        public GetCompanyConfigResponse GetCompanyConfig(GetCompanyConfigRequest request) { return this.Channel.GetCompanyConfig(request); }

        Int32 IWebService.IsAvailable(Int32 Version)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || (Version <= 0)) return 0;
            IsAvailableResponse Response = WebOperationSafeInvoker.Instance.Invoke<IsAvailableRequest, IsAvailableResponse>(this.IsAvailable, new IsAvailableRequest(Version), true);
            return ((Response == null) ? 0 : Response.IsAvailableResult);
        }

        byte[] ConfigurationService.GetCompanyInfo(string User)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return null;
            GetCompanyInfoResponse Response = WebOperationSafeInvoker.Instance.Invoke<GetCompanyInfoRequest, GetCompanyInfoResponse>(this.GetCompanyInfo, new GetCompanyInfoRequest(User));
            return ((Response == null) ? null : Response.GetCompanyInfoResult);
        }

        #region [ IWebService ]

        Boolean IWebService.Close()
        {
            if (this.Disposed) return false;
            try
            {
                if ((this.State != System.ServiceModel.CommunicationState.Closed) && (this.State != System.ServiceModel.CommunicationState.Closing)) ((ICommunicationObject)this).Close(new TimeSpan(0, 1, 0));
                return (this.State == System.ServiceModel.CommunicationState.Closed);
            }
            catch (Exception E)
            {
                Debug.WriteLine(E.Message, E.GetType().FullName);
            }
            return false;
        }

        Boolean IWebService.Open()
        {
            if (this.Disposed) return false;
            try
            {
                if ((this.State != System.ServiceModel.CommunicationState.Opened) && (this.State != System.ServiceModel.CommunicationState.Opening)) ((ICommunicationObject)this).Open(new TimeSpan(0, 1, 0));
                return (this.State == System.ServiceModel.CommunicationState.Opened);
            }
            catch (Exception E)
            {
                Debug.WriteLine(E.Message, E.GetType().FullName);
            }
            return false;
        }

        CommunicationState IWebService.State { get { return (CommunicationState)this.State; } }

        void System.IDisposable.Dispose()
        {
            if (!this.Disposed)
            {
                try
                {
                    ServiceMonitor.OnDisposing(this);
                    this.Disposed = true;
                }
                catch { }
                finally { GC.SuppressFinalize(this); }
            }
        }

        ~ConfigurationClient() { ((IDisposable)this).Dispose(); }

        public Boolean Disposed { get; private set; }

        #endregion
    }
}
