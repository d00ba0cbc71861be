#pragma warning disable 1591

namespace GardaRia.Web.Services.Client.TagsWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRealTimeNotificationsResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal partial class GetRealTimeNotificationsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public string GetRealTimeNotificationsResult;
        
        public GetRealTimeNotificationsResponse() {
        }

        public GetRealTimeNotificationsResponse(string GetRealTimeNotificationsResult) {
            this.GetRealTimeNotificationsResult = GetRealTimeNotificationsResult;
        }

    }
}
#pragma warning restore 1591
