using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuariVia.Data;
using QuariVia.Drivers;
using Errors = Diagnostic.Errors;

namespace QuariVia.Outlook
{
    /// <summary>
    /// In-process hub between the core/UI and the mail-client host (006 LBoxReq subscribes).
    /// Each Fire* method raises its event; with no subscriber nothing happens.
    /// </summary>
    public sealed class OutlookRequestsGateway
    {
        public static readonly OutlookRequestsGateway Instance = new OutlookRequestsGateway();

        private OutlookRequestsGateway() { }

        #region Delegates (signatures of the host handlers)
        public delegate void OpenItemDelegate(long ObjectID, long ItemID);
        public delegate void DoPreviewOutlookItemDelegate(IntPtr hWin, long ItemID);
        public delegate void GetDocumentUIDDelegate(string Path, bool fUID, ref string zRes);
        public delegate void SetDocumentUIDDelegate(string Path, bool fUID, string zRes);
        public delegate void CreateOlkTaskExDelegate(long OwnerId, string zSubject, string zBody, DateTime DueDateUTC, List<long> lidRecipientsOrEmptyLongList, out long TaskId, string zuidWithVersion, Guid UID, bool CreateRequest, List<long> tags);
        public delegate void DoTagDelegate(long ObjectID, long ItemID, List<long> WorkspaceIDs, int LinkTypeId, bool fTag);
        public delegate void RegisterContactDelegate(string ContactName, string Email, ref long ID);
        public delegate void OpenContactDelegate(long ID);
        public delegate void SendEmailDelegate(string Subject, string[] zName, string[] zEmai, bool[] fDefault, string[] zPath, string zHTML, string zPack, ref long ItemId, bool fHML, List<long> tags);
        public delegate void DoActionDelegate(int H1, int H2, int ActionID, long OutlookID, long ExistingWorkspaceID);
        public delegate void ExternalFilterDelegate(Dictionary<long, List<long>> filters, bool fUseANDFlag);
        public delegate void AddActiveAttachmentDelegate(long ID);
        public delegate void AddActiveFileDelegate(string Path);
        public delegate void AddActiveLinkDelegate(string Index, string URL);
        public delegate void GetSelectedItemsDelegate(Dictionary<long, List<long>> e);
        public delegate void ResetDocumentDelegate();
        public delegate void ExportItemDelegate(IDisconnectedContent item);
        public delegate void SaveAsDocumentDelegate(long DocumentId, string Path);
        public delegate void GetSelectDataDelegate(out string Data, List<string> Bookmarks);
        public delegate void JumpToBookmarkDelegate(string BookMark);
        public delegate void SetBookmarkDelegate(string BookMark);
        public delegate void CompareToDocumentDelegate(string Path);
        public delegate void ProtectDocumentDelegate(long DocumentID, string Password);
        public delegate void UnProtectDocumentDelegate(long DocumentID);
        public delegate void MakeItFinalDelegate(bool Final);
        public delegate void OpenManageWorkspaceDialogDelegate(int Facade);
        public delegate void WallSelectionChangedDelegate(long objectID, long itemID, bool isMultiSelect);
        public delegate Icon GetIconOfFileNameDelegate(string fileName);
        public delegate void RegisterTabSupportDelegate(Control control);
        #endregion

