namespace GardaRia.Web.Services.Client.CollaborationWebService {
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="AddUsers", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class AddUsersRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public AddUsersArgs e;
        
        public AddUsersRequest() {
        }
        
        public AddUsersRequest(AddUsersArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="AddUsersResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class AddUsersResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public AddUsersResult AddUsersResult;
        
        public AddUsersResponse() {
        }
        
        public AddUsersResponse(AddUsersResult AddUsersResult) {
            this.AddUsersResult = AddUsersResult;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="RemoveUndefinedClientRows", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class RemoveUndefinedClientRowsRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public RemoveUndefinedClientRowsArgs e;
        
        public RemoveUndefinedClientRowsRequest() {
        }
        
        public RemoveUndefinedClientRowsRequest(RemoveUndefinedClientRowsArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="RemoveUndefinedClientRowsResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class RemoveUndefinedClientRowsResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public RemoveUndefinedClientRowsResult RemoveUndefinedClientRowsResult;
        
        public RemoveUndefinedClientRowsResponse() {
        }
        
        public RemoveUndefinedClientRowsResponse(RemoveUndefinedClientRowsResult RemoveUndefinedClientRowsResult) {
            this.RemoveUndefinedClientRowsResult = RemoveUndefinedClientRowsResult;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateWorkspaceContent", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class UpdateWorkspaceContentRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateWorkspaceContentArgs e;
        
        public UpdateWorkspaceContentRequest() {
        }
        
        public UpdateWorkspaceContentRequest(UpdateWorkspaceContentArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateWorkspaceContentResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class UpdateWorkspaceContentResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateWorkspaceContentResult UpdateWorkspaceContentResult;
        
        public UpdateWorkspaceContentResponse() {
        }
        
        public UpdateWorkspaceContentResponse(UpdateWorkspaceContentResult UpdateWorkspaceContentResult) {
            this.UpdateWorkspaceContentResult = UpdateWorkspaceContentResult;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateClientExchange", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class UpdateClientExchangeRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateClientExchangeArgs e;
        
        public UpdateClientExchangeRequest() {
        }
        
        public UpdateClientExchangeRequest(UpdateClientExchangeArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateClientExchangeResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class UpdateClientExchangeResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateClientExchangeResult UpdateClientExchangeResult;
        
        public UpdateClientExchangeResponse() {
        }
        
        public UpdateClientExchangeResponse(UpdateClientExchangeResult UpdateClientExchangeResult) {
            this.UpdateClientExchangeResult = UpdateClientExchangeResult;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="CanView", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class CanViewRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public CanViewArgs e;
        
        public CanViewRequest() {
        }
        
        public CanViewRequest(CanViewArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="CanViewResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class CanViewResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public CanViewResult CanViewResult;
        
        public CanViewResponse() {
        }
        
        public CanViewResponse(CanViewResult CanViewResult) {
            this.CanViewResult = CanViewResult;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetUserInfo", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class GetUserInfoRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetUserInfoArgs e;
        
        public GetUserInfoRequest() {
        }
        
        public GetUserInfoRequest(GetUserInfoArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetUserInfoResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class GetUserInfoResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetUserInfoResult GetUserInfoResult;
        
        public GetUserInfoResponse() {
        }
        
        public GetUserInfoResponse(GetUserInfoResult GetUserInfoResult) {
            this.GetUserInfoResult = GetUserInfoResult;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateBusinessActivitiesCube", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class UpdateBusinessActivitiesCubeRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateBusinessActivitiesCubeArgs e;
        
        public UpdateBusinessActivitiesCubeRequest() {
        }
        
        public UpdateBusinessActivitiesCubeRequest(UpdateBusinessActivitiesCubeArgs e) {
            this.e = e;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateBusinessActivitiesCubeResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    internal class UpdateBusinessActivitiesCubeResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateBusinessActivitiesCubeResult UpdateBusinessActivitiesCubeResult;
        
        public UpdateBusinessActivitiesCubeResponse() {
        }
        
        public UpdateBusinessActivitiesCubeResponse(UpdateBusinessActivitiesCubeResult UpdateBusinessActivitiesCubeResult) {
            this.UpdateBusinessActivitiesCubeResult = UpdateBusinessActivitiesCubeResult;
        }
    }
}
