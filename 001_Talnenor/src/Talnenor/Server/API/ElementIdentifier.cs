using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// What identifies a row of a server table (IMP_*) apart from its ID, so that a station can
    /// match an item it already holds under another ID. The subclasses carry the matching keys.
    /// </summary>
    [Serializable]
    public abstract class ElementIdentifier
    {
        public long ID { get; set; }
        public string Table { get; set; }

        protected ElementIdentifier() { }

        protected ElementIdentifier(string Table, long ID)
        {
            this.Table = Table;
            this.ID = ID;
        }

        public virtual bool IsValid
        {
            get { return ID > 0 && !string.IsNullOrEmpty(Table); }
        }
    }

    [Serializable]
    public sealed class UsersElementIdentifier : ElementIdentifier
    {
        public UsersElementIdentifier(long ID) : base("IMP_Users", ID) { }
        public string Email { get; set; }
    }

    [Serializable]
    public sealed class TagsElementIdentifier : ElementIdentifier
    {
        public TagsElementIdentifier(long ID) : base("IMP_Tags", ID) { }
        public string UID { get; set; }
        public string Name { get; set; }
        public long CategoryID { get; set; }
        public string Category { get; set; }
        public long CompanyID { get; set; }
        public string Creator { get; set; }
        public long CreatorID { get; set; }
        public long ParentID { get; set; }
        public int IsPublic { get; set; }
    }

    [Serializable]
    public sealed class ContentItemsElementIdentifier : ElementIdentifier
    {
        public ContentItemsElementIdentifier(long ID) : base("IMP_ContentItems", ID) { }
        public string UID { get; set; }
    }

    [Serializable]
    public sealed class DocumentsElementIdentifier : ElementIdentifier
    {
        public DocumentsElementIdentifier(long ID) : base("IMP_Documents", ID) { }
        public string UID { get; set; }
    }

    [Serializable]
    public sealed class CategoriesElementIdentifier : ElementIdentifier
    {
        public CategoriesElementIdentifier(long ID) : base("IMP_TagsTypes", ID) { }
        public string Name { get; set; }
        public long CompanyID { get; set; }
    }
}
