/*
 * Declares the client-side contract for the collaboration web service: twenty operations, each
 * taking one argument object and returning one result object, behind an interface that also
 * carries IWebService and IDisposable.
 */
using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client.CollaborationWebService {
    /// <summary>
    /// The interface extends IDisposable, so whoever obtains an implementation must dispose it when
    /// done with the service calls.
    /// </summary>
    internal interface CollaborationService : IWebService, System.IDisposable
    {
        /// <summary>
        /// Every member has this same one-argument shape, so a new input or output value goes into
        /// the matching ArgsEx or ResultEx type and these signatures stay unchanged.
        /// </summary>
        DataReadResultEx ExecuteReadCommand(DataReadArgsEx e);
        DataWriteResultEx ExecuteWriteCommand(DataWriteArgsEx e);
        GetChangesResultEx GetChanges(GetChangesArgsEx e);
        GetNewItemsResultEx GetNewItems(GetNewItemsArgsEx e);
        UpdateLinksResultEx UpdateLinks(UpdateLinksArgsEx e);
        ClearClientHistoryResultEx ClearClientHistory(ClearClientHistoryArgsEx e);
        GetAvailableResourcesResultEx GetAvailableResources(GetAvailableResourcesArgsEx e);
        GetResourcesResultEx GetResources(GetResourcesArgsEx e);
        AddResourceResultEx AddResource(AddResourceArgsEx e);
        WriteStatisticRecordResultEx WriteStatisticRecord(WriteStatisticRecordArgsEx e);
        TranslateUsersResultEx TranslateUsers(TranslateUsersArgsEx e);
        GetChangedTablesResultEx GetChangedTables(GetChangedTablesArgsEx e);
        GetExtIDResultEx GetExtID(GetExtIDArgsEx e);
        AddUsersResultEx AddUsers(AddUsersArgsEx e);
        RemoveUndefinedClientRowsResultEx RemoveUndefinedClientRows(RemoveUndefinedClientRowsArgsEx e);
        UpdateWorkspaceContentResultEx UpdateWorkspaceContent(UpdateWorkspaceContentArgsEx e);
        UpdateClientExchangeResultEx UpdateClientExchange(UpdateClientExchangeArgsEx e);
        CanViewResultEx CanView(CanViewArgsEx e);
        GetUserInfoResultEx GetUserInfo(GetUserInfoArgsEx e);
        UpdateBusinessActivitiesCubeResultEx UpdateBusinessActivitiesCube(UpdateBusinessActivitiesCubeArgsEx e);
    }
}
