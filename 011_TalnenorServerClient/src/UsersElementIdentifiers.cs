/*
 * Maps a user identifier to the id of a row in the people table, and builds user identifiers from
 * data rows. Locate uses the ElementIdentifiers mapping when it yields a positive id, and
 * otherwise queries people for a matching id, sync id or email, taking the first row.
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
    internal sealed class UsersElementIdentifiers
    {
        internal static readonly UsersElementIdentifiers Instance = new UsersElementIdentifiers();

        private UsersElementIdentifiers()
        {

        }

        ~UsersElementIdentifiers()
        {

        }

        public long Locate(ElementIdentifier Item)
        {
            if (Item == null || Item.ID <= 0)
                throw new ArgumentNullException("Item");

            UsersElementIdentifier Entity = Item as UsersElementIdentifier;
            if (Entity == null)
                throw new InvalidCastException();

            // A mapped id of 0 or less falls through to the database query.
            long localID = ElementIdentifiers.Find("people", Entity.ID);
            if (localID > 0)
                return localID;

            // A user can be matched by email alone, so an identifier with a different id but the
            // same address still resolves to that row.
            using (DbCommand Tester = SqlHelper.CreateCommand(
                "SELECT [id] FROM [people] WHERE ([id] = @ID) OR (NOT ([synchid] IS NULL) AND [synchid] = @ID) OR ([email] = @Email) LIMIT 1"))
            {
                SqlHelper.AddParameter(Tester, "@ID", DbType.Int64);
                SqlHelper.AddParameter(Tester, "@Email", DbType.String, 255);

                Tester.Parameters["@ID"].Value = Entity.ID;
                Tester.Parameters["@Email"].Value = Entity.Email;

                return SqlHelper.ExecuteScalar<long>(Tester);
            }
        }

        public UsersElementIdentifier Generate(SolidifyDataRow Row)
        {
            if (Row == null)
                throw new ArgumentNullException("Row");

            // Missing id and email columns default to 0 and an empty string.
            return new UsersElementIdentifier(Row.GetValue<long>("id", 0))
            {
                Email = Row.GetValue<string>("email", "")
            };
        }
    }
}
