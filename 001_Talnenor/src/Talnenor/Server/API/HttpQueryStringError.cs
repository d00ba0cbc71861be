namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists errors that may be reached during query string validation.
    /// </summary>
    public enum HttpQueryStringError
    {
        /// <summary>
        /// No error.
        /// </summary>
        NoError = 0,

        /// <summary>
        /// Invalid query string.
        /// </summary>
        Invalid = 1,
    }
}
