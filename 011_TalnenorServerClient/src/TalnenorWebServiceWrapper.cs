/*
 * Gives every collaboration web service call one overloaded GetResponse entry point that takes the
 * service proxy and an argument object. The compile-time type of the argument picks the overload.
 * Each overload forwards to exactly one proxy method and returns its result unchanged. A null
 * proxy yields null instead of an exception, so callers must treat null as no response; a null
 * returned by the proxy itself looks the same. No state is kept, and the argument object is passed
 * through without checks.
 */
namespace Talnenor.Server.Client
{
    internal static class TalnenorWebServiceWrapper
    {
        /// <summary>
        /// Read command: DataReadArgsEx goes to ExecuteReadCommand. A null Service gives null
        /// without touching e.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.DataReadResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.DataReadArgsEx e)
        {
            if (Service != null)
                return Service.ExecuteReadCommand(e);
            else
                return null;
        }

        /// <summary>
        /// Write command: DataWriteArgsEx goes to ExecuteWriteCommand. A null result may mean the
        /// proxy was missing, so check Service first if that matters.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.DataWriteResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.DataWriteArgsEx e)
        {
            if (Service != null)
                return Service.ExecuteWriteCommand(e);
            else
                return null;
        }

        /// <summary>
        /// GetChangesArgsEx forwards to GetChanges. Since every overload takes a reference-type
        /// argument, passing a bare null as e is ambiguous and needs a cast to pick one.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetChangesResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetChangesArgsEx e)
        {
            if (Service != null)
                return Service.GetChanges(e);
            else
                return null;
        }

        /// <summary>
        /// GetNewItems call. Any exception from the proxy propagates; only a null proxy is
        /// absorbed.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetNewItemsResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetNewItemsArgsEx e)
        {
            if (Service != null)
                return Service.GetNewItems(e);
            else
                return null;
        }

        /// <summary>
        /// UpdateLinks call. The result object is returned exactly as the proxy produced it, with
        /// no inspection.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.UpdateLinksResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.UpdateLinksArgsEx e)
        {
            if (Service != null)
                return Service.UpdateLinks(e);
            else
                return null;
        }

        /// <summary>
        /// ClearClientHistory call, forwarded once; nothing here retries or logs.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.ClearClientHistoryResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.ClearClientHistoryArgsEx e)
        {
            if (Service != null)
                return Service.ClearClientHistory(e);
            else
                return null;
        }

        /// <summary>
        /// GetAvailableResources call. The Service null check is the only branch.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetAvailableResourcesResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetAvailableResourcesArgsEx e)
        {
            if (Service != null)
                return Service.GetAvailableResources(e);
            else
                return null;
        }

        /// <summary>
        /// GetResources call, separate from GetAvailableResources above; each has its own argument
        /// and result type.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetResourcesResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetResourcesArgsEx e)
        {
            if (Service != null)
                return Service.GetResources(e);
            else
                return null;
        }

        /// <summary>
        /// AddResource call. A null return can come either from a missing proxy or from the proxy
        /// itself.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.AddResourceResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.AddResourceArgsEx e)
        {
            if (Service != null)
                return Service.AddResource(e);
            else
                return null;
        }

        /// <summary>
        /// WriteStatisticRecord call. Callers that ignore the result still get no exception when
        /// Service is null.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.WriteStatisticRecordResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.WriteStatisticRecordArgsEx e)
        {
            if (Service != null)
                return Service.WriteStatisticRecord(e);
            else
                return null;
        }

        /// <summary>
        /// TranslateUsers call, pairing TranslateUsersArgsEx with TranslateUsersResultEx.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.TranslateUsersResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.TranslateUsersArgsEx e)
        {
            if (Service != null)
                return Service.TranslateUsers(e);
            else
                return null;
        }

        /// <summary>
        /// GetChangedTables call. Like every overload here, it is static and keeps no reference to
        /// Service after returning.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetChangedTablesResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetChangedTablesArgsEx e)
        {
            if (Service != null)
                return Service.GetChangedTables(e);
            else
                return null;
        }

        /// <summary>
        /// GetExtID call. e is forwarded as given, null included, leaving validation to the proxy.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetExtIDResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetExtIDArgsEx e)
        {
            if (Service != null)
                return Service.GetExtID(e);
            else
                return null;
        }

        /// <summary>
        /// AddUsers call. The same proxy instance can be passed to any overload.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.AddUsersResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.AddUsersArgsEx e)
        {
            if (Service != null)
                return Service.AddUsers(e);
            else
                return null;
        }

        /// <summary>
        /// RemoveUndefinedClientRows call, forwarded as is.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.RemoveUndefinedClientRowsResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.RemoveUndefinedClientRowsArgsEx e)
        {
            if (Service != null)
                return Service.RemoveUndefinedClientRows(e);
            else
                return null;
        }

        /// <summary>
        /// UpdateWorkspaceContent call. No translation of the result happens here.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.UpdateWorkspaceContentResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.UpdateWorkspaceContentArgsEx e)
        {
            if (Service != null)
                return Service.UpdateWorkspaceContent(e);
            else
                return null;
        }

        /// <summary>
        /// UpdateClientExchange call; a null proxy gives null.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.UpdateClientExchangeResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.UpdateClientExchangeArgsEx e)
        {
            if (Service != null)
                return Service.UpdateClientExchange(e);
            else
                return null;
        }

        /// <summary>
        /// CanView call. With no proxy, the caller gets null rather than a yes or no answer.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.CanViewResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.CanViewArgsEx e)
        {
            if (Service != null)
                return Service.CanView(e);
            else
                return null;
        }

        /// <summary>
        /// GetUserInfo call, following the same null-proxy rule as the rest.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.GetUserInfoResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.GetUserInfoArgsEx e)
        {
            if (Service != null)
                return Service.GetUserInfo(e);
            else
                return null;
        }

        /// <summary>
        /// UpdateBusinessActivitiesCube call, the last overload. Adding a new service call means
        /// adding another overload of this same shape.
        /// </summary>
        public static GardaRia.Web.Services.Client.CollaborationWebService.UpdateBusinessActivitiesCubeResultEx GetResponse(GardaRia.Web.Services.Client.CollaborationWebService.CollaborationService Service, GardaRia.Web.Services.Client.CollaborationWebService.UpdateBusinessActivitiesCubeArgsEx e)
        {
            if (Service != null)
                return Service.UpdateBusinessActivitiesCube(e);
            else
                return null;
        }
    }
}
