namespace QuariVia.Presentations
{
    /// <summary>
    /// Preview Mode
    /// </summary>
    public enum PreviewBoxMode
    {
        /// <summary>
        /// Black is present
        /// </summary>
        Empty = 0,
        /// <summary>
        /// Image is present
        /// </summary>
        Thumbnail = 1,
        /// <summary>
        /// Web Browser is present
        /// </summary>
        Preview = 2
    }
}
