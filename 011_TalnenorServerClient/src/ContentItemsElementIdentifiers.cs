/*
 * Maps a content item identifier to the id of a row in the contentitems table, and builds such
 * identifiers from data rows. Locate checks the ElementIdentifiers mapping first, then queries the
 * table by id, sync id or uid, and finally redirects a found id to its clone through
 * ContentItemClonesFinder.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;

using Diag = System.Diagnostics;

using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;
using Talnenor.Server.Client.Data;

namespace Talnenor.Server.Client
{
    [Diagnostic.Support("developer@company.example")]
    internal sealed class ContentItemsElementIdentifiers
    {
        internal static readonly ContentItemsElementIdentifiers Instance = new ContentItemsElementIdentifiers();

        private ContentItemsElementIdentifiers()
        {

        }

        ~ContentItemsElementIdentifiers()
        {

        }

        /// <summary>
        /// Returns a nullable id; an id found by the mapping is returned at once, without the clone
        /// redirect applied below.
        /// </summary>
        public long? Locate(ElementIdentifier Item)
        {
            long? nResult = null;
            if (Item == null || Item.ID <= 0)
                throw new ArgumentNullException("Item");

            ContentItemsElementIdentifier Entity = Item as ContentItemsElementIdentifier;
            if (Entity == null)
                throw new InvalidCastException();

            long localID = ElementIdentifiers.Find("contentitems", Entity.ID);
            if (localID > 0)
                return localID;

            // LIMIT 1 keeps the first row matching the id, the sync id or the uid.
            using (DbCommand Tester = SqlHelper.CreateCommand(
                "SELECT [id] FROM [contentitems] WHERE ([id] = @ID) OR (NOT ([synchid] IS NULL) AND [synchid] = @ID) OR ([uid] = @UID) LIMIT 1"))
            {
                SqlHelper.AddParameter(Tester, "@ID", DbType.Int64);
                SqlHelper.AddParameter(Tester, "@UID", DbType.String, 64);

                Tester.Parameters["@ID"].Value = Entity.ID;
                Tester.Parameters["@UID"].Value = Entity.UID;

                nResult = SqlHelper.ExecuteScalar<long>(Tester);
            }
            // A null result compares false with 0, so no clone lookup happens then.
            if(nResult > 0 && nResult != null )
            {
                long nTargetID = ContentItemClonesFinder.Instance.Find(nResult.Value, (byte) ConnectionTypes.Connection);

                // The clone's id replaces the found id only when it is positive and different; for
                // example, found 12 with clone 40 returns 40, and clone 0 keeps 12.
                if (nTargetID > 0 && nTargetID != nResult.Value)
                    nResult = nTargetID;
            }
            return nResult;
        }

        public ContentItemsElementIdentifier Generate(SolidifyDataRow Row)
        {
            if (Row == null)
                throw new ArgumentNullException("Row");

            return new ContentItemsElementIdentifier(Row.GetValue<long>("id", 0))
            {
                UID = Row.GetValue<string>("uid", "")
            };
        }
    }
}
