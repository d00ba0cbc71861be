/*
 * Builds a document-version entry from a data row on top of ConversationItemBase, whose
 * constructor runs first and reads the shared columns. The document name then replaces any caption
 * the base took from the row, and the "Whatschanged" text becomes the body.
 */
using System.Data;
using QuariVia.Extentions;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Class represents an document conversation item; basically it contains all the information about version changes.
    /// </summary>
    public class DocumentConversationItem: ConversationItemBase
    {
        #region Document conversation item fields.

        public bool IsPublished { get; private set; }
        public bool SynchExt { get; private set; }
        public bool Downloaded { get; private set; }
        public string DocumentName { get; private set; }
        public string UID { get; private set; }
        public bool CanCompareVersions { get; set; }

        #endregion

        #region Constructors.

        /// <summary>
        /// Constructor.
        /// </summary>
        public DocumentConversationItem(DataRow row): base(row)
        {
            try
            {
                // Caption and DocumentName both take "name", overriding the base's preference for
                // a "caption" column.
                this.Caption = this.DocumentName = row.ExtractString("name");
                this.DateTime = row.ExtractDateTime("modifydate");
                this.IsPublished = row.ExtractBoolean("published");
                this.UID = row.ExtractString("uid");
                // Setting BodyPlainText also recomputes RTL from the change text.
                this.BodyPlainText = row.ExtractString("Whatschanged");
                this.SynchExt = row.ExtractBoolean("SynchExt");
                this.Downloaded = row.ExtractBoolean("downloaded");
            }
            catch (System.Exception ex)
            {
                // If a read throws, the error is reported and the properties not yet reached keep
                // their defaults.
                Errors.OnError(this, ex);
            }
        }

        #endregion
    }
}
