// Configuration message contracts.
namespace GardaRia.Web.Services.Client.ConfigurationWebService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailable", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int Version;

        public IsAvailableRequest() {
        }

        public IsAvailableRequest(int Version) {
            this.Version = Version;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailableResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class IsAvailableResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int IsAvailableResult;

        public IsAvailableResponse() {
        }

        public IsAvailableResponse(int IsAvailableResult) {
            this.IsAvailableResult = IsAvailableResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompanyInfo", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetCompanyInfoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string User;

        public GetCompanyInfoRequest() {
        }

        public GetCompanyInfoRequest(string User) {
            this.User = User;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompanyInfoResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetCompanyInfoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] GetCompanyInfoResult;

        public GetCompanyInfoResponse() {
        }

        public GetCompanyInfoResponse(byte[] GetCompanyInfoResult) {
            this.GetCompanyInfoResult = GetCompanyInfoResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompanyConfig", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetCompanyConfigRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string User;

        public GetCompanyConfigRequest() {
        }

        public GetCompanyConfigRequest(string User) {
            this.User = User;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompanyConfigResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetCompanyConfigResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public byte[] GetCompanyConfigResult;

        public GetCompanyConfigResponse() {
        }

        public GetCompanyConfigResponse(byte[] GetCompanyConfigResult) {
            this.GetCompanyConfigResult = GetCompanyConfigResult;
        }
    }
}
