/*
 * Maps a content table name to its identifier helper and uses it in both directions: Generate
 * builds an identifier from a row, and Locate turns an identifier back into a row of an in-memory
 * DataTable. Both match the name case-insensitively against ContentTables.ToArray, then switch on
 * the stored spelling. A name that is missing from that array or from the switch yields null. Find
 * instead queries the database, matching a row by its id or its synchid.
 */
using System;
using System.Data;

using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;
using Talnenor.Server.Client.Data;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;

using Diagnostic;

namespace Talnenor.Server.Client
{
    [Support("support@vendor.example")]
    internal static class ElementIdentifiers
    {
        public static ElementIdentifier Generate(string Table, SolidifyDataRow Row)
        {
            ElementIdentifier result = null;

            // Array.Find returns the array's own entry, so "imp_users" is switched as "IMP_Users".
            // When nothing matches it returns null, and the switch falls to default.
            switch (Array.Find<string>(ContentTables.ToArray, T => String.Compare(T, Table, true) == 0))
            {
                case "IMP_Users":
                    result = UsersElementIdentifiers.Instance.Generate(Row);
                    break;
                case "IMP_Documents":
                    result = DocumentsElementIdentifiers.Instance.Generate(Row);
                    break;
                case "IMP_ContentItems":
                    result = ContentItemsElementIdentifiers.Instance.Generate(Row);
                    break;
                case "IMP_Tags":
                    result = TagsElementIdentifiers.Instance.Generate(Row);
                    break;
                case "IMP_TagsTypes":
                    result = CategoriesElementIdentifiers.Instance.Generate(Row);
                    break;
                default:
                    break;
            }

            // An identifier whose IsValid is false is discarded, so callers get either a usable
            // identifier or null.
            return (result != null && result.IsValid) ? result : null;
        }

        /// <summary>
        /// Throws only for a missing table name or a null table; every other failure returns null.
        /// </summary>
        public static DataRow Locate(string TableName, DataTable Table, ElementIdentifier Item)
        {
            if (String.IsNullOrEmpty(TableName))
                throw new ArgumentNullException("TableName");

            if (Table == null)
                throw new ArgumentNullException("Table");

            if (Item == null || !Item.IsValid)
                return null;

            long? id;
            switch (Array.Find<string>(ContentTables.ToArray, T => String.Compare(T, TableName, true) == 0))
            {
                case "IMP_Users":
                    id = UsersElementIdentifiers.Instance.Locate(Item);
                    break;
                case "IMP_Documents":
                    id = DocumentsElementIdentifiers.Instance.Locate(Item);
                    break;
                case "IMP_ContentItems":
                    id = ContentItemsElementIdentifiers.Instance.Locate(Item);
                    break;
                case "IMP_Tags":
                    id = TagsElementIdentifiers.Instance.Locate(Item);
                    break;
                case "IMP_TagsTypes":
                    id = CategoriesElementIdentifiers.Instance.Locate(Item);
                    break;
                default:
                    return null;
            }

            if (!id.HasValue || !(id.Value > 0))
                return null;

            Table.BeginLoadData();
            DataRow[] rows = Table.Select("[id]=" + id.Value);
            Table.EndLoadData();
            // No match and duplicate matches, such as two rows with id 42, both return null
            // instead of picking one row.
            if (null == rows || 1 != rows.Length)
                return null;
            DataRow result = rows[0];
            rows = null;

            return result;
        }

        public static long Find(string TableName, long ID)
        {
            if (String.IsNullOrEmpty(TableName) || ID <= 0) return 0;
            // Closing brackets in the table name are doubled, so a]b becomes [a]]b]. With ID 7,
            // the query matches a row whose id is 7 or whose synchid is 7.
            string CommandLine = "SELECT [id] FROM [" + TableName.Replace("]", "]]") + "] WHERE ([id] = " + ID + ") OR (NOT ([synchid] IS NULL) AND [synchid] = " + ID + ")";
            return SqlHelper.ExecuteScalar<long>(CommandLine, true);
        }
    }
}
