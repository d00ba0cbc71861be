// Update message contracts and the wire ReleaseInfo.
namespace GardaRia.Web.Services.Client.UpdateWebService {
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseInfo", Namespace="http://www.gardaria.com/")]
    internal class ReleaseInfo {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<System.DateTime> ConfirmDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<System.DateTime> CreateDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<System.DateTime> DisableDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string DownloadUri { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<System.DateTime> ModifyDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<System.DateTime> ReleaseDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ReleaseNote { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int VersionID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string VersionName { get; set; }

        public static implicit operator ReleaseInfo(ReleaseInfoEx value) {
            return Casting<ReleaseInfoEx, ReleaseInfo>.Default.Cast(value);
        }

        public static implicit operator ReleaseInfoEx(ReleaseInfo value) {
            return Casting<ReleaseInfoEx, ReleaseInfo>.Default.CastEx(value);
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReleaseInfo", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetReleaseInfoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int VersionID;

        public GetReleaseInfoRequest() {
        }

        public GetReleaseInfoRequest(int VersionID) {
            this.VersionID = VersionID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReleaseInfoResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetReleaseInfoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public ReleaseInfo GetReleaseInfoResult;

        public GetReleaseInfoResponse() {
        }

        public GetReleaseInfoResponse(ReleaseInfo GetReleaseInfoResult) {
            this.GetReleaseInfoResult = GetReleaseInfoResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPreviousVersionID", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetPreviousVersionIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int VersionID;

        public GetPreviousVersionIDRequest() {
        }

        public GetPreviousVersionIDRequest(int VersionID) {
            this.VersionID = VersionID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPreviousVersionIDResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetPreviousVersionIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int GetPreviousVersionIDResult;

        public GetPreviousVersionIDResponse() {
        }

        public GetPreviousVersionIDResponse(int GetPreviousVersionIDResult) {
            this.GetPreviousVersionIDResult = GetPreviousVersionIDResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNextVersionID", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetNextVersionIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int VersionID;

        public GetNextVersionIDRequest() {
        }

        public GetNextVersionIDRequest(int VersionID) {
            this.VersionID = VersionID;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNextVersionIDResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetNextVersionIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int GetNextVersionIDResult;

        public GetNextVersionIDResponse() {
        }

        public GetNextVersionIDResponse(int GetNextVersionIDResult) {
            this.GetNextVersionIDResult = GetNextVersionIDResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastVersionID", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetLastVersionIDRequest {

        public GetLastVersionIDRequest() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastVersionIDResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetLastVersionIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int GetLastVersionIDResult;

        public GetLastVersionIDResponse() {
        }

        public GetLastVersionIDResponse(int GetLastVersionIDResult) {
            this.GetLastVersionIDResult = GetLastVersionIDResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddNewReleaseVersion", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class AddNewReleaseVersionRequest {

        public AddNewReleaseVersionRequest() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddNewReleaseVersionResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class AddNewReleaseVersionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public int AddNewReleaseVersionResult;

        public AddNewReleaseVersionResponse() {
        }

        public AddNewReleaseVersionResponse(int AddNewReleaseVersionResult) {
            this.AddNewReleaseVersionResult = AddNewReleaseVersionResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateReleaseVersion", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateReleaseVersionRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public ReleaseInfo Info;

        public UpdateReleaseVersionRequest() {
        }

        public UpdateReleaseVersionRequest(ReleaseInfo Info) {
            this.Info = Info;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateReleaseVersionResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateReleaseVersionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool UpdateReleaseVersionResult;

        public UpdateReleaseVersionResponse() {
        }

        public UpdateReleaseVersionResponse(bool UpdateReleaseVersionResult) {
            this.UpdateReleaseVersionResult = UpdateReleaseVersionResult;
        }
    }
}
