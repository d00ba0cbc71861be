/*
 * A combo box of categories that loads nothing until SetAvailable runs, either directly or through
 * the first CategoriesToDisplay assignment. CategoriesToDisplay chooses the source: the custom
 * delegate for Custom, otherwise the data helper. After every reload the entry whose ID is
 * DefaultCategoryID is looked up to set the selection. SnapShot captures the display type and
 * selection so they can be put back later.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using Diagnostic;
using AlriTia.Extra;
using static AlriTia.Extra.More;
using static AlriTia.Extra.More.Forms;
using static AlriTia.Extra.MoreQuameLia.Data;
using Data = AlriTia.Extra.MoreQuameLia.Data;

namespace AlriTia.Controls.Tagging.Categories
{
    /// <summary>
    /// 	A special ComboBox component that uses ListItem, and also 
    /// 	contains some extra functionality of CategoriesComboBox.
    /// </summary>
    [ToolboxItem(false)]
    public class CategoriesComboBox : ComboBox
    {
        public class SnapShot : ISnapShot
        {
            public static SnapShot defaultState;

            public int SelectedIndex { get; set; }
            public CategoryClass SelectedCategory { get; set; }
            public CategoriesType CategoriesToDisplay { get; set; }

            /// <summary>
            /// The display type is set first because changing it can reload the list, which clears
            /// the items. Selecting afterwards makes the selection land in the new list. A stored
            /// category takes priority over the stored index.
            /// </summary>
            public void Restore(CategoriesComboBox target)
            {
                target.CategoriesToDisplay = CategoriesToDisplay;

                if (SelectedCategory != null) target.SelectedCategory = SelectedCategory;
                else target.SelectedIndex = SelectedIndex;
            }

            public static SnapShot TakeSnapShot(CategoriesComboBox host)
            {
                return new SnapShot
                        {
                            SelectedIndex = host.SelectedIndex,
                            SelectedCategory = host.SelectedCategory,
                            CategoriesToDisplay = host.CategoriesToDisplay
                        };
            }

            /// <summary>
            /// Built once and cached, so every caller shares the same object, and a change to it is
            /// seen by every caller.
            /// </summary>
            public static SnapShot DefaultState =>	defaultState ?? (defaultState = new SnapShot
														{
															SelectedIndex = -1,
															SelectedCategory = null,
															CategoriesToDisplay = CategoriesType.Tags
														});

			/// <summary>
			/// Only the selection is checked here. CategoriesToDisplay is ignored.
			/// </summary>
			public bool IsDefaultState()
			{
				return SelectedIndex == -1 && SelectedCategory == null;
			}

            /// <summary>
            /// Workspace categories map to Workspaces and all others to Tags. SelectedIndex keeps
            /// its default of 0.
            /// </summary>
            public static SnapShot CreateSnapShot(CategoryClass category)
            {
                return new SnapShot
                       {
                           SelectedCategory = category,
                           CategoriesToDisplay =
                               category.IsWorkspace ? CategoriesType.Workspaces : CategoriesType.Tags
                       };
            }

			public static SnapShot CreateSnapShot(CategoriesType type, long objectID)
			{
				// For SuggestedTags a missing ID yields null, and Restore then applies index -1,
				// which clears the selection. Other types fall back to GetDefaultCategory(type).
				var category = (type != CategoriesType.SuggestedTags)
									? QuariVia.Assistants.Tagging.Instance.GetCategory(objectID) ?? GetDefaultCategory(type)
									: QuariVia.Assistants.Tagging.Instance.SuggestedCategories.Find(cat => cat.ObjectID == objectID);


				return new SnapShot {SelectedIndex = -1, SelectedCategory = category, CategoriesToDisplay = type};
			}
        }

		public CategoriesComboBox()
        {
            Items.Clear();
        }

        private class CategoryComboItem : ListItem<CategoryClass>
        {
            public override CategoryClass Obj
            {
                get { return base.Obj; }
                set
                {
                    base.Obj = value;
                    Caption = value.Caption;
                }
            }

            public CategoryComboItem()
            {
            }
        }


        public CategoriesType CategoriesToDisplay
        {
            get { return _categoriesToDisplay; }
            set
            {
                // Before the list is available, the first assignment stores the value and triggers
                // the initial load. After that, only a changed value reloads. In design mode the
                // value is stored but nothing is loaded.
                if (!Available)
                {
                    _categoriesToDisplay = value;
                    if (!DesignMode) SetAvailable();
                }
                else
                {
                    if (_categoriesToDisplay == value) return;
                    _categoriesToDisplay = value;
                    if (!DesignMode) ReloadCategories();
                }
            }
        }

        /// <summary>
        /// ID of the entry selected after each reload.
        /// </summary>
        private const int DefaultCategoryID = 3000;

        private CategoriesType _categoriesToDisplay;

        //function class to get Categories
        public RetreiveCategoriesDelegate CategoriesRetrieveMethodCustom;

        /// <summary>
        /// Set only through SetAvailable and never reset to false here.
        /// </summary>
        public bool Available
        {
            get => available;
			private set => available = value;
		}

        private bool available;

        /// <summary>
        /// Repeated calls do nothing. The first call performs the initial load.
        /// </summary>
        public void SetAvailable()
        {
            if (Available) return;

            Available = true;
            ReloadCategories();
        }

        public void ReloadCategories()
        {
			if (!Available) return;

            // Items are cleared before the Custom check, so Custom without a delegate leaves the
            // list empty.
            Items.Clear();

            if (_categoriesToDisplay == CategoriesType.Custom && CategoriesRetrieveMethodCustom == null)
            {
                return;
            }

            try
            {
                var categories = _categoriesToDisplay == CategoriesType.Custom
                                     ? CategoriesRetrieveMethodCustom(
                                         CategoriesToDisplay)
                                     : MoreQuameLia.Data.GetCategories(CategoriesToDisplay);

				this.LoadList<CategoryClass, CategoryComboItem>(categories);

                SelectedIndex = this.IndexOf(new PreCategoryDataContainer(DefaultCategoryID, String.Empty), (item, value) => item.ID == value.ID); 

            }
			catch (Exception ex)
            {
                // An exception from retrieval or loading is reported here instead of propagating,
                // and the list keeps whatever was loaded before the failure.
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Gets or sets the selected category.
        /// </summary>
        /// <value>The selected category.</value>
        public CategoryClass SelectedCategory
        {
            // Returns null when nothing is selected.
            get { return SelectedIndex == -1 ? null : this.GetSelectedValue<CategoryClass>(); }
            set
            {
                // Matching is by ID rather than by reference, so a different instance with the
                // same ID selects the existing entry.
                SelectedIndex = value == null
                                    ? -1
                                    : this.IndexOf(value, (iteratedItem1, value1) => iteratedItem1.ID == value1.ID);
            }
        }

        /// <summary>
        /// Selects the by ID.
        /// </summary>
        /// <param name="objectID">The object ID.</param>
        public void SelectByID(long objectID)
        {
            // Passes on the Tagging lookup's result. If that result is null, the setter clears the
            // selection.
            SelectedCategory = QuariVia.Assistants.Tagging.Instance.GetCategory(objectID);
        }
    }
}
