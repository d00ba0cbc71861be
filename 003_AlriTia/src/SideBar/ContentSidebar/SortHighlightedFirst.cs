namespace AlriTia.SideBar.ContentSidebar
{
    using System.Collections.Generic;

    /// <summary>
    /// The sort highlighted first.
    /// </summary>
    public class SortHighlightedFirst : IComparer<ContactItem>
    {
        #region Public Methods and Operators

        /// <summary>
        /// The compare.
        /// </summary>
        /// <param name="x">
        ///     The x.
        /// </param>
        /// <param name="y">
        ///     The y.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int Compare(ContactItem x, ContactItem y)
        {
            // The arguments are swapped so that true sorts before false, putting highlighted
            // contacts first. Order within each group is not set by this comparer, and a null
            // contact throws.
            return Comparer<bool>.Default.Compare(y.Highlighted, x.Highlighted);
        }
        #endregion
    }
}
