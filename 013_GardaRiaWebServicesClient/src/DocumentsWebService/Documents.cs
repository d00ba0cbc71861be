using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.DocumentsWebService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.gardaria.com/", ConfigurationName="DocumentsWebService.Documents")]
    internal interface Documents {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/IsAvailableEx", ReplyAction="http://www.gardaria.com/Documents/IsAvailableExResponse")]
        IsAvailableExResponse IsAvailableEx(IsAvailableExRequest request);
        [System.ServiceModel.OperationContractAttribute(Name="BeginWrite", Action="http://www.gardaria.com/Documents/BeginWrite", ReplyAction="http://www.gardaria.com/Documents/BeginWriteResponse")]
        BeginWriteResponse StartWrite(BeginWriteRequest request); // Mono takes a contract method named Begin* for an async Begin method
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/EndWrite", ReplyAction="http://www.gardaria.com/Documents/EndWriteResponse")]
        EndWriteResponse EndWrite(EndWriteRequest request);
        [System.ServiceModel.OperationContractAttribute(Name="BeginRead", Action="http://www.gardaria.com/Documents/BeginRead", ReplyAction="http://www.gardaria.com/Documents/BeginReadResponse")]
        BeginReadResponse StartRead(BeginReadRequest request); // Mono takes a contract method named Begin* for an async Begin method
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/EndRead", ReplyAction="http://www.gardaria.com/Documents/EndReadResponse")]
        EndReadResponse EndRead(EndReadRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/Write", ReplyAction="http://www.gardaria.com/Documents/WriteResponse")]
        WriteResponse Write(WriteRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/Read", ReplyAction="http://www.gardaria.com/Documents/ReadResponse")]
        ReadResponse Read(ReadRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/GetEmptyDocuments", ReplyAction="http://www.gardaria.com/Documents/GetEmptyDocumentsResponse")]
        GetEmptyDocumentsResponse GetEmptyDocuments(GetEmptyDocumentsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/Update", ReplyAction="http://www.gardaria.com/Documents/UpdateResponse")]
        UpdateResponse Update(UpdateRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/GetDocumentUrl", ReplyAction="http://www.gardaria.com/Documents/GetDocumentUrlResponse")]
        GetDocumentUrlResponse GetDocumentUrl(GetDocumentUrlRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/IsDocumentExist", ReplyAction="http://www.gardaria.com/Documents/IsDocumentExistResponse")]
        IsDocumentExistResponse IsDocumentExist(IsDocumentExistRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/Delete", ReplyAction="http://www.gardaria.com/Documents/DeleteResponse")]
        DeleteResponse Delete(DeleteRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/IsDocumentUploaded", ReplyAction="http://www.gardaria.com/Documents/IsDocumentUploadedResponse")]
        IsDocumentUploadedResponse IsDocumentUploaded(IsDocumentUploadedRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/IsDocumentLocked", ReplyAction="http://www.gardaria.com/Documents/IsDocumentLockedResponse")]
        IsDocumentLockedResponse IsDocumentLocked(IsDocumentLockedRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/PublishDocument", ReplyAction="http://www.gardaria.com/Documents/PublishDocumentResponse")]
        PublishDocumentResponse PublishDocument(PublishDocumentRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gardaria.com/Documents/IsRootUIDInUse", ReplyAction="http://www.gardaria.com/Documents/IsRootUIDInUseResponse")]
        IsRootUIDInUseResponse IsRootUIDInUse(IsRootUIDInUseRequest request);
    }
    
    internal interface DocumentsService : IWebService, System.IDisposable
    {
        string[] GetEmptyDocuments(string Client, string User, string Session, string[] Items);
        string GetDocumentUrl(string User, string UID);
        string BeginWrite(string Client, string User, string Session, string UID);
        bool EndWrite(string ID, bool Terminate);
        string BeginRead(string Client, string User, string Session, string UID);
        bool EndRead(string ID, bool Terminate);
        bool Write(string ID, byte[] Data, int Offset, int Count);
        byte[] Read(string ID, int Offset, int Count);
        long UpdateDocument(string Client, string User, string Session, string Row);
        bool IsDocumentExist(string User, string UID);
        bool Delete(string Client, string User, string Session, string UID, string CommandKey);
        bool IsDocumentUploaded(string Client, string User, string UID);
        bool IsDocumentLocked(string Client, string User, string UID);
        bool PublishDocument(string Client, string User, string UID, bool Publish);
        bool IsRootUIDInUse(string RootUID);
    }
}
