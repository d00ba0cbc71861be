// Support message contracts and the wire Issue.
namespace GardaRia.Web.Services.Client.SupportWebService {
    [System.Runtime.Serialization.DataContractAttribute(Name="Issue", Namespace="http://www.gardaria.com/")]
    internal class Issue {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Assembly { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Client { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime CreateDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Data { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal char Kind { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Machine { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Message { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Owner { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int ProductVersion { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Process { get; set; }

        public static implicit operator Issue(IssueEx value) {
            return Casting<IssueEx, Issue>.Default.Cast(value);
        }

        public static explicit operator IssueEx(Issue value) {
            return Casting<IssueEx, Issue>.Default.CastEx(value);
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SendIssue", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SendIssueRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public Issue Issue;

        public SendIssueRequest() {
        }

        public SendIssueRequest(Issue Issue) {
            this.Issue = Issue;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SendIssueResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SendIssueResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int SendIssueResult;

        public SendIssueResponse() {
        }

        public SendIssueResponse(int SendIssueResult) {
            this.SendIssueResult = SendIssueResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SelectRemoteConfiguration", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SelectRemoteConfigurationRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public int Version;

        public SelectRemoteConfigurationRequest() {
        }

        public SelectRemoteConfigurationRequest(string Client, string User, int Version) {
            this.Client = Client;
            this.User = User;
            this.Version = Version;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SelectRemoteConfigurationResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SelectRemoteConfigurationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string SelectRemoteConfigurationResult;

        public SelectRemoteConfigurationResponse() {
        }

        public SelectRemoteConfigurationResponse(string SelectRemoteConfigurationResult) {
            this.SelectRemoteConfigurationResult = SelectRemoteConfigurationResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertRemoteConfiguration", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class InsertRemoteConfigurationRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public int Version;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string Data;

        public InsertRemoteConfigurationRequest() {
        }

        public InsertRemoteConfigurationRequest(string Client, string User, int Version, string Data) {
            this.Client = Client;
            this.User = User;
            this.Version = Version;
            this.Data = Data;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertRemoteConfigurationResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class InsertRemoteConfigurationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool InsertRemoteConfigurationResult;

        public InsertRemoteConfigurationResponse() {
        }

        public InsertRemoteConfigurationResponse(bool InsertRemoteConfigurationResult) {
            this.InsertRemoteConfigurationResult = InsertRemoteConfigurationResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SendHealth", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SendHealthRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string Client;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=1)]
        public string User;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=2)]
        public int Version;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=3)]
        public string Description;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=4)]
        public int Health;

        public SendHealthRequest() {
        }

        public SendHealthRequest(string Client, string User, int Version, string Description, int Health) {
            this.Client = Client;
            this.User = User;
            this.Version = Version;
            this.Description = Description;
            this.Health = Health;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SendHealthResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class SendHealthResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool SendHealthResult;

        public SendHealthResponse() {
        }

        public SendHealthResponse(bool SendHealthResult) {
            this.SendHealthResult = SendHealthResult;
        }
    }
}
