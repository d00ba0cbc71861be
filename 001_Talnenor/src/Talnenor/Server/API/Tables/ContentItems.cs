namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// Columns of the server table IMP_ContentItems.
    /// </summary>
    public static class ContentItems
    {
        public class Fields : Table.Fields
        {
            public static readonly Field UID = new Field("UID");
            public static readonly Field RootUID = new Field("RootUID");
            public static readonly Field GroupKey = new Field("GroupKey");
            public static readonly Field ThreadID = new Field("ThreadID");
            public static readonly Field CloneID = new Field("CloneID");
            public static readonly Field Subject = new Field("Subject");
            public static readonly Field Details = new Field("Details");
            public static readonly Field CreateDate = new Field("CreateDate");
            public static readonly Field StartDate = new Field("StartDate");
            public static readonly Field EndDate = new Field("EndDate");
            public static readonly Field DueDate = new Field("DueDate");
            public static readonly Field ReceiveDate = new Field("ReceiveDate");
            public static readonly Field IsCompleted = new Field("IsCompleted");
            public static readonly Field IsRequested = new Field("IsRequested");
            public static readonly Field SenderID = new Field("SenderID");
            public static readonly Field CreatorID = new Field("CreatorID");
            public static readonly Field RequestorID = new Field("RequestorID");
            public static readonly Field ObjectID = new Field("ObjectID");
            public static readonly Field ShadowWorkspace = new Field("ShadowWorkspace");
            public static readonly Field ToDoWorkspace = new Field("ToDoWorkspace");
            public static readonly Field RequestWorkspace = new Field("RequestWorkspace");
            public static readonly Field FeedWorkspace = new Field("FeedWorkspace");
            public static readonly Field Stage = new Field("Stage");
            public static readonly Field IsConfidential = new Field("IsConfidential");
            public static readonly Field Recipients = new Field("Recipients");
            public static readonly Field CC = new Field("CC");
            public static readonly Field IsEmail = new Field("IsEmail");
            public static readonly Field Discuss = new Field("Discuss");
            public static readonly Field Followers = new Field("Followers");
            public static readonly Field ClientUID = new Field("ClientUID");

            public static Field[] ToArray
            {
                get { return new[] { ID, UID, RootUID, GroupKey, ThreadID, CloneID, Subject, Details, CreateDate, StartDate, EndDate, DueDate, ReceiveDate, IsCompleted, IsRequested, SenderID, CreatorID, RequestorID, ObjectID, ShadowWorkspace, ToDoWorkspace, RequestWorkspace, FeedWorkspace, Stage, IsConfidential, Recipients, CC, IsEmail, Discuss, Followers, ClientUID }; }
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
                        new ForeignKey("IMP_ContentItems", Fields.ThreadID, "IMP_ContentItems"),
                        new ForeignKey("IMP_ContentItems", Fields.CloneID, "IMP_ContentItems"),
                        new ForeignKey("IMP_ContentItems", Fields.ShadowWorkspace, "IMP_Tags"),
                        new ForeignKey("IMP_ContentItems", Fields.ToDoWorkspace, "IMP_Tags"),
                        new ForeignKey("IMP_ContentItems", Fields.RequestWorkspace, "IMP_Tags")
                    };
                }
            }
        }
    }
}
