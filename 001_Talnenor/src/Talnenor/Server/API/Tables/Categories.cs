namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// Columns of the server table IMP_TagsTypes.
    /// </summary>
    public static class Categories
    {
        public class Fields : Table.Fields
        {
            public static readonly Field Name = new Field("Name");
            public static readonly Field CreateDate = new Field("CreateDate");
            public static readonly Field IsSingle = new Field("IsSingle");
            public static readonly Field IsPublic = new Field("IsPublic");
            public static readonly Field CreatorID = new Field("CreatorID");
            public static readonly Field ExtID = new Field("ExtID");
            public static readonly Field ExtCID = new Field("ExtCID");
            public static readonly Field AddPrefix = new Field("AddPrefix");
            public static readonly Field Details = new Field("Details");
            public static readonly Field Planner = new Field("Planner");
            public static readonly Field Prefix = new Field("Prefix");
            public static readonly Field Setting = new Field("Setting");
            public static readonly Field Stages = new Field("Stages");
            public static readonly Field Team = new Field("Team");
            public static readonly Field Company = new Field("Company");

            public static Field[] ToArray
            {
                get { return new[] { ID, Name, CreateDate, IsSingle, IsPublic, CreatorID, ExtID, ExtCID, AddPrefix, Details, Planner, Prefix, Setting, Stages, Team, Company }; }
            }

            protected Fields() { }
        }

        public static class ForeignKeys
        {
            public static ForeignKey[] ToArray
            {
                get { return new ForeignKey[0]; }
            }
        }
    }
}
