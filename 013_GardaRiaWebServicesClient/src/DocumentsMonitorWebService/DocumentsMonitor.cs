using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.DocumentsMonitorWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.gardaria.com/", ConfigurationName="DocumentsMonitorWebService.DocumentsMonitor")]
    internal interface DocumentsMonitor
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/DocumentsMonitor/IsAvailable", ReplyAction="http://www.gardaria.com/DocumentsMonitor/IsAvailableResponse")]
        IsAvailableResponse IsAvailable(IsAvailableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/DocumentsMonitor/Open", ReplyAction="http://www.gardaria.com/DocumentsMonitor/OpenResponse")]
        OpenResponse Open(OpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/DocumentsMonitor/Close", ReplyAction="http://www.gardaria.com/DocumentsMonitor/CloseResponse")]
        CloseResponse Close(CloseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/DocumentsMonitor/CloseAll", ReplyAction="http://www.gardaria.com/DocumentsMonitor/CloseAllResponse")]
        CloseAllResponse CloseAll(CloseAllRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/DocumentsMonitor/ReportActivity", ReplyAction="http://www.gardaria.com/DocumentsMonitor/ReportActivityResponse")]
        ReportActivityResponse ReportActivity(ReportActivityRequest request);
    }

    internal interface DocumentsMonitorService : IWebService, System.IDisposable
    {
        void ReportActivity(string Client, string User, string Document, int Activity);
    }
}
