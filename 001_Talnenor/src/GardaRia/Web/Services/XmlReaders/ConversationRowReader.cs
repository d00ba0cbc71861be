/*
 * Turns one XML string describing a conversation row into an object whose fields are all nullable
 * and read-only to callers. Read loads the string and copies typed values from the root element's
 * attributes. It then walks the following elements to build the sender, creator, workspaces,
 * thread, subject, body, tags and recipients. An attribute that is missing, empty or fails to
 * parse leaves its field null instead of throwing, while malformed XML or a null string does
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GardaRia.Web.Services.XmlReaders
{
    /// <summary>
    /// Setters are private, so field values can only be assigned inside Read.
    /// </summary>
    public sealed class ConversationRowReader
    {
        public long? ID { get; private set; }
        public int? Priority { get; private set; }
        public DateTime? CreateDateUtc { get; private set; }
        public DateTime? DueDateUtc { get; private set; }
        public DateTime? StartDateUtc { get; private set; }
        public DateTime? EndDateUtc { get; private set; }

        public string RootUID { get; private set; }
        public string UID { get; private set; }
        public string Stage { get; private set; }
        public bool? Discuss { get; private set; }
        public string GroupKey { get; private set; }

        public bool? Completed { get; private set; }
        public bool? Requested { get; private set; }
        public long? Object { get; private set; }
        public DateTime? RecievedUtc { get; private set; }
        public string CommandKey { get; private set; }
        public bool? Follow { get; private set; }
        public User Sender { get; private set; }
        public User Creator { get; private set; }
        public Workspace ShadowOf { get; private set; }
        public Workspace ToDo { get; private set; }
        public Workspace Request { get; private set; }
        public string Subject { get; private set; }
        public string Body { get; private set; }
        public ContentItem Thread { get; private set; }

        public Workspace[] Workspaces { get; private set; }
        public bool? IsConfidential { get; private set; }
        public User[] Recipients { get; private set; }
        public Workspace[] Tags { get; private set; }

        /// <summary>
        /// The private constructor forces callers through Read, and Clear gives it a starting state
        /// of nulls.
        /// </summary>
        private ConversationRowReader()
        {
            this.Clear();
        }

        private void Clear()
        {
            this.ID = null;
            this.CommandKey = null;
            this.CreateDateUtc = null;
            this.RootUID = null;
            this.UID = null;
            this.GroupKey = null;
            this.Completed = null;
            this.Stage = null;
            this.Requested = null;
            this.Object = null;
            this.RecievedUtc = null;
            this.Follow = null;
            this.Sender = null;
            this.Creator = null;
            this.ShadowOf = null;
            this.ToDo = null;
            this.Request = null;
            this.DueDateUtc = null;
            this.Subject = null;
            this.Body = null;
            this.Thread = null;
            this.Workspaces = null;
            this.IsConfidential = null;
            this.Recipients = null;
            this.Tags = null;
            this.Discuss = null;
        }

        /// <summary>
        /// LoadXml throws XmlException on malformed text, so only the null check and parsing errors
        /// escape. Bad attribute values never do.
        /// </summary>
        public static ConversationRowReader Read(string Row)
        {
            if (Row == null)
                throw new ArgumentNullException("Row");

            XmlDocument Xml = new XmlDocument();
            // A null resolver stops the document from fetching external entities or DTD references
            // while it loads.
            Xml.XmlResolver = null;
            Xml.LoadXml(Row);

            XmlNode ProcessingNode = Xml.DocumentElement;
            ConversationRowReader Output = new ConversationRowReader();

            DateTime ParsedDate;
            bool b;
            long l;

            // Attributes are read only when the root exists and has at least one attribute.
            // Otherwise every attribute-based field stays null and the scan below starts from the
            // root node itself.
            if (!((ProcessingNode == null) || (ProcessingNode.Attributes == null) || (ProcessingNode.Attributes.Count == 0)))
            {
                string s = ProcessingNode.Attributes["ID"]?.Value;
                // A non-numeric ID such as "abc" yields null instead of an exception, and Object
                // follows the same pattern.
                Output.ID = string.IsNullOrEmpty(s) || !long.TryParse(s, out l) ? (long?)null : l;

                s = ProcessingNode.Attributes["CreateDate"]?.Value;
                // DateTime.TryParse uses the current culture and keeps the value as parsed. A year
                // of 2000 or earlier counts as absent, so "2000-12-31" becomes null and
                // "2001-01-01" is kept. DueDate, Recieved, StartDate and EndDate use the same
                // cut-off.
                Output.CreateDateUtc = string.IsNullOrEmpty(s) || !DateTime.TryParse(s, out ParsedDate) || ParsedDate.Year <= 2000 ? (DateTime?)null : ParsedDate;

                s = ProcessingNode.Attributes["DueDate"]?.Value;
                Output.DueDateUtc = string.IsNullOrEmpty(s) || !DateTime.TryParse(s, out ParsedDate) || ParsedDate.Year <= 2000 ? (DateTime?)null : ParsedDate;

                s = ProcessingNode.Attributes["RootUID"]?.Value;
                // Empty strings become null, so callers need only test for null.
                Output.RootUID = !string.IsNullOrEmpty(s) ? s : null;

                s = ProcessingNode.Attributes["UID"]?.Value;
                Output.UID = !string.IsNullOrEmpty(s) ? s : null;

                s = ProcessingNode.Attributes["CommandKey"]?.Value;
                Output.CommandKey = !string.IsNullOrEmpty(s) ? s : null;

                s = ProcessingNode.Attributes["Stage"]?.Value;
                Output.Stage = !string.IsNullOrEmpty(s) ? s : null;

                s = ProcessingNode.Attributes["GroupKey"]?.Value;
                Output.GroupKey = !string.IsNullOrEmpty(s) ? s : null;

                s = ProcessingNode.Attributes["Object"]?.Value;
                Output.Object = string.IsNullOrEmpty(s) || !long.TryParse(s, out l) ? (long?)null : l;

                s = ProcessingNode.Attributes["Recieved"]?.Value;
                Output.RecievedUtc = string.IsNullOrEmpty(s) || !DateTime.TryParse(s, out ParsedDate) || ParsedDate.Year <= 2000 ? (DateTime?)null : ParsedDate;

                s = ProcessingNode.Attributes["Completed"]?.Value;
                // bool.TryParse accepts "true" or "false" in any letter case, while "1" or "yes"
                // leave the field null.
                Output.Completed = string.IsNullOrEmpty(s) || !bool.TryParse(s, out b) ? (bool?)null : b;

                s = ProcessingNode.Attributes["Requested"]?.Value;
                Output.Requested = string.IsNullOrEmpty(s) || !bool.TryParse(s, out b) ? (bool?)null : b;

                s = ProcessingNode.Attributes["Priority"]?.Value;
                // Priority is parsed as a long and then cast to int. In an unchecked context a
                // value above int.MaxValue wraps, so 2147483648 becomes -2147483648.
                Output.Priority = string.IsNullOrEmpty(s) || !long.TryParse(s, out l) ? (int?)null : (int)l;

                s = ProcessingNode.Attributes["Follow"]?.Value;
                Output.Follow = string.IsNullOrEmpty(s) || !bool.TryParse(s, out b) ? (bool?)null : b;

                s = ProcessingNode.Attributes["IsConfidential"]?.Value;
                Output.IsConfidential = string.IsNullOrEmpty(s) || !bool.TryParse(s, out b) ? (bool?)null : b;

                s = ProcessingNode.Attributes["Discuss"]?.Value;
                Output.Discuss = string.IsNullOrEmpty(s) || !bool.TryParse(s, out b) ? (bool?)null : b;

                s = ProcessingNode.Attributes["StartDate"]?.Value;
                Output.StartDateUtc = string.IsNullOrEmpty(s) || !DateTime.TryParse(s, out ParsedDate) || ParsedDate.Year <= 2000 ? (DateTime?)null : ParsedDate;

                s = ProcessingNode.Attributes["EndDate"]?.Value;
                Output.EndDateUtc = string.IsNullOrEmpty(s) || !DateTime.TryParse(s, out ParsedDate) || ParsedDate.Year <= 2000 ? (DateTime?)null : ParsedDate;

                // Moving to the first child makes the loop below walk the root's children in
                // document order.
                ProcessingNode = ProcessingNode.FirstChild;
            }

            // These lists collect entries from every tags or recipients element, so two recipients
            // elements end up in one combined array.
            List<Workspace> Tags = new List<Workspace>();
            List<User> Recipients = new List<User>();
            XmlNode RowNode;
            for (; ProcessingNode != null; ProcessingNode = ProcessingNode.NextSibling)
            {
                switch (ProcessingNode.Name.Trim().ToLower())
                {
                    case "tags":
                        // Each child node of a tags element becomes one Workspace built from that
                        // node.
                        for (RowNode = ProcessingNode.FirstChild; RowNode != null; RowNode = RowNode.NextSibling)
                            Tags.Add(new Workspace(RowNode));
                        break;

                    case "recipients":
                        for (RowNode = ProcessingNode.FirstChild; RowNode != null; RowNode = RowNode.NextSibling)
                            Recipients.Add(new User(RowNode));
                        break;

                    // For single-valued elements, a later occurrence replaces an earlier one.
                    case "creator":
                        Output.Creator = new User(ProcessingNode);
                        break;

                    case "sender":
                        Output.Sender = new User(ProcessingNode);
                        break;

                    case "shadowof":
                        Output.ShadowOf = new Workspace(ProcessingNode);
                        break;

                    case "request":
                        Output.Request = new Workspace(ProcessingNode);
                        break;

                    case "todo":
                        Output.ToDo = new Workspace(ProcessingNode);
                        break;

                    case "thread":
                        Output.Thread = new ContentItem(ProcessingNode);
                        break;

                    case "subject":
                        // The element's whole inner text is trimmed, and an empty element gives an
                        // empty string rather than null.
                        Output.Subject = (ProcessingNode.InnerText ?? string.Empty).Trim();
                        break;

                    case "body":
                        Output.Body = (ProcessingNode.InnerText ?? string.Empty).Trim();
                        break;
                }
            }

            // Tags and Recipients are never null after Read and are empty arrays when nothing
            // matched. Clearing the lists afterwards leaves the copies made by ToArray intact.
            Output.Tags = Tags.ToArray();
            Tags.Clear();

            Output.Recipients = Recipients.ToArray();
            Recipients.Clear();

            return Output;
        }
    }
}
