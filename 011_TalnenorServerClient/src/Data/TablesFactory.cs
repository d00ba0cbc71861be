/*
 * Turns a table name into a new table object bound to the given service, comparing names without
 * regard to case; an unknown name throws ArgumentOutOfRangeException.
 */
using System;

using Talnenor.Server.Client.Data.Tables;

namespace Talnenor.Server.Client.Data
{
    public static class TablesFactory
    {
        /// <summary>
        /// Service must be non-null and Name non-empty, and both failures throw
        /// ArgumentNullException. Each call builds a fresh instance, so "imp_users" twice gives two
        /// separate UsersTable objects.
        /// </summary>
        public static BaseTable Create(IImperaService Service, string Name)
        {
            if (null == Service) throw new ArgumentNullException("Service");
            if (string.IsNullOrEmpty(Name)) throw new ArgumentNullException("Name");

            if (string.Compare(Name, "IMP_Documents", true) == 0) return new DocumentsTable(Service);
            else if (string.Compare(Name, "IMP_Links", true) == 0) return new LinksTable(Service);
            else if (string.Compare(Name, "IMP_Tags", true) == 0) return new TagsTable(Service);
            else if (string.Compare(Name, "IMP_TagsTypes", true) == 0) return new CategoriesTable(Service);
            else if (string.Compare(Name, UsersTable.TableName, true) == 0) return new UsersTable(Service);
			else if (string.Compare(Name, ContentItemsTable.TableName, true) == 0) return new ContentItemsTable(Service);

            else throw new ArgumentOutOfRangeException("Name");
        }
    }
}
