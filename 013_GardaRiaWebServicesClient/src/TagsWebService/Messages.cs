// Tags message contracts and wire argument types not in TagsWebReference.cs.
namespace GardaRia.Web.Services.Client.TagsWebService {
    [System.Runtime.Serialization.DataContractAttribute(Name="AddTagArgs", Namespace="http://www.gardaria.com/")]
    internal class AddTagArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long CategoryID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CategoryName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ClientUID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string UID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ParentID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CommandKey { get; set; }

        public static implicit operator AddTagArgs(AddTagArgsEx value) {
            return Casting<AddTagArgsEx, AddTagArgs>.Default.Cast(value);
        }

        public static explicit operator AddTagArgsEx(AddTagArgs value) {
            return Casting<AddTagArgsEx, AddTagArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateTagArgs", Namespace="http://www.gardaria.com/")]
    internal class UpdateTagArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ClientUID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Stages { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int? IsPublic { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool? Followed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Relations { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Members { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CommandKey { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ParentID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string RootShadowUID { get; set; }

        public static implicit operator UpdateTagArgs(UpdateTagArgsEx value) {
            return Casting<UpdateTagArgsEx, UpdateTagArgs>.Default.Cast(value);
        }

        public static explicit operator UpdateTagArgsEx(UpdateTagArgs value) {
            return Casting<UpdateTagArgsEx, UpdateTagArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteTagArgs", Namespace="http://www.gardaria.com/")]
    internal class DeleteTagArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ClientUID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CommandKey { get; set; }

        public static implicit operator DeleteTagArgs(DeleteTagArgsEx value) {
            return Casting<DeleteTagArgsEx, DeleteTagArgs>.Default.Cast(value);
        }

        public static explicit operator DeleteTagArgsEx(DeleteTagArgs value) {
            return Casting<DeleteTagArgsEx, DeleteTagArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="HasTagChangedArgs", Namespace="http://www.gardaria.com/")]
    internal class HasTagChangedArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ClientUID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime LastUsed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Version { get; set; }

        public static implicit operator HasTagChangedArgs(HasTagChangedArgsEx value) {
            return Casting<HasTagChangedArgsEx, HasTagChangedArgs>.Default.Cast(value);
        }

        public static explicit operator HasTagChangedArgsEx(HasTagChangedArgs value) {
            return Casting<HasTagChangedArgsEx, HasTagChangedArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetRealTimeNotificationsArgs", Namespace="http://www.gardaria.com/")]
    internal class GetRealTimeNotificationsArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Client { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long CheckPoint { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Timeout { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool NewStation { get; set; }

        public static implicit operator GetRealTimeNotificationsArgs(GetRealTimeNotificationsArgsEx value) {
            return Casting<GetRealTimeNotificationsArgsEx, GetRealTimeNotificationsArgs>.Default.Cast(value);
        }

        public static explicit operator GetRealTimeNotificationsArgsEx(GetRealTimeNotificationsArgs value) {
            return Casting<GetRealTimeNotificationsArgsEx, GetRealTimeNotificationsArgs>.Default.CastEx(value);
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateTag", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateTagRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public UpdateTagArgs e;

        public UpdateTagRequest() {
        }

        public UpdateTagRequest(UpdateTagArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateTagResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class UpdateTagResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool UpdateTagResult;

        public UpdateTagResponse() {
        }

        public UpdateTagResponse(bool UpdateTagResult) {
            this.UpdateTagResult = UpdateTagResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteTag", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class DeleteTagRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public DeleteTagArgs e;

        public DeleteTagRequest() {
        }

        public DeleteTagRequest(DeleteTagArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteTagResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class DeleteTagResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool DeleteTagResult;

        public DeleteTagResponse() {
        }

        public DeleteTagResponse(bool DeleteTagResult) {
            this.DeleteTagResult = DeleteTagResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="HasTagChanged", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class HasTagChangedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public HasTagChangedArgs e;

        public HasTagChangedRequest() {
        }

        public HasTagChangedRequest(HasTagChangedArgs e) {
            this.e = e;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="HasTagChangedResponse", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class HasTagChangedResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public bool HasTagChangedResult;

        public HasTagChangedResponse() {
        }

        public HasTagChangedResponse(bool HasTagChangedResult) {
            this.HasTagChangedResult = HasTagChangedResult;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRealTimeNotifications", WrapperNamespace="http://www.gardaria.com/", IsWrapped=true)]
    internal class GetRealTimeNotificationsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gardaria.com/", Order=0)]
        public GetRealTimeNotificationsArgs e;

        public GetRealTimeNotificationsRequest() {
        }

        public GetRealTimeNotificationsRequest(GetRealTimeNotificationsArgs e) {
            this.e = e;
        }
    }
}
