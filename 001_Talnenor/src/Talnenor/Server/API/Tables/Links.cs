namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// Columns of the server table IMP_Links.
    /// </summary>
    public static class Links
    {
        public class Fields : Table.Fields
        {
            public static readonly Field FromId = new Field("FromId");
            public static readonly Field ToId = new Field("ToId");
            public static readonly Field Type = new Field("Type");
            public static readonly Field IsDeleted = new Field("IsDeleted");

            public static Field[] ToArray
            {
                get { return new[] { ID, FromId, ToId, Type, IsDeleted }; }
            }

            protected Fields() { }
        }
    }
}
