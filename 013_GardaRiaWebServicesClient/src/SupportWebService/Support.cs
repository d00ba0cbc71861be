using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ServiceModel;
using GardaRia.Web.Services;

namespace GardaRia.Web.Services.Client.SupportWebService
{    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.gardaria.com/", ConfigurationName = "SupportWebService.Support")]
    internal interface Support
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Support/SendIssue", ReplyAction = "http://www.gardaria.com/Support/SendIssueResponse")]
        SendIssueResponse SendIssue(SendIssueRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Support/SelectRemoteConfiguration", ReplyAction = "http://www.gardaria.com/Support/SelectRemoteConfigurationResponse")]
        SelectRemoteConfigurationResponse SelectRemoteConfiguration(SelectRemoteConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Support/InsertRemoteConfiguration", ReplyAction = "http://www.gardaria.com/Support/InsertRemoteConfigurationResponse")]
        InsertRemoteConfigurationResponse InsertRemoteConfiguration(InsertRemoteConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Support/SendHealth", ReplyAction = "http://www.gardaria.com/Support/SendHealthResponse")]
        SendHealthResponse SendHealth(SendHealthRequest request);
    }
    
    internal interface SupportService : IWebService, System.IDisposable
    {
        int SendIssue(IssueEx Issue);
        string SelectRemoteConfiguration(string Client, string User, int Version);      
        bool InsertRemoteConfiguration(string Client, string User, int Version, string Data);
        bool SendHealth(string Client, string User, int Version, string Description, int Health);
    }
}
