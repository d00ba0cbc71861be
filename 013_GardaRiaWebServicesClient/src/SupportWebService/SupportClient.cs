using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.SupportWebService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class SupportClient : ClientBase<Support>, Support, SupportService, IWebService, IDisposable
    {
        public SupportClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public SendIssueResponse SendIssue(SendIssueRequest request) { return this.Channel.SendIssue(request); }
        public SelectRemoteConfigurationResponse SelectRemoteConfiguration(SelectRemoteConfigurationRequest request) { return this.Channel.SelectRemoteConfiguration(request); }
        public InsertRemoteConfigurationResponse InsertRemoteConfiguration(InsertRemoteConfigurationRequest request) { return this.Channel.InsertRemoteConfiguration(request); }
        public SendHealthResponse SendHealth(SendHealthRequest request) { return this.Channel.SendHealth(request); }

        // Support has no IsAvailable operation; like UpdateClient it answers locally.
        Int32 IWebService.IsAvailable(Int32 Version) { return Version; }

        int SupportService.SendIssue(IssueEx Issue)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || Issue == null) return 0;
            SendIssueResponse Response = WebOperationSafeInvoker.Instance.Invoke<SendIssueRequest, SendIssueResponse>(this.SendIssue, new SendIssueRequest((Issue)Issue));
            return ((Response == null) ? 0 : Response.SendIssueResult);
        }

        string SupportService.SelectRemoteConfiguration(string Client, string User, int Version)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return null;
            SelectRemoteConfigurationResponse Response = WebOperationSafeInvoker.Instance.Invoke<SelectRemoteConfigurationRequest, SelectRemoteConfigurationResponse>(this.SelectRemoteConfiguration, new SelectRemoteConfigurationRequest(Client, User, Version));
            return ((Response == null) ? null : Response.SelectRemoteConfigurationResult);
        }

        bool SupportService.InsertRemoteConfiguration(string Client, string User, int Version, string Data)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return false;
            InsertRemoteConfigurationResponse Response = WebOperationSafeInvoker.Instance.Invoke<InsertRemoteConfigurationRequest, InsertRemoteConfigurationResponse>(this.InsertRemoteConfiguration, new InsertRemoteConfigurationRequest(Client, User, Version, Data));
            return ((Response != null) && Response.InsertRemoteConfigurationResult);
        }

        bool SupportService.SendHealth(string Client, string User, int Version, string Description, int Health)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return false;
            SendHealthResponse Response = WebOperationSafeInvoker.Instance.Invoke<SendHealthRequest, SendHealthResponse>(this.SendHealth, new SendHealthRequest(Client, User, Version, Description, Health));
            return ((Response != null) && Response.SendHealthResult);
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

        ~SupportClient() { ((IDisposable)this).Dispose(); }

        public Boolean Disposed { get; private set; }

        #endregion
    }
}
