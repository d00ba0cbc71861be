/*
 * Supplies a conversation for an element to the CustomDataSources base and turns each DataTable
 * row into a ConversationItem on demand. LoadData fetches the table from DataProvider when one is
 * set, passing WithRelatedMode, and otherwise from Explore.Instance. It skips the fetch when the
 * same element is already loaded and neither reload nor a mode change asks for fresh data.
 */
#region

using System;
using System.Data;

using AlriTia.Controls.Complex.ActionsItems;

using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;

#endregion

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Представляет сбор данных для DocumentActionFeedStrategy
    /// </summary>
    public class ConversationDataSources : CustomDataSources<ConversationItem>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        public ConversationDataSources()
        {
            items = new ConversationItemsCollection();
        }

        #endregion

        #region Fields

        private bool _withRelatedMode;

        private bool withRelatedModeChanged = false;

        #endregion

        #region Properties


        public bool WithRelatedMode
        {
            get
            {
                return _withRelatedMode;
            }

            set
            {
                // The flag reflects only the latest assignment, and nothing in LoadData resets it;
                // assigning the current value again clears it, for example false to true and then
                // true again leaves it false.
                withRelatedModeChanged = !_withRelatedMode.Equals(value);
                _withRelatedMode = value;
            }
        }

        #endregion

        #region Methods

        #region LoadData

        public override void LoadData(IData element)
        {
            LoadData(element, false);
        }

        [Updated("Alex", "16/9/2012")]
        public override void LoadData(IData element, bool reload)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (!withRelatedModeChanged && !reload && items.Table != null && ReferenceEquals(CurrentElement, element))
                return;

            CurrentElement = element;

            // получение источника данных
            DataTable customDataTable = DataProvider != null ? DataProvider.GetConversation(element.ObjectID, element.ID, _withRelatedMode) : Explore.Instance.GetConversation(element.ObjectID, element.ID);

            // The Table setter does not dispose the table it replaces, so the old one is disposed
            // here unless the provider returned the same object.
            if (items.Table != null && !ReferenceEquals(items.Table, customDataTable))
            {
                items.Table.Dispose();
            }

            items.Table = customDataTable;
            // The Table setter has already selected rows with the previous filter; this reselects
            // only if the built filter text differs.
            items.Filter = BuildFilter();
        }

        #endregion

        #region ConversationItemsCollection Class

        private class ConversationItemsCollection : DataContentItemsCollection<ConversationItem>
        {
            protected override DataContentItem<ConversationItem> GenerateItem(long ID, DataRow row)
            {
                return new DataContentItem<ConversationItem>(new ConversationItem(row));
            }
        }

        #endregion

        #endregion
    }
}
