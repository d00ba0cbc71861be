// Stands in for Word's object model (Application, Documents, Document, DocumentProperties/DocumentProperty, Windows,
// Window, Selection, Range, Bookmarks/Bookmark) as far as the add-in 015 and 018's document wrappers (TDocAppHost,
// TDocument, WdSelection, WdBookmarks) reach it: members by name (late binding) and Word's application events
// (IApplicationEvents2) through a connection point whose sinks are called by member name. A document is a real file:
// Save writes it as a Word package (its text with its bookmarks, and its custom properties in docProps/custom.xml, where
// Word also keeps "Mark as Final" as _MarkAsFinal); Open reads them back from such a package. The window shows the
// document's text; the selection is the text selected there.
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
        /// <summary>The selection in the active document's window.</summary>
        public Selection Selection => Documents.List.LastOrDefault()?.Window.Selection;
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
        internal string text = "";
        internal Document(Application app, string fileName)
        {
            this.app = app;
            FullName = System.IO.Path.GetFullPath(fileName);
            if (File.Exists(FullName)) Read();
            Windows = new Windows(new Window(this));
        }
        public string FullName { get; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => System.IO.Path.GetDirectoryName(FullName);
        public bool Saved { get; set; } = true;
        public bool ReadOnly => File.Exists(FullName) && new FileInfo(FullName).IsReadOnly;
        public DocumentProperties CustomDocumentProperties { get; } = new DocumentProperties();
        internal readonly List<Bookmark> BookmarkList = new List<Bookmark>();
        public Bookmarks Bookmarks => new Bookmarks(this, null);
        /// <summary>"Mark as Final": Word keeps it as the custom property _MarkAsFinal.</summary>
        public bool Final
        {
            get => CustomDocumentProperties.List.Any(p => p.Name == "_MarkAsFinal" && true.Equals(p.Value));
            set { CustomDocumentProperties.List.RemoveAll(p => p.Name == "_MarkAsFinal"); if (value) CustomDocumentProperties.Add("_MarkAsFinal", false, 0, true); }
        }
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
                // the text in runs cut where bookmarks start or end, each bookmark marked around its range
                var body = new StringBuilder();
                var cuts = BookmarkList.SelectMany(b => new[] { b.Start, b.End }).Concat(new[] { 0, text.Length }).Distinct().OrderBy(i => i).ToList();
                for (int i = 0; i < cuts.Count; i++)
                {
                    foreach (var b in BookmarkList.Where(b => b.Start == cuts[i])) body.Append("<w:bookmarkStart w:id=\"" + BookmarkList.IndexOf(b) + "\" w:name=\"" + SecurityElement.Escape(b.Name) + "\"/>");
                    foreach (var b in BookmarkList.Where(b => b.End == cuts[i])) body.Append("<w:bookmarkEnd w:id=\"" + BookmarkList.IndexOf(b) + "\"/>");
                    if (i + 1 < cuts.Count && cuts[i + 1] > cuts[i]) body.Append("<w:r><w:t xml:space=\"preserve\">" + SecurityElement.Escape(text.Substring(cuts[i], cuts[i + 1] - cuts[i])) + "</w:t></w:r>");
                }
                Entry(zip, "word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p>"
                    + body + "</w:p></w:body></w:document>");
                var props = new StringBuilder("<Properties xmlns=\"" + CustomNs + "\" xmlns:vt=\"" + VtNs + "\">");
                int pid = 2;
                foreach (var p in CustomDocumentProperties.List)
                    props.Append("<property fmtid=\"" + FmtidUdp + "\" pid=\"" + pid++ + "\" name=\"" + SecurityElement.Escape(p.Name) + "\">"
                        + (p.Value is bool ? "<vt:bool>" + ((bool)p.Value ? "true" : "false") + "</vt:bool>" : "<vt:lpwstr>" + SecurityElement.Escape(Convert.ToString(p.Value)) + "</vt:lpwstr>") + "</property>");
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
                    if (body != null)
                        using (var r = new StreamReader(body.Open()))
                        {
                            var starts = new Dictionary<string, Bookmark>();
                            var t = new StringBuilder();
                            foreach (Match m in Regex.Matches(r.ReadToEnd(), "<w:t[^>]*>([^<]*)</w:t>|<w:bookmarkStart w:id=\"(\\d+)\" w:name=\"([^\"]*)\"/>|<w:bookmarkEnd w:id=\"(\\d+)\"/>"))
                                if (m.Groups[1].Success) t.Append(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value));
                                else if (m.Groups[2].Success) BookmarkList.Add(starts[m.Groups[2].Value] = new Bookmark(this, System.Net.WebUtility.HtmlDecode(m.Groups[3].Value), t.Length, t.Length));
                                else if (starts.TryGetValue(m.Groups[4].Value, out var b)) b.End = t.Length;
                            text = t.ToString();
                        }
                    var custom = zip.GetEntry("docProps/custom.xml");
                    if (custom != null)
                        using (var r = new StreamReader(custom.Open()))
                            foreach (Match m in Regex.Matches(r.ReadToEnd(), "<property [^>]*name=\"([^\"]*)\"[^>]*><vt:(lpwstr|bool)>([^<]*)</vt:\\2></property>"))
                                CustomDocumentProperties.Add(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value), false, 4,
                                    m.Groups[2].Value == "bool" ? (object)(m.Groups[3].Value == "true") : System.Net.WebUtility.HtmlDecode(m.Groups[3].Value));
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

    /// <summary>A document window: a WinForms window, whose handle 018 takes as the window's, showing the document's text.</summary>
    public sealed class Window : Form
    {
        internal readonly TextBox Box = new TextBox { Multiline = true, ReadOnly = true, HideSelection = false, Dock = DockStyle.Fill };
        internal Window(Document d)
        {
            Text = d.Name + " - Word"; Width = 900; Height = 600;
            Box.Text = d.text;
            Controls.Add(Box);
            Selection = new Selection(d, this);
        }
        internal Selection Selection { get; }
    }

    /// <summary>A window's selection: the text selected in it; its bookmarks are the document's within the selection.</summary>
    public sealed class Selection
    {
        readonly Document doc;
        readonly Window window;
        internal Selection(Document d, Window w) { doc = d; window = w; }
        public string Text => window.Box.SelectedText;
        public Range Range => new Range(window.Box.SelectionStart, window.Box.SelectionStart + window.Box.SelectionLength);
        public Bookmarks Bookmarks => new Bookmarks(doc, Range);
    }

    public sealed class Range
    {
        internal Range(int start, int end) { Start = start; End = end; }
        internal readonly int Start, End;
    }

    /// <summary>
    /// Bookmarks of a document, or of a range of it (those inside the range); Item(index from 1, or name) throws for one
    /// that is not there, as Word's does; Add marks the given range, else the collection's range.
    /// </summary>
    public sealed class Bookmarks
    {
        readonly Document doc;
        readonly Range scope;
        internal Bookmarks(Document d, Range range) { doc = d; scope = range; }
        List<Bookmark> Items => doc.BookmarkList.FindAll(b => scope == null || b.Start >= scope.Start && b.End <= scope.End);
        public int Count => Items.Count;
        public Bookmark Item(object index)
            => (index is string ? Items.Find(b => b.Name == (string)index) : Items.ElementAtOrDefault(Convert.ToInt32(index) - 1))
               ?? throw new ArgumentException("The requested member of the collection does not exist.");
        public bool Exists(string name) => Items.Exists(b => b.Name == name);
        public Bookmark Add(string name, [System.Runtime.InteropServices.Optional] object range)
        {
            var r = range as Range ?? scope ?? new Range(0, 0);
            doc.BookmarkList.RemoveAll(b => b.Name == name);
            var b = new Bookmark(doc, name, r.Start, r.End);
            doc.BookmarkList.Add(b);
            doc.Saved = false;
            return b;
        }
    }

    public sealed class Bookmark
    {
        readonly Document doc;
        internal Bookmark(Document d, string name, int start, int end) { doc = d; Name = name; Start = start; End = end; }
        public string Name { get; }
        internal int Start, End;
        /// <summary>Selects the bookmark's range in the document's window.</summary>
        public void Select() => doc.Window.Box.Select(Start, End - Start);
    }
}
