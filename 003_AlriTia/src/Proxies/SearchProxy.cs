using QuariVia.Assistants;
using QuariVia.Data;
using System.Collections.Generic;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.Proxies
{
    /// <summary>
    /// Maps search constraints onto Explore.Instance queries and merges their items as IData.
    /// </summary>
    public class SearchProxy
    {
        #region enums

        /// <summary>
        /// What constraints are applied upon the search?
        /// </summary>
        public enum SearchConstraints
        {
            /// <summary>
            /// Search over all objects.
            /// </summary>
            All,

            /// <summary>
            /// Search only in categories.
            /// </summary>
            Categories,

            /// <summary>
            /// Search only in contacts.
            /// </summary>
            Contacts,

            /// <summary>
            /// Search only in contents.
            /// </summary>
            Content,

            /// <summary>
            /// Search only in documents.
            /// </summary>
            Documents,

            /// <summary>
            /// Search only in groups.
            /// </summary>
            Groups,

            /// <summary>
            /// Search only in keywords.
            /// </summary>
            Keywords,

            /// <summary>
            /// Search only in tags.
            /// </summary>
            Tags,
        }

        #endregion enums

        #region methods

        /// <summary>
        /// Search for a string in some constraints.
        /// </summary>
        /// <param name="text">The text to search for.</param>
        /// <param name="constraints">List of constraints.</param>
        public static List<IData> Search(string text, List<SearchConstraints> constraints)
        {
            // Declared outside the try so that, when one area throws, the items already added from
            // earlier areas are still returned.
            List<IData> result = new List<IData>();
            try
            {
                // A null list, or one that holds All, runs a single SearchAll and ignores the
                // other entries. If that search throws, the result is empty.
                if (constraints == null || constraints.Contains(SearchConstraints.All))
                    return Search(text, SearchConstraints.All);

                foreach (SearchConstraints constraint in constraints)
                {
                    // Results are appended in list order with no duplicate removal. A constraint
                    // listed twice, or an item found in two areas, appears twice. An empty list
                    // gives an empty result.
                    result.AddRange(Search(text, constraint));
                }
            }
            catch (System.Exception ex)
            {
                Debug.WriteLine("Exception was thrown from SearchProxy");
                Errors.OnError(typeof(SearchProxy), ex);
            }
            return result;
        }

        /// <summary>
        /// Search for a string in a specific constraint.
        /// </summary>
        /// <param name="text">The text to search for.</param>
        /// <param name="constraint">The constraint to search in.</param>
        private static List<IData> Search(string text, SearchConstraints constraint)
        {
            switch (constraint)
            {
                case SearchConstraints.Contacts:
                    return Explore.Instance.SearchContacts(text).ConvertAll(obj => (IData)obj);

                case SearchConstraints.Content:
                    return Explore.Instance.SearchContent(text).ConvertAll(obj => (IData)obj);

                case SearchConstraints.Documents:
                    return Explore.Instance.SearchDocuments(text).ConvertAll(obj => (IData)obj);

                case SearchConstraints.Groups:
                    return Explore.Instance.SearchGroups(text).ConvertAll(obj => (IData)obj);

                case SearchConstraints.Tags:
                    return Explore.Instance.SearchTags(text).ConvertAll(obj => (IData)obj);

                case SearchConstraints.Categories:
                    return Explore.Instance.SearchCategories(text).ConvertAll(obj => (IData)obj);

                case SearchConstraints.All:
                    return Explore.Instance.SearchAll(text).ConvertAll(obj => (IData)obj);
            }

            // Keywords, and any value without a case above, end here, so they add nothing to the
            // merged result.
            return new List<IData>();
        }

        #endregion methods
    }
}
