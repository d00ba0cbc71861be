/*
 * Binds the IMP_Users table name and the column list from the shared API user field definitions to
 * BaseTable, so one object works on that table through the given service.
 */
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client.Data.Tables
{
    public sealed class UsersTable : BaseTable, API.Exchange.IContentTable
    {
        public const string TableName = "IMP_Users";
        public sealed class Fields : API.Tables.Users.Fields
        {
            public Fields()
            {
            }
        }

        public UsersTable(IImperaService Service) :
            base(Service, TableName, API.Tables.Users.Fields.ToArray)
	    {		 
	    }

        /// <summary>
        /// Only releases what BaseTable holds; this type adds no resources of its own.
        /// </summary>
        public override void Dispose()
        {
            try { }
            finally
            {
                base.Dispose();
            }
        }
    }
}
