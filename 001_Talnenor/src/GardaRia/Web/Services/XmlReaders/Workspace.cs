using System;
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    /// <summary>
    /// Represents an object (file or folder), occured during synchronization calculus.
    /// </summary>
    public sealed class Workspace
    {
        /// <summary>
        /// Gets the Category, refererring the current workspace's Category ID.
        /// </summary>
        public long? CategoryID { get; private set; }
        /// <summary>
        /// Gets the Category, refererring the parent's Category ID.
        /// </summary>
        /// <remarks>
        /// If the property value is NULL, that's mean that the current workspace is orphan.
        /// </remarks>
        public long? ParentID { get; private set; }
        /// <summary>
        /// Gets the Category of the current workspace.
        /// </summary>
        public string Category { get; private set; }
        /// <summary>
        /// Gets the ID of the current workspace in repository.
        /// </summary>
        public long? ID { get; private set; }
        /// <summary>
        /// Gets the visual representation of the current workspace.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the internetional UID of the current workspace.
        /// </summary>
        public string UID { get; private set; }
        /// <summary>
        /// Gets the unique UID in registery system.
        /// </summary>
        public string UniqueID { get; private set; }
        /// <summary>
        /// Gets the token of command equivalent.
        /// </summary>
        public string CommandKey { get; private set; }
        /// <summary>
        /// Gets the same <c>UID</c> if the current workspace, under side observation.
        /// </summary>
        public string Creator { get; private set; }
        /// <summary>
        /// Gets TRUE if the workspace has been dropper or deleted side, FALSE otherwise.
        /// </summary>
        public bool? Deleted { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <c>Workspace</c> type.
        /// </summary>
        /// <param name="Node">The Node to parse.</param>
        public Workspace(XmlNode Node)
        {
            // A null node, a node without attributes or one with none at all leaves every property
            // NULL. Read also relies on this, because it builds a Workspace from any child node it
            // finds in the tags list.
            if (Node == null)
                return;
            if (Node.Attributes == null)
                return;
            if (Node.Attributes.Count <= 0)
                return;
            XmlAttribute Attribute;
            string Value;
            long Result;
            #region ID
            Attribute = Node.Attributes["ID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            // Every numeric attribute becomes NULL when it is missing, empty or cannot be parsed
            // as a long, so a NULL ParentID can also come from an unreadable value.
            this.ID = string.IsNullOrEmpty(Value) || !long.TryParse(Value, out Result)
                        ? (long?)null
                        : Result;
            #endregion
            #region Name
            Attribute = Node.Attributes["Name"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.Name = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region CategoryID
            Attribute = Node.Attributes["CategoryID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.CategoryID = string.IsNullOrEmpty(Value) || !long.TryParse(Value, out Result)
                        ? (long?)null
                        : Result;
            #endregion
            #region ParentID
            Attribute = Node.Attributes["ParentID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.ParentID = string.IsNullOrEmpty(Value) || !long.TryParse(Value, out Result)
                        ? (long?)null
                        : Result;
            #endregion
            #region Category
            Attribute = Node.Attributes["Category"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.Category = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region UID
            Attribute = Node.Attributes["UID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.UID = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region Creator
            // Creator is kept as the raw attribute text; it is not parsed into a User.
            Attribute = Node.Attributes["Creator"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.Creator = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region UniqueID
            Attribute = Node.Attributes["UniqueID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.UniqueID = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region CommandKey
            Attribute = Node.Attributes["CommandKey"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.CommandKey = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region Deleted
            Attribute = Node.Attributes["Deleted"];
            Value = (Attribute == null) ? null : Attribute.Value;
            // bool.TryParse accepts only "True" or "False", in any letter case and with
            // surrounding whitespace. Values such as "1", "0" or "yes" give NULL, so Deleted is
            // NULL both when it is absent and when it is written in another form.
            bool IsDeleted;
            this.Deleted = string.IsNullOrEmpty(Value) || !bool.TryParse(Value, out IsDeleted)
                ? (bool?)null
                : IsDeleted;
            #endregion
        }
    }
}
