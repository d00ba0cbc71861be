using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.ConfigurationWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.gardaria.com/", ConfigurationName = "ConfigurationWebService.Configuration")]
    internal interface Configuration
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Configuration/IsAvailable", ReplyAction = "http://www.gardaria.com/Configuration/IsAvailableResponse")]
        IsAvailableResponse IsAvailable(IsAvailableRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Configuration/GetCompanyInfo", ReplyAction = "http://www.gardaria.com/Configuration/GetCompanyInfoResponse")]
        GetCompanyInfoResponse GetCompanyInfo(GetCompanyInfoRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Configuration/GetCompanyConfig", ReplyAction = "http://www.gardaria.com/Configuration/GetCompanyConfigResponse")]
        GetCompanyConfigResponse GetCompanyConfig(GetCompanyConfigRequest request);
    }

    internal interface ConfigurationService : IWebService, System.IDisposable
    {
        byte[] GetCompanyInfo(string User);
    }
}
