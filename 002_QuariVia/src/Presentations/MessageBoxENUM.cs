namespace QuariVia.Presentations
{
    /// <summary>
    /// Message Box Enumeration
    /// </summary>
    /// <remarks>A bit similar in concept to the TitlesEnum but 
    /// also holds information as the message box type.</remarks>
    public enum MessageBoxENUM
    {
        /// <summary>
        /// Keys for message box captions together with the box type.
        /// </summary>
        LoginFailed=1,
        LoginPassed=2
    }
}
