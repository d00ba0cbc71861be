using System;
using System.Collections.Generic;
using System.Data.Common;

using Talnenor.Server.API.Exchange;
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client.Exchange
{
    /// <summary>
    /// The local links not yet sent (synched unset), with both ends translated to server IDs. With
    /// a workspace, only links touching it are taken. The client-to-server ID pairs met on the way
    /// are kept per table in Conversions, so the caller can push them to the server first.
    /// </summary>
    internal sealed class ClientLinkCollection : IDisposable
    {
        private const long HelpCategory = 3333;

        private readonly long Workspace;
        private readonly Func<long, string, long> ConvertID;
        private readonly Func<long, string> LocateTable;

        public Dictionary<string, ClientExchangeConversionTable> Conversions { get; private set; }

        public ClientLinkCollection(long Workspace, Func<long, string, long> ConvertID, Func<long, string> LocateTable)
        {
            if (ConvertID == null) throw new ArgumentNullException("ConvertID");
            if (LocateTable == null) throw new ArgumentNullException("LocateTable");
            this.Workspace = Workspace;
            this.ConvertID = ConvertID;
            this.LocateTable = LocateTable;
            Conversions = new Dictionary<string, ClientExchangeConversionTable>(StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// A link between a help workspace (a tag of the help category) and anything else is
        /// private to the support staff: for other users it is never exchanged.
        /// </summary>
        public static bool IsInvalidHelpLink(long Item1, long Item2)
        {
            string user = General.LocalUser;
            if (!string.IsNullOrEmpty(user) && user.EndsWith("@support-staff.example", StringComparison.CurrentCultureIgnoreCase))
                return false;
            return SqlHelper.ExecuteScalar<long>("SELECT COUNT(*) FROM [tags] WHERE [objectid] = " + HelpCategory + " AND [id] IN (" + Item1 + ", " + Item2 + ")", false) > 0;
        }

        private long Convert(long ID)
        {
            string table = LocateTable(ID);
            if (string.IsNullOrEmpty(table)) return 0;
            long serverID = ConvertID(ID, table);
            if (serverID > 0)
            {
                ClientExchangeConversionTable conversion;
                if (!Conversions.TryGetValue(table, out conversion))
                    Conversions.Add(table, conversion = new ClientExchangeConversionTable(false));
                conversion[ID] = serverID;
            }
            return serverID;
        }

        public ClientLink[] ToArray()
        {
            List<ClientLink> links = new List<ClientLink>();
            string filter = "([synched] IS NULL OR [synched] = 0)";
            if (Workspace > 0) filter += " AND ([from_item_id] = " + Workspace + " OR [to_item_id] = " + Workspace + ")";
            using (DbCommand command = SqlHelper.CreateCommand("SELECT [id], [from_item_id], [to_item_id], [linktype_id], [deleted] FROM [links] WHERE " + filter))
            using (DbDataReader reader = SqlHelper.ExecuteReader(command))
                if (reader != null)
                    while (reader.Read())
                    {
                        long id = reader.IsDBNull(0) ? 0 : System.Convert.ToInt64(reader.GetValue(0));
                        long from = reader.IsDBNull(1) ? 0 : System.Convert.ToInt64(reader.GetValue(1));
                        long to = reader.IsDBNull(2) ? 0 : System.Convert.ToInt64(reader.GetValue(2));
                        if (id <= 0 || from <= 0 || to <= 0 || from == to || IsInvalidHelpLink(from, to)) continue;
                        long serverFrom = Convert(from), serverTo = Convert(to);
                        if (serverFrom <= 0 || serverTo <= 0) continue;
                        ClientLink link = new ClientLink
                        {
                            ID = id,
                            FromId = serverFrom,
                            ToId = serverTo,
                            Type = reader.IsDBNull(3) ? 0 : System.Convert.ToInt32(reader.GetValue(3)),
                            IsDeleted = !reader.IsDBNull(4) && System.Convert.ToBoolean(reader.GetValue(4))
                        };
                        if (link.Validate()) links.Add(link);
                    }
            return links.ToArray();
        }

        public void Dispose()
        {
            if (Conversions != null)
                foreach (ClientExchangeConversionTable conversion in Conversions.Values) conversion.Dispose();
            Conversions = null;
        }
    }
}
