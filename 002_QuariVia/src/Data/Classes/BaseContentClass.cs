using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Talnenor.Server.API;
using QuariVia.Assistants;
using General = QuariVia.Assistants.General;
using QuariVia.Extentions;

namespace QuariVia.Data
{
    /// <summary>
    /// A content item (e-mail, task, meeting, comment ...) read from a row of the local database
    /// (table contentitems unless a derived class says otherwise).
    /// </summary>
    public class BaseContentClass : IContent, IBaseContent, IWithSourceItem
    {
        public enum BaseContentClassType { Task, Document, Meeting, Email, Comment, Contact, Notification, ActionItem, SubDiscussion, Link, Video, Picture }

        protected virtual string TableName { get { return "contentitems"; } }

        protected DataRow Row;
        private long id, objectID, senderID, threadID, shadowOf, carrierID, carrierObjectID;
        private string caption, details, uid, rootUID, groupKey, to, cc, widgetItemTitle;
        private DateTime recievedDate, dueDate, crDate, startDate, endDate;
        private bool starred, completed, confidential, hasAttachments, read, shared;
        private int priority;
        private OptionsSet<long> following = new OptionsSet<long>();
        private List<ITag> tags;
        private List<IShareWith> shareWith;
        private List<BaseDocumentClass> attachments;
        private int? commentsCount, newCommentsCount, iconID;

        protected BaseContentClass()
        {
        }

        public BaseContentClass(DataRow row)
        {
            Load(row);
        }

        /// <summary>Reads a column only when the row has it, else the type default.</summary>
        protected static T Get<T>(DataRow r, string column)
        {
            if (r == null || !r.Table.Columns.Contains(column))
                return default(T);
            return DataEngine.ConvertValue<T>(r[column]);
        }

        protected virtual void Load(DataRow r)
        {
            Row = r;
            id = Get<long>(r, "id");
            objectID = Get<long>(r, "objectid");
            caption = Get<string>(r, "caption") ?? Get<string>(r, "name");
            details = Get<string>(r, "details");
            uid = Get<string>(r, "uid");
            rootUID = Get<string>(r, "rootuid");
            groupKey = Get<string>(r, "groupkey");
            senderID = Get<long>(r, "sender");
            threadID = Get<long>(r, "threadid");
            shadowOf = Get<long>(r, "shadowof");
            recievedDate = Get<DateTime>(r, "recieved");
            crDate = Get<DateTime>(r, "crdate");
            startDate = Get<DateTime>(r, "startdate");
            endDate = Get<DateTime>(r, "enddate");
            dueDate = Get<DateTime>(r, "duedate");
            completed = Get<long>(r, "completed") != 0;
            starred = Get<long>(r, "starred") != 0;
            confidential = Get<long>(r, "confidential") != 0;
            hasAttachments = Get<long>(r, "hasattachments") != 0;
            read = Get<long>(r, "read") != 0;
            priority = (int)Get<long>(r, "priority");
            to = Get<string>(r, "to");
            cc = Get<string>(r, "cc");
            following = Get<string>(r, "following") ?? "";
            carrierID = Get<long>(r, "parentid");
            carrierObjectID = carrierID > 0 ? DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM contentitems WHERE id = " + carrierID + " LIMIT 1") : 0;
            shared = shadowOf > 0 || (!string.IsNullOrEmpty(to) && objectID != (long)SystemObjects.Emails);
        }

        #region IBaseData / IData
        public virtual long ID { get { return id; } set { id = value; } }
        public virtual long ObjectID { get { return objectID; } set { objectID = value; } }
        public virtual string Caption { get { return caption ?? ""; } set { caption = value; } }
        public virtual int IconID { set { iconID = value; } get { if (iconID.HasValue) return iconID.Value; return Icons.Instance.GetWallIcon(ObjectID, HasAttachments, Completed, false, Read, CommentsCount, NewCommentsCount, false, SenderID == General.Instance.MyUserID); } }
        public int Priority { get { return priority; } }
        public bool Starred { get { return starred; } set { starred = value; } }
        public virtual long CarrierID { get { return carrierID; } }
        public virtual long CarrierObjectID { get { return carrierObjectID; } }
        public virtual string SearchText { get { return (Caption + " " + Details + " " + SenderName).ToLower(); } }
        public virtual bool IsFake { get { return false; } }
        public List<ITag> Tags
        {
            get
            {
                if (tags == null)
                    tags = Tagging.Instance.GetTagsOf(ID, ObjectID);
                return tags;
            }
        }
        public List<IShareWith> ShareWith
        {
            get
            {
                if (shareWith == null)
                {
                    shareWith = new List<IShareWith>();
                    shareWith.AddRange(Collaborators.Cast<IShareWith>());
                    foreach (var t in Tags)
                        if (t.IsWorkspace) shareWith.Add(t);
                }
                return shareWith;
            }
            set { shareWith = value; }
        }
        public bool Completed { get { return completed; } set { completed = value; } }
        public bool IsRecentlyAdded { get { return RecievedDate > DateTime.Now.AddDays(-1); } }
        #endregion

