namespace GardaRia.Web.Services.Client.SignupWebService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailable", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int Version;
        
        public IsAvailableRequest() {
        }
        
        public IsAvailableRequest(int Version) {
            this.Version = Version;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int IsAvailableResult;
        
        public IsAvailableResponse() {
        }
        
        public IsAvailableResponse(int IsAvailableResult) {
            this.IsAvailableResult = IsAvailableResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginMember", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class LoginMemberRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] args;
        
        public LoginMemberRequest() {
        }
        
        public LoginMemberRequest(byte[] args) {
            this.args = args;
        }
    }
}
