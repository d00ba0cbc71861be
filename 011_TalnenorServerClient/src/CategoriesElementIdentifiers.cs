/*
 * Maps a category identifier to the id of a row in the tagstypes table, and builds category
 * identifiers from data rows. Locate tries the built-in categories first, then the
 * ElementIdentifiers mapping, and only then queries the table by id, sync id or name.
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
    internal sealed class CategoriesElementIdentifiers
    {
        /// <summary>
        /// Single shared instance; the private constructor keeps other code from creating more.
        /// </summary>
        internal static readonly CategoriesElementIdentifiers Instance = new CategoriesElementIdentifiers();

        private CategoriesElementIdentifiers()
        {

        }

        ~CategoriesElementIdentifiers()
        {

        }

        public long Locate(ElementIdentifier Item)
        {
            // A zero or negative ID is rejected with the same exception as a null item.
            if (Item == null || Item.ID <= 0)
                throw new ArgumentNullException("Item");

            CategoriesElementIdentifier Entity = Item as CategoriesElementIdentifier;
            if (Entity == null)
                throw new InvalidCastException();

            // Built-in categories keep their ID unchanged and never reach the database.
            if (SystemCategories.IsDefined(Entity.ID))
                return Entity.ID;
            else
            {
                long localID = ElementIdentifiers.Find("tagstypes", Entity.ID);
                if (localID > 0)
                    return localID;
            }

            // LIMIT 1 returns the first row matching the id, the sync id or the name; a CompanyID
            // of 0 matches the name in any company, while 5 restricts it to company 5.
            using (DbCommand Tester = SqlHelper.CreateCommand(
                "SELECT [id] FROM [tagstypes] WHERE ([id] = @ID) OR (NOT ([synchid] IS NULL) AND [synchid] = @ID) OR ((@Company=0 OR [company] = @Company) AND [name] = @Name) LIMIT 1"))
            {
                SqlHelper.AddParameter(Tester, "@ID", DbType.Int64);
                SqlHelper.AddParameter(Tester, "@Company", DbType.Int64);
                SqlHelper.AddParameter(Tester, "@Name", DbType.String, 255);

                Tester.Parameters["@ID"].Value = Entity.ID;
                Tester.Parameters["@Company"].Value = Entity.CompanyID;
                Tester.Parameters["@Name"].Value = Entity.Name;

                return SqlHelper.ExecuteScalar<long>(Tester);
            }
        }

        public CategoriesElementIdentifier Generate(SolidifyDataRow Row)
        {
            if (Row == null)
                throw new ArgumentNullException("Row");

            // The Name comes from the caption column, and missing columns give 0 and an empty
            // string.
            return new CategoriesElementIdentifier(Row.GetValue<long>("id", 0))
            {
                CompanyID = Row.GetValue<long>("company", 0),
                Name = Row.GetValue<string>("caption", "")
            };
        }
    }
}
