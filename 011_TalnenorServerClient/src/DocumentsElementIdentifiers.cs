/*
 * Maps a document identifier to the id of a row in the documents table, and builds document
 * identifiers from data rows. Locate returns an id found by the ElementIdentifiers mapping;
 * otherwise it queries the table for a row whose id or sync id equals the ID, or whose uid
 * matches.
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
    internal sealed class DocumentsElementIdentifiers
    {
        internal static readonly DocumentsElementIdentifiers Instance = new DocumentsElementIdentifiers();

        private DocumentsElementIdentifiers()
        {

        }

        ~DocumentsElementIdentifiers()
        {

        }

        public long Locate(ElementIdentifier Item)
        {
            // A zero or negative ID raises the same exception as a null item.
            if (Item == null || Item.ID <= 0)
                throw new ArgumentNullException("Item");

            DocumentsElementIdentifier Entity = Item as DocumentsElementIdentifier;
            // Any other ElementIdentifier subtype is rejected.
            if (Entity == null)
                throw new InvalidCastException();

            long localID = ElementIdentifiers.Find("documents", Entity.ID);
            if (localID > 0)
                return localID;

            using (DbCommand Tester = SqlHelper.CreateCommand("SELECT [id] FROM [documents] WHERE ([id] = @ID) OR (NOT ([synchid] IS NULL) AND [synchid] = @ID) OR ([uid] = @UID) LIMIT 1"))
            {
                SqlHelper.AddParameter(Tester, "@ID", DbType.Int64);
                SqlHelper.AddParameter(Tester, "@UID", DbType.String, 64);

                Tester.Parameters["@ID"].Value = Entity.ID;
                Tester.Parameters["@UID"].Value = Entity.UID;

                return SqlHelper.ExecuteScalar<long>(Tester);
            }
        }

        /// <summary>
        /// Builds an identifier from the id and uid columns, defaulting to 0 and an empty uid when
        /// they are missing.
        /// </summary>
        public DocumentsElementIdentifier Generate(SolidifyDataRow Row)
        {
            if (Row == null)
                throw new ArgumentNullException("Row");

            return new DocumentsElementIdentifier(Row.GetValue<long>("id", 0))
            {
                UID = Row.GetValue<string>("uid", "")
            };
        }
    }
}
