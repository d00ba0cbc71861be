#pragma warning disable 1591

namespace GardaRia.Web.Services.Client.CollaborationWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.gardaria.com/", ConfigurationName="CollaborationWebService.Collaboration")]
    internal interface Collaboration {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/IsAvailableEx", ReplyAction="http://www.gardaria.com/Collaboration/IsAvailableExResponse")]
        CollaborationWebService.IsAvailableExResponse IsAvailableEx(CollaborationWebService.IsAvailableExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/ExecuteReadCommand", ReplyAction="http://www.gardaria.com/Collaboration/ExecuteReadCommandResponse")]
        CollaborationWebService.ExecuteReadCommandResponse ExecuteReadCommand(CollaborationWebService.ExecuteReadCommandRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/ExecuteWriteCommand", ReplyAction="http://www.gardaria.com/Collaboration/ExecuteWriteCommandResponse")]
        CollaborationWebService.ExecuteWriteCommandResponse ExecuteWriteCommand(CollaborationWebService.ExecuteWriteCommandRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetChanges", ReplyAction="http://www.gardaria.com/Collaboration/GetChangesResponse")]
        CollaborationWebService.GetChangesResponse GetChanges(CollaborationWebService.GetChangesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetNewItems", ReplyAction="http://www.gardaria.com/Collaboration/GetNewItemsResponse")]
        CollaborationWebService.GetNewItemsResponse GetNewItems(CollaborationWebService.GetNewItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/UpdateLinks", ReplyAction="http://www.gardaria.com/Collaboration/UpdateLinksResponse")]
        CollaborationWebService.UpdateLinksResponse UpdateLinks(CollaborationWebService.UpdateLinksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/ClearClientHistory", ReplyAction="http://www.gardaria.com/Collaboration/ClearClientHistoryResponse")]
        CollaborationWebService.ClearClientHistoryResponse ClearClientHistory(CollaborationWebService.ClearClientHistoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetAvailableResources", ReplyAction="http://www.gardaria.com/Collaboration/GetAvailableResourcesResponse")]
        CollaborationWebService.GetAvailableResourcesResponse GetAvailableResources(CollaborationWebService.GetAvailableResourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetResources", ReplyAction="http://www.gardaria.com/Collaboration/GetResourcesResponse")]
        CollaborationWebService.GetResourcesResponse GetResources(CollaborationWebService.GetResourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/AddResource", ReplyAction="http://www.gardaria.com/Collaboration/AddResourceResponse")]
        CollaborationWebService.AddResourceResponse AddResource(CollaborationWebService.AddResourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/WriteStatisticRecord", ReplyAction="http://www.gardaria.com/Collaboration/WriteStatisticRecordResponse")]
        CollaborationWebService.WriteStatisticRecordResponse WriteStatisticRecord(CollaborationWebService.WriteStatisticRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/TranslateUsers", ReplyAction="http://www.gardaria.com/Collaboration/TranslateUsersResponse")]
        CollaborationWebService.TranslateUsersResponse TranslateUsers(CollaborationWebService.TranslateUsersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetChangedTables", ReplyAction="http://www.gardaria.com/Collaboration/GetChangedTablesResponse")]
        CollaborationWebService.GetChangedTablesResponse GetChangedTables(CollaborationWebService.GetChangedTablesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetExtID", ReplyAction="http://www.gardaria.com/Collaboration/GetExtIDResponse")]
        CollaborationWebService.GetExtIDResponse GetExtID(CollaborationWebService.GetExtIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/AddUsers", ReplyAction="http://www.gardaria.com/Collaboration/AddUsersResponse")]
        CollaborationWebService.AddUsersResponse AddUsers(CollaborationWebService.AddUsersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/RemoveUndefinedClientRows", ReplyAction="http://www.gardaria.com/Collaboration/RemoveUndefinedClientRowsResponse")]
        CollaborationWebService.RemoveUndefinedClientRowsResponse RemoveUndefinedClientRows(CollaborationWebService.RemoveUndefinedClientRowsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/UpdateWorkspaceContent", ReplyAction="http://www.gardaria.com/Collaboration/UpdateWorkspaceContentResponse")]
        CollaborationWebService.UpdateWorkspaceContentResponse UpdateWorkspaceContent(CollaborationWebService.UpdateWorkspaceContentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/UpdateClientExchange", ReplyAction="http://www.gardaria.com/Collaboration/UpdateClientExchangeResponse")]
        CollaborationWebService.UpdateClientExchangeResponse UpdateClientExchange(CollaborationWebService.UpdateClientExchangeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/CanView", ReplyAction="http://www.gardaria.com/Collaboration/CanViewResponse")]
        CollaborationWebService.CanViewResponse CanView(CollaborationWebService.CanViewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/GetUserInfo", ReplyAction="http://www.gardaria.com/Collaboration/GetUserInfoResponse")]
        CollaborationWebService.GetUserInfoResponse GetUserInfo(CollaborationWebService.GetUserInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Collaboration/UpdateBusinessActivitiesCube", ReplyAction="http://www.gardaria.com/Collaboration/UpdateBusinessActivitiesCubeResponse")]
        CollaborationWebService.UpdateBusinessActivitiesCubeResponse UpdateBusinessActivitiesCube(CollaborationWebService.UpdateBusinessActivitiesCubeRequest request);
    }
}
#pragma warning restore 1591
