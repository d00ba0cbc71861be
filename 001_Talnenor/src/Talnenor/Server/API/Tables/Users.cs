namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// Columns of the server table IMP_Users.
    /// </summary>
    public static class Users
    {
        public class Fields : Table.Fields
        {
            public static readonly Field Email = new Field("Email");
            public static readonly Field FullName = new Field("FullName");
            public static readonly Field FirstName = new Field("FirstName");
            public static readonly Field LastName = new Field("LastName");
            public static readonly Field Title = new Field("Title");
            public static readonly Field Address = new Field("Address");
            public static readonly Field Fax = new Field("Fax");
            public static readonly Field HomePhone = new Field("HomePhone");
            public static readonly Field WorkPhone = new Field("WorkPhone");
            public static readonly Field IM = new Field("IM");
            public static readonly Field Company = new Field("Company");
            public static readonly Field Team = new Field("Team");
            public static readonly Field CreatorID = new Field("CreatorID");
            public static readonly Field CreateDate = new Field("CreateDate");
            public static readonly Field Details = new Field("Details");
            public static readonly Field Hidden = new Field("Hidden");
            public static readonly Field Followers = new Field("Followers");
            public static readonly Field PictureID = new Field("PictureID");

            public static Field[] ToArray
            {
                get { return new[] { ID, Email, FullName, FirstName, LastName, Title, Address, Fax, HomePhone, WorkPhone, IM, Company, Team, CreatorID, CreateDate, Details, Hidden, Followers, PictureID }; }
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
