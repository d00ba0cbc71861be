/*
 * Declares the client's contracts for talking to the server: table synchronization per workspace,
 * statistics, company configuration and the underlying service itself. IClientExchange exposes the
 * IImperaService it works through, and the two interfaces share AddUsers, GetUserInfo and
 * UpdateBusinessActivitiesCube signatures.
 */
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services;
using Talnenor.Server.API.Exchange;
using System.Collections.Generic;
using Talnenor.Server.API;

namespace Talnenor.Server.Client
{
    public interface IClientExchange
    {
        void EndSynchronize();

        void StopSynchronize();

        void CleanClientHistory();

        bool CanSynchronize();

        bool BeginSynchronize(bool MTA, long Workspace);

        /// <summary>
        /// Users are a params array, so callers may pass ids one by one or as an array.
        /// </summary>
        int AddUsers(params long[] users);

        IImperaService Service { get; }

        bool UpdateClientExchange(string Table, ClientExchangeConversionTable Conversion, bool preClean);

        void UpdateTableClientExchange(string Table);
        UserInfo GetUserInfo(string Email);
        BusinessActivitiesCubeItemCollection UpdateBusinessActivitiesCube(BusinessActivitiesCubeItemCollection Items);
    }

    public interface IStatisticsService
    {
        void WriteStatisticRecord(StatisticRecord record);
    }

    public interface IConfigurationsService
    {
        CompanyConfig GetCompanyInfo(string User);
    }

    public interface IImperaService : IService
    {
        /// <summary>
        /// Unlike IStatisticsService.WriteStatisticRecord, this variant returns a boolean result.
        /// </summary>
        bool WriteStatisticRecord(StatisticRecord Item);

        Dictionary<string, long> GetExtID(string[] ExtCID);

        int AddUsers(params long[] Users);

        UserInfo GetUserInfo(string Email);

        BusinessActivitiesCubeItemCollection UpdateBusinessActivitiesCube(BusinessActivitiesCubeItemCollection Items);
    }
}
