namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// Columns of the server table IMP_Tags.
    /// </summary>
    public static class Tags
    {
        public class Fields : Table.Fields
        {
            public static readonly Field Name = new Field("Name");
            public static readonly Field Details = new Field("Details");
            public static readonly Field Category = new Field("Category");
            public static readonly Field CreatorID = new Field("CreatorID");
            public static readonly Field CreateDate = new Field("CreateDate");
            public static readonly Field Completed = new Field("Completed");
            public static readonly Field RelateTo = new Field("RelateTo");
            public static readonly Field IsPublic = new Field("IsPublic");
            public static readonly Field IsWorkspace = new Field("IsWorkspace");
            public static readonly Field IsRestricted = new Field("IsRestricted");
            public static readonly Field UseKeywords = new Field("UseKeywords");
            public static readonly Field Keywords = new Field("Keywords");
            public static readonly Field StakeHolder = new Field("StakeHolder");
            public static readonly Field Stage = new Field("Stage");
            public static readonly Field ExtID = new Field("ExtID");
            public static readonly Field DueDate = new Field("DueDate");
            public static readonly Field Values = new Field("Values");
            public static readonly Field LastUsed = new Field("LastUsed");
            public static readonly Field Followers = new Field("Followers");
            public static readonly Field Stages = new Field("Stages");
            public static readonly Field UID = new Field("UID");
            public static readonly Field ShadowRootID = new Field("ShadowRootID");
            public static readonly Field Parent = new Field("Parent");
            public static readonly Field UniqueID = new Field("UniqueID");
            public static readonly Field SP_Url = new Field("SP_Url");

            public static Field[] ToArray
            {
                get { return new[] { ID, Name, Details, Category, CreatorID, CreateDate, Completed, RelateTo, IsPublic, IsWorkspace, IsRestricted, UseKeywords, Keywords, StakeHolder, Stage, ExtID, DueDate, Values, LastUsed, Followers, Stages, UID, ShadowRootID, Parent, UniqueID, SP_Url }; }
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
                        new ForeignKey("IMP_Tags", Fields.Category, "IMP_TagsTypes"),
                        new ForeignKey("IMP_Tags", Fields.Parent, "IMP_Tags"),
                        new ForeignKey("IMP_Tags", Fields.ShadowRootID, "IMP_Tags")
                    };
                }
            }
        }
    }
}
