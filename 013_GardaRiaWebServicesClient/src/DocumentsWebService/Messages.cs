// Documents message contracts not in LiveDocs.Documents.cs.
namespace GardaRia.Web.Services.Client.DocumentsWebService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableEx", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableExRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int Version;

        public IsAvailableExRequest() {
        }

        public IsAvailableExRequest(int Version) {
            this.Version = Version;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableExResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableExResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int IsAvailableExResult;

        public IsAvailableExResponse() {
        }

        public IsAvailableExResponse(int IsAvailableExResult) {
            this.IsAvailableExResult = IsAvailableExResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="BeginWrite", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class BeginWriteRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Session;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string UID;

        public BeginWriteRequest() {
        }

        public BeginWriteRequest(string Client, string User, string Session, string UID) {
            this.Client = Client;
            this.User = User;
            this.Session = Session;
            this.UID = UID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="BeginWriteResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class BeginWriteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string BeginWriteResult;

        public BeginWriteResponse() {
        }

        public BeginWriteResponse(string BeginWriteResult) {
            this.BeginWriteResult = BeginWriteResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="EndWrite", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class EndWriteRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string ID;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public bool Terminate;

        public EndWriteRequest() {
        }

        public EndWriteRequest(string ID, bool Terminate) {
            this.ID = ID;
            this.Terminate = Terminate;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="EndWriteResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class EndWriteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool EndWriteResult;

        public EndWriteResponse() {
        }

        public EndWriteResponse(bool EndWriteResult) {
            this.EndWriteResult = EndWriteResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="BeginRead", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class BeginReadRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Session;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string UID;

        public BeginReadRequest() {
        }

        public BeginReadRequest(string Client, string User, string Session, string UID) {
            this.Client = Client;
            this.User = User;
            this.Session = Session;
            this.UID = UID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="BeginReadResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class BeginReadResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string BeginReadResult;

        public BeginReadResponse() {
        }

        public BeginReadResponse(string BeginReadResult) {
            this.BeginReadResult = BeginReadResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="EndRead", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class EndReadRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string ID;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public bool Terminate;

        public EndReadRequest() {
        }

        public EndReadRequest(string ID, bool Terminate) {
            this.ID = ID;
            this.Terminate = Terminate;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="EndReadResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class EndReadResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool EndReadResult;

        public EndReadResponse() {
        }

        public EndReadResponse(bool EndReadResult) {
            this.EndReadResult = EndReadResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="Write", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class WriteRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string ID;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public byte[] Data;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public int Offset;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public int Count;

        public WriteRequest() {
        }

        public WriteRequest(string ID, byte[] Data, int Offset, int Count) {
            this.ID = ID;
            this.Data = Data;
            this.Offset = Offset;
            this.Count = Count;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="WriteResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class WriteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool WriteResult;

        public WriteResponse() {
        }

        public WriteResponse(bool WriteResult) {
            this.WriteResult = WriteResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="Read", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ReadRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string ID;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public int Offset;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public int Count;

        public ReadRequest() {
        }

        public ReadRequest(string ID, int Offset, int Count) {
            this.ID = ID;
            this.Offset = Offset;
            this.Count = Count;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ReadResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] ReadResult;

        public ReadResponse() {
        }

        public ReadResponse(byte[] ReadResult) {
            this.ReadResult = ReadResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEmptyDocuments", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetEmptyDocumentsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Session;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string[] Items;

        public GetEmptyDocumentsRequest() {
        }

        public GetEmptyDocumentsRequest(string Client, string User, string Session, string[] Items) {
            this.Client = Client;
            this.User = User;
            this.Session = Session;
            this.Items = Items;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEmptyDocumentsResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetEmptyDocumentsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string[] GetEmptyDocumentsResult;

        public GetEmptyDocumentsResponse() {
        }

        public GetEmptyDocumentsResponse(string[] GetEmptyDocumentsResult) {
            this.GetEmptyDocumentsResult = GetEmptyDocumentsResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="Update", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Session;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string Row;

        public UpdateRequest() {
        }

        public UpdateRequest(string Client, string User, string Session, string Row) {
            this.Client = Client;
            this.User = User;
            this.Session = Session;
            this.Row = Row;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public long UpdateResult;

        public UpdateResponse() {
        }

        public UpdateResponse(long UpdateResult) {
            this.UpdateResult = UpdateResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentUrl", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetDocumentUrlRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string UID;

        public GetDocumentUrlRequest() {
        }

        public GetDocumentUrlRequest(string User, string UID) {
            this.User = User;
            this.UID = UID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentUrlResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetDocumentUrlResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string GetDocumentUrlResult;

        public GetDocumentUrlResponse() {
        }

        public GetDocumentUrlResponse(string GetDocumentUrlResult) {
            this.GetDocumentUrlResult = GetDocumentUrlResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IsDocumentExist", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsDocumentExistRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string UID;

        public IsDocumentExistRequest() {
        }

        public IsDocumentExistRequest(string User, string UID) {
            this.User = User;
            this.UID = UID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IsDocumentExistResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsDocumentExistResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool IsDocumentExistResult;

        public IsDocumentExistResponse() {
        }

        public IsDocumentExistResponse(bool IsDocumentExistResult) {
            this.IsDocumentExistResult = IsDocumentExistResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="Delete", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class DeleteRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Session;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string UID;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=4)]
        public string CommandKey;

        public DeleteRequest() {
        }

        public DeleteRequest(string Client, string User, string Session, string UID, string CommandKey) {
            this.Client = Client;
            this.User = User;
            this.Session = Session;
            this.UID = UID;
            this.CommandKey = CommandKey;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class DeleteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool DeleteResult;

        public DeleteResponse() {
        }

        public DeleteResponse(bool DeleteResult) {
            this.DeleteResult = DeleteResult;
        }
    }
}
