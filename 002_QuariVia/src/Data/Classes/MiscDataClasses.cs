using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Talnenor.Server.API;
using QuariVia.Assistants;
using General = QuariVia.Assistants.General;

namespace QuariVia.Data
{
    /// <summary>Light document entry for document lists: no database row is held.</summary>
    public class ThinDocumentClass
    {
        private readonly OptionsSet<long> following = new OptionsSet<long>();

        public ThinDocumentClass(long id, long objectID, string name, List<ThinDocumentClass> versions, long senderID,
            List<ThinDocumentClass> related, DateTime recievedDate, string location, int followingCount, string uid, long parentID)
        {
            ID = id;
            ObjectID = objectID;
            Name = name;
            Versions = versions;
            SenderID = senderID;
            Related = related;
            RecievedDate = recievedDate;
            Location = location;
            UID = uid;
            ParentID = parentID;
        }

        public long ID { get; set; }
        public long ObjectID { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public string UID { get; set; }
        public long ParentID { get; set; }
        public long SenderID { get; set; }
        public DateTime RecievedDate { get; set; }
        public List<ThinDocumentClass> Versions { get; set; }
        public List<ThinDocumentClass> Related { get; set; }
        public string StoredIn { get; set; }
        public string SharedWithText { get; set; }
        public bool IsPublished { get { return ID > 0 && DataEngine.Instance.ExecuteScalar<long>("SELECT published FROM documents WHERE id = @id LIMIT 1", new Dictionary<string, object> { { "@id", ID } }) != 0; } }
        /// <summary>True when no later version of the same root exists.</summary>
        public bool IsLatest { get { return Versions == null || Versions.All(v => v.RecievedDate <= RecievedDate); } }
        public bool Followed { get { return following.Contains(General.Instance.MyUserID); } set { if (value) following.Add(General.Instance.MyUserID); else following.Subtract(General.Instance.MyUserID); } }
        public int FollowingCount { get { return following.Count; } }
        public int IconID { get { return Icons.Instance.GetDocumentIconID(Path.GetExtension(Name ?? "")); } }

        /// <summary>Moves the file into the folder and records the new location.</summary>
        public void MoveToFolder(string folder)
        {
            if (string.IsNullOrEmpty(Location) || !File.Exists(Location)) return;
            string target = Path.Combine(folder, Path.GetFileName(Location));
            File.Move(Location, target);
            Location = target;
            if (ID > 0)
                DataEngine.Instance.ModifyRow("documents", new Dictionary<string, object> { { "LocalNetworkLocation", target } }, "[id]=" + ID);
        }

        public override string ToString() { return Name ?? ""; }
    }

    /// <summary>A root folder of the category tree.</summary>
    public class RootFolderClass
    {
        public RootFolderClass(long id, string title, int iconID, bool isSystem)
        {
            ID = id;
            Title = title;
            IconID = iconID;
            IsSystem = isSystem;
        }

        public long ID { get; private set; }
        public string Title { get; private set; }
        public int IconID { get; private set; }
        public bool IsSystem { get; private set; }
        public override bool Equals(object obj) { var o = obj as RootFolderClass; return o != null && o.ID == ID; }
        public override int GetHashCode() { return ID.GetHashCode(); }
    }

    /// <summary>An item shown without a database row (e.g. a file opened outside the store).</summary>
    public class DisconnectedItemClass : IDisconnectedContent
    {
        public DisconnectedItemClass(int componentID, long id, long objectID, string caption, long senderID)
        {
            ComponentID = componentID;
            ID = id;
            ObjectID = objectID;
            Caption = caption;
            SenderID = senderID;
        }

        public long ID { get; set; }
        public long ObjectID { get; set; }
        public string Caption { get; set; }
        public int IconID { get { return Icons.Instance.GetDocumentIconID(Path.GetExtension(Caption ?? "")); } }
        public long SenderID { get; private set; }
        public ContactClass Sender { get { return ElementsFactory.Instance.GenerateContact(SenderID, true); } }
        public string Overview() { return Caption ?? ""; }
        public long ImageID { get { return SenderID; } }
        public int ComponentID { get; set; }
        public int UIFacadeID { get; set; }
    }

    /// <summary>An entry of the workspaces news feed.</summary>
    public class WorkspaceFeedItemClass
    {
        public DateTime Time { get; set; }
        public long ObjectID { get; set; }
        public long ItemID { get; set; }
        public bool IsFolder { get; set; }
        public long WorkspaceID { get; set; }
        public string WorkspaceName { get; set; }
        public string News { get; set; }
        public string UID { get; set; }
        public long SenderID { get; set; }
    }

    /// <summary>A follow-up request on an item.</summary>
    public class FollowUpClass
    {
        public long ID { get; set; }
        public long ObjectID { get; set; }
        public long ItemID { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public DateTime DueDate { get; set; }
        public List<long> Recipients { get; set; } = new List<long>();
    }

    /// <summary>An external collaboration tool a workspace can be connected to.</summary>
    public class CollaborationToolClass
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public Image Icon { get; set; }
        public override string ToString() { return Name ?? ""; }
    }

    public class DataUpdateEventsArgs : EventArgs
    {
        public DataUpdateEventsArgs() { }

        public DataUpdateEventsArgs(IData element, DataUpdateType type)
        {
            Element = element;
            Type = type;
            if (element != null) { ItemID = element.ID; ObjectID = element.ObjectID; }
        }

        public DataUpdateEventsArgs(long objectID, long itemID, DataUpdateType type)
        {
            ObjectID = objectID;
            ItemID = itemID;
            Type = type;
        }

        public IData Element { get; set; }
        public long ItemID { get; set; }
        public long ObjectID { get; set; }
        public DataUpdateType Type { get; set; }
        /// <summary>Points the event at another item (the one actually shown).</summary>
        public void updateItem(long objectID, long itemID)
        {
            ObjectID = objectID;
            ItemID = itemID;
            Element = null;
        }
    }

    /// <summary>An object exchanged with another station or the server.</summary>
    public interface IExchangeObject
    {
        long ID { get; }
        long ObjectID { get; }
    }
}

namespace QuariVia.Data.Classes
{
    /// <summary>One "how to" entry of the getting-started help.</summary>
    public class HowToClass
    {
        public HowToClass() { }
        public HowToClass(string text, string details, Image image) { Text = text; Details = details; Image = image; }
        public string Text { get; set; }
        public string Details { get; set; }
        public Image Image { get; set; }
    }
}

namespace QuariVia.Data.NerveCenter
{
    public delegate void NewWorkspaceFeedAddedDelegate(QuariVia.Data.WorkspaceFeedItemClass item);
}

namespace QuariVia.Data.Validations
{
    public class ValidationMessageEventArgs : EventArgs
    {
        public ValidationMessageEventArgs(string message) { Message = message; }
        public string Message { get; private set; }
        public bool Cancel { get; set; }
    }
}

namespace QuariVia.Data.Visiting
{
    public interface IWidgetsVisitorManager
    {
        void Visit(QuariVia.Widgets.IWidgetVisitorHost host);
    }
}

namespace QuariVia.Presentations
{
    public class ThumbnailArgs : EventArgs
    {
        public Image Image { get; set; }
        public Size Size { get; set; }
        public long ItemID { get; set; }
    }
}

namespace QuariVia.Extentions
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class Updated : Attribute, IReportAttribute
    {
        public Updated(string developer, string date)
        {
            Developer = developer;
            Date = date;
        }

        public string Developer { get; set; }
        public string Date { get; set; }
        public string Comment { get; set; }
    }
}
