using System;
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    /// <summary>
    /// Represents an user wrote in <c>talnenor</c>'s repository.
    /// </summary>
    public sealed class User
    {
        /// <summary>
        /// Gets the ID of the wrote user.
        /// </summary>
        public long? ID { get; private set; }
        /// <summary>
        /// Gets the name of the wrote user.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the email of the wrote user.
        /// </summary>
        /// <remarks>
        /// The property can be NULL.
        /// </remarks>
        public string Email { get; private set; }
        /// <summary>
        /// Gets the logon name in active directory environment.
        /// </summary>
        /// <remarks>
        /// The property can be NULL.
        /// </remarks>
        public string ADLogon { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> type.
        /// </summary>
        /// <param name="Node">The Xml node, containing all summary attributes.</param>
        public User(XmlNode Node)
        {
            // The same early exits as in Tag apply: an unusable node yields a User whose
            // properties are all NULL.
            if (Node == null)
                return;
            if (Node.Attributes == null)
                return;
            if (Node.Attributes.Count <= 0)
                return;
            XmlAttribute Attribute;
            string Value;
            long Result;

            Attribute = Node.Attributes["ID"];
            Value = (Attribute == null) ? null : Attribute.Value;
            // An ID that is missing, non-numeric or outside the range of long becomes NULL rather
            // than throwing.
            this.ID = string.IsNullOrEmpty(Value) || !long.TryParse(Value, out Result)
                        ? (long?)null
                        : Result;

            Attribute = Node.Attributes["Name"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.Name = !string.IsNullOrEmpty(Value) ? Value : null;

            // An empty Email or ADLogon attribute is stored as NULL, the same as a missing one.
            Attribute = Node.Attributes["Email"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.Email = !string.IsNullOrEmpty(Value) ? Value : null;

            Attribute = Node.Attributes["ADLogon"];
            Value = (Attribute == null) ? null : Attribute.Value;
            this.ADLogon = !string.IsNullOrEmpty(Value) ? Value : null;
        }
    }
}
