namespace GardaRia.Web.Services.Client.SignupWebService {
    using System.ServiceModel;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="LoginMemberResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class LoginMemberResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] LoginMemberResult;
        
        public LoginMemberResponse() {
        }
        
        public LoginMemberResponse(byte[] LoginMemberResult) {
            this.LoginMemberResult = LoginMemberResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SignupMember", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SignupMemberRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] args;
        
        public SignupMemberRequest() {
        }
        
        public SignupMemberRequest(byte[] args) {
            this.args = args;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SignupMemberResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SignupMemberResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] SignupMemberResult;
        
        public SignupMemberResponse() {
        }
        
        public SignupMemberResponse(byte[] SignupMemberResult) {
            this.SignupMemberResult = SignupMemberResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="RecoverMember", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class RecoverMemberRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] args;
        
        public RecoverMemberRequest() {
        }
        
        public RecoverMemberRequest(byte[] args) {
            this.args = args;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="RecoverMemberResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class RecoverMemberResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] RecoverMemberResult;
        
        public RecoverMemberResponse() {
        }
        
        public RecoverMemberResponse(byte[] RecoverMemberResult) {
            this.RecoverMemberResult = RecoverMemberResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateClient", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateClientRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] args;
        
        public UpdateClientRequest() {
        }
        
        public UpdateClientRequest(byte[] args) {
            this.args = args;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="UpdateClientResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateClientResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] UpdateClientResult;
        
        public UpdateClientResponse() {
        }
        
        public UpdateClientResponse(byte[] UpdateClientResult) {
            this.UpdateClientResult = UpdateClientResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="InviteFriends", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class InviteFriendsRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] e;
        
        public InviteFriendsRequest() {
        }
        
        public InviteFriendsRequest(byte[] e) {
            this.e = e;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="InviteFriendsResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class InviteFriendsResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] InviteFriendsResult;
        
        public InviteFriendsResponse() {
        }
        
        public InviteFriendsResponse(byte[] InviteFriendsResult) {
            this.InviteFriendsResult = InviteFriendsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetRegisteredMembers", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetRegisteredMembersRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] args;
        
        public GetRegisteredMembersRequest() {
        }
        
        public GetRegisteredMembersRequest(byte[] args) {
            this.args = args;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetRegisteredMembersResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetRegisteredMembersResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] GetRegisteredMembersResult;
        
        public GetRegisteredMembersResponse() {
        }
        
        public GetRegisteredMembersResponse(byte[] GetRegisteredMembersResult) {
            this.GetRegisteredMembersResult = GetRegisteredMembersResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetOtherADLogon", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetOtherADLogonRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] args;
        
        public GetOtherADLogonRequest() {
        }
        
        public GetOtherADLogonRequest(byte[] args) {
            this.args = args;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetOtherADLogonResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetOtherADLogonResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] GetOtherADLogonResult;
        
        public GetOtherADLogonResponse() {
        }
        
        public GetOtherADLogonResponse(byte[] GetOtherADLogonResult) {
            this.GetOtherADLogonResult = GetOtherADLogonResult;
        }
    }
}
