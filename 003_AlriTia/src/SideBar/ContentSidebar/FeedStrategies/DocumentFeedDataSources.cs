// --------------------------------------------------------------------------------------------------------------------
// <summary>
// Defines the DocumentFeedDataSources class.
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    using System;
    using System.Data;

    using global::AlriTia.Controls.Complex.ActionsItems;

    using global::QuariVia.Assistants;
    using global::QuariVia.Data;

    /// <summary>
    /// Представляет сбор данных для DocumentActionFeedStrategy
    /// </summary>
    public class DocumentFeedDataSources : CustomDataSources<DocumentConversationItem>
    {
        /// <summary>
        /// Only two named modes; the default branches in LoadData handle any other value cast to
        /// this type.
        /// </summary>
        public enum DocumentsViewModes
        {
            Shared,

            Related
        }

        #region Constructors and Destructors

        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        public DocumentFeedDataSources()
        {
            // The collection is created up front, so Count, Items and LoadData can use items
            // before any data is loaded.
            items = new DocumentFeedItemsCollection();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Starts as Shared, the enum's zero value.
        /// </summary>
        private DocumentsViewModes _documentsViewMode;

        private bool documentsViewModeChanged = false;

        #endregion

        #region Properties

        public DocumentsViewModes DocumentsViewMode
        {
            get
            {
                return _documentsViewMode;
            }

            set
            {
                // The flag accumulates with OR until LoadData clears it, so Shared to Related and
                // back to Shared still forces the next load to refetch.
                documentsViewModeChanged |= !_documentsViewMode.Equals(value);
                _documentsViewMode = value;
            }
        }

        #endregion

        #region Methods

        #region LoadData

        public override void LoadData(IData element)
        {
            LoadData(element, false);
        }

        public override void LoadData(IData element, bool reload)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            // Skips the fetch when the same element object is already loaded, no reload is asked
            // for and the mode is unchanged; elements are compared by reference, so a distinct but
            // equal IData still reloads.
            if (!documentsViewModeChanged && !reload && items.Table != null && ReferenceEquals(CurrentElement, element))
                return;

            CurrentElement = element;

            // response of changed view mode
            if (DataProvider != null)
            {
                // The provider calls take no arguments from element, which here only becomes
                // CurrentElement.
                switch (_documentsViewMode)
                {
                    case DocumentsViewModes.Shared:
                        items.Table = DataProvider.DocumentsShared();
                        break;
                    case DocumentsViewModes.Related:
                        items.Table = DataProvider.DocumentsRelated();
                        break;
                    default:
                        items.Table = DataProvider.DocumentsPersonal();
                        break;
                }
            }
            else
            {
                // Without a provider, Explore.Instance is queried by the element's IDs; Shared and
                // the default branch both read versions and differ only in the flag passed.
                switch (_documentsViewMode)
                {
                    case DocumentsViewModes.Shared:
                        items.Table = Explore.Instance.GetDocumentVersions(element.ID, false);
                        break;
                    case DocumentsViewModes.Related:
                        items.Table = Explore.Instance.GetDocumentRelatedDocuments(element.ObjectID, element.ID);
                        break;
                    default:
                        items.Table = Explore.Instance.GetDocumentVersions(element.ID, true);
                        break;
                }
            }

            // Cleared only after a fetch succeeded, so if a query throws, the next call refetches.
            documentsViewModeChanged = false;
            // Reapplies the base filters; rows are reselected only if the built filter text
            // changed.
            items.Filter = BuildFilter();
        }

        #endregion

        #region DocumentFeedItemsCollection Class

        private class DocumentFeedItemsCollection : DataContentItemsCollection<DocumentConversationItem>
        {
            protected override DataContentItem<DocumentConversationItem> GenerateItem(long ID, DataRow row)
            {
                // The ID argument is ignored; the item is built from the whole row.
                return new DataContentItem<DocumentConversationItem>(new DocumentConversationItem(row));
            }
        }

        #endregion

        #endregion
    }
}
