namespace QuariVia.Presentations
{
    /// <summary>
    /// Labels Enumberation
    /// </summary>
    /// <remarks>Very similar in concept to the TitlesEnum</remarks>
    public enum  LabelsENUM
    {
        /// <summary>
        /// Numeric key for a label text.
        /// </summary>
        FollowupCheckbox = 1
    }
}
