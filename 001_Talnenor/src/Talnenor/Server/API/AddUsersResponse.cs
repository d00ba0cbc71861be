/*
 * Converts a list of source and target id pairs to and from XML. Write appends one Users element
 * to an empty node and puts one User element in it per entry; Read rebuilds the array from such a
 * node. The nested User type stores each pair as Source and Target attributes and parses each
 * entry, and the outer Read fails as a whole if any entry fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Talnenor.Server.API
{
    /// <summary>
    ///  XmlNode.
    /// </summary>
    public sealed class AddUsersResponse
    {
        /// <summary>
        /// Null or empty means no users, and Write then emits nothing.
        /// </summary>
        private User[] _users;

        /// <summary>
        /// Users.
        /// </summary>
        public User[] Users { get { return _users; } set { _users = value; } }

        #region Read/Write

        /// <summary>
        ///  XmlNode.
        /// </summary>
        /// <param name="node"> XmlNode . </param>
        public void Write(XmlNode node)
        {
            if (null == node)
                throw new ArgumentNullException("node");

            // Write only appends to a fresh node, so any existing child throws rather than mixing
            // old and new content.
            if (node.ChildNodes.Count > 0)
                throw new InvalidOperationException("invalid attempt to update node");

            // OwnerDocument is the factory for the new elements, so a node without one is
            // rejected.
            XmlDocument doc = node.OwnerDocument;
            if (null == doc)
                throw new ArgumentNullException("node");

            // Nothing is written for a null or empty array, so reading the result back returns
            // false and leaves Users null.
            if (null == Users || Users.Length <= 0)
                return;

            XmlNode usersNode = node.AppendChild(doc.CreateElement(string.Empty, "Users", string.Empty));
            foreach (User user in Users)
            {
                XmlNode userNode = usersNode.AppendChild(doc.CreateElement(string.Empty, "User", string.Empty));
                // Each element is created empty before User.Write fills it, which matches that
                // method's rule that the node has no attributes yet.
                user.Write(userNode);
            }
        }

        /// <summary>
        ///  XmlNode.
        /// </summary>
        /// <param name="node"> XmlNode . </param>
        /// <returns>
        ///  XmlNode .
        /// </returns>
        public bool Read(XmlNode node)
        {
            if (null == node)
                throw new ArgumentNullException("node");

            // Users is cleared first and only assigned at the end, so every false return leaves it
            // null rather than partly filled.
            Users = null;
            if (node.ChildNodes.Count <= 0)
                return false;

            // The indexer returns the first child element named exactly "Users", and other
            // children of node are ignored.
            XmlElement root = node["Users"];
            if (null == root || root.ChildNodes.Count <= 0)
                return false;

            List<User> users = (new List<User>());
            XmlNode child = root.FirstChild;
            while (null != child)
            {
                // The name match ignores case, so "user" or "USER" children are read too; any
                // other sibling, including text or comment nodes, is skipped.
                if (0 == string.Compare(child.Name, "User", true))
                {
                    User user = new User();
                    // One bad entry aborts the whole read, and the users gathered so far are
                    // discarded.
                    if (!user.Read(child))
                        return false;

                    users.Add(user);
                }
                child = child.NextSibling;
            }
            // For example, a Users element with two valid User children yields a two-element array
            // in document order.
            this.Users = users.ToArray();
            users.Clear();
            return true;
        }

        #endregion Read/Write

        /// <summary>
        /// User .
        /// </summary>
        public sealed class User
        {
            /// <summary>
            /// These are nullable so that Read can mark them unset before it parses.
            /// </summary>
            private long? _source;
            private long? _target;
            public long? Source { get { return _source; } set { _source = value; } }
            public long? Target { get { return _target; } set { _target = value; } }

            #region Read/Write

            /// <summary>
            ///  XmlNode .
            /// </summary>
            /// <param name="node"> XmlNode . </param>
            public void Write(XmlNode node)
            {
                // Nodes without an attribute collection, such as text or comment nodes, are
                // rejected.
                if (null == node || null == node.Attributes)
                    throw new ArgumentNullException("node");

                XmlDocument doc = node.OwnerDocument;
                if (null == doc)
                    throw new ArgumentNullException("node");

                // Like the outer Write, this refuses to add to a node that already has attributes.
                if (node.Attributes.Count > 0)
                    throw new InvalidOperationException("invalid attempt to update node");

                // Source must be positive, so null, zero or a negative value throws.
                if (null == Source || !Source.HasValue || !(Source.Value > 0))
                    throw new InvalidOperationException("[Source] is required");

                node.Attributes.Append(doc.CreateAttribute(string.Empty, "Source",
                    string.Empty)).Value = Source.Value.ToString();

                // A null Target is written as "0".
                node.Attributes.Append(doc.CreateAttribute(string.Empty, "Target",
                    string.Empty)).Value = (Target ?? 0).ToString();
            }

            /// <summary>
            ///  XmlNode .
            /// </summary>
            /// <param name="node"> XmlNode . </param>
            /// <returns>
            ///  XmlNode .
            /// </returns>
            public bool Read(XmlNode node)
            {
                if (null == node || null == node.Attributes)
                    throw new ArgumentNullException("node");

                // A node with no attributes fails without touching the current values.
                if (node.Attributes.Count <= 0)
                    return false;

                // Both values are reset before parsing, so a failure on Target leaves Source set
                // and Target null.
                Source = null;
                Target = null;

                string strvalue = node.Attributes["Source"] == null ? null
                    : node.Attributes["Source"].Value;

                long intvalue = 0;

                // A missing, empty, non-numeric or non-positive value fails; for example,
                // Source="12" parses to 12, while "0" or "-5" returns false.
                if (string.IsNullOrEmpty(strvalue) || !long.TryParse(strvalue,
                    out intvalue) || !(intvalue > 0))
                    return false;

                Source = intvalue;

                strvalue = node.Attributes["Target"] == null ? null
                    : node.Attributes["Target"].Value;

                intvalue = 0;

                // Target follows the same rule, so it must be present and greater than zero for
                // Read to return true.
                if (string.IsNullOrEmpty(strvalue) || !long.TryParse(strvalue,
                    out intvalue) || !(intvalue > 0))
                    return false;

                Target = intvalue;

                return true;
            }

            #endregion Read/Write
        }
    }
}