        #region Events
        public event OpenItemDelegate OpenItem;
        public event DoPreviewOutlookItemDelegate DoPreviewOutlookItem;
        public event GetDocumentUIDDelegate GetDocumentUID;
        public event SetDocumentUIDDelegate SetDocumentUID;
        public event CreateOlkTaskExDelegate CreateOlkTaskEx;
        public event DoTagDelegate DoTag;
        public event RegisterContactDelegate RegisterContact;
        public event OpenContactDelegate OpenContact;
        public event SendEmailDelegate SendEmail;
        public event DoActionDelegate DoAction;
        public event ExternalFilterDelegate ExternalFilter;
        public event AddActiveAttachmentDelegate AddActiveAttachment;
        public event AddActiveFileDelegate AddActiveFile;
        public event AddActiveLinkDelegate AddActiveLink;
        public event GetSelectedItemsDelegate GetSelectedItems;
        public event ResetDocumentDelegate ResetDocument;
        public event ExportItemDelegate ExportItem;
        public event SaveAsDocumentDelegate SaveAsDocument;
        public event GetSelectDataDelegate GetSelectData;
        public event JumpToBookmarkDelegate JumpToBookMark;
        public event SetBookmarkDelegate SetBookMark;
        public event CompareToDocumentDelegate CompareToDocument;
        public event ProtectDocumentDelegate ProtectDocument;
        public event UnProtectDocumentDelegate UnProtectDocument;
        public event MakeItFinalDelegate MakeItFinal;
        public event OpenManageWorkspaceDialogDelegate OpenManageWorkspaceDialog;
        public event WallSelectionChangedDelegate WallSelectionChanged;
        public event GetIconOfFileNameDelegate GetIconOfFileName;
        public event GetIconOfFileNameDelegate GetLargeIconOfFileName;
        public event RegisterTabSupportDelegate RegisterTabSupport;
        public event EventHandler CreateRequestEmail;
        #endregion

        #region Fire
        public void FireOpenItem(long objectID, long itemID) { var h = OpenItem; if (h != null) h(objectID, itemID); }
        public void FireDoPreviewOutlookItem(IntPtr hWin, long itemID) { var h = DoPreviewOutlookItem; if (h != null) h(hWin, itemID); }
        public void FireOpenContact(long id) { var h = OpenContact; if (h != null) h(id); }

