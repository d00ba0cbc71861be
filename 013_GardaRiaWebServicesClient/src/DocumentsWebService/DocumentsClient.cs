namespace GardaRia.Web.Services.Client.DocumentsWebService {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    internal class DocumentsClient : System.ServiceModel.ClientBase<Documents>, 
            DocumentsService, IWebService, IDisposable, Documents {
        
		bool IWebService.Close()
		{
			if (!Disposed)
			{
				try
				{
					if ((State != System.ServiceModel.CommunicationState.Closed) && (State != System.ServiceModel.CommunicationState.Closing))
						((ICommunicationObject)this).Close(new TimeSpan(0, 1, 0));
					return State == System.ServiceModel.CommunicationState.Closed;
				}
				catch (Exception ex)
				{ Debug.WriteLine(ex.Message, ex.GetType().FullName); }
			}
			return false;
		}
        
		bool IWebService.Open()
		{
			if (!Disposed)
			{
				try
				{
					if ((State != System.ServiceModel.CommunicationState.Opened) && (State != System.ServiceModel.CommunicationState.Opening))
						((ICommunicationObject)this).Open(new TimeSpan(0,1,0));
					return State == System.ServiceModel.CommunicationState.Opened;
				}
				catch (Exception ex)
				{ Debug.WriteLine(ex.Message, ex.GetType().FullName); }
			}
			return false;
		}
		
		GardaRia.Web.Services.Client.CommunicationState IWebService.State
		{
			get { return (GardaRia.Web.Services.Client.CommunicationState)base.State; }
		}
		
		bool disposed;
		
		public bool Disposed
		{
			get { return this.disposed; }
			private set { this.disposed = value; }
		}
		
		void IDisposable.Dispose()
		{
			if (!Disposed)
			{
				try
				{
					try
					{
						ServiceMonitor.OnDisposing(this);
						Disposed = true;
					}
					catch
					{ }
				}
				finally
				{
					GC.SuppressFinalize(this);
				}
			}
		}
		
		~DocumentsClient()
		{
			((IDisposable)this).Dispose();
		}
        
        int IWebService.IsAvailable(int Version)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return 0;

			IsAvailableExRequest request = new IsAvailableExRequest(Version);

			IsAvailableExResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<IsAvailableExRequest, IsAvailableExResponse>(new WebOperationSafeInvoker.MethodInvoker<IsAvailableExRequest, IsAvailableExResponse>(IsAvailableEx), request, true);

			if (response != null)
				return response.IsAvailableExResult;
			else
				return 0;
        }
		
        string DocumentsService.BeginWrite(string Client, string User, string Session, string UID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return null;

            BeginWriteRequest request = new BeginWriteRequest(Client, User, Session, UID);

			BeginWriteResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<BeginWriteRequest, BeginWriteResponse>(new WebOperationSafeInvoker.MethodInvoker<BeginWriteRequest, BeginWriteResponse>(StartWrite), request, false);

			if (response != null)
				return response.BeginWriteResult;
			else
				return null;
        }
        
        bool DocumentsService.EndWrite(string ID, bool Terminate)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            EndWriteRequest request = new EndWriteRequest(ID, Terminate);

			EndWriteResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<EndWriteRequest, EndWriteResponse>(new WebOperationSafeInvoker.MethodInvoker<EndWriteRequest, EndWriteResponse>(EndWrite), request, false);

			if (response != null)
				return response.EndWriteResult;
			else
				return false;
        }
        
        string DocumentsService.BeginRead(string Client, string User, string Session, string UID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return null;

            BeginReadRequest request = new BeginReadRequest(Client, User, Session, UID);

			BeginReadResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<BeginReadRequest, BeginReadResponse>(new WebOperationSafeInvoker.MethodInvoker<BeginReadRequest, BeginReadResponse>(StartRead), request, false);

			if (response != null)
				return response.BeginReadResult;
			else
				return null;
        }
        
        bool DocumentsService.EndRead(string ID, bool Terminate)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            EndReadRequest request = new EndReadRequest(ID, Terminate);

			EndReadResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<EndReadRequest, EndReadResponse>(new WebOperationSafeInvoker.MethodInvoker<EndReadRequest, EndReadResponse>(EndRead), request, false);

			if (response != null)
				return response.EndReadResult;
			else
				return false;
        }
        
        bool DocumentsService.Write(string ID, byte[] Data, int Offset, int Count)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            WriteRequest request = new WriteRequest(ID, Data, Offset, Count);

			WriteResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<WriteRequest, WriteResponse>(new WebOperationSafeInvoker.MethodInvoker<WriteRequest, WriteResponse>(Write), request, false);

			if (response != null)
				return response.WriteResult;
			else
				return false;
        }
        
        byte[] DocumentsService.Read(string ID, int Offset, int Count)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return null;

            ReadRequest request = new ReadRequest(ID, Offset, Count);

			ReadResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<ReadRequest, ReadResponse>(new WebOperationSafeInvoker.MethodInvoker<ReadRequest, ReadResponse>(Read), request, false);

			if (response != null)
				return response.ReadResult;
			else
				return null;
        }
        
        global::System.String[] DocumentsService.GetEmptyDocuments(global::System.String Client, global::System.String User, global::System.String Session, global::System.String[] Items)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return null;

            GetEmptyDocumentsRequest request = new GetEmptyDocumentsRequest(Client, User, Session, Items);

			GetEmptyDocumentsResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<GetEmptyDocumentsRequest, GetEmptyDocumentsResponse>(new WebOperationSafeInvoker.MethodInvoker<GetEmptyDocumentsRequest, GetEmptyDocumentsResponse>(GetEmptyDocuments), request, false);

			if (response != null)
				return response.GetEmptyDocumentsResult;
			else
				return null;
        }
        
        global::System.Int64 DocumentsService.UpdateDocument(global::System.String Client, global::System.String User, global::System.String Session, global::System.String Row)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return 0;

            UpdateRequest request = new UpdateRequest(Client, User, Session, Row);

			UpdateResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<UpdateRequest, UpdateResponse>(new WebOperationSafeInvoker.MethodInvoker<UpdateRequest, UpdateResponse>(Update), request, false);

			if (response != null)
				return response.UpdateResult;
			else
				return 0;
        }
        
        global::System.String DocumentsService.GetDocumentUrl(global::System.String User, global::System.String UID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return null;

            GetDocumentUrlRequest request = new GetDocumentUrlRequest(User, UID);

			GetDocumentUrlResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<GetDocumentUrlRequest, GetDocumentUrlResponse>(new WebOperationSafeInvoker.MethodInvoker<GetDocumentUrlRequest, GetDocumentUrlResponse>(GetDocumentUrl), request, false);

			if (response != null)
				return response.GetDocumentUrlResult;
			else
				return null;
        }
        
        global::System.Boolean DocumentsService.IsDocumentExist(global::System.String User, global::System.String UID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            IsDocumentExistRequest request = new IsDocumentExistRequest(User, UID);

			IsDocumentExistResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<IsDocumentExistRequest, IsDocumentExistResponse>(new WebOperationSafeInvoker.MethodInvoker<IsDocumentExistRequest, IsDocumentExistResponse>(IsDocumentExist), request, false);

			if (response != null)
				return response.IsDocumentExistResult;
			else
				return false;
        }
        
        global::System.Boolean DocumentsService.Delete(global::System.String Client, global::System.String User, global::System.String Session, global::System.String UID, global::System.String CommandKey)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            DeleteRequest request = new DeleteRequest(Client, User, Session, UID, CommandKey);

			DeleteResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<DeleteRequest, DeleteResponse>(new WebOperationSafeInvoker.MethodInvoker<DeleteRequest, DeleteResponse>(Delete), request, false);

			if (response != null)
				return response.DeleteResult;
			else
				return false;
        }
        
        global::System.Boolean DocumentsService.IsDocumentUploaded(global::System.String Client, global::System.String User, global::System.String UID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            IsDocumentUploadedRequest request = new IsDocumentUploadedRequest(Client, User, UID);

			IsDocumentUploadedResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<IsDocumentUploadedRequest, IsDocumentUploadedResponse>(new WebOperationSafeInvoker.MethodInvoker<IsDocumentUploadedRequest, IsDocumentUploadedResponse>(IsDocumentUploaded), request, false);

			if (response != null)
				return response.IsDocumentUploadedResult;
			else
				return false;
        }
        
        global::System.Boolean DocumentsService.IsDocumentLocked(global::System.String Client, global::System.String User, global::System.String UID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            IsDocumentLockedRequest request = new IsDocumentLockedRequest(Client, User, UID);

			IsDocumentLockedResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<IsDocumentLockedRequest, IsDocumentLockedResponse>(new WebOperationSafeInvoker.MethodInvoker<IsDocumentLockedRequest, IsDocumentLockedResponse>(IsDocumentLocked), request, false);

			if (response != null)
				return response.IsDocumentLockedResult;
			else
				return false;
        }
        
        global::System.Boolean DocumentsService.PublishDocument(global::System.String Client, global::System.String User, global::System.String UID, global::System.Boolean Publish)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            PublishDocumentRequest request = new PublishDocumentRequest(Client, User, UID, Publish);

			PublishDocumentResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<PublishDocumentRequest, PublishDocumentResponse>(new WebOperationSafeInvoker.MethodInvoker<PublishDocumentRequest, PublishDocumentResponse>(PublishDocument), request, false);

			if (response != null)
				return response.PublishDocumentResult;
			else
				return false;
        }
        
        global::System.Boolean DocumentsService.IsRootUIDInUse(global::System.String RootUID)
        {
            if (ServiceMonitor.Disposed && !Disposed)
                ((IDisposable)this).Dispose();
			
			if (Disposed)
				return false;

            IsRootUIDInUseRequest request = new IsRootUIDInUseRequest(RootUID == null ? string.Empty : RootUID);

			IsRootUIDInUseResponse response = 
				WebOperationSafeInvoker.Instance.Invoke<IsRootUIDInUseRequest, IsRootUIDInUseResponse>(new WebOperationSafeInvoker.MethodInvoker<IsRootUIDInUseRequest, IsRootUIDInUseResponse>(IsRootUIDInUse), request, false);

			if (response != null)
				return response.IsRootUIDInUseResult;
			else
				return false;
        }
        
        public DocumentsClient() {
        }
        
        public DocumentsClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DocumentsClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocumentsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocumentsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public IsAvailableExResponse IsAvailableEx(IsAvailableExRequest request) {
            return base.Channel.IsAvailableEx(request);
        }
        
        public BeginWriteResponse StartWrite(BeginWriteRequest request) {
            return base.Channel.StartWrite(request);
        }
        
        public EndWriteResponse EndWrite(EndWriteRequest request) {
            return base.Channel.EndWrite(request);
        }
        
        public BeginReadResponse StartRead(BeginReadRequest request) {
            return base.Channel.StartRead(request);
        }
        
        public EndReadResponse EndRead(EndReadRequest request) {
            return base.Channel.EndRead(request);
        }
        
        public WriteResponse Write(WriteRequest request) {
            return base.Channel.Write(request);
        }
        
        public ReadResponse Read(ReadRequest request) {
            return base.Channel.Read(request);
        }
        
        public GetEmptyDocumentsResponse GetEmptyDocuments(GetEmptyDocumentsRequest request) {
            return base.Channel.GetEmptyDocuments(request);
        }
        
        public UpdateResponse Update(UpdateRequest request) {
            return base.Channel.Update(request);
        }
        
        public GetDocumentUrlResponse GetDocumentUrl(GetDocumentUrlRequest request) {
            return base.Channel.GetDocumentUrl(request);
        }
        
        public IsDocumentExistResponse IsDocumentExist(IsDocumentExistRequest request) {
            return base.Channel.IsDocumentExist(request);
        }
        
        public DeleteResponse Delete(DeleteRequest request) {
            return base.Channel.Delete(request);
        }
        
        public IsDocumentUploadedResponse IsDocumentUploaded(IsDocumentUploadedRequest request) {
            return base.Channel.IsDocumentUploaded(request);
        }
        
        public IsDocumentLockedResponse IsDocumentLocked(IsDocumentLockedRequest request) {
            return base.Channel.IsDocumentLocked(request);
        }
        
        public PublishDocumentResponse PublishDocument(PublishDocumentRequest request) {
            return base.Channel.PublishDocument(request);
        }
        
        public IsRootUIDInUseResponse IsRootUIDInUse(IsRootUIDInUseRequest request) {
            return base.Channel.IsRootUIDInUse(request);
        }
    }
}
