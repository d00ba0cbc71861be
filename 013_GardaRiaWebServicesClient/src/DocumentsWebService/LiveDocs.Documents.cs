namespace GardaRia.Web.Services.Client.DocumentsWebService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsDocumentUploaded", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsDocumentUploadedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string UID;
        
        public IsDocumentUploadedRequest() {
        }
        
        public IsDocumentUploadedRequest(string Client, string User, string UID) {
            this.Client = Client;
            this.User = User;
            this.UID = UID;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsDocumentUploadedResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsDocumentUploadedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool IsDocumentUploadedResult;
        
        public IsDocumentUploadedResponse() {
        }
        
        public IsDocumentUploadedResponse(bool IsDocumentUploadedResult) {
            this.IsDocumentUploadedResult = IsDocumentUploadedResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsDocumentLocked", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsDocumentLockedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string UID;
        
        public IsDocumentLockedRequest() {
        }
        
        public IsDocumentLockedRequest(string Client, string User, string UID) {
            this.Client = Client;
            this.User = User;
            this.UID = UID;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsDocumentLockedResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsDocumentLockedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool IsDocumentLockedResult;
        
        public IsDocumentLockedResponse() {
        }
        
        public IsDocumentLockedResponse(bool IsDocumentLockedResult) {
            this.IsDocumentLockedResult = IsDocumentLockedResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="PublishDocument", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class PublishDocumentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string UID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public bool Publish;
        
        public PublishDocumentRequest() {
        }
        
        public PublishDocumentRequest(string Client, string User, string UID, bool Publish) {
            this.Client = Client;
            this.User = User;
            this.UID = UID;
            this.Publish = Publish;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="PublishDocumentResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class PublishDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool PublishDocumentResult;
        
        public PublishDocumentResponse() {
        }
        
        public PublishDocumentResponse(bool PublishDocumentResult) {
            this.PublishDocumentResult = PublishDocumentResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IsRootUIDInUse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsRootUIDInUseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string RootUID;
        
        public IsRootUIDInUseRequest() {
        }
        
        public IsRootUIDInUseRequest(string RootUID) {
            this.RootUID = RootUID;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsRootUIDInUseResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class IsRootUIDInUseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool IsRootUIDInUseResult;
        
        public IsRootUIDInUseResponse() {
        }
        
        public IsRootUIDInUseResponse(bool IsRootUIDInUseResult) {
            this.IsRootUIDInUseResult = IsRootUIDInUseResult;
        }
    }
}
