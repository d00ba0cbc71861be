using System;
using System.Collections;
using System.Collections.Generic;

namespace QuariVia.Data
{
    /// <summary>
    /// This interface shoud be implemented by base content class.
    /// A child class of a base content class that holds senderID, and content text. 
    /// </summary>
    public interface IBaseContent
    {
        /// <summary>
        /// Get content senderID.
        /// </summary>
        long SenderID { get; }

        /// <summary>
        /// This returns the full contact object, while SenderID above returns only the ID.
        /// </summary>
        ContactClass Sender { get; }

        /// <summary>
        /// Get overiew of content.
        /// </summary>
        /// <returns></returns>
        string Overview();
    }

    /// <summary>
    /// This interface shoud be implemented by base content items collection.
    /// A child class of a class that holds content iitems. Child of this class would most likely be view source in filtered lists.
    /// </summary>
    public interface IBaseContentItemsCollection : ICollectionEx<IElementItem>, IDisposable
    {
        /// <summary>
        /// Refresh current collection
        /// </summary>
        /// <returns></returns>
        bool Refresh();

        /// <summary>
        /// Get or set filter for this content items collection.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Get index of item with specified ID in list.
        /// </summary>
        int IndexOf(long ID);
        /// <summary>
        /// Get item by ID
        /// </summary>
        IElementItem GetItem(long ID);
    }

    /// <summary>
    /// This should be top interface for all bas classes
    /// </summary>
    public interface IBaseData
    {
        /// <summary>
        /// Get or set content DB row id.
        /// </summary>
        long ID { get; set; }

        /// <summary>
        /// Get or set content object ID.
        /// </summary>
        long ObjectID { get; set; }

        /// <summary>
        /// Get or set content caption.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Get content icon ID.
        /// </summary>
        int IconID { get; }
    }

    /// <summary>
    /// This interace shoud be part of every collection implementation as a gateway through wich other code could access items
    /// </summary>
    /// <typeparam name="T">Type of items in collection</typeparam>
    public interface ICollectionEx<T> : ICollection, IEnumerable<T> /* CAUTION: ICollection and IEnumerable are required for proper work*/
    {
        /// <summary>
        /// This indexer should be implemented by each implementor
        /// </summary>
        T this[int index] { get; }
    }

    /// <summary>
    /// This interface should be implemented by contact class.
    /// </summary>
    public interface IContact : IThinContact, IShareWith, IData, IElementVisitorHost, IBaseData, IFollowable, IDisposable
    {
        /// <summary>
        /// Get or set company name associated with this contact.
        /// </summary>
        string CompanyName { get; set; }

        /// <summary>
        /// Get or set home phone.
        /// </summary>
        string HomePhone { get; set; }

        /// <summary>
        /// Get or set work phone.
        /// </summary>
        string Workphone { get; set; }

        /// <summary>
        /// Get or set mobile phone.
        /// </summary>
        string Mobile { get; set; }

        /// <summary>
        /// Get or set fax.
        /// </summary>
        string Fax { get; set; }

        /// <summary>
        /// Get or set contact's title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Get email addreses for this contact.
        /// </summary>
        List<string> EmailAddresses { get; }

        /// <summary>
        /// Commit all changes made on this contact to data base.
        /// </summary>
        void CommitChanges();

        /// <summary>
        /// Delete this contact.
        /// </summary>
        void Delete();
    }

    /// <summary>
    /// This interface should be implemented by all collections implementing base data items.
    /// </summary>
    public interface IContent : IData, IElementVisitorHost, IBaseData, IFollowable, IDisposable
    {
        /// <summary>
        /// Get content UID.
        /// </summary>
        string UID { get; }

        /// <summary>
        /// Get tool tip for content icon in main list.
        /// </summary>
        string IconTooltip { get; }

        /// <summary>
        /// Get received date for conten.
        /// </summary>
        DateTime RecievedDate { get; }

        /// <summary>
        /// Get root UID for content.
        /// </summary>
        string RootUID { get; }

        /// <summary>
        /// Get icon id for content. (To be shown in description area in main list.)
        /// </summary>
        int RightIconID { get; }

        /// <summary>
        /// Get icon id for content (To be shown in subject area in main list.)
        /// </summary>
        int WallIconID { get; }

        /// <summary>
        /// Foues Group key (same as UID)
        /// </summary>
        string GroupKey { get; }

