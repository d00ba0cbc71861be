using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Data.Tables
{
    /// <summary>
    /// A remote server table with its fixed column list.
    /// </summary>
    public abstract class BaseTable : DataTable
    {
        protected BaseTable(IImperaService Service, string TableName, Field[] Fields)
            : base(Service, TableName, Fields)
        {
        }
    }
}
