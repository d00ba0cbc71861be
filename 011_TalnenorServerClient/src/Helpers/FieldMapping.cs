/*
 * Translates field names between client and server for one table, and a static factory picks the
 * per-table mapping instance by table name.
 */
using System;


namespace Talnenor.Server.Client.Helpers
{
    public abstract class FieldMapping
    {
        public abstract string Table { get; }
        /// <summary>
        /// Subclasses translate a field name in each direction, client to server and server to
        /// client.
        /// </summary>
        public abstract string ClientToServer(string Field);
        public abstract string ServerToClient(string Field);

        public static FieldMapping Instance(string Table) {
            // Matching ignores case, so "imp_users" gives UsersFieldMapping; any other name,
            // including null, throws ArgumentOutOfRangeException.
            if( string.Compare(Table, "IMP_Tags", true) == 0) return TagsFieldMapping.Instance;
            else if( string.Compare(Table, "IMP_TagsTypes", true) == 0) return CategoriesFieldMapping.Instance;
            else if (string.Compare(Table, "IMP_Users", true) == 0) return UsersFieldMapping.Instance;
            else if (string.Compare(Table, "IMP_ContentItems", true) == 0) return ContentItemsFieldMapping.Instance;
            else if (string.Compare(Table, "IMP_Documents", true) == 0) return DocumentsFieldMapping.Instance;
            else throw new ArgumentOutOfRangeException("Table");
        }

        ~FieldMapping() {
        }
    }
}
