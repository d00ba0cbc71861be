using System;
using System.IO;
using veltatra.MAPI;
using veltatra.Office.Outlook;

namespace veltatra.Interop.Documents
{
    /// <summary>An Office document (Word document, presentation or workbook) reached by late binding.</summary>
    public class TDocument : OLObject, ITDoc
    {
        public TDocument() { }
        /// <summary>Binds the interface pointer and takes over its reference.</summary>
        public TDocument(IntPtr p) { BindToPtr(p); CCOM.Release(p); }
        public IntPtr LPBuiltInDocumentProperties => GetPtr("BuiltInDocumentProperties");
        public IntPtr LPCustomDocumentProperties => GetPtr("CustomDocumentProperties");
        public IntPtr LPCommandBars => GetPtr("CommandBars");
        public IntPtr LPCDocument => m_COMSINK.Info.LPUNK;
        public string Name => Convert.ToString(Get("Name"));
        public string FullName => Convert.ToString(Get("FullName"));
        public string Path => Convert.ToString(Get("Path"));
        public string Password { get => Convert.ToString(Get("Password")); set => Set("Password", value); }
        public bool Save() { Call("Save"); return true; }
        public bool Saved { get => Convert.ToBoolean(Get("Saved")); set => Set("Saved", value); }
        public bool Readonly => Convert.ToBoolean(Get("ReadOnly"));
        public bool Final { get => Convert.ToBoolean(Get("Final")); set => Set("Final", value); }
        /// <summary>The saved file of the document, or null while it has none.</summary>
        public byte[] ChrnfileContent(ChrnfileContentType type) => File.Exists(FullName) ? File.ReadAllBytes(FullName) : null;
    }
}

namespace veltatra.Interop.Office.Documents.Word
{
    using veltatra.Interop.Documents;

    public class WdDocument : TDocument
    {
        public WdDocument() { }
        public WdDocument(IntPtr p) : base(p) { }
        public IntPtr LPBookmarks => GetPtr("Bookmarks");
        public void Compare(string name) => Call("Compare", name);
    }

    public class WdSelection : OLObject
    {
        public string Text => Convert.ToString(Get("Text"));
        public IntPtr LPBookmarks => GetPtr("Bookmarks");
        public IntPtr LPRange => GetPtr("Range");
    }

    public class WdBookmarks : OLObject
    {
        public int Count => Convert.ToInt32(Get("Count"));
        public object this[object index] => Ptr(Call("Item", index));
        public bool Exists(string name) => Convert.ToBoolean(Call("Exists", name));
        public IntPtr Add(string name, object range) => Ptr(Call("Add", name, range));
    }

    public class WdBookmark : OLObject
    {
        public string Name => Convert.ToString(Get("Name"));
        public void Select() => Call("Select");
    }
}

namespace veltatra.Interop.Office.Documents.PPT
{
    public class PPTPresentation : veltatra.Interop.Documents.TDocument { public PPTPresentation() { } public PPTPresentation(IntPtr p) : base(p) { } }
}
