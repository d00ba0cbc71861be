// Collaboration wire types: the DataContracts the generated proxy slices (Reference*.cs) name but do not hold.
namespace GardaRia.Web.Services.Client.CollaborationWebService {
    [System.Runtime.Serialization.DataContractAttribute(Name="DataRequestArgs", Namespace="http://www.gardaria.com/")]
    internal class DataRequestArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Client { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long Company { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string SessionId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int TimeZone { get; set; }

        public static implicit operator DataRequestArgs(DataRequestArgsEx value) {
            return Casting<DataRequestArgsEx, DataRequestArgs>.Default.Cast(value);
        }

        public static implicit operator DataRequestArgsEx(DataRequestArgs value) {
            return Casting<DataRequestArgsEx, DataRequestArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WebException", Namespace="http://www.gardaria.com/")]
    internal class WebException {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException InnerException { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Message { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Type { get; set; }

        public static implicit operator WebException(WebExceptionEx value) {
            return Casting<WebExceptionEx, WebException>.Default.Cast(value);
        }

        public static implicit operator WebExceptionEx(WebException value) {
            return Casting<WebExceptionEx, WebException>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="SerializableElementIdentifier", Namespace="http://www.gardaria.com/")]
    internal class SerializableElementIdentifier {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Fields { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Values { get; set; }

        public static implicit operator SerializableElementIdentifier(SerializableElementIdentifierEx value) {
            return Casting<SerializableElementIdentifierEx, SerializableElementIdentifier>.Default.Cast(value);
        }

        public static implicit operator SerializableElementIdentifierEx(SerializableElementIdentifier value) {
            return Casting<SerializableElementIdentifierEx, SerializableElementIdentifier>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatisticRecord", Namespace="http://www.gardaria.com/")]
    internal class StatisticRecord {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Client { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long Command { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Count { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Session { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string User { get; set; }

        public static implicit operator StatisticRecord(StatisticRecordEx value) {
            return Casting<StatisticRecordEx, StatisticRecord>.Default.Cast(value);
        }

        public static implicit operator StatisticRecordEx(StatisticRecord value) {
            return Casting<StatisticRecordEx, StatisticRecord>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ResourceInfo", Namespace="http://www.gardaria.com/")]
    internal class ResourceInfo {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Picture { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long Reference { get; set; }

        public static implicit operator ResourceInfo(ResourceInfoEx value) {
            return Casting<ResourceInfoEx, ResourceInfo>.Default.Cast(value);
        }

        public static implicit operator ResourceInfoEx(ResourceInfo value) {
            return Casting<ResourceInfoEx, ResourceInfo>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ClientContent", Namespace="http://www.gardaria.com/")]
    internal class ClientContent {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal SerializableElementIdentifier Element { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsDeleted { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long SynchID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }

        public static implicit operator ClientContent(ClientContentEx value) {
            return Casting<ClientContentEx, ClientContent>.Default.Cast(value);
        }

        public static implicit operator ClientContentEx(ClientContent value) {
            return Casting<ClientContentEx, ClientContent>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://www.gardaria.com/")]
    internal class UserInfo {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Email { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Image { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsMember { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsRegistered { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime LastVisit { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool HasVisit { get; set; }

        // UserInfoEx keeps its values in fields, which Casting does not copy.
        public static implicit operator UserInfo(UserInfoEx value) {
            return value == null ? null : new UserInfo() { Email = value.Email, Name = value.Name, Image = value.Image, IsMember = value.IsMember, IsRegistered = value.IsRegistered, LastVisit = value.LastVisit, HasVisit = value.HasVisit };
        }
        
        public static implicit operator UserInfoEx(UserInfo value) {
            return value == null ? null : new UserInfoEx() { Email = value.Email, Name = value.Name, Image = value.Image, IsMember = value.IsMember, IsRegistered = value.IsRegistered, LastVisit = value.LastVisit, HasVisit = value.HasVisit };
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DataReadArgs", Namespace="http://www.gardaria.com/")]
    internal class DataReadArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Filter { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Function { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Sort { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }

        public static implicit operator DataReadArgs(DataReadArgsEx value) {
            return Casting<DataReadArgsEx, DataReadArgs>.Default.Cast(value);
        }

        public static explicit operator DataReadArgsEx(DataReadArgs value) {
            return Casting<DataReadArgsEx, DataReadArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DataWriteArgs", Namespace="http://www.gardaria.com/")]
    internal class DataWriteArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Function { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Values { get; set; }

        public static implicit operator DataWriteArgs(DataWriteArgsEx value) {
            return Casting<DataWriteArgsEx, DataWriteArgs>.Default.Cast(value);
        }

        public static explicit operator DataWriteArgsEx(DataWriteArgs value) {
            return Casting<DataWriteArgsEx, DataWriteArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetChangesArgs", Namespace="http://www.gardaria.com/")]
    internal class GetChangesArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ClientContent[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long Workspace { get; set; }

        public static implicit operator GetChangesArgs(GetChangesArgsEx value) {
            return Casting<GetChangesArgsEx, GetChangesArgs>.Default.Cast(value);
        }

        public static explicit operator GetChangesArgsEx(GetChangesArgs value) {
            return Casting<GetChangesArgsEx, GetChangesArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ClearClientHistoryArgs", Namespace="http://www.gardaria.com/")]
    internal class ClearClientHistoryArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }

        public static implicit operator ClearClientHistoryArgs(ClearClientHistoryArgsEx value) {
            return Casting<ClearClientHistoryArgsEx, ClearClientHistoryArgs>.Default.Cast(value);
        }

        public static explicit operator ClearClientHistoryArgsEx(ClearClientHistoryArgs value) {
            return Casting<ClearClientHistoryArgsEx, ClearClientHistoryArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetAvailableResourcesArgs", Namespace="http://www.gardaria.com/")]
    internal class GetAvailableResourcesArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Field { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }

        public static implicit operator GetAvailableResourcesArgs(GetAvailableResourcesArgsEx value) {
            return Casting<GetAvailableResourcesArgsEx, GetAvailableResourcesArgs>.Default.Cast(value);
        }

        public static explicit operator GetAvailableResourcesArgsEx(GetAvailableResourcesArgs value) {
            return Casting<GetAvailableResourcesArgsEx, GetAvailableResourcesArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetResourcesArgs", Namespace="http://www.gardaria.com/")]
    internal class GetResourcesArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] Items { get; set; }

        public static implicit operator GetResourcesArgs(GetResourcesArgsEx value) {
            return Casting<GetResourcesArgsEx, GetResourcesArgs>.Default.Cast(value);
        }

        public static explicit operator GetResourcesArgsEx(GetResourcesArgs value) {
            return Casting<GetResourcesArgsEx, GetResourcesArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AddResourceArgs", Namespace="http://www.gardaria.com/")]
    internal class AddResourceArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ResourceInfo Item { get; set; }

        public static implicit operator AddResourceArgs(AddResourceArgsEx value) {
            return Casting<AddResourceArgsEx, AddResourceArgs>.Default.Cast(value);
        }

        public static explicit operator AddResourceArgsEx(AddResourceArgs value) {
            return Casting<AddResourceArgsEx, AddResourceArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WriteStatisticRecordArgs", Namespace="http://www.gardaria.com/")]
    internal class WriteStatisticRecordArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal StatisticRecord Item { get; set; }

        public static implicit operator WriteStatisticRecordArgs(WriteStatisticRecordArgsEx value) {
            return Casting<WriteStatisticRecordArgsEx, WriteStatisticRecordArgs>.Default.Cast(value);
        }

        public static explicit operator WriteStatisticRecordArgsEx(WriteStatisticRecordArgs value) {
            return Casting<WriteStatisticRecordArgsEx, WriteStatisticRecordArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TranslateUsersArgs", Namespace="http://www.gardaria.com/")]
    internal class TranslateUsersArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Users { get; set; }

        public static implicit operator TranslateUsersArgs(TranslateUsersArgsEx value) {
            return Casting<TranslateUsersArgsEx, TranslateUsersArgs>.Default.Cast(value);
        }

        public static explicit operator TranslateUsersArgsEx(TranslateUsersArgs value) {
            return Casting<TranslateUsersArgsEx, TranslateUsersArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetChangedTablesArgs", Namespace="http://www.gardaria.com/")]
    internal class GetChangedTablesArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Tables { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }

        public static implicit operator GetChangedTablesArgs(GetChangedTablesArgsEx value) {
            return Casting<GetChangedTablesArgsEx, GetChangedTablesArgs>.Default.Cast(value);
        }

        public static explicit operator GetChangedTablesArgsEx(GetChangedTablesArgs value) {
            return Casting<GetChangedTablesArgsEx, GetChangedTablesArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetExtIDArgs", Namespace="http://www.gardaria.com/")]
    internal class GetExtIDArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] ExtCID { get; set; }

        public static implicit operator GetExtIDArgs(GetExtIDArgsEx value) {
            return Casting<GetExtIDArgsEx, GetExtIDArgs>.Default.Cast(value);
        }

        public static explicit operator GetExtIDArgsEx(GetExtIDArgs value) {
            return Casting<GetExtIDArgsEx, GetExtIDArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AddUsersArgs", Namespace="http://www.gardaria.com/")]
    internal class AddUsersArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal byte[] ArgsXml { get; set; }

        public static implicit operator AddUsersArgs(AddUsersArgsEx value) {
            return Casting<AddUsersArgsEx, AddUsersArgs>.Default.Cast(value);
        }

        public static explicit operator AddUsersArgsEx(AddUsersArgs value) {
            return Casting<AddUsersArgsEx, AddUsersArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveUndefinedClientRowsArgs", Namespace="http://www.gardaria.com/")]
    internal class RemoveUndefinedClientRowsArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }

        public static implicit operator RemoveUndefinedClientRowsArgs(RemoveUndefinedClientRowsArgsEx value) {
            return Casting<RemoveUndefinedClientRowsArgsEx, RemoveUndefinedClientRowsArgs>.Default.Cast(value);
        }

        public static explicit operator RemoveUndefinedClientRowsArgsEx(RemoveUndefinedClientRowsArgs value) {
            return Casting<RemoveUndefinedClientRowsArgsEx, RemoveUndefinedClientRowsArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateWorkspaceContentArgs", Namespace="http://www.gardaria.com/")]
    internal class UpdateWorkspaceContentArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Request { get; set; }

        public static implicit operator UpdateWorkspaceContentArgs(UpdateWorkspaceContentArgsEx value) {
            return Casting<UpdateWorkspaceContentArgsEx, UpdateWorkspaceContentArgs>.Default.Cast(value);
        }

        public static explicit operator UpdateWorkspaceContentArgsEx(UpdateWorkspaceContentArgs value) {
            return Casting<UpdateWorkspaceContentArgsEx, UpdateWorkspaceContentArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CanViewArgs", Namespace="http://www.gardaria.com/")]
    internal class CanViewArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table { get; set; }

        public static implicit operator CanViewArgs(CanViewArgsEx value) {
            return Casting<CanViewArgsEx, CanViewArgs>.Default.Cast(value);
        }

        public static explicit operator CanViewArgsEx(CanViewArgs value) {
            return Casting<CanViewArgsEx, CanViewArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserInfoArgs", Namespace="http://www.gardaria.com/")]
    internal class GetUserInfoArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Email { get; set; }

        public static implicit operator GetUserInfoArgs(GetUserInfoArgsEx value) {
            return Casting<GetUserInfoArgsEx, GetUserInfoArgs>.Default.Cast(value);
        }

        public static explicit operator GetUserInfoArgsEx(GetUserInfoArgs value) {
            return Casting<GetUserInfoArgsEx, GetUserInfoArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateBusinessActivitiesCubeArgs", Namespace="http://www.gardaria.com/")]
    internal class UpdateBusinessActivitiesCubeArgs {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal byte[] Items { get; set; }

        public static implicit operator UpdateBusinessActivitiesCubeArgs(UpdateBusinessActivitiesCubeArgsEx value) {
            return Casting<UpdateBusinessActivitiesCubeArgsEx, UpdateBusinessActivitiesCubeArgs>.Default.Cast(value);
        }

        public static explicit operator UpdateBusinessActivitiesCubeArgsEx(UpdateBusinessActivitiesCubeArgs value) {
            return Casting<UpdateBusinessActivitiesCubeArgsEx, UpdateBusinessActivitiesCubeArgs>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DataReadResult", Namespace="http://www.gardaria.com/")]
    internal class DataReadResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Suceed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Values { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator DataReadResult(DataReadResultEx value) {
            return Casting<DataReadResultEx, DataReadResult>.Default.Cast(value);
        }

        public static implicit operator DataReadResultEx(DataReadResult value) {
            return Casting<DataReadResultEx, DataReadResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DataWriteResult", Namespace="http://www.gardaria.com/")]
    internal class DataWriteResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int AffectedRows { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator DataWriteResult(DataWriteResultEx value) {
            return Casting<DataWriteResultEx, DataWriteResult>.Default.Cast(value);
        }

        public static implicit operator DataWriteResultEx(DataWriteResult value) {
            return Casting<DataWriteResultEx, DataWriteResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateLinksResult", Namespace="http://www.gardaria.com/")]
    internal class UpdateLinksResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ClientLink[] Links { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator UpdateLinksResult(UpdateLinksResultEx value) {
            return Casting<UpdateLinksResultEx, UpdateLinksResult>.Default.Cast(value);
        }

        public static implicit operator UpdateLinksResultEx(UpdateLinksResult value) {
            return Casting<UpdateLinksResultEx, UpdateLinksResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ClearClientHistoryResult", Namespace="http://www.gardaria.com/")]
    internal class ClearClientHistoryResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Suceed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator ClearClientHistoryResult(ClearClientHistoryResultEx value) {
            return Casting<ClearClientHistoryResultEx, ClearClientHistoryResult>.Default.Cast(value);
        }

        public static implicit operator ClearClientHistoryResultEx(ClearClientHistoryResult value) {
            return Casting<ClearClientHistoryResultEx, ClearClientHistoryResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetAvailableResourcesResult", Namespace="http://www.gardaria.com/")]
    internal class GetAvailableResourcesResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator GetAvailableResourcesResult(GetAvailableResourcesResultEx value) {
            return Casting<GetAvailableResourcesResultEx, GetAvailableResourcesResult>.Default.Cast(value);
        }

        public static implicit operator GetAvailableResourcesResultEx(GetAvailableResourcesResult value) {
            return Casting<GetAvailableResourcesResultEx, GetAvailableResourcesResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetResourcesResult", Namespace="http://www.gardaria.com/")]
    internal class GetResourcesResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ResourceInfo[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator GetResourcesResult(GetResourcesResultEx value) {
            return Casting<GetResourcesResultEx, GetResourcesResult>.Default.Cast(value);
        }

        public static implicit operator GetResourcesResultEx(GetResourcesResult value) {
            return Casting<GetResourcesResultEx, GetResourcesResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AddResourceResult", Namespace="http://www.gardaria.com/")]
    internal class AddResourceResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Suceed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator AddResourceResult(AddResourceResultEx value) {
            return Casting<AddResourceResultEx, AddResourceResult>.Default.Cast(value);
        }

        public static implicit operator AddResourceResultEx(AddResourceResult value) {
            return Casting<AddResourceResultEx, AddResourceResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WriteStatisticRecordResult", Namespace="http://www.gardaria.com/")]
    internal class WriteStatisticRecordResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Suceed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator WriteStatisticRecordResult(WriteStatisticRecordResultEx value) {
            return Casting<WriteStatisticRecordResultEx, WriteStatisticRecordResult>.Default.Cast(value);
        }

        public static implicit operator WriteStatisticRecordResultEx(WriteStatisticRecordResult value) {
            return Casting<WriteStatisticRecordResultEx, WriteStatisticRecordResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TranslateUsersResult", Namespace="http://www.gardaria.com/")]
    internal class TranslateUsersResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] Users { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator TranslateUsersResult(TranslateUsersResultEx value) {
            return Casting<TranslateUsersResultEx, TranslateUsersResult>.Default.Cast(value);
        }

        public static implicit operator TranslateUsersResultEx(TranslateUsersResult value) {
            return Casting<TranslateUsersResultEx, TranslateUsersResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetChangedTablesResult", Namespace="http://www.gardaria.com/")]
    internal class GetChangedTablesResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] Tables { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator GetChangedTablesResult(GetChangedTablesResultEx value) {
            return Casting<GetChangedTablesResultEx, GetChangedTablesResult>.Default.Cast(value);
        }

        public static implicit operator GetChangedTablesResultEx(GetChangedTablesResult value) {
            return Casting<GetChangedTablesResultEx, GetChangedTablesResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetExtIDResult", Namespace="http://www.gardaria.com/")]
    internal class GetExtIDResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CIDXml { get; set; }

        public static explicit operator GetExtIDResult(GetExtIDResultEx value) {
            return Casting<GetExtIDResultEx, GetExtIDResult>.Default.Cast(value);
        }

        public static implicit operator GetExtIDResultEx(GetExtIDResult value) {
            return Casting<GetExtIDResultEx, GetExtIDResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AddUsersResult", Namespace="http://www.gardaria.com/")]
    internal class AddUsersResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal byte[] ResultXml { get; set; }

        public static explicit operator AddUsersResult(AddUsersResultEx value) {
            return Casting<AddUsersResultEx, AddUsersResult>.Default.Cast(value);
        }

        public static implicit operator AddUsersResultEx(AddUsersResult value) {
            return Casting<AddUsersResultEx, AddUsersResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveUndefinedClientRowsResult", Namespace="http://www.gardaria.com/")]
    internal class RemoveUndefinedClientRowsResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator RemoveUndefinedClientRowsResult(RemoveUndefinedClientRowsResultEx value) {
            return Casting<RemoveUndefinedClientRowsResultEx, RemoveUndefinedClientRowsResult>.Default.Cast(value);
        }

        public static implicit operator RemoveUndefinedClientRowsResultEx(RemoveUndefinedClientRowsResult value) {
            return Casting<RemoveUndefinedClientRowsResultEx, RemoveUndefinedClientRowsResult>.Default.CastEx(value);
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateBusinessActivitiesCubeResult", Namespace="http://www.gardaria.com/")]
    internal class UpdateBusinessActivitiesCubeResult {
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal byte[] Items { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex { get; set; }

        public static explicit operator UpdateBusinessActivitiesCubeResult(UpdateBusinessActivitiesCubeResultEx value) {
            return Casting<UpdateBusinessActivitiesCubeResultEx, UpdateBusinessActivitiesCubeResult>.Default.Cast(value);
        }

        public static implicit operator UpdateBusinessActivitiesCubeResultEx(UpdateBusinessActivitiesCubeResult value) {
            return Casting<UpdateBusinessActivitiesCubeResultEx, UpdateBusinessActivitiesCubeResult>.Default.CastEx(value);
        }
    }
}
