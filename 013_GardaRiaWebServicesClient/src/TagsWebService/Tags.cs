using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.TagsWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.gardaria.com/", ConfigurationName="TagsWebService.Tags")]
    internal interface Tags
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Tags/IsAvailable", ReplyAction="http://www.gardaria.com/Tags/IsAvailableResponse")]
        IsAvailableResponse IsAvailable(IsAvailableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Tags/AddTag", ReplyAction="http://www.gardaria.com/Tags/AddTagResponse")]
        AddTagResponse AddTag(AddTagRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Tags/UpdateTag", ReplyAction="http://www.gardaria.com/Tags/UpdateTagResponse")]
        UpdateTagResponse UpdateTag(UpdateTagRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Tags/DeleteTag", ReplyAction="http://www.gardaria.com/Tags/DeleteTagResponse")]
        DeleteTagResponse DeleteTag(DeleteTagRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Tags/HasTagChanged", ReplyAction="http://www.gardaria.com/Tags/HasTagChangedResponse")]
        HasTagChangedResponse HasTagChanged(HasTagChangedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Tags/GetRealTimeNotifications", ReplyAction="http://www.gardaria.com/Tags/GetRealTimeNotificationsResponse")]
        GetRealTimeNotificationsResponse GetRealTimeNotifications(GetRealTimeNotificationsRequest request);
    }

    internal interface TagsService : IWebService, System.IDisposable
    {
        long AddTag(AddTagArgsEx e);
        bool UpdateTag(UpdateTagArgsEx e);
        bool DeleteTag(DeleteTagArgsEx e);
        bool HasTagChanged(HasTagChangedArgsEx e);
        string GetRealTimeNotifications(GetRealTimeNotificationsArgsEx e);
    }
}
