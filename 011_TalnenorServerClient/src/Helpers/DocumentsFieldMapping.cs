using System;
using ServerDocuments = Talnenor.Server.API.Tables.Documents;

namespace Talnenor.Server.Client.Helpers
{
    /// <summary>
    /// Maps document field names between the server model and the local "documents" table,
    /// ignoring case; an unknown name gives an empty string.
    /// </summary>
    public sealed class DocumentsFieldMapping : FieldMapping
    {
        private static readonly string[,] Names =
        {
            { ServerDocuments.Fields.ID, "id" },
            { ServerDocuments.Fields.UID, "uid" },
            { ServerDocuments.Fields.ParentID, "parentid" },
            { ServerDocuments.Fields.ShadowWorkspace, "shadowof" },
            { ServerDocuments.Fields.ObjectID, "objectid" },
            { ServerDocuments.Fields.CreatorID, "creator" },
            { ServerDocuments.Fields.IsConfidential, "confidential" },
            { ServerDocuments.Fields.Followers, "following" },
        };

        private DocumentsFieldMapping() { }

        public override string Table
        {
            get { return "documents"; }
        }

        public override string ServerToClient(string Field)
        {
            return Map(Field, 0, 1);
        }

        public override string ClientToServer(string Field)
        {
            return Map(Field, 1, 0);
        }

        private static string Map(string Field, int from, int to)
        {
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            for (int i = 0; i < Names.GetLength(0); i++)
                if (String.Compare(Field, Names[i, from], true) == 0)
                    return Names[i, to];
            return "";
        }

        public static readonly DocumentsFieldMapping Instance = new DocumentsFieldMapping();
    }
}
