/*
 * An error report that can be written to and read from XML with a single SupportExceptionIssue
 * root element. A shared static Local instance describes the running process. Its Client and User
 * come from General, its Machine from Environment.MachineName and its Process from the current
 * process name. Other instances copy these four values from Local when their own are unset or
 * empty. Setters screen their input: Owner and User must pass IsEmail, Client must pass IsUID,
 * DatabaseVersion must exceed 150 and CreateDate must fall after the year 2000. Rejected values
 * are stored as null, so the getters fall back to their defaults. WriteToXml emits only non-empty
 * values, and ReadFromXml feeds what it reads back through the same setters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace Talnenor.Server.API
{
    public class SupportExceptionIssue
    {

        /// <summary>
        /// Created with isLocal true; non-local instances read their default Client, Machine, User
        /// and Process from this instance.
        /// </summary>
        public static readonly SupportExceptionIssue Local = new SupportExceptionIssue(true);

        /// <summary>
        /// When true, Assembly, Description, Message, Owner, Type and Data all return null instead
        /// of their stored values or defaults.
        /// </summary>
        private readonly bool isLocal;

        private string assembly;
        private string client;
        private string description;
        private string machine;
        private string message;
        private string owner;
        private string type;
        private string user;
        private string process;
        private int? databaseVersion;
        private DateTime? createDate;
        /// <summary>
        /// Keys are compared by current culture ignoring case, so "Key" and "KEY" are one entry;
        /// being sorted, the entries are written to XML in key order.
        /// </summary>
        private readonly SortedList<string, object> data;

        private Version applicationVersion;

        public DateTime CreateDate
        {
            // The first read fixes an unset date to the current UTC time, so later reads return
            // that same instant. The setter ignores dates in year 2000 or earlier; for example,
            // default(DateTime), in year 1, leaves the previous value in place.
            get { return (createDate = createDate ?? DateTime.UtcNow).Value; }
            set { if (value.Year > 2000) createDate = value; }
        }

        public Version ApplicationVersion
        {
            get { return applicationVersion; }
            set { applicationVersion = value; }
        }

        public IDictionary<string, object> Data
        {
            get { return isLocal ? null : data; }
        }

        public string Assembly
        {
            get { return isLocal ? null : (assembly ?? ""); }
            set { assembly = value; }
        }

        public string Description
        {
            get { return isLocal ? null : (description ?? ""); }
            set { description = value; }
        }

        public string Message
        {
            get { return isLocal ? null : (message ?? ""); }
            set { message = value; }
        }

        public string Owner
        {
            // Falls back to a fixed default when no valid owner is stored.
            get { return isLocal ? null : (owner ?? "support@helpdesk.example"); }
            // A value that fails IsEmail clears any earlier owner rather than keeping it, so the
            // getter then returns the default.
            set { owner = Validations.IsEmail(value) ? value : null; }
        }

        public string Type
        {
            get { return isLocal ? null : (type ?? ""); }
            set { type = value; }
        }

        public int DatabaseVersion
        {
            get { return databaseVersion ?? 0; }
            // Values of 150 or less are stored as null and read back as 0; for example, setting
            // 120 yields 0 and setting 151 yields 151.
            set { databaseVersion = value > 150 ? value : (int?)null; }
        }

        public string Client
        {
            get
            {
                // The local instance asks General every time and caches nothing. A non-local
                // instance copies Local.Client on first read, and an empty result is turned back
                // to null so the next read tries Local again.
                if (isLocal)
                    return General.Client;

                if (client == null)
                    client = Local.Client;

                if (string.IsNullOrEmpty(client))
                    client = null;

                return client ?? "";
            }
            // A value that fails IsUID becomes null, so the next read falls back to Local.Client.
            set { client = Validations.IsUID(value) ? value : null; }
        }

        public string Machine
        {
            get
            {
                // Unlike Client and User, the local instance caches the machine name in its own
                // field after the first read.
                if (machine == null)
                    machine = isLocal ? Environment.MachineName : Local.Machine;

                if (string.IsNullOrEmpty(machine))
                    machine = null;

                return machine ?? "";
            }
            set { machine = value; }
        }

        public string User
        {
            get
            {
                if (isLocal)
                    return General.User;

                if (user == null)
                    user = Local.User;

                if (string.IsNullOrEmpty(user))
                    user = null;

                return user ?? "";
            }
            set { user = Validations.IsEmail(value) ? value : null; }
        }

        public string Process
        {
            get
            {
                // The current process name is looked up once for the local instance and then
                // cached; non-local instances copy it from Local.
                if (process == null)
                    if (isLocal)
                    {
                        var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                        process = currentProcess.ProcessName;
                    }
                    else process = Local.Process;

                if (string.IsNullOrEmpty(process))
                    process = null;

                return process ?? "";
            }
            set { process = value; }
        }

        /// <summary>
        /// Public construction always yields a non-local instance, so only Local has isLocal set.
        /// </summary>
        public SupportExceptionIssue() : this(false)
        {
        }

        private SupportExceptionIssue(bool Local)
        {
            this.isLocal = Local;

            data = new SortedList<string, object>(StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Builds one root element. Short values go into attributes, while Message, Description and
        /// Data entries go into child elements. Text values are trimmed, and the method returns the
        /// serialized document as a string.
        /// </summary>
        public string WriteToXml()
        {
            var dc = new XmlDocument();
            var node = dc.AppendChild(dc.CreateElement("SupportExceptionIssue"));

            if (node == null || node.Attributes == null)
                return null;

            if (string.IsNullOrEmpty(Assembly) == false)
                node.Attributes.Append(dc.CreateAttribute("Assembly")).Value = Assembly.Trim();

            if (string.IsNullOrEmpty(Owner) == false)
                node.Attributes.Append(dc.CreateAttribute("Owner")).Value = Owner.Trim();

            if (string.IsNullOrEmpty(Type) == false)
                node.Attributes.Append(dc.CreateAttribute("Type")).Value = Type.Trim();

            // These four getters fill unset values from Local, so an issue written without them
            // carries the current machine's client, machine, user and process.
            if (string.IsNullOrEmpty(Client) == false)
                node.Attributes.Append(dc.CreateAttribute("Client")).Value = Client.Trim();

            if (string.IsNullOrEmpty(Machine) == false)
                node.Attributes.Append(dc.CreateAttribute("Machine")).Value = Machine.Trim();

            if (string.IsNullOrEmpty(User) == false)
                node.Attributes.Append(dc.CreateAttribute("User")).Value = User.Trim();

            if (string.IsNullOrEmpty(Process) == false)
                node.Attributes.Append(dc.CreateAttribute("Process")).Value = Process.Trim();

            // Because the setter keeps only values above 150, any version that reaches this check
            // and is written is above 150.
            if (DatabaseVersion > 100)
                node.Attributes.Append(dc.CreateAttribute("DatabaseVersion")).Value = DatabaseVersion.ToString();

            if (ApplicationVersion != null)
                node.Attributes.Append(dc.CreateAttribute("ApplicationVersion")).Value = ApplicationVersion.ToString();

            // An unset date reads as the current UTC time, so the attribute is normally written.
            // The month name comes from the current culture, and tt appends the AM/PM designator
            // after the 24-hour HH value.
            if (CreateDate.Year > 2000)
                node.Attributes.Append(dc.CreateAttribute("CreateDate")).Value = CreateDate.ToString("yyyy-MMM-dd HH:mm:ss tt");

            if (string.IsNullOrEmpty(Message) == false)
                node.AppendChild(dc.CreateElement("Message")).InnerText = Message.Trim();

            if (string.IsNullOrEmpty(Description) == false)
                node.AppendChild(dc.CreateElement("Description")).InnerText = Description.Trim();

            if (Data.Count > 0)
            {
                var data = node.AppendChild(dc.CreateElement("Data"));

                if (data != null)
                    foreach (var item in Data)
                    {
                        // Entries with an empty key or a null value are skipped; other values are
                        // stored as their ToString text, so their original types are lost.
                        if (string.IsNullOrEmpty(item.Key) || object.ReferenceEquals(item.Value, null))
                            continue;

                        var value = item.Value.ToString();
                        var itemNode = data.AppendChild(dc.CreateElement("Item"));

                        if (itemNode == null || itemNode.Attributes == null)
                            continue;

                        itemNode.Attributes.Append(dc.CreateAttribute("Name")).Value = item.Key;
                        itemNode.InnerText = value;
                    }
            }

            return dc.OuterXml;
        }

        /// <summary>
        /// Returns null for empty input or a missing root. LoadXml throws XmlException on malformed
        /// text, and that exception is not caught here. Setting XmlResolver to null stops the
        /// document from resolving external resources such as DTDs.
        /// </summary>
        public static SupportExceptionIssue ReadFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;

            var dc = new XmlDocument();
            dc.XmlResolver = null;
            dc.LoadXml(xml);

            if (dc.HasChildNodes == false)
                return null;

            // The indexer returns the first child element with exactly this name, so the root name
            // match is case-sensitive.
            var node = dc["SupportExceptionIssue"];

            if (node == null || node.Attributes == null)
                return null;

            var response = new SupportExceptionIssue(false);

            // Attributes and child nodes are read when the root has either of them.
            if (node.Attributes.Count > 0 || node.HasChildNodes)
            {
                foreach (var att in node.Attributes)
                {
                    if (att == null)
                        continue;

                    var attribute = att as XmlAttribute;

                    if (attribute == null || string.IsNullOrEmpty(attribute.Value))
                        continue;

                    // Attribute names are lowercased before matching, so "OWNER" and "owner" both
                    // work. Each value then passes through the property setter, which applies the
                    // same validation as direct assignment.
                    var key = attribute.Name.Trim().ToLower();

                    switch (key)
                    {
                        case "assembly":
                            response.Assembly = attribute.Value;
                            continue;
                        case "owner":
                            response.Owner = attribute.Value;
                            continue;
                        case "user":
                            response.User = attribute.Value;
                            continue;
                        case "type":
                            response.Type = attribute.Value;
                            continue;
                        case "process":
                            response.Process = attribute.Value;
                            continue;
                        case "client":
                            response.Client = attribute.Value;
                            continue;
                        case "machine":
                            response.Machine = attribute.Value;
                            continue;
                        case "createdate":

                            var createdate = DateTime.Now;

                            // If TryParse fails or gives a year of 2000 or earlier, the default
                            // UTC-now behaviour of the getter is kept.
                            if (DateTime.TryParse(attribute.Value, out createdate) && createdate.Year > 2000)
                                response.CreateDate = createdate;
                            continue;
                        case "applicationversion":
                            // Unlike the date and number cases, this value is not pre-checked; the
                            // Version constructor throws on a malformed string, and the exception
                            // leaves ReadFromXml.
                            response.ApplicationVersion = new Version(attribute.Value);
                            continue;
                        case "databaseversion":

                            var databaseversion = 0;
                            // This check lets values above 100 through, but the setter still keeps
                            // only values above 150; for example, "120" passes here and then reads
                            // back as 0.
                            if (int.TryParse(attribute.Value, out databaseversion) && databaseversion > 100)
                                response.DatabaseVersion = databaseversion;
                            continue;
                    }
                }

                var message = node["Message"];
                if (message != null)
                    response.Message = message.InnerText;

                var description = node["Description"];

                if (description != null)
                    response.Description = description.InnerText;

                XmlNode data = node["Data"];

                if (data != null && data.HasChildNodes)
                {
                    // The data variable is reused as the cursor over the children of the Data
                    // element.
                    for (data = data.FirstChild; data != null; data = data.NextSibling)
                    {
                        // An Item element must have child nodes, meaning non-empty content. Its
                        // element name is matched ignoring case, unlike the root name.
                        if (data.Attributes == null || data.HasChildNodes == false)
                            continue;

                        if (string.Compare(data.Name, "Item", ignoreCase: true) != 0)
                            continue;

                        if (string.IsNullOrEmpty(data.InnerText))
                            continue;

                        var dataName = data.Attributes["Name"];

                        if (dataName == null || string.IsNullOrEmpty(dataName.Value))
                            continue;

                        var key = dataName.Value;

                        // The first occurrence of a key wins, using the dictionary's
                        // case-insensitive comparer; values are kept as strings.
                        if (response.Data.ContainsKey(key))
                            continue;

                        response.Data.Add(key, data.InnerText);
                    }
                }
            }

            return response;
        }

    }
}
