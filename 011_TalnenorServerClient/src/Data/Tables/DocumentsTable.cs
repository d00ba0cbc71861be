namespace Talnenor.Server.Client.Data.Tables
{
    /// <summary>
    /// Maps IMP_Documents with the column list of the API Documents table.
    /// </summary>
    public sealed class DocumentsTable : BaseTable, API.Exchange.IContentTable
    {
        public const string TableName = "IMP_Documents";

        public DocumentsTable(IImperaService Service)
            : base(Service, TableName, API.Tables.Documents.Fields.ToArray)
        {
        }
    }
}
