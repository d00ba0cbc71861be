/*
 * A disposable provider built around a current BaseContentClass element. Callers set that element
 * or a sidebar data package. They can then query conversations, attachments, documents and tasks
 * as DataTables, contacts and collaborators as lists, and flags about the element's state. Tags
 * and folders are read through properties and filled by separate load methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using QuariVia.Data;
using Diagnostic;
using AlriTia.SideBar.Header;
using QuariVia.Data.Classes;
using QuariVia.Assistants;

namespace AlriTia.Proxies
{
    public interface IQuameLiaCoreDataProvider : IDisposable
    {
        int Serial { get; set; }
        void SetCurrentElement(BaseContentClass element);
        void SetCurrentDataPackage(SidebarDataPackage dataPackage);
        BaseContentClass CurrentElement { get; }
        UIFacade UIFacade { get; }
        /// <summary>
        /// withRelatedMode is passed in by the caller; ConversationFeedStrategy keeps a flag with
        /// the same name.
        /// </summary>
        DataTable GetConversation(long objectId, long itemId, bool withRelatedMode);
        /// <summary>
        /// Besides returning the image, the method sets the out flag cached.
        /// </summary>
        Image GetContactPicture(long contactId, out bool cached);
        ContactClass GenerateContact(long contactId);
        BaseContentClass GenerateHeader(long objectID, long itemId);
        /// <summary>
        /// A generic form of GenerateHeader, limited to reference types that implement IData.
        /// </summary>
        T GenerateHeaderAs<T>(long objectID, long itemId) where T : class, IData;
        DataTable GetOutlookItemAttachements(long itemId);
        DataTable GetOutlookItemAttachementsNoThread(long itemId);
        DataTable DocumentsPersonal();
        DataTable DocumentsRelated();
        DataTable DocumentsShared();
        DataTable Tasks();
        BaseDocumentClass ElementAsBaseDocumentClass { get; }
        List<ContactClass> GetElementCommunicatedWith { get; }
        List<ContactClass> GetElementCollaborators { get; }
        bool ElementIsNull { get; }
        bool ElementHasCollaborators { get; }
        bool IsCurrentElementDisconnected { get; }
        bool CanConnect { get; }
        /// <summary>
        /// Takes the full list of IShareWith entries rather than a single change.
        /// </summary>
        void CurrentElementModifyCollaborators(List<IShareWith> item);
        List<IThinContact> GetAllContacts();
        /// <summary>
        /// Three contact accessors differ in return type, and one variant adds the ExcludeUser
        /// suffix.
        /// </summary>
        List<IShareWith> GetAllContactsAsIShareWith();
        List<IShareWith> GetAllContactsAsIShareWithExcludeUser();
        void AddCollaborator(ContactClass collaborator);
        SideBarSimpleHeaderItemFormat HeaderExt { get; }
        List<IShareWith> ShareWith { get; }
        bool IsInDocument { get; }
        bool IsInWordDocument { get; }
        List<ITag> Tags { get; }
        List<ITag> Folders { get; }
        /// <summary>
        /// Pair with the Tags property; LoadFolders plays the same role for Folders.
        /// </summary>
        void LoadTags();
        void LoadFolders();
        void InvalidateWorkspacesAndFolders();
        IDisconnectedContent GetItemToConnect();
    }
}