        #region IFollowable
        public bool Followed
        {
            get { return Following.Contains(General.Instance.MyUserID); }
            set
            {
                if (value) following.Add(General.Instance.MyUserID);
                else following.Subtract(General.Instance.MyUserID);
            }
        }
        public OptionsSet<long> Following { get { return following; } }
        public int FollowingCount { get { return following.Count; } }
        #endregion

        #region IContent
        public string UID { get { return uid ?? ""; } }
        public virtual string IconTooltip { get { return Caption; } }
        public DateTime RecievedDate { get { return recievedDate; } }
        public string RootUID { get { return rootUID ?? ""; } }
        public virtual int RightIconID { get { return Starred ? Icons.Instance.IconStarredID : 0; } }
        public virtual int WallIconID { get { return IconID; } }
        public string GroupKey { get { return string.IsNullOrEmpty(groupKey) ? UID : groupKey; } }
        public bool Expended { get; protected set; }
        public List<ContactClass> Contacts
        {
            get { return CommunicatedWith; }
        }
        public string WidgetItemTitle { get { return widgetItemTitle ?? Caption; } set { widgetItemTitle = value; } }
        public virtual string Details { get { return details ?? ""; } set { details = value; } }
        public virtual string RightText() { return RecievedDate == DateTime.MinValue ? "" : RecievedDate.ToShortDateString(); }
        public virtual string Overview() { return Details.Length > 200 ? Details.Substring(0, 200) : Details; }
        public virtual bool HasAttachments { get { return hasAttachments || Attachments.Count > 0; } }
        public virtual List<BaseDocumentClass> Attachments
        {
            get
            {
                if (attachments == null)
                    attachments = ID > 0 && !(this is BaseDocumentClass) ? ElementsFactory.Instance.GetDocuments(ObjectID, ID) : new List<BaseDocumentClass>();
                return attachments;
            }
        }
        public virtual bool CanAddRecipients { get { return SenderID == General.Instance.MyUserID; } }
        public bool Shared { get { return shared; } set { shared = value; } }
        public long ShadowOf { get { return shadowOf; } set { shadowOf = value; } }
        public virtual bool IsWorkspace { get { return false; } set { } }
        public DateTime LastUsed { get; set; }
        #endregion