        /// <summary>
        /// Read-only here. The interface gives no way to change the expanded state.
        /// </summary>
        bool Expended { get; }

        List<ContactClass> Contacts { get; }
        string WidgetItemTitle { get; set; }

        string Details { get; }

        /// <summary>
        /// Return text to be shown over right part of column in expanded content mode.
        /// </summary>
        /// <returns></returns>
        string RightText();
        /// <summary>
        /// IContent does not inherit IBaseContent, so this Overview is a separate member. A class
        /// implementing both satisfies both with one public method.
        /// </summary>
        string Overview();

        bool HasAttachments { get; }
        /// <summary>
        /// Whether an empty list or null means no attachments is not fixed here. Check
        /// HasAttachments first.
        /// </summary>
        List<BaseDocumentClass> Attachments { get; }

        bool CanAddRecipients { get; }

        /// <summary>
        /// When Shared and ShadowOf are settable, implementers must accept writes, not just compute
        /// values.
        /// </summary>
        bool Shared { get; set; }
        long ShadowOf { get; set; }

        /// <summary>
        /// IShareWith declares IsWorkspace with a setter. One public get/set property satisfies
        /// both declarations in a class that implements both interfaces.
        /// </summary>
        bool IsWorkspace { get; }
    }

    /// <summary>
    /// This interface should be implemented by all implementors bearing selection, meaning, they are containers for other items.
    /// </summary>
    public interface IData : IElementVisitorHost, IBaseData, IFollowable, IDisposable
    {
        /// <summary>
        /// Get-only here. Unlike Starred and Completed, priority cannot be changed through IData.
        /// </summary>
        int Priority { get; }
        bool Starred { get; set; }

        long CarrierID { get; }

        long CarrierObjectID { get; }

        string SearchText { get; }


        /// <summary>
        /// Consumers can test this to tell implementors that are flagged as fake apart from real
        /// items.
        /// </summary>
        bool IsFake { get; }

        /// <summary>
        /// Get tags for implementor that holds this interface.
        /// </summary>
        List<ITag> Tags { get; }

        /// <summary>
        /// Get list of people and workspaces that implementor holding this interface is shared with.
        /// </summary>
        List<IShareWith> ShareWith { get; set; }

        /// <summary>
        /// Settable through the interface, so any implementor must accept a change to completion.
        /// </summary>
        bool Completed { get; set; }


        bool IsRecentlyAdded { get; }
    }

    /// <summary>
    /// This interface should be implemted by all data classes, which are not connected to underlying database.
    /// For example live box class, calendar element.
    /// </summary>
    public interface IDisconnectedContent : IBaseData, IBaseContent
    {
        /// <summary>
        /// Får image ID.
        /// </summary>
        long ImageID { get; }

        /// <summary>
        /// These IDs are settable so callers can assign them after construction. This applies to
        /// disconnected content, which has no database row.
        /// </summary>
        int ComponentID { get; set; }

        int UIFacadeID { get; set; }
    }

    /// <summary>
    /// This interface should be implemented by implementors that are not just selectable content.
    /// Icons of this elements are shown in column between left 1/4 and right 3/4.
    /// </summary>
    public interface IElementItem : IData, IElementVisitorHost, IBaseData, IFollowable, IDisposable
    {
        /// <summary>
        /// Pass
        /// </summary>
        long ID { get; }

        /// <summary>
        /// Get value with this index or default T value passed.
        /// </summary>
        /// <typeparam name="T">Desired type that implementor will be converted to.</typeparam>
        /// <param name="index">Propperty index or sql column name.</param>
        /// <param name="Default">Default value.</param>
        /// <returns>Value of specified property or default if conversion/cast fails.</returns>
        T GetValue<T>(string index, T Default) where T : IConvertible;

        /// <summary>
        /// The collection type is IDisposable. This interface does not say who disposes it.
        /// </summary>
        IBaseContentItemsCollection SubItems { get; }
    }

    /// <summary>
    /// This interface should be implemented by all of implemntor that act as image brushes for another implemetors.
    /// For example if content is a folder, then image assigner has to accept this interface.
    /// </summary>
    public interface IElementVisitorHost
    {
        /// <summary>
        /// Visit an <see cref="IElementVisitorManager"/>, every implentor should have something similar to baw pattern.
        /// </summary>
        /// <param name="manager"> <see cref="IElementVisitorManager"/> </param>
        void Visit(IElementVisitorManager manager);
    }

