/*
 * Binds the table named by TableName to an IImperaService through BaseTable, taking its field list
 * from Fields.ToArray; Fields adds nothing to Tags.Fields, and Dispose only calls the base
 * Dispose.
 */
using System;
using Talnenor.Server.API.Exchange;
using Talnenor.Server.API.Tables;


namespace Talnenor.Server.Client.Data.Tables
{
    public sealed class TagsTable : BaseTable, IContentTable
    {
        public sealed class Fields : Tags.Fields { public Fields() : base() { } }

        public const String TableName = "IMP_Tags";


        public TagsTable(IImperaService Service)
            : base(Service, TableName, Fields.ToArray)
        {}

        public override void Dispose()
        {
            try
            {
            }
            finally
            {
                base.Dispose();
            }
        }
    }
}
