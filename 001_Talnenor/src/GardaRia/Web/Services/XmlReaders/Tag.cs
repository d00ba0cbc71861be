using System;
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    /// <summary>
    /// Represents a categorized tag inside <c>talnenor</c>'s repository.
    /// </summary>
    public sealed class Tag
    {
        /// <summary>
        /// Gets the Category whose includes this tag as available value.
        /// </summary>
        public long? CategoryID { get; private set; }
        /// <summary>
        /// Gets the ID of the tag that is father of this tag.
        /// </summary>
        /// <remarks>
        /// Sometimes, a tag can be a leaf of tag's graph. In these case, the property should has NULL value.
        /// </remarks>
        public long? ParentID { get; private set; }
        /// <summary>
        /// Gets the the textual representation of the tag's category name.
        /// </summary>
        public string CategoryName { get; private set; }
        /// <summary>
        /// Gets the ID of the tag.
        /// </summary>
        public long? ID { get; private set; }
        /// <summary>
        /// Gets the ID of the workspace registered (shadowed) in the CMS.
        /// </summary>
        /// <remarks>
        /// The id refers to the graph's root.
        /// </remarks>
        public long? ShadowRootID { get; private set; }
        /// <summary>
        /// Gets the visual representation of the tag.
        /// </summary>
        /// <remarks>
        /// The name is not specified, invariable and is not globally unique.
        /// </remarks>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the international id of the tag.
        /// </summary>
        /// <remarks>
        /// This property is invariable and globally unique.
        /// </remarks>
        public string UID { get; private set; }
        /// <summary>
        /// Gets the token to send to talnenor command section in order to use it in selection mode.
        /// </summary>
        public string CommandKey { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="Tag"/> type.
        /// </summary>
        /// <param name="Node">The Xml node, containing all summary attributes.</param>
        public Tag(XmlNode Node)
        {
            // A null node, a node without an attribute collection or one with no attributes leaves
            // every property NULL instead of throwing, so callers always get an instance, possibly
            // an empty one.
            if (Node == null)
                return;
            if (Node.Attributes == null)
                return;
            if (Node.Attributes.Count <= 0)
                return;
            // These locals are shared by every block below; Result is read only after TryParse has
            // returned true.
            XmlAttribute Attribute;
            string Value;
            long Result;
            #region ID
            Attribute = Node.Attributes["ID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            // A missing, empty or non-numeric ID becomes NULL. For example, "42" gives 42, while
            // "4x" or a number beyond the range of long gives NULL rather than an exception.
            this.ID = string.IsNullOrEmpty(Value) || !long.TryParse(Value, out Result)
                        ? (long?)null
                        : Result;
            #endregion
            #region ShadowRootID
            Attribute = Node.Attributes["ShadowRootID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            // ShadowRootID, CategoryID and ParentID follow the same rule, so NULL can mean either
            // absent or unreadable.
            this.ShadowRootID = string.IsNullOrEmpty(Value) || !long.TryParse(Value, out Result)
                        ? (long?)null
                        : Result;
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
            #region UID
            Attribute = Node.Attributes["UID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            // An empty attribute is stored as NULL, exactly like a missing one, so callers only
            // need to test for NULL. Whitespace-only text is kept as it is.
            this.UID = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region CommandKey
            Attribute = Node.Attributes["CommandKey"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.CommandKey = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region Name
            Attribute = Node.Attributes["Name"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.Name = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
            #region CategoryName
            Attribute = Node.Attributes["CategoryName"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.CategoryName = !string.IsNullOrEmpty(Value) ? Value : null;
            #endregion
        }
    }
}
