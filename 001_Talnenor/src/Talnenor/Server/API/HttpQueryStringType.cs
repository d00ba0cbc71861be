namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists WebCenter query string types.
    /// </summary>
    public enum HttpQueryStringType
    {
        /// <summary>
        /// Specifies workspace type.
        /// </summary>
        Workspace = 1,

        /// <summary>
        /// Specifies document type.
        /// </summary>
        Document = 2,

        /// <summary>
        /// Specifies contact type.
        /// </summary>
        Contact = 3,
    }
}
