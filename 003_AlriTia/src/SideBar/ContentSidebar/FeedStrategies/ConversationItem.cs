/*
 * Fills a conversation entry from one data row. The base class reads its own columns first. This
 * constructor then reads the attachment, original-message, bookmark, recipient, e-mail, body and
 * sharing values. If a read fails part way, the failure goes to Errors.OnError, and the remaining
 * properties keep their defaults.
 */
using System;
using System.Data;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    public class ConversationItem : ConversationItemBase
    {
        private string _BookmarkData;

        private bool _HasBookmark;
        private bool _IsEmail;
        private bool _IsConfidential;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConversationItem"/> class.
        /// </summary>
        public ConversationItem(DataRow row)
            : base(row)
        {
            try
            {
                HasAttachments = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractBoolean(row, "hasattachments");

                ShowOriginalMessage = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractBoolean(row, "ShowOriginalMessage");
                OriginalMessage = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractString(row, "OriginalMessage");
                // A null or empty original message becomes a fixed notice, and any other text gets
                // the "Original message: " prefix. So once this block completes, OriginalMessage
                // is never empty.
                if (string.IsNullOrEmpty(OriginalMessage))
                    OriginalMessage = "Original message is empty.";
                else
                {
                    OriginalMessage = string.Format("Original message: {0}", OriginalMessage);
                }

                BookmarkData = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractString(row, "Bookmark");
                // HasBookmark follows the bookmark text at load time. Its setter is public, so it
                // can later differ from BookmarkData.
                HasBookmark = !string.IsNullOrEmpty(BookmarkData);

                RecipientsString = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractString(row, "to");

                // The item counts as an e-mail when the IsEmail flag is set or ExtID is positive.
                // For example, IsEmail false with ExtID 7 still gives true.
                IsEmail = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractBoolean(row, "IsEmail") || AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractInt64(row, "ExtID") > 0;

                BodyPlainText = AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractString(row, "Details");

                // This is the inverse of the shared column: shared true gives IsConfidential
                // false.
                IsConfidential = !AlriTia.Extra.More.ExtensionMethods.DataRow.ExtractBoolean(row, "shared");
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets BookmarkData.
        /// </summary>
        public string BookmarkData
        {
            get { return _BookmarkData; }
            // Only the constructor sets this.
            private set { _BookmarkData = value; }
        }

        /// <summary>
        /// Gets or sets HasBookmark.
        /// </summary>
        public bool HasBookmark
        {
            get { return _HasBookmark; }
            set { _HasBookmark = value; }
        }

        /// <summary>
        /// Gets a value indicating whether is e-mail.
        /// </summary>
        public bool IsEmail
        {
            get
            {
                return _IsEmail;
            }
            set
            {
                this._IsEmail = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating is confidential.
        /// </summary>
        public bool IsConfidential
        {
            get { return _IsConfidential; }
            set
            {
                _IsConfidential = value;
            }
        }
        #endregion
    }
}
