using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuariVia.Assistants;

namespace QuariVia.Data
{
    public class EmailClass : BaseContentClass
    {
        public EmailClass(DataRow row) : base(row) { }

        public override int IconID { get { return Icons.Instance.GetContentIconID(this); } set { } }

        /// <summary>Stores a new e-mail sent by myId and returns it as read back from the database.</summary>
        public static EmailClass Generate(string subject, string body, long myId)
        {
            long id = DataEngine.Instance.GenerateID();
            DataEngine.Instance.CreateRow("contentitems", new Dictionary<string, object>
            {
                { "id", id }, { "objectid", (long)SystemObjects.Emails }, { "caption", subject ?? "" }, { "details", body ?? "" },
                { "sender", myId }, { "creator", myId }, { "crdate", DateTime.Now }, { "recieved", DateTime.Now },
                { "uid", Guid.NewGuid().ToString() }, { "threadid", 0 }, { "isemail", 1 }, { "synched", 0 }
            });
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE id = " + id))
                return dt.Rows.Count > 0 ? new EmailClass(dt.Rows[0]) : null;
        }

        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    public class TaskClass : BaseContentClass
    {
        public TaskClass(DataRow row) : base(row) { }
        public override int IconID { get { return Icons.Instance.GetContentIconID(this); } set { } }
        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    public class MeetingClass : BaseContentClass
    {
        public MeetingClass(DataRow row) : base(row) { }
        public override int IconID { get { return Icons.Instance.GetContentIconID(this); } set { } }
        public override string RightText() { return StartDate == DateTime.MinValue ? base.RightText() : StartDate.ToShortDateString() + " " + StartDate.ToShortTimeString(); }
        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    public class CommentClass : BaseContentClass
    {
        public CommentClass(DataRow row) : base(row) { SubThreadID = Get<long>(row, "subthreadid"); }
        public long SubThreadID { get; private set; }
        public override int IconID { get { return Icons.Instance.GetContentIconID(this); } set { } }
        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    /// <summary>Head of a sub-discussion: a comment whose subthreadid is its own id.</summary>
    public class SubDiscussionClass : BaseContentClass
    {
        public SubDiscussionClass(DataRow row) : base(row) { }

        public int DirectCommentsCount
        {
            get { return ID <= 0 ? 0 : DataEngine.Instance.TableCount("contentitems", "subthreadid = " + ID + " AND NOT id = " + ID + " AND (deleted IS NULL OR deleted = 0)"); }
        }

        /// <summary>Replies are allowed while the item is not completed.</summary>
        public bool CanReply { get { return !Completed; } }

        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    public class NotificationClass : BaseContentClass
    {
        public NotificationClass(DataRow row) : base(row) { }
        public override int IconID { get { return Icons.Instance.GetContentIconID(this); } set { } }
        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    /// <summary>
    /// A task-like item tracked in a workspace: owner, stage and due date; stored in contentitems.
    /// </summary>
    public class ActionItemClass : BaseContentClass
    {
        private long owner, requestor;
        private string stage;

        public ActionItemClass()
        {
            ObjectID = (long)SystemObjects.Tasks;
            Requestor = General.Instance.MyUserID;
        }

        public ActionItemClass(DataRow row) : base(row) { }

        protected override void Load(DataRow r)
        {
            base.Load(r);
            owner = Get<long>(r, "creator");
            requestor = Get<long>(r, "requestor");
            stage = Get<string>(r, "stage");
        }

        public long Owner { get { return owner; } set { owner = value; } }
        public long Requestor { get { return requestor; } set { requestor = value; } }
        public string Stage { get { return stage ?? ""; } set { stage = value; } }
        public bool Done { get { return Completed; } set { Completed = value; } }
        public int CommentCount { get { return CommentsCount; } }

        /// <summary>The workspace the item belongs to (todoworkspace, else requestworkspace).</summary>
        public ITag ShadowWorkspace
        {
            get
            {
                long ws = Get<long>(Row, "todoworkspace");
                if (ws == 0) ws = Get<long>(Row, "requestworkspace");
                return ws > 0 ? ElementsFactory.Instance.GenerateTag(ws) : null;
            }
        }

        public List<string> AvailableStages
        {
            get
            {
                var ws = ShadowWorkspace;
                return ws != null && ws.StagesList.Count > 0 ? ws.StagesList : new List<string> { "Open", "In progress", "Done" };
            }
        }

        public override void CommitChanges()
        {
            if (ID <= 0)
            {
                ID = DataEngine.Instance.GenerateID();
                DataEngine.Instance.CreateRow("contentitems", new Dictionary<string, object>
                {
                    { "id", ID }, { "objectid", ObjectID }, { "caption", Caption }, { "details", Details },
                    { "sender", Requestor }, { "creator", Owner }, { "requestor", Requestor }, { "crdate", DateTime.Now },
                    { "recieved", DateTime.Now }, { "uid", Guid.NewGuid().ToString() }, { "threadid", 0 }, { "synched", 0 }
                });
            }
            base.CommitChanges();
            DataEngine.Instance.ModifyRow("contentitems", new Dictionary<string, object> { { "creator", Owner }, { "requestor", Requestor }, { "stage", Stage } }, "[id]=" + ID);
        }
    }
}