        #region IBaseContent and the rest
        public long SenderID { get { return senderID; } set { senderID = value; } }
        public ContactClass Sender { get { return ElementsFactory.Instance.GenerateContact(SenderID, true); } }
        private string senderName;
        public string SenderName { get { return senderName ?? General.Instance.GetContactName(SenderID); } set { senderName = value; } }
        public long ThreadID { get { return threadID; } }
        public long PictureID { get { return SenderID; } }
        public virtual BaseContentClass SourceItem { get { return this; } }
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; } }
        public DateTime CRDate { get { return crDate; } }
        public DateTime StartDate { get { return startDate; } set { startDate = value; } }
        public DateTime EndDate { get { return endDate; } set { endDate = value; } }
        public bool Read { get { return read; } set { read = value; } }
        public bool Confidential { get { return confidential; } set { confidential = value; } }
        public string To { get { return to ?? ""; } }
        public string CC { get { return cc ?? ""; } }

        /// <summary>Texts of the decisions taken in the conversation this item starts (comments of stage "decision").</summary>
        public List<string> Decisions
        {
            get
            {
                var list = new List<string>();
                using (var dt = DataEngine.Instance.GenerateDataTable("SELECT details FROM contentitems WHERE threadid = " + ID + " AND objectid = " + (long)SystemObjects.Comments + " AND stage = 'decision' AND (deleted IS NULL OR deleted = 0)"))
                    foreach (DataRow r in dt.Rows)
                        list.Add(DataEngine.ConvertValue<string>(r[0]) ?? "");
                return list;
            }
        }
        public int CommentsCount
        {
            get
            {
                if (commentsCount == null)
                    commentsCount = ID <= 0 ? 0 : DataEngine.Instance.TableCount("contentitems", "threadid = " + ID + " AND NOT id = " + ID + " AND objectid = " + (long)SystemObjects.Comments + " AND (deleted IS NULL OR deleted = 0)");
                return commentsCount.Value;
            }
            set { commentsCount = value; }
        }
        public int NewCommentsCount
        {
            get
            {
                if (newCommentsCount == null)
                    newCommentsCount = ID <= 0 ? 0 : DataEngine.Instance.TableCount("contentitems", "threadid = " + ID + " AND NOT id = " + ID + " AND objectid = " + (long)SystemObjects.Comments + " AND ([read] IS NULL OR [read] = 0) AND (deleted IS NULL OR deleted = 0)");
                return newCommentsCount.Value;
            }
            set { newCommentsCount = value; }
        }
        public bool IsBCC() { { var me = General.Instance.MyUserID; return SenderID != me && !((OptionsSet<long>)To).Contains(me) && !((OptionsSet<long>)CC).Contains(me); } }
        /// <summary>Ids of everyone on the item except the current user: sender, To and cc.</summary>
        public List<long> CommunicatedWithIDs { get { return ElementsFactory.Instance.GetOutlookItemContactsIDs(To, CC, SenderID).Distinct().ToList(); } }

        private static List<ContactClass> ContactsOf(IEnumerable<long> ids)
        {
            return ids.Select(c => ElementsFactory.Instance.GenerateContact(c)).Where(c => c != null).ToList();
        }

        public List<ContactClass> CommunicatedWith { get { return ContactsOf(CommunicatedWithIDs); } }

        /// <summary>Sender and recipients (the current user included).</summary>
        public List<ContactClass> Collaborators
        {
            get
            {
                var ids = CommunicatedWithIDs;
                if (SenderID > 0 && !ids.Contains(SenderID)) ids.Insert(0, SenderID);
                long me = General.Instance.MyUserID;
                if (me > 0 && !ids.Contains(me) && (SenderID == me || ((OptionsSet<long>)To).Contains(me) || ((OptionsSet<long>)CC).Contains(me))) ids.Add(me);
                return ContactsOf(ids);
            }
        }

        /// <summary>Makes the item's recipients the given people (workspaces are skipped).</summary>
        public void ModifyCollaborators(List<IShareWith> collaborators)
        {
            var ids = (collaborators ?? new List<IShareWith>()).Where(c => c != null && !c.IsWorkspace && c.ID != SenderID).Select(c => c.ID).Distinct().ToArray();
            to = ((OptionsSet<long>)ids).ToString();
            shareWith = null;
            DataEngine.Instance.ExecuteSQL("UPDATE contentitems SET [to] = @to, synched = 0 WHERE id = @id", new Dictionary<string, object> { { "@to", to }, { "@id", ID } });
        }

        public void AddCollaborator(ContactClass contact)
        {
            if (contact == null) return;
            var list = Collaborators.Cast<IShareWith>().ToList();
            list.Add(contact);
            ModifyCollaborators(list);
        }

        public virtual bool CanAddToWorkspace() { return ID > 0 && ShadowOf == 0; }
        public DateTime UpcomingDate { get { return DueDate != DateTime.MinValue ? DueDate : StartDate; } }
        public DateTime LastThreadDate
        {
            get
            {
                var d = DataEngine.Instance.ExecuteScalar<DateTime>("SELECT MAX(recieved) FROM contentitems WHERE threadid = " + ID + " OR id = " + ID);
                return d == DateTime.MinValue ? RecievedDate : d;
            }
        }

        /// <summary>Writes the editable fields back to the item's row.</summary>
        public virtual void CommitChanges()
        {
            if (ID <= 0) return;
            var values = new Dictionary<string, object>
            {
                { "caption", Caption }, { "details", Details }, { "completed", Completed ? 1 : 0 },
                { "starred", Starred ? 1 : 0 }, { "confidential", Confidential ? 1 : 0 },
                { "shadowof", ShadowOf }, { "following", Following.ToString() }, { "synched", 0 }
            };
            if (DueDate != DateTime.MinValue) values.Add("duedate", DueDate);
            DataEngine.Instance.ModifyRow(TableName, values, "[id]=" + ID);
            tags = null;
        }

        public virtual void Visit(IElementVisitorManager manager)
        {
        }

        public virtual void Dispose()
        {
            Row = null;
        }
        #endregion

        public override string ToString()
        {
            return Caption;
        }
    }
}
