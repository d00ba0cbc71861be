// Collaboration message contracts not in Reference.MessageContracts.cs.
namespace GardaRia.Web.Services.Client.CollaborationWebService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableEx", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableExRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int Version;

        public IsAvailableExRequest() {
        }

        public IsAvailableExRequest(int Version) {
            this.Version = Version;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableExResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableExResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int IsAvailableExResult;

        public IsAvailableExResponse() {
        }

        public IsAvailableExResponse(int IsAvailableExResult) {
            this.IsAvailableExResult = IsAvailableExResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ExecuteReadCommand", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ExecuteReadCommandRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public DataReadArgs e;

        public ExecuteReadCommandRequest() {
        }

        public ExecuteReadCommandRequest(DataReadArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ExecuteReadCommandResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ExecuteReadCommandResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public DataReadResult ExecuteReadCommandResult;

        public ExecuteReadCommandResponse() {
        }

        public ExecuteReadCommandResponse(DataReadResult ExecuteReadCommandResult) {
            this.ExecuteReadCommandResult = ExecuteReadCommandResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ExecuteWriteCommand", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ExecuteWriteCommandRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public DataWriteArgs e;

        public ExecuteWriteCommandRequest() {
        }

        public ExecuteWriteCommandRequest(DataWriteArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ExecuteWriteCommandResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ExecuteWriteCommandResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public DataWriteResult ExecuteWriteCommandResult;

        public ExecuteWriteCommandResponse() {
        }

        public ExecuteWriteCommandResponse(DataWriteResult ExecuteWriteCommandResult) {
            this.ExecuteWriteCommandResult = ExecuteWriteCommandResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChanges", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetChangesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetChangesArgs e;

        public GetChangesRequest() {
        }

        public GetChangesRequest(GetChangesArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangesResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetChangesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetChangesResult GetChangesResult;

        public GetChangesResponse() {
        }

        public GetChangesResponse(GetChangesResult GetChangesResult) {
            this.GetChangesResult = GetChangesResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewItems", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetNewItemsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetNewItemsArgs e;

        public GetNewItemsRequest() {
        }

        public GetNewItemsRequest(GetNewItemsArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewItemsResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetNewItemsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetNewItemsResult GetNewItemsResult;

        public GetNewItemsResponse() {
        }

        public GetNewItemsResponse(GetNewItemsResult GetNewItemsResult) {
            this.GetNewItemsResult = GetNewItemsResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateLinks", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateLinksRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateLinksArgs e;

        public UpdateLinksRequest() {
        }

        public UpdateLinksRequest(UpdateLinksArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateLinksResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateLinksResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateLinksResult UpdateLinksResult;

        public UpdateLinksResponse() {
        }

        public UpdateLinksResponse(UpdateLinksResult UpdateLinksResult) {
            this.UpdateLinksResult = UpdateLinksResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ClearClientHistory", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ClearClientHistoryRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public ClearClientHistoryArgs e;

        public ClearClientHistoryRequest() {
        }

        public ClearClientHistoryRequest(ClearClientHistoryArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ClearClientHistoryResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ClearClientHistoryResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public ClearClientHistoryResult ClearClientHistoryResult;

        public ClearClientHistoryResponse() {
        }

        public ClearClientHistoryResponse(ClearClientHistoryResult ClearClientHistoryResult) {
            this.ClearClientHistoryResult = ClearClientHistoryResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAvailableResources", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetAvailableResourcesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetAvailableResourcesArgs e;

        public GetAvailableResourcesRequest() {
        }

        public GetAvailableResourcesRequest(GetAvailableResourcesArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAvailableResourcesResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetAvailableResourcesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetAvailableResourcesResult GetAvailableResourcesResult;

        public GetAvailableResourcesResponse() {
        }

        public GetAvailableResourcesResponse(GetAvailableResourcesResult GetAvailableResourcesResult) {
            this.GetAvailableResourcesResult = GetAvailableResourcesResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResources", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetResourcesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetResourcesArgs e;

        public GetResourcesRequest() {
        }

        public GetResourcesRequest(GetResourcesArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResourcesResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetResourcesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetResourcesResult GetResourcesResult;

        public GetResourcesResponse() {
        }

        public GetResourcesResponse(GetResourcesResult GetResourcesResult) {
            this.GetResourcesResult = GetResourcesResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddResource", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class AddResourceRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public AddResourceArgs e;

        public AddResourceRequest() {
        }

        public AddResourceRequest(AddResourceArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddResourceResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class AddResourceResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public AddResourceResult AddResourceResult;

        public AddResourceResponse() {
        }

        public AddResourceResponse(AddResourceResult AddResourceResult) {
            this.AddResourceResult = AddResourceResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="WriteStatisticRecord", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class WriteStatisticRecordRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public WriteStatisticRecordArgs e;

        public WriteStatisticRecordRequest() {
        }

        public WriteStatisticRecordRequest(WriteStatisticRecordArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="WriteStatisticRecordResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class WriteStatisticRecordResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public WriteStatisticRecordResult WriteStatisticRecordResult;

        public WriteStatisticRecordResponse() {
        }

        public WriteStatisticRecordResponse(WriteStatisticRecordResult WriteStatisticRecordResult) {
            this.WriteStatisticRecordResult = WriteStatisticRecordResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TranslateUsers", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class TranslateUsersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public TranslateUsersArgs e;

        public TranslateUsersRequest() {
        }

        public TranslateUsersRequest(TranslateUsersArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TranslateUsersResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class TranslateUsersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public TranslateUsersResult TranslateUsersResult;

        public TranslateUsersResponse() {
        }

        public TranslateUsersResponse(TranslateUsersResult TranslateUsersResult) {
            this.TranslateUsersResult = TranslateUsersResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangedTables", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetChangedTablesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetChangedTablesArgs e;

        public GetChangedTablesRequest() {
        }

        public GetChangedTablesRequest(GetChangedTablesArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangedTablesResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetChangedTablesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetChangedTablesResult GetChangedTablesResult;

        public GetChangedTablesResponse() {
        }

        public GetChangedTablesResponse(GetChangedTablesResult GetChangedTablesResult) {
            this.GetChangedTablesResult = GetChangedTablesResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetExtID", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetExtIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetExtIDArgs e;

        public GetExtIDRequest() {
        }

        public GetExtIDRequest(GetExtIDArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetExtIDResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetExtIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetExtIDResult GetExtIDResult;

        public GetExtIDResponse() {
        }

        public GetExtIDResponse(GetExtIDResult GetExtIDResult) {
            this.GetExtIDResult = GetExtIDResult;
        }
    }
}
