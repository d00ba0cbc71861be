using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.ConversationsWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.gardaria.com/", ConfigurationName="ConversationsWebService.Conversations")]
    internal interface Conversations
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Conversations/IsAvailable", ReplyAction="http://www.gardaria.com/Conversations/IsAvailableResponse")]
        IsAvailableResponse IsAvailable(IsAvailableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Conversations/Update", ReplyAction="http://www.gardaria.com/Conversations/UpdateResponse")]
        UpdateResponse Update(UpdateRequest request);
    }

    internal interface ConversationsService : IWebService, System.IDisposable
    {
        long UpdateConversation(string Client, string User, string Session, string Row);
    }
}
