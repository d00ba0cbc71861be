namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// Columns of the server table IMP_Documents.
    /// </summary>
    public static class Documents
    {
        public class Fields : Table.Fields
        {
            public static readonly Field UID = new Field("UID");
            public static readonly Field ParentID = new Field("ParentID");
            public static readonly Field ShadowWorkspace = new Field("ShadowWorkspace");
            public static readonly Field ObjectID = new Field("ObjectID");
            public static readonly Field CreatorID = new Field("CreatorID");
            public static readonly Field IsConfidential = new Field("IsConfidential");
            public static readonly Field Followers = new Field("Followers");

            public static Field[] ToArray
            {
                get { return new[] { ID, UID, ParentID, ShadowWorkspace, ObjectID, CreatorID, IsConfidential, Followers }; }
            }

            protected Fields() { }
        }

        public static class ForeignKeys
        {
            public static ForeignKey[] ToArray
            {
                get
                {
                    return new ForeignKey[]
                    {
                        new ForeignKey("IMP_Documents", Fields.ParentID, "IMP_ContentItems"),
                        new ForeignKey("IMP_Documents", Fields.ShadowWorkspace, "IMP_Tags")
                    };
                }
            }
        }
    }
}
