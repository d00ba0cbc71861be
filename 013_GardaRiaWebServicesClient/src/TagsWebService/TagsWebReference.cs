namespace GardaRia.Web.Services.Client.TagsWebService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailable", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsAvailableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int Version;
        
        public IsAvailableRequest() {
        }
        
        public IsAvailableRequest(int Version) {
            this.Version = Version;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsAvailableResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int IsAvailableResult;
        
        public IsAvailableResponse() {
        }
        
        public IsAvailableResponse(int IsAvailableResult) {
            this.IsAvailableResult = IsAvailableResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddTag", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class AddTagRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public AddTagArgs e;
        
        public AddTagRequest() {
        }
        
        public AddTagRequest(AddTagArgs e) {
            this.e = e;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddTagResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class AddTagResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public long AddTagResult;
        
        public AddTagResponse() {
        }
        
        public AddTagResponse(long AddTagResult) {
            this.AddTagResult = AddTagResult;
        }
    }
}
