using System.Collections.Generic;
using System.Data;
using QuariVia.Extentions;
using QuariVia.Assistants;
using QuariVia.Data;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Represent the most basic conversation item we might show in content's comments.
    /// </summary>
    public class ConversationItemBase: IBaseData, System.IDisposable
    {
        #region Conversation item base fields.

        public long ID { get; set; }
        public long ObjectID { get; set; }
        public string Caption { get; set; }
        public int IconID { get; private set; }
        public bool HasAttachments { get; protected set; }
        public bool ShowOriginalMessage { get; protected set; }
        public string OriginalMessage { get; protected set; }
        public string RecipientsString { get; protected set; }
        public List<ContactClass> recipients;
        public long SenderID { get; private set; }
        public long ThreadID { get; set; }
        public System.DateTime DateTime { get; protected set; }
        private string bodyPlainText;
        public string BodyPlainText
        {
            get { return this.bodyPlainText; }
            set
            {
                this.bodyPlainText = value;
                this.RTL = Extra.TextTransformer.IsTextRTL(value);
            }
        }
        public bool RTL { get; set; }

        #endregion

        #region Constructors.

        /// <summary>
        /// Constructor used for loading logics.
        /// </summary>
        public ConversationItemBase(DataRow row)
        {
            // A failure on any column is reported through Errors.OnError and the object is still
            // built; fields not reached keep their defaults.
            try
            {
                this.ID = row.ExtractInt64("ID"); //Item ID.
                this.ObjectID = row.ExtractInt64("ObjectID");
                // Rows carry either a "caption" or a "name" column; "caption" wins when both
                // exist.
                if (row.Table.Columns.Contains("caption"))
                    this.Caption = row.ExtractString("caption");
                else
                    this.Caption = row.ExtractString("name");
                this.SenderID = row.ExtractInt64("Sender");
                this.DateTime = row.ExtractDateTime("modifydate");
                this.ShowOriginalMessage = false;
                this.OriginalMessage = null;
                this.ThreadID = 0L;
                this.HasAttachments = false;
                this.RTL = Extra.TextTransformer.IsTextRTL(BodyPlainText);
            }
            catch (System.Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        public ConversationItemBase(long id, long objectId, string caption, int iconId, long senderId, System.DateTime dateTime)
        {
            this.ID = id;
            this.ObjectID = objectId;
            this.Caption = caption;
            this.IconID = iconId;
            this.SenderID = senderId;
            this.DateTime = dateTime;
            this.HasAttachments = false;
            this.RTL = false;
        }

        #endregion

        /// <summary>
        /// This method returns the recipient's list comprised by contacts.
        /// </summary>
        public List<ContactClass> Recipients {
            get {
                // Recipients are resolved once, on first read, and cached; a later change to
                // RecipientsString is not picked up. An empty or unset RecipientsString gives an
                // empty list.
                if (this.recipients == null) {
                    recipients = new List<ContactClass>();
                    string[] list = (RecipientsString ?? "").Split(new [] {','}, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string R in list)
                    {
                        // Empty entries are skipped; every other comma-separated entry must be a
                        // whole number, since Convert.ToInt64 throws on anything else.
                        long RecipientID = System.Convert.ToInt64(R);
                        ContactClass Recipient = ElementsFactory.Instance.GenerateContact(RecipientID);
                        // Ids the factory cannot resolve are skipped, so the list can be shorter
                        // than the string.
                        if (Recipient != null) {
                            this.recipients.Add(Recipient);
                        }
                    }
                }
                return this.recipients;
            }
        }
        /// <summary>
        /// Dispose the object.
        /// </summary>
        public void Dispose()
        {
            // Disposes the contacts resolved by Recipients and empties the list. The field stays
            // non-null, so a later read of Recipients returns the empty list rather than resolving
            // again.
            if (this.recipients != null) {
                foreach (ContactClass Recipient in this.recipients)
                {
                    Recipient.Dispose();
                }
                this.recipients.Clear();
            }
        }
    }
}
