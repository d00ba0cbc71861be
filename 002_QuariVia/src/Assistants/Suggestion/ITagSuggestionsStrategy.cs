using QuariVia.Data;
using System.Collections.Generic;

namespace QuariVia.Assistants.Suggestion
{
    /// <summary>
    /// Interface which has to be implemented by all suggestion stratgies.
    /// </summary>
    public interface ITagSuggestionsStrategy
    {
        /// <summary>
        /// Approve suggested tag and create new Tag isstance.
        /// </summary>
        /// <param name="suggested">Instance of <see cref="ISuggestedTag"/> interface.</param>
        /// <returns>ITag instance of created tag. Null If tag with same keyword already exists or tag could not be created.</returns>
        QuariVia.Data.ITag AcceptSuggestedTag(QuariVia.Data.ISuggestedTag suggested);

        /// <summary>
        /// Reject suggested tag, approved by this method wont be suggested arry again.
        /// </summary>
        /// <param name="suggested">Instance of <see cref="QuariVia.Data.ISuggestedTag"/> interface.</param>
        void RejectSuggestedTag(QuariVia.Data.ISuggestedTag suggested);

        /// <summary>
        /// Load all data needed for suggestions.
        /// </summary>
        /// <returns>Generic list of all suggestions.</returns>
        List<QuariVia.Data.ISuggestedTag> LoadData();

        /// <summary>
        /// Get description of suggestion count;
        /// </summary>
        string CountDescription { get; }

        /// <summary>
        /// Description of most relevant suggestion count.
        /// </summary>
        string MostRelevantSuggestionsCountDescription { get; }
        /// <summary>
        /// Get total suggestions count.
        /// </summary>
        int TotalSuggestionsCount { get; }

        /// <summary>
        /// Get most relevant suggestions count;
        /// </summary>
        int MostRelevantSuggestionsCount { get; }

        /// <summary>
        /// Accept all suggestions that are most relevant.
        /// </summary>
        void AcceptAllRelevant();
    }
}
