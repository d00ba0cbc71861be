/*
 * Drives a contact-picking drop-down for a search box strip. LoadElement or LoadContactsSelected
 * stores the current contacts in Element.ContactsThin and firstLoadedItems and paints them onto
 * the strip through a snapshot. OpenExtendedDropDown then picks which list to offer and builds a
 * floating window through SelectContactsFloat, which wraps the control made by
 * GetSmartContactsSelectionControl. When the user confirms, the callback writes the checked
 * contacts back into Element, repaints the strip and raises the extended-closed notification.
 * ContactsSelected reads that same Element list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex.Groups;
using AlriTia.Extra;
using AlriTia.Windows;
using AlriTia.Windows.Abstracts;
using AlriTia.Controls.Tagging;
using AlriTia.Windows.Tagging;
using QuariVia.Data;
using QuariVia.Assistants;
using AlriTia.Proxies;
using AlriTia.Controls.General.NiceTreeFormats;

namespace AlriTia.Controls.Search.HyperSearch
{

    [UsingUIFacade (true)]
    public class HyperSearchContactsOps: HyperSearchBoxStrip.HyperSearchOps
    {
        #region Constants

        private const string ShareWithToolStripInOutlook_NoItemsLabel = "Contacts";
        private const string ShareWithToolStripInOutlook_ExecuteButtonToolTipText = "Click here or press Enter to Share the selected items.";
        /// <summary>
        /// Fixed height of the floating window; its width comes from the strip but never drops
        /// below 230 pixels.
        /// </summary>
        public const int SmartTagSelectionControlDefaultHeight = 217;

        #endregion

        #region Fields

        /// <summary>
        /// Holds the chosen contacts in ContactsThin; each load and each confirmed selection
        /// replaces that list, and it supplies the pre-checked items when the drop-down opens.
        /// </summary>
        private FakeElementContainer Element;
        /// <summary>
        /// Contacts from the last LoadElement or LoadContactsSelected call, offered as the only
        /// choices when ShowOnlyAlreadyCheckedItems is true; null until one of those runs.
        /// </summary>
        private List<IThinContact> firstLoadedItems;
        /// <summary>
        /// List given to LoadSpecificItemsToShow, offered when ShowSpecificItems is true and
        /// ShowOnlyAlreadyCheckedItems is false.
        /// </summary>
        private List<IThinContact> itemsToShow;

        #endregion

        #region Constructors

        public HyperSearchContactsOps()
            : base()
        {
            ShowOnlyAlreadyCheckedItems = false;
            ShowSpecificItems = false;
            ExecuteIcon = More.GetImage("toolbar_icon_shar.png");
            SearchConstraint = SearchProxy.SearchConstraints.Groups;
            ToolTipText = ShareWithToolStripInOutlook_ExecuteButtonToolTipText;
            NoItemsLabel = ShareWithToolStripInOutlook_NoItemsLabel;
            // Starts with empty lists, so ContactsSelected and the pre-checked items are not null
            // before the first load.
            Element = new FakeElementContainer {Contacts = new List<ContactClass>(), ContactsThin = new List<IThinContact>()};
        }

        #endregion

        #region Properties

        [DefaultValue(false)]
        public bool ShowOnlyAlreadyCheckedItems { get; set; }

        [DefaultValue(false)]
        public bool ShowSpecificItems { get; set; }

        [DefaultValue(false)]
        public bool LockAllItems { get; set; }
        private Predicate<IThinContact> lockCondition = new Predicate<IThinContact>(More.Generics.ReturnFalse);
        /// <summary>
        /// Setting null does not remove the rule: the getter then yields a predicate that locks
        /// nothing. When LockAllItems is true, OpenExtendedDropDown uses one that locks every item
        /// instead.
        /// </summary>
        public Predicate<IThinContact> LockCondition { get { return lockCondition ?? new Predicate<IThinContact>(More.Generics.ReturnFalse); } set { lockCondition = value; } }

        public bool ExcludeUser { get; set; }

        #endregion

        #region Auxilliary methods

        public override void OpenExtendedDropDown(HyperSearchBoxStrip strip)
        {
            base.OpenExtendedDropDown(strip);

            var location = DialogsAssistant.CalcPosition(strip, ContentAlignment.TopLeft);
            // Keeps the window, sized as SelectContactsFloat will size it, from running past the
            // screen edge.
            location = DialogsAssistant.ScreenOverflowFix(location, new Size(Math.Max(230, strip.Width - 1), SmartTagSelectionControlDefaultHeight), ContentAlignment.TopLeft);

            var itemsToCheck = Element.ContactsThin;
#pragma warning disable 618,612
            // Sources are checked in order: the already-loaded contacts, then the specific list,
            // then every contact from the tagging assistant.
            var itemsToLoad = ShowOnlyAlreadyCheckedItems ? firstLoadedItems : ShowSpecificItems ? itemsToShow : QuariVia.Assistants.Tagging.Instance.GetAllContacts();
#pragma warning restore 618,612

            if (ExcludeUser)
            {
                // Removes from a new list, so the list referenced by firstLoadedItems or
                // itemsToShow keeps its entries.
                itemsToLoad = new List<IThinContact>(itemsToLoad);
                itemsToLoad.RemoveAll(UIConfigurationProxy.IsItMe);
            }
            
            // Width is one pixel less than the strip, the lock predicate is ReturnTrue when
            // LockAllItems is set and LockCondition otherwise, and the strip's current text seeds
            // the search box.
            var window = SelectContactsFloat(GetHandle(), location, strip.Width - 1, MaximumNumberOfItems, itemsToCheck, itemsToLoad, LockAllItems ? More.Generics.ReturnTrue : LockCondition, strip.InsideText, (o, e) =>
            {
                var contactsChecked = e.Item;
                // The confirmed selection becomes the pre-checked set for the next opening;
                // firstLoadedItems is left unchanged.
                Element.ContactsThin = contactsChecked;
                HyperSearchBoxStrip.SnapShot.CreateSnapShot(contactsChecked, NoItemsLabel).Restore(strip);
                InvokeExtendedClosed();
            });

            // BeginInvoke queues the close handling on the strip's UI thread instead of running it
            // inside the FormClosed event.
            window.FormClosed += (sender, args) => strip.BeginInvoke(new FormClosedEventHandler(InvokeWindowClosed), sender, args);

            window.Show(new DialogsAssistant.DialogParent(GetHandle()));
            window.BringToFront();
        }

        /// <summary>
        ///     Gets a <see cref="FlatWindow"/> representing the select contacts user control
        /// </summary>
        /// <param name="parentHandle">The parent handle for the FlatWindow</param>
        /// <param name="location">The location for the FlatWindow</param>
        /// <param name="width">The width of the FlatWindow</param>
        /// <param name="maximumNumberOfItems">maximum number of items that can be selected</param>
        /// <param name="itemsToCheck">All items that must be already checked</param>
        /// <param name="itemsToLoad">All items to load</param>
        /// <param name="LockItemsCondition">Condition for items to be locked after loading.</param>        
        /// <param name="initialString">initial text present at box after control is loaded</param>
        /// <param name="callbackMethod">The method for OK (Done)</param>
        /// <returns>The FlatWindow with the previous configuration</returns>
        [UsingUIFacade (true)]
        public FlatWindow SelectContactsFloat(IntPtr parentHandle, Point location, int width, int maximumNumberOfItems, List<IThinContact> itemsToCheck, List<IThinContact> itemsToLoad, Predicate<IThinContact> LockItemsCondition, string initialString, EventHandler<More.Generics.EventArgs<List<IThinContact>>> callbackMethod)
        {
            // Example: a 200-wide strip arrives as 199 and is raised to 230; a 300-wide strip
            // arrives as 299 and is kept.
            var windowSize = new Size(Math.Max(230, width), SmartTagSelectionControlDefaultHeight);
            // With a limit of one item, nothing is passed as pre-checked, so the picker starts
            // with no item checked.
            var selectionControl = GetSmartContactsSelectionControl(maximumNumberOfItems == 1 ? null : itemsToCheck, itemsToLoad, LockItemsCondition, callbackMethod);
            selectionControl.ManageLinkVisible = false;
            // Two pixels narrower than the window and placed at (1,1), leaving a one-pixel margin
            // at the left and right of the bordered background.
            selectionControl.MinimumSize = selectionControl.Size = new Size(windowSize.Width - 2, windowSize.Height);
            selectionControl.Location = new Point(1, 1);

            // Shifted up by one pixel from the computed position.
            var subLocation = new Point(location.X, location.Y - 1);
            var window = DialogsAssistant.GetWindow<FlatWindow>(DialogsAssistant.PutOnBackground(selectionControl, Extra.MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder), subLocation, windowSize);
            window.MinimumSize = windowSize;
            window.Proxy = selectionControl;
            // Each activation of the window hands focus back to the selection control.
            window.Activated += (a, b) => selectionControl.ForceFocus();

            // Any limit other than 1, including zero or a negative number, leaves multi-select on.
            selectionControl.MultiSelect = maximumNumberOfItems != 1;

            selectionControl.SetInitialString(initialString);
            
            // Called with the new window once it is fully set up and before the caller shows it.
            DialogsAssistant.CloseLastFloatOpen(window);           

            return window;
        }

        /// <summary>
        ///     Gets a <see cref="SmartDataItemsSelection{T}"/> representing the select contacts user control
        /// </summary>
        /// <param name="itemsToCheck">All items that must be already checked</param>
        /// <param name="itemsToLoad">All items to load</param>
        /// <param name="LockItemsCheckedCondition">Condition for items to be locked after loading.</param>        
        /// <param name="callbackMethod">The method for OK (Done)</param>
        /// <returns>The <see cref="SmartDataItemsSelection{T}"/> representing the select contacts user control</returns>
        [UsingUIFacade (true)]
        internal SmartDataItemsSelection<IThinContact> GetSmartContactsSelectionControl(List<IThinContact> itemsToCheck, List<IThinContact> itemsToLoad, Predicate<IThinContact> LockItemsCheckedCondition, EventHandler<More.Generics.EventArgs<List<IThinContact>>> callbackMethod)
        {
            var contactsSelection = new SmartDataItemsSelection<IThinContact>
            {
                CallbackMethod = callbackMethod,
                Icon = More.GetImage("toolbar_icon_shar.png"),
                SupportsCreateItem = true,
                SupportsManageItems = true,
                LockItemsCondition = LockItemsCheckedCondition
            };

            contactsSelection.SetUIFacade(UIFacade);
            // Treats the typed text as a list separated by commas or semicolons. Each part that
            // passes the email check becomes a new person and is reported to the control as a
            // created item, and parts that fail are skipped. Example: one valid address and one
            // plain name joined by a semicolon create one contact.
            contactsSelection.SetCreateAction(smartSelectionControl =>
            {
                var separators = new[] { ',', ';' };
                // Keeps the parent window open while contacts are created; this action does not
                // set the flag back to true.
                contactsSelection.CanParentCloseOnDeactivate = false;
                var emails = smartSelectionControl.UserInputText.Split(separators);
                // The earlier CloseRequested value is saved, held false during every
                // NewTagItemCreated call and then put back.
                var containerClose = contactsSelection.CloseRequested;
                contactsSelection.CloseRequested = false;
                foreach (var email in emails)
                {
                    if (!TextTransformer.IsInputValidEmail(email))
                        continue;

                    var contact = QuariVia.Assistants.General.Instance.CreatePerson(email);       

                    var createdItems = new CreateDataItemsEventArgs<IThinContact> { CreatedItems = new List<IThinContact> { contact } };
                    // Each contact is reported in its own event with a null sender.
                    contactsSelection.NewTagItemCreated(null, CreateDataItemEventArgs<IThinContact>.Create(createdItems));
                }
                contactsSelection.CloseRequested = containerClose;
            });

            // Parent closing is blocked only while the management dialog is open. Afterwards the
            // list is rebuilt from the same source as the initial load and passed through a new
            // builder with the same pre-checked items and lock rule.
            contactsSelection.ManageAction += (o, e) =>
            {
                contactsSelection.CanParentCloseOnDeactivate = false;
                contactsSelection.UIFacade.Dialogs.ManageWorkspacesAndContacts(true);
                contactsSelection.CanParentCloseOnDeactivate = true;

                List<IThinContact> itemstoReload = new List<IThinContact>(10);

                // itemsToLoad is captured by this handler, so a null source means every contact is
                // fetched again at each reload.
                if (itemsToLoad == null)
                {
                    itemstoReload.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts());
                } else
                {
                    itemstoReload.AddRange(itemsToLoad);
                }

#pragma warning disable 618,612
                contactsSelection.LoadAllTagsItems(itemstoReload, true, new ContactThinBuilder(ContactThinDefaultFormat.Instance, itemsToCheck) { LockItemsCondition = LockItemsCheckedCondition });
#pragma warning restore 618,612 
            };

            // A null itemsToLoad means every contact from the tagging assistant. Otherwise the
            // given entries are added to a new list, so the control never receives the caller's
            // list object.
            List<IThinContact> initialItems = new List<IThinContact>(10);

            if (itemsToLoad == null)
            {
                initialItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts());
            } else
            {
                initialItems.AddRange(itemsToLoad);
            }

            // The builder gets itemsToCheck, which is null in single-select mode, and the lock
            // rule.
            var builder = new ContactThinBuilder(ContactThinDefaultFormat.Instance, itemsToCheck) { LockItemsCondition = LockItemsCheckedCondition };
            contactsSelection.LoadAllTagsItems(initialItems, true, builder);

            // Updates the create link caption as the user types. The text is split on commas and
            // semicolons, and only when every part passes the email check does the caption become
            // "Create Contact", with an "s" added for two or more parts. Example: two valid
            // addresses separated by a comma give "Create Contacts", and adding a plain word
            // leaves the caption as it was.
            contactsSelection.UserInputTextChanged += (o, e) =>
                                           {
                                               var separators = new[] { ',', ';' };
                                               var emails = contactsSelection.UserInputText.Split(separators);
                                               var emailCount = 0;
                                               var nonEmailCount = 0;
                                               foreach (var email in emails)
                                               {
                                                   if (TextTransformer.IsInputValidEmail(email))
                                                   {
                                                       emailCount++;
                                                   }
                                                   else
                                                   {
                                                       nonEmailCount++;
                                                   }
                                               }

                                               if ((emailCount > 0) && (nonEmailCount == 0))
                                               {
                                                   contactsSelection.CreateLinkCaption = "Create Contact";
                                                   if (emailCount > 1)
                                                   {
                                                       contactsSelection.CreateLinkCaption += "s";
                                                   }
                                               }                                               
                                           };

            return contactsSelection;
        }

        #endregion     

        #region Implementation of IHyperSearchOps

        /// <summary>
        /// Takes effect at the next opening only if ShowOnlyAlreadyCheckedItems is false, since
        /// that flag is checked first.
        /// </summary>
        public void LoadSpecificItemsToShow(List<IThinContact> items)
        {
            itemsToShow = items;
            ShowSpecificItems = true;
        }

        public override void LoadElement(IContent element, HyperSearchBoxStrip strip)
        {
#pragma warning disable 612,618
            // Each contact becomes a thin contact carrying its ID, email and caption; a null
            // element or contact list yields an empty list.
            var items = element != null && element.Contacts != null ? element.Contacts.ConvertAll<IThinContact>(contact => new ThinContactClass(contact.ID, contact.Email, contact.Caption)) : new List<IThinContact>();
#pragma warning restore 612,618

            // The same list object becomes both the current selection and firstLoadedItems.
            Element.ContactsThin = items;
            firstLoadedItems = items;

            HyperSearchBoxStrip.SnapShot.CreateSnapShot(Element.ContactsThin, NoItemsLabel).Restore(strip);
        }
        #endregion

        #region Specific members

        /// <summary>
        /// Reflects the last load or the last confirmed drop-down selection, whichever came later.
        /// </summary>
        public List<IThinContact> ContactsSelected => Element.ContactsThin;

        /// <summary>
        /// Takes thin contacts directly and turns null into an empty list. A non-null list is
        /// stored as given, without copying, so the caller's later changes show through both
        /// fields.
        /// </summary>
        public void LoadContactsSelected(List<IThinContact> contacts, HyperSearchBoxStrip strip)
        {
            List<IThinContact> selected = contacts;
            if (contacts == null)
            {
                selected = new List<IThinContact>();
            }

            Element.ContactsThin = selected;
            firstLoadedItems = selected;

            HyperSearchBoxStrip.SnapShot.CreateSnapShot (Element.ContactsThin, NoItemsLabel).Restore(strip);
        }
        #endregion
    }
}
