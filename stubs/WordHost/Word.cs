// Stands in for Word's object model (Application, Documents, Document, DocumentProperties/DocumentProperty, Windows,
// Window) as far as the add-in 015 and 018's document wrappers (TDocAppHost, TDocument) reach it: members by name (late
// binding) and Word's application events (IApplicationEvents2) through a connection point whose sinks are called by
// member name. A document is a real file: Save writes it as a Word package (its text and its custom properties in
// docProps/custom.xml, as Word keeps them); Open reads the custom properties back from such a package.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OutlookHost;
using veltatra.Interop.Office.Documents.Word;

namespace WordHost
{
    public sealed class Application : Source
    {
        public Application(string version) { Version = version; Documents = new Documents(this); }
        public string Name => "Microsoft Word";
        public string Version { get; }
        public Documents Documents { get; }
        public object ActiveDocument => Documents.List.LastOrDefault();
        public CommandBars CommandBars { get; } = new CommandBars();
        /// <summary>Word's application events (DocumentOpen, DocumentBeforeSave, DocumentBeforeClose ...).</summary>
        internal Point AppEvents => Events(typeof(IApplicationEvents2));
    }

    public sealed class Documents
    {
        readonly Application app;
        internal readonly List<Document> List = new List<Document>();
        internal Documents(Application app) { this.app = app; }
        public int Count => List.Count;
        public object Item(object index) => List[Convert.ToInt32(index) - 1];
        /// <summary>Opens a file in a new window and raises DocumentOpen.</summary>
        public Document Open(string fileName)
        {
            var d = new Document(app, fileName);
            List.Add(d);
            d.Window.Show();
            app.AppEvents.Raise("DocumentOpen", d);
            return d;
        }
        internal void Remove(Document d) => List.Remove(d);
    }

    public sealed class Document
    {
        readonly Application app;
        string text = "";
        internal Document(Application app, string fileName)
        {
            this.app = app;
            FullName = System.IO.Path.GetFullPath(fileName);
            Windows = new Windows(new Window(this));
            if (File.Exists(FullName)) Read();
        }
        public string FullName { get; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => System.IO.Path.GetDirectoryName(FullName);
        public bool Saved { get; set; } = true;
        public bool ReadOnly => File.Exists(FullName) && new FileInfo(FullName).IsReadOnly;
        public DocumentProperties CustomDocumentProperties { get; } = new DocumentProperties();
        public Windows Windows { get; }
        internal Window Window => Windows.Items[0];

        /// <summary>DocumentBeforeSave (SaveAsUI false), then, unless a sink cancelled, the file is written.</summary>
        public void Save()
        {
            var args = new object[] { this, false, false };
            app.AppEvents.Raise("DocumentBeforeSave", args);
            if ((bool)args[2]) return;
            Write();
            Saved = true;
        }

        /// <summary>DocumentBeforeClose, then, unless a sink cancelled, the document and its window go.</summary>
        public void Close()
        {
            var args = new object[] { this, false };
            app.AppEvents.Raise("DocumentBeforeClose", args);
            if ((bool)args[1]) return;
            app.Documents.Remove(this);
            Window.Close();
        }

        const string CustomNs = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        const string VtNs = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        /// <summary>The id set of user-defined properties (FMTID_UserDefinedProperties), as Word writes it in custom.xml.</summary>
        const string FmtidUdp = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        /// <summary>The file as a Word package: the text, and the custom properties in docProps/custom.xml.</summary>
        void Write()
        {
            using (var zip = ZipFile.Open(FullName + ".tmp", ZipArchiveMode.Create))
            {
                Entry(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/>"
                    + "<Override PartName=\"/docProps/custom.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.custom-properties+xml\"/></Types>");
                Entry(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/>"
                    + "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties\" Target=\"docProps/custom.xml\"/></Relationships>");
                Entry(zip, "word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p><w:r><w:t>"
                    + SecurityElement.Escape(text) + "</w:t></w:r></w:p></w:body></w:document>");
                var props = new StringBuilder("<Properties xmlns=\"" + CustomNs + "\" xmlns:vt=\"" + VtNs + "\">");
                int pid = 2;
                foreach (var p in CustomDocumentProperties.List)
                    props.Append("<property fmtid=\"" + FmtidUdp + "\" pid=\"" + pid++ + "\" name=\"" + SecurityElement.Escape(p.Name) + "\"><vt:lpwstr>"
                        + SecurityElement.Escape(Convert.ToString(p.Value)) + "</vt:lpwstr></property>");
                Entry(zip, "docProps/custom.xml", props.Append("</Properties>").ToString());
            }
            File.Copy(FullName + ".tmp", FullName, true);
            File.Delete(FullName + ".tmp");
        }

        static void Entry(ZipArchive zip, string name, string xml)
        {
            using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
        }

        /// <summary>A Word package's text and custom properties; any other file is taken as plain text.</summary>
        void Read()
        {
            try
            {
                using (var zip = ZipFile.OpenRead(FullName))
                {
                    var body = zip.GetEntry("word/document.xml");
                    if (body != null) using (var r = new StreamReader(body.Open())) text = string.Concat(Regex.Matches(r.ReadToEnd(), "<w:t>([^<]*)</w:t>").Cast<Match>().Select(m => m.Groups[1].Value));
                    var custom = zip.GetEntry("docProps/custom.xml");
                    if (custom != null)
                        using (var r = new StreamReader(custom.Open()))
                            foreach (Match m in Regex.Matches(r.ReadToEnd(), "<property [^>]*name=\"([^\"]*)\"[^>]*><vt:lpwstr>([^<]*)</vt:lpwstr></property>"))
                                CustomDocumentProperties.Add(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value), false, 4, System.Net.WebUtility.HtmlDecode(m.Groups[2].Value));
                }
            }
            catch (InvalidDataException) { text = File.ReadAllText(FullName); }
        }
    }

    /// <summary>A document's custom (or built-in) properties: Item(name) throws for a name it does not hold, as Office's does.</summary>
    public sealed class DocumentProperties
    {
        internal readonly List<DocumentProperty> List = new List<DocumentProperty>();
        public DocumentProperty this[string name]
            => List.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("Invalid procedure call or argument", nameof(name));
        public DocumentProperty Add(string name, bool linkToContent, object type, object value)
        {
            var p = new DocumentProperty { Name = name, Value = value };
            List.Add(p);
            return p;
        }
    }

    public sealed class DocumentProperty
    {
        public string Name { get; internal set; }
        public object Value { get; set; }
    }

    public sealed class Windows
    {
        internal readonly List<Window> Items = new List<Window>();
        internal Windows(Window w) { Items.Add(w); }
        public object Item(object index) => Items[Convert.ToInt32(index) - 1];
    }

    /// <summary>A document window: a WinForms window, whose handle 018 takes as the window's.</summary>
    public sealed class Window : Form
    {
        internal Window(Document d) { Text = d.Name + " - Word"; Width = 900; Height = 600; }
    }
}