        /// <summary>Opens the document's local file; without one, the item that carries it.</summary>
        public void FireOpenDocument(BaseDocumentClass document)
        {
            if (document == null) return;
            try
            {
                if (!string.IsNullOrEmpty(document.Path) && File.Exists(document.Path))
                    Process.Start(document.Path);
                else if (document.CarrierID > 0)
                    FireOpenItem(document.CarrierObjectID, document.CarrierID);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        public string FireGetDocumentUID(string path, bool fUID) { string res = null; var h = GetDocumentUID; if (h != null) h(path, fUID, ref res); return res; }
        public void FireSetDocumentUID(string path, bool fUID, string value) { var h = SetDocumentUID; if (h != null) h(path, fUID, value); }

        public long FireCreateOlkTaskEx(long ownerId, string subject, string body, DateTime dueDateUTC, List<long> recipients, string uidWithVersion, Guid uid, bool createRequest, List<long> tags)
        {
            long taskId = 0;
            var h = CreateOlkTaskEx;
            if (h != null) h(ownerId, subject, body, dueDateUTC, recipients ?? new List<long>(), out taskId, uidWithVersion, uid, createRequest, tags ?? new List<long>());
            return taskId;
        }

        public void FireDoTag(long objectID, long itemID, List<long> workspaceIDs, int linkTypeId, bool fTag) { var h = DoTag; if (h != null) h(objectID, itemID, workspaceIDs, linkTypeId, fTag); }
        public void FireDoTag(long objectID, long itemID, long workspaceID, int linkTypeId) { FireDoTag(objectID, itemID, new List<long> { workspaceID }, linkTypeId, true); }

        public long FireRegisterContact(string name, string email) { long id = 0; var h = RegisterContact; if (h != null) h(name, email, ref id); return id; }

        public long FireSendEmail(string subject, string[] names, string[] emails, bool[] fDefault, string[] paths, string html, string pack, bool fHtml, List<long> tags)
        {
            long itemId = 0;
            var h = SendEmail;
            if (h != null) h(subject, names, emails, fDefault, paths, html, pack, ref itemId, fHtml, tags);
            return itemId;
        }

        public void FireDoAction(int h1, int h2, int actionID, long outlookID, long existingWorkspaceID) { var h = DoAction; if (h != null) h(h1, h2, actionID, outlookID, existingWorkspaceID); }
        public void FireExternalFilter(Dictionary<long, List<long>> filters, bool useAnd) { var h = ExternalFilter; if (h != null) h(filters, useAnd); }
        public void FireAddActiveAttachment(long id) { var h = AddActiveAttachment; if (h != null) h(id); }
        public void FireAddActiveFile(string path) { var h = AddActiveFile; if (h != null) h(path); }
        public void FireAddActiveLink(string index, string url) { var h = AddActiveLink; if (h != null) h(index, url); }

        public Dictionary<long, List<long>> FireGetSelectedItems()
        {
            var result = new Dictionary<long, List<long>>();
            var h = GetSelectedItems;
            if (h != null) h(result);
            return result;
        }

        public void FireResetDocument() { var h = ResetDocument; if (h != null) h(); }
        public void FireExportItem(IDisconnectedContent item) { var h = ExportItem; if (h != null) h(item); }
        public void FireSaveAsDocument(long documentId, string path) { var h = SaveAsDocument; if (h != null) h(documentId, path); }

        public string FireGetSelectData(List<string> bookmarks)
        {
            string data = null;
            var h = GetSelectData;
            if (h != null) h(out data, bookmarks ?? new List<string>());
            return data;
        }

        public void FireJumpToBookmark(string bookmark) { var h = JumpToBookMark; if (h != null) h(bookmark); }
        public void FireSetBookmark(string bookmark) { var h = SetBookMark; if (h != null) h(bookmark); }
        public void FireCompareToDocument(string path) { var h = CompareToDocument; if (h != null) h(path); }

        /// <summary>Compares the open document with the stored version given by its id.</summary>
        public void FireCompareToDocument(long documentID)
        {
            var doc = Assistants.ElementsFactory.Instance.GenerateDocument(documentID);
            if (doc != null) FireCompareToDocument(doc.Path);
        }

        public void FireProtectDocument(long documentID, string password) { var h = ProtectDocument; if (h != null) h(documentID, password); }
        public void FireUnProtectDocument(long documentID) { var h = UnProtectDocument; if (h != null) h(documentID); }
        public void FireMakeItFinal(bool final) { var h = MakeItFinal; if (h != null) h(final); }
        public void FireOpenManageWorkspaceDialog(int facade) { var h = OpenManageWorkspaceDialog; if (h != null) h(facade); }
        public void FireWallSelectionChange(long objectID, long itemID, bool isMultiSelect) { var h = WallSelectionChanged; if (h != null) h(objectID, itemID, isMultiSelect); }
        public Icon FireGetIconOfFileName(string fileName) { var h = GetIconOfFileName; return h != null ? h(fileName) : null; }
        public Icon FireDoGetLargeIconOfFileName(string fileName) { var h = GetLargeIconOfFileName; return h != null ? h(fileName) : null; }
        public void FireRegisterTabSupport(Control control) { var h = RegisterTabSupport; if (h != null) h(control); }
        public void FireCreateRequestEmail() { var h = CreateRequestEmail; if (h != null) h(this, EventArgs.Empty); }
        #endregion

        #region Composing mail
        /// <summary>Adds each document's online address to the mail being composed; those without one fail.</summary>
        public void AddDocumentsToComposedMailAsLinks(List<ThinDocumentClass> documents, out List<ThinDocumentClass> failed)
        {
            failed = new List<ThinDocumentClass>();
            int i = 0;
            foreach (var d in documents ?? new List<ThinDocumentClass>())
            {
                string url = string.IsNullOrEmpty(d.UID) ? null : LocalDriversEngine.Instance.GetDocumentURL(d.UID);
                if (string.IsNullOrEmpty(url) || AddActiveLink == null)
                    failed.Add(d);
                else
                    FireAddActiveLink((i++).ToString(), url);
            }
        }

        /// <summary>Attaches each document's local file to the mail being composed; missing files fail.</summary>
        public void AddDocumentsToComposedMailAsAttachments(List<ThinDocumentClass> documents, out List<ThinDocumentClass> failed)
        {
            failed = new List<ThinDocumentClass>();
            foreach (var d in documents ?? new List<ThinDocumentClass>())
            {
                if (string.IsNullOrEmpty(d.Location) || !File.Exists(d.Location) || AddActiveFile == null)
                    failed.Add(d);
                else
                    FireAddActiveFile(d.Location);
            }
        }
        #endregion
    }
}
