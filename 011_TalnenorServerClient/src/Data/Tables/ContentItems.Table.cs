/*
 * Binds the IMP_ContentItems table name and the column list from the shared API content item field
 * definitions to BaseTable, so one object reads and writes that table through the given service.
 */
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client.Data.Tables
{
    public sealed class ContentItemsTable : BaseTable, API.Exchange.IContentTable
    {
        public const string TableName = "IMP_ContentItems";
        public sealed class Fields : API.Tables.ContentItems.Fields
        {
            public Fields()
            {
            }
        }

        /// <summary>
        /// The service, name and column array go straight to BaseTable; TablesFactory builds this
        /// type for any name equal to TableName, ignoring case.
        /// </summary>
        public ContentItemsTable(IImperaService Service) :
            base(Service, TableName, API.Tables.ContentItems.Fields.ToArray)
	    {		 
	    }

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
