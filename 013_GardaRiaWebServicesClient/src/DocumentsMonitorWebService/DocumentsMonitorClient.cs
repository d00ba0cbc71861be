using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;


namespace GardaRia.Web.Services.Client.DocumentsMonitorWebService
{

    // Класс ClientBase облегчает реализацию интерфейса DocumentsMonitor на клиенте
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class DocumentsMonitorClient : ClientBase<DocumentsMonitor>, DocumentsMonitorService, IWebService, IDisposable, DocumentsMonitor
    {

        #region [ Methods ]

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

        // Сворачиваем веб-служебные операции из DocumentsMonitor для этого ClientBase<TChannel>
        CommunicationState IWebService.State { get { return (CommunicationState)this.State; } }

        #endregion

        #region [ Methods ] 


        ~DocumentsMonitorClient() { ((IDisposable)this).Dispose(); }

        Int32 IWebService.IsAvailable(Int32 Version)
        {

            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            
            if (this.Disposed || (Version <= 0)) return 0;

            IsAvailableRequest Request = new IsAvailableRequest(Version);
            IsAvailableResponse Response = WebOperationSafeInvoker.Instance.Invoke<IsAvailableRequest, IsAvailableResponse>(this.IsAvailable, Request, true);

            return ((Response == null) ? 0 : Response.IsAvailableResult);
        }


        void DocumentsMonitorService.ReportActivity(string Client, string User, string Document, int Activity)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return;
            if (String.IsNullOrEmpty(Client)) throw new ArgumentNullException("Client");
            if (String.IsNullOrEmpty(User)) throw new ArgumentNullException("User");
            if (String.IsNullOrEmpty(Document)) throw new ArgumentNullException("Document");
            if (Activity <= 0) throw new ArgumentOutOfRangeException("Activity");
            ReportActivityRequest Request = new ReportActivityRequest(Client, User, Document, Activity);
            WebOperationSafeInvoker.Instance.Invoke<ReportActivityRequest, ReportActivityResponse>(this.ReportActivity, Request);
        }


        #endregion

        #region [ Constructors ]

        public DocumentsMonitorClient() { }
        public DocumentsMonitorClient(string endpointConfigurationName) : base(endpointConfigurationName) { }
        public DocumentsMonitorClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) { }


        public DocumentsMonitorClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        { }

        public DocumentsMonitorClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public IsAvailableResponse IsAvailable(IsAvailableRequest request) { return this.Channel.IsAvailable(request); }

        public OpenResponse Open(OpenRequest request) { return this.Channel.Open(request); }

        public CloseResponse Close(CloseRequest request) { return this.Channel.Close(request); }

        public CloseAllResponse CloseAll(CloseAllRequest request) { return this.Channel.CloseAll(request); }

        public ReportActivityResponse ReportActivity(ReportActivityRequest request) { return this.Channel.ReportActivity(request); }
        #endregion

        #region [ Properties ]

        public Boolean Disposed { get; private set; }

        #endregion

    }


}
