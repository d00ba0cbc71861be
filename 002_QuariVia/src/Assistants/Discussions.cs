using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuariVia.Data;
using QuariVia.Outlook;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Conversations: comments, tasks and drafts stored as contentitems rows (threadid = the
    /// conversation's first item); mail goes out through the mail-client host.
    /// </summary>
    public sealed class Discussions
    {
        public static readonly Discussions Instance = new Discussions();

        private Discussions() { }

        private static string Ids(IEnumerable<IShareWith> people)
        {
            return string.Join(",", (people ?? Enumerable.Empty<IShareWith>()).Where(p => p != null && !p.IsWorkspace).Select(p => p.ID.ToString()));
        }

        private static long RootOf(IData item)
        {
            var c = item as BaseContentClass;
            return c != null && c.ThreadID > 0 ? c.ThreadID : (item == null ? 0 : item.ID);
        }

        private static long Insert(long objectID, long threadID, string caption, string details, string to, string stage, Action<Dictionary<string, object>> more)
        {
            long id = DataEngine.Instance.GenerateID();
            long me = General.Instance.MyUserID;
            var v = new Dictionary<string, object>
            {
                { "id", id }, { "objectid", objectID }, { "threadid", threadID }, { "caption", caption ?? "" }, { "details", details ?? "" },
                { "sender", me }, { "creator", me }, { "to", to ?? "" }, { "stage", stage ?? "" }, { "crdate", DateTime.Now }, { "recieved", DateTime.Now },
                { "uid", Guid.NewGuid().ToString() }, { "deleted", 0 }, { "synched", 0 }
            };
            if (more != null) more(v);
            DataEngine.Instance.CreateRow("contentitems", v);
            return id;
        }

        private static T Read<T>(long id, Func<DataRow, T> make) where T : class
        {
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE id = " + id + " LIMIT 1"))
                return dt.Rows.Count > 0 ? make(dt.Rows[0]) : null;
        }

        private static void Mail(string subject, string body, IEnumerable<IShareWith> to, List<string> attachments, List<ITag> tags)
        {
            var people = (to ?? Enumerable.Empty<IShareWith>()).OfType<IThinContact>().ToList();
            OutlookRequestsGateway.Instance.FireSendEmail(subject, people.Select(p => p.Caption).ToArray(), people.Select(p => p.Email).ToArray(),
                people.Select(p => true).ToArray(), (attachments ?? new List<string>()).ToArray(), body, null, true,
                (tags ?? new List<ITag>()).Select(t => t.ID).ToList());
        }

        /// <summary>Adds a comment to the item's conversation (mailed too when sendEmail).</summary>
        public CommentClass SendComment(IData item, string text, List<IShareWith> shareWith, bool isPrivate, bool sendEmail, bool isDecision, bool confidential, List<string> attachments)
        {
            if (item == null || string.IsNullOrEmpty(text)) return null;
            long id = Insert((long)SystemObjects.Comments, RootOf(item), item.Caption, text, Ids(shareWith), isDecision ? "decision" : "",
                v => { v["confidential"] = confidential || isPrivate ? 1 : 0; });
            if (sendEmail) Mail("RE: " + General.RemoveDiscussionPrefix(item.Caption), text, shareWith, attachments, null);
            NerveCenter.Instance.FireElementUpdated(item.ObjectID, item.ID, DataUpdateType.ConntectedDataChanged);
            return Read(id, r => new CommentClass(r));
        }

        /// <summary>Adds a task to the item's conversation, owned by ownerID (me when 0).</summary>
        public ActionItemClass SendTask(IData item, string text, long ownerID, bool isPrivate, bool sendEmail, DateTime dueDate, string imcPath, bool bookmark, string bookmarkData)
        {
            if (item == null || string.IsNullOrEmpty(text)) return null;
            long owner = ownerID > 0 ? ownerID : General.Instance.MyUserID;
            long id = Insert((long)SystemObjects.Tasks, RootOf(item), text, bookmark ? bookmarkData : "", owner.ToString(), "",
                v => { v["creator"] = owner; v["requestor"] = General.Instance.MyUserID; v["duedate"] = dueDate; v["confidential"] = isPrivate ? 1 : 0; });
            if (bookmark && !string.IsNullOrEmpty(bookmarkData)) OutlookRequestsGateway.Instance.FireSetBookmark(bookmarkData);
            if (sendEmail)
                OutlookRequestsGateway.Instance.FireCreateOlkTaskEx(owner, text, bookmark ? bookmarkData : "", dueDate.ToUniversalTime(), new List<long> { owner }, null, Guid.NewGuid(), owner != General.Instance.MyUserID, null);
            NerveCenter.Instance.FireElementUpdated(item.ObjectID, item.ID, DataUpdateType.ConntectedDataChanged);
            return Read(id, r => new ActionItemClass(r));
        }

        /// <summary>Keeps an unsent comment (stage "draft") on the item's conversation.</summary>
        public CommentClass SaveCommentAsDraft(BaseContentClass item, string body, List<string> attachments, List<IShareWith> replyTo)
        {
            if (item == null) return null;
            long id = Insert((long)SystemObjects.Comments, RootOf(item), item.Caption, body, Ids(replyTo), "draft", null);
            return Read(id, r => new CommentClass(r));
        }

        /// <summary>Keeps an unsent message (stage "draft") tagged with the given tags.</summary>
        public EmailClass CreateDraft(string subject, string body, List<IShareWith> sharedWith, string html, List<string> attachments, List<ITag> tags, FollowUpClass followUp)
        {
            long id = Insert((long)SystemObjects.Emails, 0, subject, string.IsNullOrEmpty(html) ? body : html, Ids(sharedWith), "draft",
                v => { if (followUp != null && followUp.DueDate != DateTime.MinValue) v["duedate"] = followUp.DueDate; });
            foreach (var t in tags ?? new List<ITag>())
                Tagging.Instance.Tag((long)SystemObjects.Emails, id, t);
            return Read(id, r => new EmailClass(r));
        }

        /// <summary>Opens a new message in the mail client with the given content.</summary>
        public void DetachItem(string subject, string body, List<string> attachments, List<IShareWith> sharedWith, string html, List<ITag> tags, FollowUpClass followUp)
        {
            Mail(subject, string.IsNullOrEmpty(html) ? body : html, sharedWith, attachments, tags);
        }

        /// <summary>Opens a reply to the item in the mail client.</summary>
        public void DetachComment(BaseContentClass item, string body, List<string> attachments, List<IShareWith> sharedWith)
        {
            Mail("RE: " + General.RemoveDiscussionPrefix(item == null ? "" : item.Caption), body, sharedWith, attachments, item == null ? null : item.Tags);
        }

        /// <summary>Replaces the text of the document's last comment (adds one when there is none).</summary>
        public void ModifyDocumentComment(BaseDocumentClass document, string text)
        {
            if (document == null) return;
            var last = document.LastCommentItem;
            if (last == null)
                SendComment(document, text, null, false, false, false, false, null);
            else
                DataEngine.Instance.ModifyRow("contentitems", new Dictionary<string, object> { { "details", text ?? "" }, { "synched", 0 } }, "[id]=" + last.ID);
        }

        /// <summary>The sub-discussion a comment belongs to (its subthreadid row).</summary>
        public SubDiscussionClass GetSubDiscussion(CommentClass comment)
        {
            if (comment == null || comment.SubThreadID <= 0) return null;
            return Read(comment.SubThreadID, r => new SubDiscussionClass(r));
        }
    }
}
