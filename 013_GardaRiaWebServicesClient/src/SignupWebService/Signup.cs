using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.SignupWebService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.gardaria.com/", ConfigurationName = "SignupWebService.Signup")]
    internal interface Signup
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/IsAvailable", ReplyAction = "http://www.gardaria.com/Signup/IsAvailableResponse")]
        IsAvailableResponse IsAvailable(IsAvailableRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/LoginMember", ReplyAction = "http://www.gardaria.com/Signup/LoginMemberResponse")]
        LoginMemberResponse LoginMember(LoginMemberRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/SignupMember", ReplyAction = "http://www.gardaria.com/Signup/SignupMemberResponse")]
        SignupMemberResponse SignupMember(SignupMemberRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/RecoverMember", ReplyAction = "http://www.gardaria.com/Signup/RecoverMemberResponse")]
        RecoverMemberResponse RecoverMember(RecoverMemberRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/UpdateClient", ReplyAction = "http://www.gardaria.com/Signup/UpdateClientResponse")]
        UpdateClientResponse UpdateClient(UpdateClientRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/InviteFriends", ReplyAction = "http://www.gardaria.com/Signup/InviteFriendsResponse")]
        InviteFriendsResponse InviteFriends(InviteFriendsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/GetRegisteredMembers", ReplyAction = "http://www.gardaria.com/Signup/GetRegisteredMembersResponse")]
        GetRegisteredMembersResponse GetRegisteredMembers(GetRegisteredMembersRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Signup/GetOtherADLogon", ReplyAction = "http://www.gardaria.com/Signup/GetOtherADLogonResponse")]
        GetOtherADLogonResponse GetOtherADLogon(GetOtherADLogonRequest request);
    }

    internal interface SignupService : IWebService, System.IDisposable
    {
        byte[] LoginMember(byte[] args);
        byte[] SignupMember(byte[] args);
        byte[] RecoverMember(byte[] args);
        byte[] UpdateClient(byte[] args);
        byte[] InviteFriends(byte[] args);
        byte[] GetRegisteredMembers(byte[] args);
        byte[] GetOtherADLogon(byte[] args);
    }
}
