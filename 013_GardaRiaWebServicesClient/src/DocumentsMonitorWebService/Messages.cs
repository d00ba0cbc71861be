// DocumentsMonitor message contracts (one-way style operations with empty responses).
namespace GardaRia.Web.Services.Client.DocumentsMonitorWebService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="Open", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class OpenRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Document;

        public OpenRequest() {
        }

        public OpenRequest(string Client, string User, string Document) {
            this.Client = Client;
            this.User = User;
            this.Document = Document;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="OpenResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class OpenResponse {

        public OpenResponse() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="Close", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class CloseRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Document;

        public CloseRequest() {
        }

        public CloseRequest(string Client, string User, string Document) {
            this.Client = Client;
            this.User = User;
            this.Document = Document;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class CloseResponse {

        public CloseResponse() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseAll", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class CloseAllRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;

        public CloseAllRequest() {
        }

        public CloseAllRequest(string Client, string User) {
            this.Client = Client;
            this.User = User;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseAllResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class CloseAllResponse {

        public CloseAllResponse() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ReportActivity", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ReportActivityRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public string Document;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public int Activity;

        public ReportActivityRequest() {
        }

        public ReportActivityRequest(string Client, string User, string Document, int Activity) {
            this.Client = Client;
            this.User = User;
            this.Document = Document;
            this.Activity = Activity;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ReportActivityResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class ReportActivityResponse {

        public ReportActivityResponse() {
        }
    }
}
