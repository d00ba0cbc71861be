/*
 * Builds a task entry for the conversation sidebar from a data row, reading completion, owner, due
 * date, recipients, details and bookmark columns on top of what the base reads. Setting Completed
 * sends the change through General.Instance.SetCompleted only when the value differs.
 */
using System;
using System.Data;
using QuariVia.Extentions;
using QuariVia.Assistants;
using static AlriTia.Extra.More;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    public class TaskConversationItem : ConversationItemBase
    {
        private bool _completed;

        public TaskConversationItem(System.Data.DataRow row)
            : base(row)
        {
            // A failure reading any column is passed to Errors.OnError and the item is still
            // created. Properties after the failing column keep their defaults.
            try
            {
                _completed = row.ExtractBoolean("Completed");
                AssignedToID = row.ExtractInt64("Owner");
                DueDate = row.ExtractDateTime("DueDate");
                RecipientsString = row.ExtractString("to");
                BodyPlainText = row.ExtractString("Details");
                BookmarkData = row.ExtractString("Bookmark");
                // A null or empty bookmark string counts as no bookmark.
                HasBookmark = !string.IsNullOrEmpty(BookmarkData);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        public long AssignedToID { get; private set; }
        public DateTime DueDate { get; private set; }

        public bool Completed
        {
            get { return _completed; }
            set
            {
                // Assigning the current value makes no call. The local field is updated afterwards
                // either way.
                if (_completed != value)
                {
                    General.Instance.SetCompleted(ID, value);
                }
                _completed = value;
            }
        }

        public string BookmarkData { get; private set; }
        public bool HasBookmark { get; set; }
    }
}
