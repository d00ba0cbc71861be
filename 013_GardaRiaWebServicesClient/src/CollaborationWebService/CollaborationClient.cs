namespace GardaRia.Web.Services.Client.CollaborationWebService {
    using System.Diagnostics;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class CollaborationClient : System.ServiceModel.ClientBase<Collaboration>, Collaboration, CollaborationService, IWebService, IDisposable {
        
        public CollaborationClient() {
        }
        
        public CollaborationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CollaborationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CollaborationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CollaborationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public IsAvailableExResponse IsAvailableEx(IsAvailableExRequest request) {
            return base.Channel.IsAvailableEx(request);
        }
        
        public ExecuteReadCommandResponse ExecuteReadCommand(ExecuteReadCommandRequest request) {
            return base.Channel.ExecuteReadCommand(request);
        }
        
        public ExecuteWriteCommandResponse ExecuteWriteCommand(ExecuteWriteCommandRequest request) {
            return base.Channel.ExecuteWriteCommand(request);
        }
        
        public GetChangesResponse GetChanges(GetChangesRequest request) {
            return base.Channel.GetChanges(request);
        }
        
        public GetNewItemsResponse GetNewItems(GetNewItemsRequest request) {
            return base.Channel.GetNewItems(request);
        }
        
        public UpdateLinksResponse UpdateLinks(UpdateLinksRequest request) {
            return base.Channel.UpdateLinks(request);
        }
        
        public ClearClientHistoryResponse ClearClientHistory(ClearClientHistoryRequest request) {
            return base.Channel.ClearClientHistory(request);
        }
        
        public GetAvailableResourcesResponse GetAvailableResources(GetAvailableResourcesRequest request) {
            return base.Channel.GetAvailableResources(request);
        }
        
        public GetResourcesResponse GetResources(GetResourcesRequest request) {
            return base.Channel.GetResources(request);
        }
        
        public AddResourceResponse AddResource(AddResourceRequest request) {
            return base.Channel.AddResource(request);
        }
        
        public WriteStatisticRecordResponse WriteStatisticRecord(WriteStatisticRecordRequest request) {
            return base.Channel.WriteStatisticRecord(request);
        }
        
        public TranslateUsersResponse TranslateUsers(TranslateUsersRequest request) {
            return base.Channel.TranslateUsers(request);
        }
        
        public GetChangedTablesResponse GetChangedTables(GetChangedTablesRequest request) {
            return base.Channel.GetChangedTables(request);
        }
        
        public GetExtIDResponse GetExtID(GetExtIDRequest request) {
            return base.Channel.GetExtID(request);
        }
        
        public AddUsersResponse AddUsers(AddUsersRequest request) {
            return base.Channel.AddUsers(request);
        }
        
        public RemoveUndefinedClientRowsResponse RemoveUndefinedClientRows(RemoveUndefinedClientRowsRequest request) {
            return base.Channel.RemoveUndefinedClientRows(request);
        }
        
        public UpdateWorkspaceContentResponse UpdateWorkspaceContent(UpdateWorkspaceContentRequest request) {
            return base.Channel.UpdateWorkspaceContent(request);
        }
        
        public UpdateClientExchangeResponse UpdateClientExchange(UpdateClientExchangeRequest request) {
            return base.Channel.UpdateClientExchange(request);
        }
        
        public CanViewResponse CanView(CanViewRequest request) {
            return base.Channel.CanView(request);
        }
        
        public GetUserInfoResponse GetUserInfo(GetUserInfoRequest request) {
            return base.Channel.GetUserInfo(request);
        }
        
        public UpdateBusinessActivitiesCubeResponse UpdateBusinessActivitiesCube(UpdateBusinessActivitiesCubeRequest request) {
            return base.Channel.UpdateBusinessActivitiesCube(request);
        }

        bool IWebService.Close() {
            try {
                if (!Disposed && State != System.ServiceModel.CommunicationState.Closed && State != System.ServiceModel.CommunicationState.Closing)
                    ((System.ServiceModel.ICommunicationObject)this).Close(TimeSpan.FromMinutes(1d));
                return (!Disposed && State == System.ServiceModel.CommunicationState.Closed);
            }
            catch (Exception e) {
                Debug.WriteLine(e.Message, e.GetType().FullName);
            }

            return false;
        }

        bool IWebService.Open() {
            try {
                if (!Disposed && State != System.ServiceModel.CommunicationState.Opened && State != System.ServiceModel.CommunicationState.Opening)
                    ((System.ServiceModel.ICommunicationObject)this).Open(TimeSpan.FromMinutes(1d));
                return (!Disposed && State == System.ServiceModel.CommunicationState.Opened);
            }
            catch (Exception e) {
                Debug.WriteLine(e.Message, e.GetType().FullName);
            }

            return false;
        }

        CommunicationState IWebService.State { get { return (CommunicationState)State; } }
        
        public bool Disposed { get; private set; }

        void IDisposable.Dispose() {
            if (Disposed == false) {
                try {
                    ServiceMonitor.OnDisposing(this);
                    Disposed = true;
                }
                catch { }
                finally { GC.SuppressFinalize(this); }
            }
        }

        ~CollaborationClient() { ((IDisposable)this).Dispose(); }

        int IWebService.IsAvailable(int Version) {
            int? result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                IsAvailableExRequest request = new IsAvailableExRequest(Version);
                IsAvailableExResponse response = WebOperationSafeInvoker.Instance.Invoke<IsAvailableExRequest, IsAvailableExResponse>(IsAvailableEx, request, true);
                if (response != null)
                    result = response.IsAvailableExResult;
            }
            return (result ?? 0);
        }

        private const int TotalTryCount = 5;
        private const int TryDelayLoop = 6;
        private static readonly int TryDelayMiliseconds = (int)TimeSpan.FromSeconds(10).TotalMilliseconds;

        DataReadResultEx CollaborationService.ExecuteReadCommand(DataReadArgsEx e) {
            DataReadResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                ExecuteReadCommandRequest request = new ExecuteReadCommandRequest((DataReadArgs)e);
                ExecuteReadCommandResponse response = WebOperationSafeInvoker.Instance.Invoke<ExecuteReadCommandRequest, ExecuteReadCommandResponse>(ExecuteReadCommand, request, false);
                if (response != null)
                    result = (DataReadResultEx)response.ExecuteReadCommandResult;
            }
            return result;
        }

        DataWriteResultEx CollaborationService.ExecuteWriteCommand(DataWriteArgsEx e) {
            DataWriteResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                ExecuteWriteCommandRequest request = new ExecuteWriteCommandRequest((DataWriteArgs)e);
                ExecuteWriteCommandResponse response = WebOperationSafeInvoker.Instance.Invoke<ExecuteWriteCommandRequest, ExecuteWriteCommandResponse>(ExecuteWriteCommand, request, false);
                if (response != null)
                    result = (DataWriteResultEx)response.ExecuteWriteCommandResult;
            }
            return result;
        }

        GetChangesResultEx CollaborationService.GetChanges(GetChangesArgsEx e) {
            GetChangesResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetChangesRequest request = new GetChangesRequest((GetChangesArgs)e);
                GetChangesResponse response = WebOperationSafeInvoker.Instance.Invoke<GetChangesRequest, GetChangesResponse>(GetChanges, request, false);
                if (response != null)
                    result = (GetChangesResultEx)response.GetChangesResult;
            }
            return result;
        }

        GetNewItemsResultEx CollaborationService.GetNewItems(GetNewItemsArgsEx e) {
            GetNewItemsResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetNewItemsRequest request = new GetNewItemsRequest((GetNewItemsArgs)e);
                GetNewItemsResponse response = WebOperationSafeInvoker.Instance.Invoke<GetNewItemsRequest, GetNewItemsResponse>(GetNewItems, request, false);
                if (response != null)
                    result = (GetNewItemsResultEx)response.GetNewItemsResult;
            }
            return result;
        }

        UpdateLinksResultEx CollaborationService.UpdateLinks(UpdateLinksArgsEx e) {
            UpdateLinksResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                UpdateLinksRequest request = new UpdateLinksRequest((UpdateLinksArgs)e);
                UpdateLinksResponse response = WebOperationSafeInvoker.Instance.Invoke<UpdateLinksRequest, UpdateLinksResponse>(UpdateLinks, request, false);
                if (response != null)
                    result = (UpdateLinksResultEx)response.UpdateLinksResult;
            }
            return result;
        }

        ClearClientHistoryResultEx CollaborationService.ClearClientHistory(ClearClientHistoryArgsEx e) {
            ClearClientHistoryResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                ClearClientHistoryRequest request = new ClearClientHistoryRequest((ClearClientHistoryArgs)e);
                ClearClientHistoryResponse response = WebOperationSafeInvoker.Instance.Invoke<ClearClientHistoryRequest, ClearClientHistoryResponse>(ClearClientHistory, request, false);
                if (response != null)
                    result = (ClearClientHistoryResultEx)response.ClearClientHistoryResult;
            }
            return result;
        }

        GetAvailableResourcesResultEx CollaborationService.GetAvailableResources(GetAvailableResourcesArgsEx e) {
            GetAvailableResourcesResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetAvailableResourcesRequest request = new GetAvailableResourcesRequest((GetAvailableResourcesArgs)e);
                GetAvailableResourcesResponse response = WebOperationSafeInvoker.Instance.Invoke<GetAvailableResourcesRequest, GetAvailableResourcesResponse>(GetAvailableResources, request, false);
                if (response != null)
                    result = (GetAvailableResourcesResultEx)response.GetAvailableResourcesResult;
            }
            return result;
        }

        GetResourcesResultEx CollaborationService.GetResources(GetResourcesArgsEx e) {
            GetResourcesResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetResourcesRequest request = new GetResourcesRequest((GetResourcesArgs)e);
                GetResourcesResponse response = WebOperationSafeInvoker.Instance.Invoke<GetResourcesRequest, GetResourcesResponse>(GetResources, request, false);
                if (response != null)
                    result = (GetResourcesResultEx)response.GetResourcesResult;
            }
            return result;
        }

        AddResourceResultEx CollaborationService.AddResource(AddResourceArgsEx e) {
            AddResourceResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                AddResourceRequest request = new AddResourceRequest((AddResourceArgs)e);
                AddResourceResponse response = WebOperationSafeInvoker.Instance.Invoke<AddResourceRequest, AddResourceResponse>(AddResource, request, false);
                if (response != null)
                    result = (AddResourceResultEx)response.AddResourceResult;
            }
            return result;
        }

        WriteStatisticRecordResultEx CollaborationService.WriteStatisticRecord(WriteStatisticRecordArgsEx e) {
            WriteStatisticRecordResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                WriteStatisticRecordRequest request = new WriteStatisticRecordRequest((WriteStatisticRecordArgs)e);
                WriteStatisticRecordResponse response = WebOperationSafeInvoker.Instance.Invoke<WriteStatisticRecordRequest, WriteStatisticRecordResponse>(WriteStatisticRecord, request, false);
                if (response != null)
                    result = (WriteStatisticRecordResultEx)response.WriteStatisticRecordResult;
            }
            return result;
        }

        TranslateUsersResultEx CollaborationService.TranslateUsers(TranslateUsersArgsEx e) {
            TranslateUsersResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                TranslateUsersRequest request = new TranslateUsersRequest((TranslateUsersArgs)e);
                TranslateUsersResponse response = WebOperationSafeInvoker.Instance.Invoke<TranslateUsersRequest, TranslateUsersResponse>(TranslateUsers, request, false);
                if (response != null)
                    result = (TranslateUsersResultEx)response.TranslateUsersResult;
            }
            return result;
        }

        GetChangedTablesResultEx CollaborationService.GetChangedTables(GetChangedTablesArgsEx e) {
            GetChangedTablesResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetChangedTablesRequest request = new GetChangedTablesRequest((GetChangedTablesArgs)e);
                GetChangedTablesResponse response = WebOperationSafeInvoker.Instance.Invoke<GetChangedTablesRequest, GetChangedTablesResponse>(GetChangedTables, request, false);
                if (response != null)
                    result = (GetChangedTablesResultEx)response.GetChangedTablesResult;
            }
            return result;
        }

        GetExtIDResultEx CollaborationService.GetExtID(GetExtIDArgsEx e) {
            GetExtIDResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetExtIDRequest request = new GetExtIDRequest((GetExtIDArgs)e);
                GetExtIDResponse response = WebOperationSafeInvoker.Instance.Invoke<GetExtIDRequest, GetExtIDResponse>(GetExtID, request, false);
                if (response != null)
                    result = (GetExtIDResultEx)response.GetExtIDResult;
            }
            return result;
        }

        AddUsersResultEx CollaborationService.AddUsers(AddUsersArgsEx e) {
            AddUsersResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                AddUsersRequest request = new AddUsersRequest((AddUsersArgs)e);
                AddUsersResponse response = WebOperationSafeInvoker.Instance.Invoke<AddUsersRequest, AddUsersResponse>(AddUsers, request, false);
                if (response != null)
                    result = (AddUsersResultEx)response.AddUsersResult;
            }
            return result;
        }

        RemoveUndefinedClientRowsResultEx CollaborationService.RemoveUndefinedClientRows(RemoveUndefinedClientRowsArgsEx e) {
            RemoveUndefinedClientRowsResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                RemoveUndefinedClientRowsRequest request = new RemoveUndefinedClientRowsRequest((RemoveUndefinedClientRowsArgs)e);
                RemoveUndefinedClientRowsResponse response = WebOperationSafeInvoker.Instance.Invoke<RemoveUndefinedClientRowsRequest, RemoveUndefinedClientRowsResponse>(RemoveUndefinedClientRows, request, false);
                if (response != null)
                    result = (RemoveUndefinedClientRowsResultEx)response.RemoveUndefinedClientRowsResult;
            }
            return result;
        }

        UpdateWorkspaceContentResultEx CollaborationService.UpdateWorkspaceContent(UpdateWorkspaceContentArgsEx e) {
            UpdateWorkspaceContentResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                UpdateWorkspaceContentRequest request = new UpdateWorkspaceContentRequest((UpdateWorkspaceContentArgs)e);
                UpdateWorkspaceContentResponse response = WebOperationSafeInvoker.Instance.Invoke<UpdateWorkspaceContentRequest, UpdateWorkspaceContentResponse>(UpdateWorkspaceContent, request, false);
                if (response != null)
                    result = (UpdateWorkspaceContentResultEx)response.UpdateWorkspaceContentResult;
            }
            return result;
        }

        UpdateClientExchangeResultEx CollaborationService.UpdateClientExchange(UpdateClientExchangeArgsEx e) {
            UpdateClientExchangeResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                UpdateClientExchangeRequest request = new UpdateClientExchangeRequest((UpdateClientExchangeArgs)e);
                UpdateClientExchangeResponse response = WebOperationSafeInvoker.Instance.Invoke<UpdateClientExchangeRequest, UpdateClientExchangeResponse>(UpdateClientExchange, request, false);
                if (response != null)
                    result = (UpdateClientExchangeResultEx)response.UpdateClientExchangeResult;
            }
            return result;
        }

        CanViewResultEx CollaborationService.CanView(CanViewArgsEx e) {
            CanViewResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                CanViewRequest request = new CanViewRequest((CanViewArgs)e);
                CanViewResponse response = WebOperationSafeInvoker.Instance.Invoke<CanViewRequest, CanViewResponse>(CanView, request, false);
                if (response != null)
                    result = (CanViewResultEx)response.CanViewResult;
            }
            return result;
        }

        GetUserInfoResultEx CollaborationService.GetUserInfo(GetUserInfoArgsEx e) {
            GetUserInfoResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                GetUserInfoRequest request = new GetUserInfoRequest((GetUserInfoArgs)e);
                GetUserInfoResponse response = WebOperationSafeInvoker.Instance.Invoke<GetUserInfoRequest, GetUserInfoResponse>(GetUserInfo, request, false);
                if (response != null)
                    result = (GetUserInfoResultEx)response.GetUserInfoResult;
            }
            return result;
        }

        UpdateBusinessActivitiesCubeResultEx CollaborationService.UpdateBusinessActivitiesCube(UpdateBusinessActivitiesCubeArgsEx e) {
            UpdateBusinessActivitiesCubeResultEx result = null;
            if (ServiceMonitor.Disposed)
                if (!Disposed)
                    ((IDisposable)this).Dispose();
                    
            if (!Disposed) {
                UpdateBusinessActivitiesCubeRequest request = new UpdateBusinessActivitiesCubeRequest((UpdateBusinessActivitiesCubeArgs)e);
                UpdateBusinessActivitiesCubeResponse response = WebOperationSafeInvoker.Instance.Invoke<UpdateBusinessActivitiesCubeRequest, UpdateBusinessActivitiesCubeResponse>(UpdateBusinessActivitiesCube, request, false);
                if (response != null)
                    result = (UpdateBusinessActivitiesCubeResultEx)response.UpdateBusinessActivitiesCubeResult;
            }
            return result;
        }
    }
}
