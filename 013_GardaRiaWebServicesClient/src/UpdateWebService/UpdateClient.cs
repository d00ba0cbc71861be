using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;





namespace GardaRia.Web.Services.Client.UpdateWebService
{

    // Класс ClientBase облегчает реализацию интерфейса Update на клиенте
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class UpdateClient : ClientBase<Update>, ReleaseService, UpdateService, IWebService, IDisposable, Update
    {

        #region [ Methods ]

        // Сворачиваем веб-служебные операции из Update для этого ClientBase<TChannel>
        Int32 IWebService.IsAvailable(Int32 Version) { return Version; }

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


        ~UpdateClient() { ((IDisposable)this).Dispose(); }


        ReleaseInfoEx UpdateService.GetReleaseInfo(Int32 VersionID)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return null;

            ReleaseInfoEx ReleaseInfo = null;
            GetReleaseInfoRequest Request = new GetReleaseInfoRequest(VersionID);
            GetReleaseInfoResponse Response = WebOperationSafeInvoker.Instance.Invoke<GetReleaseInfoRequest, GetReleaseInfoResponse>(this.GetReleaseInfo, Request);

            if (Response != null) ReleaseInfo = (ReleaseInfoEx)Response.GetReleaseInfoResult;

            return ReleaseInfo;
        }

        int UpdateService.GetLastVersionID()
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return 0;

            Int32? ReleaseInfoID = null;
            GetLastVersionIDRequest Request = new GetLastVersionIDRequest();
            GetLastVersionIDResponse Response = WebOperationSafeInvoker.Instance.Invoke<GetLastVersionIDRequest, GetLastVersionIDResponse>(this.GetLastVersionID, Request);

            if (Response != null) ReleaseInfoID = Response.GetLastVersionIDResult;

            return (ReleaseInfoID ?? 0);
        }

        int ReleaseService.GetPreviousVersionID(int VersionID)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return 0;

            Int32? ReleaseInfoID = null;
            GetPreviousVersionIDRequest Request = new GetPreviousVersionIDRequest(VersionID);
            GetPreviousVersionIDResponse Response = WebOperationSafeInvoker.Instance.Invoke<GetPreviousVersionIDRequest, GetPreviousVersionIDResponse>(this.GetPreviousVersionID, Request);

            if (Response != null) ReleaseInfoID = Response.GetPreviousVersionIDResult;

            return (ReleaseInfoID ?? 0);
        }

        int ReleaseService.GetNextVersionID(int VersionID)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return 0;

            Int32? ReleaseInfoID = null;
            GetNextVersionIDRequest Request = new GetNextVersionIDRequest(VersionID);
            GetNextVersionIDResponse Response = WebOperationSafeInvoker.Instance.Invoke<GetNextVersionIDRequest, GetNextVersionIDResponse>(this.GetNextVersionID, Request);

            if (Response != null) ReleaseInfoID = Response.GetNextVersionIDResult;

            return (ReleaseInfoID ?? 0);
        }

        int ReleaseService.AddNewReleaseVersion()
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return 0;

            Int32? ReleaseInfoID = null;
            AddNewReleaseVersionRequest Request = new AddNewReleaseVersionRequest();
            AddNewReleaseVersionResponse Response = WebOperationSafeInvoker.Instance.Invoke<AddNewReleaseVersionRequest, AddNewReleaseVersionResponse>(this.AddNewReleaseVersion, Request);

            if (Response != null) ReleaseInfoID = Response.AddNewReleaseVersionResult;

            return (ReleaseInfoID ?? 0);
        }

        bool ReleaseService.UpdateReleaseVersion(ReleaseInfoEx Info)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed) return false;

            Boolean? Result = null;
            UpdateReleaseVersionRequest Request = new UpdateReleaseVersionRequest((ReleaseInfo)Info);
            UpdateReleaseVersionResponse Response = WebOperationSafeInvoker.Instance.Invoke<UpdateReleaseVersionRequest, UpdateReleaseVersionResponse>(this.UpdateReleaseVersion, Request);

            if (Response != null) Result = Response.UpdateReleaseVersionResult;

            return (Result ?? false);
        }

        #endregion

        #region [ Constructors ]
        public UpdateClient() { }
        public UpdateClient(string endpointConfigurationName) : base(endpointConfigurationName) { }
        public UpdateClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) { }


        public UpdateClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        { }

        public UpdateClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        #endregion

        #region [ Methods ]

        void IDisposable.Dispose()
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

        public GetReleaseInfoResponse GetReleaseInfo(GetReleaseInfoRequest request) { return this.Channel.GetReleaseInfo(request); }
        public GetPreviousVersionIDResponse GetPreviousVersionID(GetPreviousVersionIDRequest request) { return this.Channel.GetPreviousVersionID(request); }
        public GetNextVersionIDResponse GetNextVersionID(GetNextVersionIDRequest request) { return this.Channel.GetNextVersionID(request); }
        public GetLastVersionIDResponse GetLastVersionID(GetLastVersionIDRequest request) { return this.Channel.GetLastVersionID(request); }
        public AddNewReleaseVersionResponse AddNewReleaseVersion(AddNewReleaseVersionRequest request) { return this.Channel.AddNewReleaseVersion(request); }
        public UpdateReleaseVersionResponse UpdateReleaseVersion(UpdateReleaseVersionRequest request) { return this.Channel.UpdateReleaseVersion(request); }
        #endregion

        #region [ Properties ]

        public Boolean Disposed { get; private set; }

        #endregion
    }


}
