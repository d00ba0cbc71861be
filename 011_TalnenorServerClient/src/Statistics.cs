using System;
using Talnenor.Server.API;

namespace Talnenor.Server.Client
{
    /// <summary>
    /// Sends usage statistic records through the collaboration service, filling in the client and
    /// user of this station when the record leaves them empty.
    /// </summary>
    internal sealed class Statistics : IStatisticsService
    {
        public static readonly Statistics Instance = new Statistics();

        private Statistics() { }

        public void WriteStatisticRecord(StatisticRecord record)
        {
            if (record == null) throw new ArgumentNullException("record");
            if (string.IsNullOrEmpty(record.Client)) record.Client = API.General.Client;
            if (string.IsNullOrEmpty(record.User)) record.User = API.General.User;
            try
            {
                Services.Instance.Exchange.WriteStatisticRecord(record);
            }
            catch (Exception ex)
            {
                Diagnostic.Errors.OnError(this, ex);
            }
        }
    }
}
