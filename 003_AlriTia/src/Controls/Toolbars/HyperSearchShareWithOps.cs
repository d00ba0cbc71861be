namespace AlriTia.Controls.Toolbars
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;

    using Complex.Groups;

    using QuariVia.Data;

    using static AlriTia.Extra.More.Generics;
    using static AlriTia.Extra.More;
    using AlriTia.Properties;
    using AlriTia.Windows;

    using Search.HyperSearch;
    using static AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip;

    using SearchProxy = AlriTia.Proxies.SearchProxy;
    /// <summary>
    /// The Hyper search share with ops.
    /// </summary>
    public class HyperSearchShareWithOps : HyperSearchOps
    {
        #region Conts

        /// <summary>
        /// label text of NoItemsTextBox when control is configured
        /// </summary>
        private const string ShareWithToolStripInOutlook_NoItemsLabel = "Workspaces and Contacts";

        /// <summary>
        /// tool tip text of ExecuteButton when control is configured
        /// </summary>
        private const string ShareWithToolStripInOutlook_ExecuteButtonToolTipText = "Click here or press Enter to Share the selected items.";

        #endregion

        /// <summary>
        /// The element.
        /// </summary>
        private FakeElementContainer Element;

        /// <summary>
        /// Gets a value indicating whether show only already checked items.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowOnlyAlreadyCheckedItems { get; set; }

        /// <summary>
        /// Gets a value indicating whether show specific items.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowSpecificItems { get; set; }

        /// <summary>
        /// the earlier loaded items
        /// </summary>
        private List<IShareWith> firstLoadedItems;

        /// <summary>
        /// Gets or sets the items to show.
        /// </summary>
        private List<IShareWith> itemsToShow;

        /// <summary>
        /// Gets or sets a value indicating whether lock all items.
        /// </summary>
        [DefaultValue(false)]
        public bool LockAllItems { get; set; }

        #region Serialize

        private System.Windows.Forms.Timer serializeTimer;

        /// <summary>
        /// Restarted on every change of the share-with list; when it ticks (no change for its
        /// interval) the element is written to the store with its new list.
        /// </summary>
        private System.Windows.Forms.Timer SerializeTimer
        {
            get
            {
                if (serializeTimer == null)
                {
                    serializeTimer = new System.Windows.Forms.Timer();
                    serializeTimer.Tick += SerializeTimer_Tick;
                }
                return serializeTimer;
            }
        }

        private void SerializeTimer_Tick(object sender, System.EventArgs e)
        {
            serializeTimer.Stop();
            var content = this.Element as BaseContentClass;
            if (content != null && content.ID > 0)
                content.CommitChanges();
        }

        #endregion

        #region Predicates
        /// <summary>
        /// The lock condition.
        /// </summary>
        private System.Predicate<IShareWith> lockCondition = Generics.ReturnFalse;

        #endregion

        /// <summary>
        ///    Initializes a new instance of the <see cref="HyperSearchShareWithOps" /> class.
        /// </summary>
        public HyperSearchShareWithOps()
        {
            // Both filters start off; a filter applies only when a caller sets it later, or when
            // LoadSpecificItemsToShow runs.
            ShowOnlyAlreadyCheckedItems = false;
            ShowSpecificItems = false;

            ExecuteIcon = Resources.toolbar_icon_shar;

            SearchConstraint = SearchProxy.SearchConstraints.Groups;

            ToolTipText = ShareWithToolStripInOutlook_ExecuteButtonToolTipText;

            NoItemsLabel = ShareWithToolStripInOutlook_NoItemsLabel;

            // Starting with an empty list means a drop-down opened before LoadElement passes an
            // empty selection, never null.
            Element = new FakeElementContainer { ShareWith = new List<IShareWith>() };
        }

        /// <summary>
        /// Gets or sets the lock condition.
        /// </summary>
        public System.Predicate<IShareWith> LockCondition
        {
            get
            {
                // Setting null falls back to ReturnFalse, so this getter never returns null and a
                // null assignment leaves every item unlocked.
                return this.lockCondition ?? Generics.ReturnFalse;
            }

            set
            {
                this.lockCondition = value;
            }
        }

        /// <summary>
        /// Opens the extended drop down.
        /// </summary>
        /// <param name="strip">
        /// The strip.
        /// </param>
        public override void OpenExtendedDropDown(HyperSearchBoxStrip strip)
        {
            base.OpenExtendedDropDown(strip);

            var position = DialogsAssistant.CalcPosition(strip, ContentAlignment.TopLeft);

            var items = this.Element.ShareWith;

            // ShowOnlyAlreadyCheckedItems wins over ShowSpecificItems. When neither is set, null
            // is passed. firstLoadedItems is also null until LoadElement has run.
            var workspaces = this.ShowOnlyAlreadyCheckedItems ? this.firstLoadedItems : 
                             this.ShowSpecificItems ? itemsToShow : null;

            // LockAllItems overrides LockCondition by passing a predicate that locks every item.
            this.UIFacade.Dialogs.SelectWorkspacesAndContactsFloat(
                this.GetHandle(),
                position,
                strip.Width - 1,
                items,
                workspaces,
                this.LockAllItems ? Generics.ReturnTrue : this.LockCondition,
                strip.InsideText,
                (_, e) =>
                    {
                        var selectedItems = e.Item;

                        {// update that this component changed in the last 10 seconds, and if it is not responded - serialize! ----------------------------------------------
                            // Stopping and starting again restarts the countdown, so a burst of
                            // changes leads to one tick, 10000 ms after the last change.
                            SerializeTimer.Stop();
                            SerializeTimer.Interval = 10000; // in ms (from the first second it changed)
                            SerializeTimer.Start();
                        }// -----------------------------------------------------------------------------------


                        // The new selection replaces the element's list, so the next drop-down
                        // opens with it checked. firstLoadedItems keeps the list from LoadElement.
                        this.Element.ShareWith = selectedItems;

                        SnapShot.CreateSnapShot(selectedItems, this.NoItemsLabel).Restore(strip);


                        this.InvokeExtendedClosed();
                    });
        }

        /// <summary>
        /// Loads the specific items to show.
        /// </summary>
        /// <param name="items">
        /// The items.
        /// </param>
        public void LoadSpecificItemsToShow(List<IShareWith> items)
        {
            // ShowSpecificItems is set here, but OpenExtendedDropDown still prefers
            // ShowOnlyAlreadyCheckedItems when that is also true.
            this.itemsToShow = items;
            this.ShowSpecificItems = true;
        }

        /// <summary>
        /// Loads the element.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="strip">
        /// The strip.
        /// </param>
        public override void LoadElement(IContent element, HyperSearchBoxStrip strip)
        {
            // A null ShareWith becomes an empty list, so neither field below is null after a load.
            var shareWith = element.ShareWith ?? new List<IShareWith>();

            // Both fields point to the same list instance until a selection in the drop-down
            // assigns a new one.
            this.firstLoadedItems = Element.ShareWith = shareWith;
            SnapShot.CreateSnapShot(shareWith, this.NoItemsLabel).Restore(strip);
        }
    }
}
