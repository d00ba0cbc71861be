namespace Talnenor.Server.Client.Data.Tables
{
    /// <summary>
    /// Maps IMP_TagsTypes with the column list of the API Categories table.
    /// </summary>
    public sealed class CategoriesTable : BaseTable, API.Exchange.IContentTable
    {
        public const string TableName = "IMP_TagsTypes";

        public CategoriesTable(IImperaService Service)
            : base(Service, TableName, API.Tables.Categories.Fields.ToArray)
        {
        }
    }
}
