using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using QuariVia.Data;
using QuariVia.Outlook;
using Errors = Diagnostic.Errors;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Everyday helpers over the local database: the current user, contacts, item kinds,
    /// opening and deleting items.
    /// </summary>
    public sealed class General
    {
        public static readonly General Instance = new General();

        private General() { }

        public long MyUserID { get { return RegistrationAssistant.Instance.MyUserID; } }

        public ContactClass Me { get { return ElementsFactory.Instance.GenerateContact(MyUserID); } }

        public ContactClass MyUser { get { return Me; } }

        /// <summary>The last element the user picked in a list.</summary>
        public IData LastItemPicked { get; set; }

        public bool IsBaseDocument(long objectID)
        {
            return objectID == (long)SystemObjects.Documents || objectID == (long)SystemObjects.Links
                || objectID == (long)SystemObjects.Videos || objectID == (long)SystemObjects.Images;
        }

        /// <summary>True for the kinds stored in contentitems; with includeDocuments also for documents.</summary>
        public bool IsContentObject(long objectID, bool includeDocuments)
        {
            switch (objectID)
            {
                case (long)SystemObjects.Emails:
                case (long)SystemObjects.OutlookEmails:
                case (long)SystemObjects.SentEmails:
                case (long)SystemObjects.Tasks:
                case (long)SystemObjects.Meetings:
                case (long)SystemObjects.BusinessEvents:
                case (long)SystemObjects.Comments:
                case (long)SystemObjects.Notifications:
                    return true;
            }
            return includeDocuments && IsBaseDocument(objectID);
        }

        /// <summary>The account (tag of category Accounts) named after the contact's company; 0 if none.</summary>
        public long GetAccountID(long contactID)
        {
            string company = DataEngine.Instance.ExecuteScalar<string>("SELECT company FROM people WHERE id = " + contactID + " LIMIT 1");
            if (string.IsNullOrEmpty(company))
                return 0;
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM tags WHERE objectid = @o AND caption = @c AND (deleted IS NULL OR deleted = 0) LIMIT 1",
                new Dictionary<string, object> { { "@o", (long)SystemObjects.Accounts }, { "@c", company } });
        }

        public string GetContactName(long contactID)
        {
            if (contactID <= 0) return string.Empty;
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT name, email FROM people WHERE id = " + contactID + " LIMIT 1"))
            {
                if (dt.Rows.Count == 0) return string.Empty;
                string name = DataEngine.ConvertValue<string>(dt.Rows[0]["name"]);
                return string.IsNullOrEmpty(name) ? (DataEngine.ConvertValue<string>(dt.Rows[0]["email"]) ?? "") : name;
            }
        }

        public long GetContactIDByMail(string mail)
        {
            if (string.IsNullOrEmpty(mail)) return 0;
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM people WHERE lower(email) = @m AND (deleted IS NULL OR deleted = 0) LIMIT 1",
                new Dictionary<string, object> { { "@m", mail.Trim().ToLowerInvariant() } });
        }

        /// <summary>Adds a person row and returns its id.</summary>
        public long CreatePerson(string name, string mail)
        {
            long id = DataEngine.Instance.GenerateID();
            DataEngine.Instance.CreateRow("people", new Dictionary<string, object>
            {
                { "id", id }, { "name", name ?? mail ?? "" }, { "email", mail ?? "" }, { "creator", MyUserID },
                { "crdate", DateTime.Now }, { "deleted", 0 }, { "synched", 0 }
            });
            return id;
        }

        /// <summary>Adds a person known by e-mail address and returns it.</summary>
        public ContactClass CreatePerson(string mail)
        {
            long id = GetContactIDByMail(mail);
            if (id <= 0) id = CreatePerson(mail, mail);
            return ElementsFactory.Instance.GenerateContact(id) ?? new ContactClass { ID = id, Email = mail ?? "", Caption = mail ?? "" };
        }

        public ContactClass FindOrCreateContact(string mail)
        {
            return CreatePerson(mail);
        }

        public void HideContact(long contactID)
        {
            DataEngine.Instance.ModifyRow("people", new Dictionary<string, object> { { "hide", 1 } }, "[id]=" + contactID);
        }

        /// <summary>False when the registered user has no people row (it is then created).</summary>
        public bool ValidateMyUser()
        {
            if (!RegistrationAssistant.Instance.IsRegistered) return false;
            if (DataEngine.Instance.TableCount("people", "id = " + MyUserID) > 0) return true;
            DataEngine.Instance.CreateRow("people", new Dictionary<string, object>
            {
                { "id", MyUserID }, { "email", RegistrationAssistant.Instance.RegisterUserID }, { "name", RegistrationAssistant.Instance.RegisterUserID },
                { "creator", MyUserID }, { "crdate", DateTime.Now }, { "deleted", 0 }, { "synched", 0 }
            });
            return false;
        }

        public string GenerateRootUID() { return Guid.NewGuid().ToString(); }

        public string GenerateShortUID() { return Guid.NewGuid().ToString("N").Substring(0, 12); }

        public string GetRootUID(long itemID)
        {
            return DataEngine.Instance.ExecuteScalar<string>("SELECT rootuid FROM contentitems WHERE id = " + itemID + " LIMIT 1")
                ?? DataEngine.Instance.ExecuteScalar<string>("SELECT rootuid FROM documents WHERE id = " + itemID + " LIMIT 1");
        }

        /// <summary>Root uid (first version) of the document with this uid.</summary>
        public string GetRootUID(string uid)
        {
            return DataEngine.Instance.ExecuteScalar<string>("SELECT rootuid FROM documents WHERE uid = @u LIMIT 1", new Dictionary<string, object> { { "@u", uid ?? "" } });
        }

        public long GetDocumentIDByUID(string uid)
        {
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM documents WHERE uid = @u LIMIT 1", new Dictionary<string, object> { { "@u", uid ?? "" } });
        }

        /// <summary>A clone stands for its source item (object id kept for the caller's symmetry).</summary>
        public long FixItemID(long itemID, long objectID)
        {
            long clone = DataEngine.Instance.ExecuteScalar<long>("SELECT cloneid FROM contentitems WHERE id = " + itemID + " LIMIT 1");
            return clone > 0 ? clone : itemID;
        }

        public string GetContentSubject(long itemID)
        {
            return DataEngine.Instance.ExecuteScalar<string>("SELECT caption FROM contentitems WHERE id = " + itemID + " LIMIT 1") ?? "";
        }

        /// <summary>The person who requested an action item (by the requestor's id).</summary>
        public ContactClass GetRequestor(long requestorID)
        {
            return ElementsFactory.Instance.GenerateContact(requestorID, true);
        }

        /// <summary>"1,2,3" → the numbers (other entries are skipped).</summary>
        public List<long> ConvertTextToLong(string text)
        {
            var list = new List<long>();
            foreach (var part in (text ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                long l;
                if (long.TryParse(part.Trim(), out l)) list.Add(l);
            }
            return list;
        }

        public List<ITag> GetTags(long itemID, long objectID) { return Tagging.Instance.GetTagsOf(itemID, objectID); }

        /// <summary>The workspaces the item (or person) is a member of (links of type 2).</summary>
        public List<ITag> GetMembersOfTags(long itemID)
        {
            return Tagging.Instance.GetTagsOf(itemID, 0).Where(t => t.IsWorkspace).ToList();
        }

        public void CopyToClipboard(string text)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                    Clipboard.SetText(text);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>True when another form of the same type is already open.</summary>
        public static bool IsFormOpened(Form form)
        {
            return form != null && System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f != form && f.GetType() == form.GetType());
        }

        /// <summary>Removes reply/forward prefixes ("RE:", "FW:", "FWD:") from a subject.</summary>
        public static string RemoveDiscussionPrefix(string subject)
        {
            string s = (subject ?? "").Trim();
            bool again = true;
            while (again)
            {
                again = false;
                foreach (var p in new[] { "RE:", "FW:", "FWD:", "AW:", "WG:" })
                    if (s.StartsWith(p, StringComparison.OrdinalIgnoreCase)) { s = s.Substring(p.Length).TrimStart(); again = true; }
            }
            return s;
        }

        public void ShowForm(Form form, IWin32Window owner, bool modal)
        {
            if (form == null) return;
            if (modal) form.ShowDialog(owner);
            else if (form.Visible) form.Activate();
            else form.Show(owner);
        }

        public void Open(ThinDocumentClass document)
        {
            if (document == null) return;
            if (!string.IsNullOrEmpty(document.Location) && System.IO.File.Exists(document.Location)) OpenWeb(document.Location);
            else OpenDocument(document.ID);
        }

        public void OpenWeb(ThinDocumentClass document)
        {
            if (document != null && !string.IsNullOrEmpty(document.UID)) OpenWeb(Drivers.LocalDriversEngine.Instance.GetDocumentURL(document.UID));
        }

        public bool OpenDocument(ThinDocumentClass document)
        {
            if (document == null) return false;
            if (document.ID > 0) return OpenDocument(document.ID);
            Open(document);
            return true;
        }

        public void OpenContainingFolder(ThinDocumentClass document)
        {
            if (document != null) OpenContainingFolder(document.Location);
        }

        /// <summary>Copies each document's file into the folder.</summary>
        public void SaveAs(List<ThinDocumentClass> documents, string folder)
        {
            foreach (var d in documents ?? new List<ThinDocumentClass>())
                if (!string.IsNullOrEmpty(d.Location) && System.IO.File.Exists(d.Location))
                    System.IO.File.Copy(d.Location, System.IO.Directory.Exists(folder) ? System.IO.Path.Combine(folder, System.IO.Path.GetFileName(d.Location)) : folder, true);
        }

        public void Open(IData item)
        {
            var host = item as IElementVisitorHost;
            if (host != null) ExternalOpenVisitorManager.ExternalOpen(host);
        }

        public void OpenDocument(BaseDocumentClass document)
        {
            if (document == null) return;
            if (!string.IsNullOrEmpty(document.Path) && System.IO.File.Exists(document.Path))
                OpenWeb(document.Path);
            else
                OutlookRequestsGateway.Instance.FireOpenDocument(document);
        }

        /// <summary>Opens the stored document; false when there is no such document.</summary>
        public bool OpenDocument(long documentID)
        {
            var document = ElementsFactory.Instance.GenerateDocument(documentID);
            if (document == null) return false;
            OpenDocument(document);
            Application.CrossAppCommunication.DoCallAfterDocumentOpenedEx(documentID);
            return true;
        }

        public void OpenContainingFolder(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            OpenWeb(System.IO.Directory.Exists(path) ? path : System.IO.Path.GetDirectoryName(path));
        }

        public void OpenWeb(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url)) Process.Start(url);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        public void SaveAs(BaseDocumentClass document, string target)
        {
            if (document == null || string.IsNullOrEmpty(target) || !System.IO.File.Exists(document.Path)) return;
            System.IO.File.Copy(document.Path, target, true);
        }

        /// <summary>Marks the item deleted (rows stay for sync).</summary>
        public void DeleteItem(long objectID, long itemID)
        {
            string table = IsBaseDocument(objectID) ? "documents" : objectID == (long)SystemObjects.Contacts ? "people" : "contentitems";
            DataEngine.Instance.ModifyRow(table, new Dictionary<string, object> { { "deleted", 1 }, { "synched", 0 } }, "[id]=" + itemID);
            ImperaRequestsGateway.Instance.FireAfterDeleteContent(objectID, itemID);
        }

        public void DeleteItem(IData item)
        {
            if (item != null) DeleteItem(item.ObjectID, item.ID);
        }

        public void MarkComplete(IData item, bool completed)
        {
            if (item == null) return;
            item.Completed = completed;
            SetCompleted(item.ID, completed);
        }

        public void SetCompleted(long itemID, bool completed)
        {
            DataEngine.Instance.ModifyRow("contentitems", new Dictionary<string, object> { { "completed", completed ? 1 : 0 }, { "synched", 0 } }, "[id]=" + itemID);
        }

        /// <summary>
        /// Makes the Outlook folder (syncobj extid outlookID) a workspace when create is set: a workspace
        /// named after the folder is created and syncobj.stateid points at it. Without create the folder
        /// is made discrete again (unlinked from its workspace).
        /// </summary>
        public void SetWorkspaceTemplate(long outlookID, int h1, int h2, bool create)
        {
            long current = DataEngine.Instance.ExecuteScalar<long>("SELECT stateid FROM syncobj WHERE extid = " + outlookID + " LIMIT 1");
            if (!create) { if (current > 0) RemoveConnectedWorkspace(outlookID, h1, h2, current); return; }
            string name = DataEngine.Instance.ExecuteScalar<string>("SELECT caption FROM syncobj WHERE extid = " + outlookID + " LIMIT 1");
            if (string.IsNullOrEmpty(name)) name = DataEngine.Instance.ExecuteScalar<string>("SELECT name FROM syncobj WHERE extid = " + outlookID + " LIMIT 1");
            var ws = Tagging.Instance.CreateWorkspaceObject(string.IsNullOrEmpty(name) ? "Workspace" : name, (long)SystemObjects.DocumentsWorkspaces, "", null, false);
            DataEngine.Instance.ModifyRow("tags", new Dictionary<string, object> { { "extid", outlookID } }, "[id]=" + ws.ID);
            DataEngine.Instance.ModifyRow("syncobj", new Dictionary<string, object> { { "stateid", ws.ID } }, "[extid]=" + outlookID);
            NerveCenter.Instance.FireElementUpdated(ws, DataUpdateType.Existence);
        }

        /// <summary>Disconnects the Outlook folder from its workspace.</summary>
        public void RemoveConnectedWorkspace(long outlookID, int h1, int h2, long workspaceID)
        {
            DataEngine.Instance.ModifyRow("syncobj", new Dictionary<string, object> { { "stateid", 0 } }, "[extid]=" + outlookID);
            RemoveOutlookConnectedWorkspace(workspaceID);
        }

        public void RemoveOutlookConnectedWorkspace(long workspaceID)
        {
            DataEngine.Instance.ExecuteSQL("UPDATE tags SET extid = NULL WHERE id = " + workspaceID);
        }
    }
}
