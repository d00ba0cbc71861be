/*
 * Serializes a batch of users to and from XML. The outer request writes a Users element under the
 * given node, with one User child per entry, and each User stores its ID, Email and Name as
 * attributes of its own element. Writing validates first and throws on bad input. Reading returns
 * false on the first malformed user and leaves the request with no users. Emails come out
 * lowercased on both paths, so a value that is written and read back is seen in lowercase.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Talnenor.Server.API
{
    public sealed class AddUsersRequest
    {
        public sealed class User
        {
            public long? ID { get; set; }
            public string Email { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Expects a fresh element that belongs to a document and has no attributes yet. An ID
            /// that is null or below 1, or an empty Email, throws before any attribute is added.
            /// </summary>
            public void Write(XmlNode node)
            { 
                #region verify
                if ((node == null) || (node.Attributes == null)) throw (new ArgumentNullException("node"));
                XmlDocument doc = node.OwnerDocument;
                if (doc == null) throw (new ArgumentNullException("node"));
                if (node.Attributes.Count > 0) throw (new InvalidOperationException("invalid attempt to update " +
                    "node"));
                if ((ID == null) || (ID <= 0)) throw (new InvalidOperationException("[ID] is required"));
                if (String.IsNullOrEmpty(this.Email)) throw (new InvalidOperationException("[Email] is required"));
                #endregion
                XmlAttribute aID = node.Attributes.Append(
                   doc.CreateAttribute("", "ID", ""));
                aID.Value = (this.ID.Value.ToString());
                // Email is lowercased but not trimmed here, whereas Read trims it as well. A null
                // Name is written as an empty attribute.
                node.Attributes.Append(doc.CreateAttribute("", "Email", "")).Value = this.Email.ToLower();
                node.Attributes.Append(doc.CreateAttribute("", "Name", "")).Value = (this.Name ?? "").Trim();
            }
            /// <summary>
            /// Returns false without touching the fields when the element has no attributes.
            /// Otherwise all three fields are reset first, so a false result after that point can
            /// leave ID set and Email empty.
            /// </summary>
            public bool Read(XmlNode node)
            {
                #region verify
                if ((node == null) || (node.Attributes == null)) throw (new ArgumentNullException("node"));
                if (node.Attributes.Count <= 0)
                    return false;
                #endregion
                //----------------------------------------------
                this.ID = null;
                this.Name = null;
                this.Email = null;
                String text = node.Attributes["ID"] == null ? null : node.Attributes["ID"].Value;
                long _ID;
                // A missing, non-numeric or non-positive ID rejects the element; for example "0"
                // or "abc" returns false.
                if (String.IsNullOrEmpty(text) || (!long.TryParse(text, out _ID) || (_ID <= 0)))
                    return (false);
                this.ID = _ID;
                text = node.Attributes["Email"] == null ? null : node.Attributes["Email"].Value; this.Email = (text ?? "").Trim().ToLower();
                if (String.IsNullOrEmpty(this.Email)) return (false);
                text = node.Attributes["Name"] == null ? null : node.Attributes["Name"].Value; this.Name = (text ?? "").Trim();
                return (true);
            }
        }
        public User[] Users { get; set; }
        /// <summary>
        /// The target node must have no children. Each user is written through User.Write, so a
        /// user that fails validation throws after earlier User elements have already been
        /// appended.
        /// </summary>
        public void Write(XmlNode node)
        {
            #region verify
            if ((node == null) || (node.Attributes == null)) throw (new ArgumentNullException("node"));
            XmlDocument doc = node.OwnerDocument;
            if (doc == null) throw (new ArgumentNullException("node"));
            if (node.ChildNodes.Count > 0) throw (new InvalidOperationException("invalid attempt to update " +
                "node"));
            if ((this.Users == null) || (this.Users.Length <= 0)) 
                throw(new InvalidOperationException("there are no users in request"));
            #endregion
            XmlNode curUnode = node.AppendChild(doc.CreateElement("", "Users", ""));
            foreach (User user in this.Users)
            {
                XmlNode curUser = curUnode.AppendChild(doc.CreateElement("", "User", ""));
                user.Write(curUser);
            }
        }
        public bool Read(XmlNode node)
        {
            #region verify
            if (node == null) throw (new ArgumentNullException("node"));
            #endregion
            // Cleared first, so any false return leaves Users null.
            this.Users = null;
            if (node.ChildNodes.Count <= 0)
                return false;
            // The XmlNode indexer returns the first child element named exactly Users; any other
            // children are ignored.
            XmlElement Users = node["Users"];
            if ((Users == null) || (Users.ChildNodes.Count <= 0))
                return false;
            List<User> list = new List<User>();
            XmlNode curNode = Users.FirstChild;
            while (curNode != null)
            {
                // Names are matched case-insensitively, so user and USER also count, while
                // comments and text nodes are skipped.
                if (String.Compare(curNode.Name, "User", true) == 0)
                {
                    User user = new User();
                    #region verify
                    // One bad User makes the whole read fail and discards the users already
                    // parsed.
                    if (!user.Read(curNode)) 
                        return (false);
                    #endregion
                    list.Add(user);
                }
                curNode = curNode.NextSibling;
            }
            // A Users element whose children include no User entries yields true with an empty
            // array.
            this.Users = list.ToArray();
            list.Clear();
            return (true);
        }
    }
}
