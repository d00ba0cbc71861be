using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.TagsWebService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    internal class TagsClient : ClientBase<Tags>, Tags, TagsService, IWebService, IDisposable
    {
        public TagsClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public IsAvailableResponse IsAvailable(IsAvailableRequest request) { return this.Channel.IsAvailable(request); }
        public AddTagResponse AddTag(AddTagRequest request) { return this.Channel.AddTag(request); }
        public UpdateTagResponse UpdateTag(UpdateTagRequest request) { return this.Channel.UpdateTag(request); }
        public DeleteTagResponse DeleteTag(DeleteTagRequest request) { return this.Channel.DeleteTag(request); }
        public HasTagChangedResponse HasTagChanged(HasTagChangedRequest request) { return this.Channel.HasTagChanged(request); }
        public GetRealTimeNotificationsResponse GetRealTimeNotifications(GetRealTimeNotificationsRequest request) { return this.Channel.GetRealTimeNotifications(request); }

        Int32 IWebService.IsAvailable(Int32 Version)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || (Version <= 0)) return 0;
            IsAvailableResponse Response = WebOperationSafeInvoker.Instance.Invoke<IsAvailableRequest, IsAvailableResponse>(this.IsAvailable, new IsAvailableRequest(Version), true);
            return ((Response == null) ? 0 : Response.IsAvailableResult);
        }

        long TagsService.AddTag(AddTagArgsEx e)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || e == null) return 0;
            AddTagResponse Response = WebOperationSafeInvoker.Instance.Invoke<AddTagRequest, AddTagResponse>(this.AddTag, new AddTagRequest((AddTagArgs)e));
            return ((Response == null) ? 0 : Response.AddTagResult);
        }

        bool TagsService.UpdateTag(UpdateTagArgsEx e)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || e == null) return false;
            UpdateTagResponse Response = WebOperationSafeInvoker.Instance.Invoke<UpdateTagRequest, UpdateTagResponse>(this.UpdateTag, new UpdateTagRequest((UpdateTagArgs)e));
            return ((Response == null) ? false : Response.UpdateTagResult);
        }

        bool TagsService.DeleteTag(DeleteTagArgsEx e)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || e == null) return false;
            DeleteTagResponse Response = WebOperationSafeInvoker.Instance.Invoke<DeleteTagRequest, DeleteTagResponse>(this.DeleteTag, new DeleteTagRequest((DeleteTagArgs)e));
            return ((Response == null) ? false : Response.DeleteTagResult);
        }

        bool TagsService.HasTagChanged(HasTagChangedArgsEx e)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || e == null) return false;
            HasTagChangedResponse Response = WebOperationSafeInvoker.Instance.Invoke<HasTagChangedRequest, HasTagChangedResponse>(this.HasTagChanged, new HasTagChangedRequest((HasTagChangedArgs)e));
            return ((Response == null) ? false : Response.HasTagChangedResult);
        }

        string TagsService.GetRealTimeNotifications(GetRealTimeNotificationsArgsEx e)
        {
            if ((ServiceMonitor.Disposed) && !this.Disposed) ((IDisposable)this).Dispose();
            if (this.Disposed || e == null) return null;
            GetRealTimeNotificationsResponse Response = WebOperationSafeInvoker.Instance.Invoke<GetRealTimeNotificationsRequest, GetRealTimeNotificationsResponse>(this.GetRealTimeNotifications, new GetRealTimeNotificationsRequest((GetRealTimeNotificationsArgs)e));
            return ((Response == null) ? null : Response.GetRealTimeNotificationsResult);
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

        ~TagsClient() { ((IDisposable)this).Dispose(); }

        public Boolean Disposed { get; private set; }

        #endregion
    }
}