    /// <summary>
    /// This interface is connected to content assigner used in main list control to assign image to contents.
    /// If new visitable class is written, add method here.
    /// </summary>
    public interface IElementVisitorManager
    {
        /// <summary>
        /// Visit an Email. Assign specifc image for email.
        /// </summary>
        void Visit(EmailClass element);
        
        /// <summary>
        /// Visit a Task, Assign specifc image for task.
        /// </summary>
        void Visit(TaskClass element);

        /// <summary>
        /// Visit a tag assign image.
        /// </summary>        
        void Visit(TagClass element);

        /// <summary>
        /// Visit a meeting. Assign specied image for meeting.
        /// </summary>
        void Visit(MeetingClass element);

        /// <summary>
        /// Visit a Document to assign an image.
        /// </summary>
        void Visit(BaseDocumentClass element);

        /// <summary>
        /// Visit a person. Assign specifc image for person/
        /// </summary>
        void Visit(ContactClass element);

        /// <summary>
        /// Visit a comment. Assign image for comment.
        /// <see cref="IWebComment"/>
        /// </summary>
        void Visit(CommentClass element);

        /// <summary>
        /// Visitor for <see cref="NotificationClass"/> used for assigning icons in <see cref="Talnenor.Server.Services.IWebNotificationService"/>
        /// </summary>
        /// <param name="notificationClass">notification class</param>
        void Visit(NotificationClass notificationClass);

        /// <summary>
        /// Visitor for <see cref="SubDiscussionClass"/> used for assigning icons in <see cref="Talnenor.Server.Services.IWebNotificationService"/>
        /// </summary>
        /// <param name="subDiscussionClass">discussion</param>
        void Visit(SubDiscussionClass subDiscussionClass);

        /// <summary>
        /// Visitor for <see cref="CategoryClass"/> used for filters
        /// </summary>
        /// <param name="categoryClass">discussion</param>
        void Visit(CategoryClass categoryClass);

        /// <summary>
        /// Visitor for <see cref="ThinContactClass"/> used for filters
        /// </summary>
        /// <param name="categoryClass">discussion</param>
        void Visit(ThinContactClass categoryClass);

    }

    /// <summary>
    /// This interface should be implemented by all classes that could be marke as folowing/followed/followed+up.
    /// </summary>
    public interface IFollowable
    {
        /// <summary>
        /// Get or set value of bool indicating if current implemntor is followed.
        /// </summary>
        bool Followed { get; set; }

        /// <summary>
        /// This type comes from the server API assembly, so implementors depend on
        /// Talnenor.Server.API.
        /// </summary>
        Talnenor.Server.API.OptionsSet<long> Following { get; }

        /// <summary>
        /// A separate count is exposed, so callers need not enumerate Following.
        /// </summary>
        int FollowingCount { get; }
    }

    /// <summary>
    /// This interface should be implemented by classes that require sharing dialog.
    /// </summary>
    public interface IShareWith : IData, IElementVisitorHost, IBaseData, IFollowable, IDisposable
    {
        /// <summary>
        /// Get or set value indicating if person with this interface implemented is workspace.
        /// </summary>
        bool IsWorkspace { get; set; }

        /// <summary>
        /// Get or set last used date.
        /// </summary>
        DateTime LastUsed { get; set; }
    }

    /// <summary>
    /// Interface which should be implemented by classes that represent suggested tags.
    /// </summary>
    public interface ISuggestedTag : ITag, IShareWith, QuariVia.Data.Classes.IHaveStages, IData, IElementVisitorHost, IBaseData, IFollowable, IDisposable
    {
        /// <summary>
        /// Get list of all connected contents (documents, emails, meeting, tasks)
        /// </summary>
        List<IContent> SuggestedLinkedContent { get; }

        /// <summary>
        /// Get the linked contents the user chose to tag when the suggestion is accepted.
        /// </summary>
        List<IContent> SuggestedLinksSelected { get; }

        /// <summary>
        /// Get or set value indicating if most relevent flag is set.
        /// </summary>
        bool MostRelevent { get; set; }

        /// <summary>
        /// Gte suggestion ID for external server
        /// </summary>
        long ExternalID { get; }
    }
}
