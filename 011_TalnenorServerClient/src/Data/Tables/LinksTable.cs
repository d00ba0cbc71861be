/*
 * Binds the "IMP_Links" table name and the API's Links field list to the shared BaseTable
 * behaviour, with a disposal step that only defers to the base.
 */
using Talnenor.Server.API;
using System.Linq;

namespace Talnenor.Server.Client.Data.Tables
{
    public sealed class LinksTable : BaseTable
    {
        public sealed new class Fields : Talnenor.Server.API.Tables.Links.Fields
        {
        }
        public const string TableName = "IMP_Links";
        /// <summary>
        /// ToArray is passed as a method group, so the base receives a delegate rather than an
        /// array already built.
        /// </summary>
        public LinksTable(IImperaService Service)
            : base(Service, TableName, Talnenor.Server.API.Tables.Links.Fields.ToArray)
        {

        }
        public override void Dispose()
        {
            try
            {

            }
            finally { base.Dispose(); }
        }
    }
}
