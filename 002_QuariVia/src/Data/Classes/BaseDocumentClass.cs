using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using QuariVia.Assistants;

namespace QuariVia.Data
{
    /// <summary>
    /// A document, link, video or picture: a row of documents (or the AllAttachments view).
    /// </summary>
    public class BaseDocumentClass : BaseContentClass
    {
        private string name, extension, location, uploadLocation;
        private long parentID;
        private bool published;

        protected override string TableName { get { return "documents"; } }

        protected BaseDocumentClass() { }

        public BaseDocumentClass(DataRow row) : base(row) { }

        protected override void Load(DataRow r)
        {
            base.Load(r);
            name = Get<string>(r, "name");
            extension = Get<string>(r, "extension");
            location = Get<string>(r, "LocalNetworkLocation");
            uploadLocation = Get<string>(r, "UploadFileLocation");
            published = Get<long>(r, "published") != 0;
            parentID = Get<long>(r, "parentid");
            if (string.IsNullOrEmpty(extension) && !string.IsNullOrEmpty(name))
                extension = System.IO.Path.GetExtension(name).TrimStart('.');
        }

        public string DocumentName { get { return name ?? ""; } set { name = value; } }
        public override string Caption { get { return string.IsNullOrEmpty(base.Caption) ? DocumentName : base.Caption; } set { base.Caption = value; } }
        public string Extension { get { return extension ?? ""; } set { extension = value; } }
        public string Location { get { return location ?? ""; } set { location = value; } }
        /// <summary>Local file path: the network location, else the upload location.</summary>
        public string Path { get { return string.IsNullOrEmpty(location) ? (uploadLocation ?? "") : location; } set { location = value; } }
        public override long CarrierID { get { return parentID; } }
        public override long CarrierObjectID { get { return parentID > 0 ? DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM contentitems WHERE id = " + parentID + " LIMIT 1") : 0; } }
        /// <summary>The e-mail the document came attached to.</summary>
        public long EmailID { get { return parentID; } }
        public bool ProtectedDocument { get { return Confidential; } set { Confidential = value; } }
        private bool? isPublished;
        public bool IsPublished { get { return isPublished ?? published; } set { isPublished = value; } }
        public bool CanBeAddedToWorkspace { get { return CanAddToWorkspace(); } }
        public override int IconID { get { return Icons.Instance.GetContentIconID(this); } set { } }
        public long FileSize { get { try { return File.Exists(Path) ? new FileInfo(Path).Length : 0; } catch { return 0; } } }

        /// <summary>The newest comment on the document.</summary>
        public CommentClass LastCommentItem
        {
            get
            {
                using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE threadid = " + ID + " AND objectid = " + (long)SystemObjects.Comments + " AND (deleted IS NULL OR deleted = 0) ORDER BY recieved DESC LIMIT 1"))
                    return dt.Rows.Count > 0 ? new CommentClass(dt.Rows[0]) : null;
            }
        }

        /// <summary>Text of the newest comment ("" when there is none).</summary>
        public string LastComment { get { var c = LastCommentItem; return c == null ? "" : c.Details; } }

        /// <summary>The text to bookmark: the selection in the document's window, as its host (Word) gives it.</summary>
        public string GetDataToBookmark()
        {
            return Outlook.OutlookRequestsGateway.Instance.FireGetSelectData(null);
        }

        /// <summary>
        /// Makes the document a version of its own (a root no other version shares), has its host drop the document's
        /// connection, and re-reads the row, dropping unsaved changes.
        /// </summary>
        public void ResetDocument()
        {
            if (ID <= 0) return;
            DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "rootuid", General.Instance.GenerateRootUID() }, { "synched", 0 } }, "[id]=" + ID);
            Outlook.OutlookRequestsGateway.Instance.FireResetDocument();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM documents WHERE id = " + ID + " LIMIT 1"))
                if (dt.Rows.Count > 0)
                    Load(dt.Rows[0]);
        }

        public override void CommitChanges()
        {
            if (ID > 0)
                DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "name", DocumentName }, { "LocalNetworkLocation", Location }, { "shadowof", ShadowOf }, { "confidential", Confidential ? 1 : 0 }, { "following", Following.ToString() }, { "synched", 0 } }, "[id]=" + ID);
        }

        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    public class DocumentClass : BaseDocumentClass
    {
        public DocumentClass(DataRow row) : base(row) { }

        /// <summary>A document known only by its file (not yet in the database).</summary>
        public DocumentClass(long exploreId, string version, string file)
        {
            ID = exploreId;
            ObjectID = (long)SystemObjects.Documents;
            Version = version;
            DocumentName = System.IO.Path.GetFileName(file ?? "");
            Extension = System.IO.Path.GetExtension(file ?? "").TrimStart('.');
            Location = file;
        }

        public string Version { get; set; }
    }

    public class LinkClass : BaseDocumentClass
    {
        public LinkClass(DataRow row) : base(row) { }
    }

    public class VideoClass : BaseDocumentClass
    {
        public VideoClass(DataRow row) : base(row) { }
    }

    public class PictureClass : BaseDocumentClass
    {
        public PictureClass(DataRow row) : base(row) { }
    }
}
