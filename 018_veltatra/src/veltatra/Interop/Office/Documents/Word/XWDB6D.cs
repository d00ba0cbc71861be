using System.Runtime.InteropServices;

namespace veltatra.Interop.Office.Documents.Word
{
    /// <summary>
    /// Determines the type of document.
    /// </summary>
    [ComVisible(false)]
    public enum WdDocumentKind
    {
        /// <summary>
        /// Not specified
        /// </summary>
        wdDocumentNotSpecified = 0,
        /// <summary>
        /// Letter
        /// </summary>
        wdDocumentLetter = 1,
        /// <summary>
        /// Email
        /// </summary>
        wdDocumentEmail = 2
    }

    /// <summary>
    /// Specifies the type of a document.
    /// </summary>
    [ComVisible(false)]
    public enum WdDocumentType
    {
        /// <summary>
        /// A document.
        /// </summary>
        wdTypeDocument = 0,
        /// <summary>
        /// A template.
        /// </summary>
        wdTypeTemplate = 1
    }
}
