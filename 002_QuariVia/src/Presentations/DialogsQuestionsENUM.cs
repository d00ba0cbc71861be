namespace QuariVia.Presentations
{
    /// <summary>
    /// Questions Enumeration
    /// </summary>
    /// <remarks>Unlike the MessageBoxENUM, which holds only message box captions alone
    /// this enumeration holds all details about the message box string, caption, icon, buttons, etc.
    /// 
    /// </remarks>
    public enum DialogsQuestionsENUM
    {
        /// <summary>
        /// Each value selects a full dialog definition, with text, caption, icon and buttons.
        /// </summary>
        ReIndexQuestion=1,
        StopIndexing=2
    }
}
