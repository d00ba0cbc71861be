using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.UpdateWebService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.gardaria.com/", ConfigurationName = "UpdateWebService.Update")]
    internal interface Update
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Update/GetReleaseInfo", ReplyAction = "http://www.gardaria.com/Update/GetReleaseInfoResponse")]
        GetReleaseInfoResponse GetReleaseInfo(GetReleaseInfoRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Update/GetPreviousVersionID", ReplyAction = "http://www.gardaria.com/Update/GetPreviousVersionIDResponse")]
        GetPreviousVersionIDResponse GetPreviousVersionID(GetPreviousVersionIDRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Update/GetNextVersionID", ReplyAction = "http://www.gardaria.com/Update/GetNextVersionIDResponse")]
        GetNextVersionIDResponse GetNextVersionID(GetNextVersionIDRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Update/GetLastVersionID", ReplyAction = "http://www.gardaria.com/Update/GetLastVersionIDResponse")]
        GetLastVersionIDResponse GetLastVersionID(GetLastVersionIDRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Update/AddNewReleaseVersion", ReplyAction = "http://www.gardaria.com/Update/AddNewReleaseVersionResponse")]
        AddNewReleaseVersionResponse AddNewReleaseVersion(AddNewReleaseVersionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.gardaria.com/Update/UpdateReleaseVersion", ReplyAction = "http://www.gardaria.com/Update/UpdateReleaseVersionResponse")]
        UpdateReleaseVersionResponse UpdateReleaseVersion(UpdateReleaseVersionRequest request);
    }

    internal interface UpdateService : IWebService, System.IDisposable
    {
        ReleaseInfoEx GetReleaseInfo(int VersionID);
        int GetLastVersionID();
    }

    internal interface ReleaseService : UpdateService, IWebService, System.IDisposable
    {
        int GetPreviousVersionID(int VersionID);
        int GetNextVersionID(int VersionID);
        int AddNewReleaseVersion();
        bool UpdateReleaseVersion(ReleaseInfoEx Info);
    }
}
