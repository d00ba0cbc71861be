/*
 * Shows a list of documents (ThinDocumentClass) in a ListView with name, storage place, date and
 * "modified by" columns, per-document icons and optional check boxes. LoadItems and LoadItem turn
 * each document into a row and build its small and large icons once per image key, with published
 * or newest overlays. Checked rows are tracked in the CheckedItems dictionary by a key made from
 * ID and Location, so checks survive a reload. A right click builds one MenuActions per selected
 * row, lets BeforeMenuOpen subscribers change them, and opens them through ContextMenusManager.
 * Sorting goes through the nested DocumentsRowsComparer, which orders the date column newest-first
 * when sorting ascending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Drivers;
using QuariVia.Outlook;
using AlriTia.Auxilliary;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Extra.More.Generics;
using AlriTia.Proxies;
using AlriTia.Properties;
using UIInfrastructure.Extra;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.Controls.Complex.Documents
{
    /// <summary>
    /// A user control that wraps one ListView and passes its view, header style, items, selection
    /// and double-click through its own members. It keeps the state that outlives a single load:
    /// the icon cache, the checked-document dictionary and the comparer.
    /// </summary>
    [ToolboxItem(false), NoNeedForUIFacade]
    public class DocumentsListControl : UserControl
    {
        private ListView listView1;
        private ImageList imageListSmall;
        private ImageList imageListStates;
        private ImageList imageListLarge;
        private IContainer components = null;

        /// <summary>
        /// Shared arguments with a null item and index -1, raised to selection subscribers when a
        /// click lands on empty space rather than on a row.
        /// </summary>
        private readonly ListViewItemSelectionChangedEventArgs ListViewItemSelectionChangedEventArgsEmpty = new ListViewItemSelectionChangedEventArgs(null, -1, true);
        /// <summary>
        /// Large icons keyed by file extension, such as ".pdf". This control disposes them unless
        /// the dictionary was supplied through SetCustomFileIconsCache, which
        /// isCustomFileIconsCache records.
        /// </summary>
        private Dictionary<string,Icon> FileIconsCache = new Dictionary<string, Icon>();
        private bool isCustomFileIconsCache = false;
        /// <summary>
        /// Compared in listView1_ItemDrag; a drag of the selected rows starts only while this holds
        /// Cancel.
        /// </summary>
        private  DragAction DragAction = DragAction.Cancel;

        public DocumentsListControl()
        {
            CheckedItems = new Dictionary<string, ThinDocumentClass>();
            InitializeComponent();

            // StateImageList is imageListStates, as set in InitializeComponent, so this empties
            // the images loaded from resources. Re-adding them puts "unchecked" at index 0 and
            // "checked" at index 1, which is what LoadItem relies on when it sets StateImageIndex.
            listView1.StateImageList.Images.Clear();
            imageListStates.Images.Add("unchecked", Resources._unchecked);
            imageListStates.Images.Add("checked", Resources._checked);

            // Sub-item indexes follow this order: 0 name, 1 stored in, 2 date, 3 modified by.
            // LoadItem stores the DateTime on sub-item 2, and the comparer needs that Tag to sort
            // chronologically.
            listView1.Columns.Add("name", "Document Name").Width=180;
            listView1.Columns.Add("storedin","Stored In").Width=80;
            listView1.Columns.Add("recieved", "Date").Width=105;
            listView1.Columns.Add("sharedWith","Modified By").Width=80;

            // InitializeComponent turns virtual mode on. It is switched off here, before the sorter
            // is set, because Items.Add, Items.Clear and Sort (which the sorter's setter runs) cannot
            // be used on a ListView in virtual mode.
            listView1.VirtualMode = false;
            listView1.ListViewItemSorter = Comparer;

            // The starting view (details, large icons, and so on) is read from the shared
            // configuration.
            listView1.View = Configuration.Instance.DocumentViewState;

            
            
            // Sorts on the date column (index 2) ascending. Because DocumentsRowsComparer reverses
            // date comparisons, this shows the newest documents first.
            Sort(2,SortOrder.Ascending);
 
            
            
        }



        public bool CheckBoxes
        {
            get
            {
                return listView1.CheckBoxes;
            }
            // Turning check boxes off also removes the state image list; turning them on restores
            // the checked and unchecked images.
            set
            {
                listView1.CheckBoxes = value;
                listView1.StateImageList = value ? imageListStates : null;
            }
        }

        public ColumnHeaderStyle HeaderStyle
        {
            get
            {
                return listView1.HeaderStyle;
            }
            set
            {
              listView1.HeaderStyle=value;
            }
        }
        public View View
        {
            get
            {
                return listView1.View;
            }
            set
            {
                listView1.View = value;
            }
        }

        /// <summary>
        /// Subscribers are attached directly to the inner ListView, so the sender they receive is
        /// the ListView, not this control.
        /// </summary>
        public event MouseEventHandler ItemDoubleClick
        {
            add { listView1.MouseDoubleClick += value; }
            remove { listView1.MouseDoubleClick -= value; }
        }
        [Browsable(false)]
        public ListView.ListViewItemCollection Items
        {
            get { return listView1.Items; }
        }
        /// <summary>
        /// Private copy of the ItemSelectionChanged subscribers. It lets the control raise
        /// selection notifications itself (TrySelectFirstItem, clicks on empty space, right clicks)
        /// that the ListView would not raise.
        /// </summary>
        private event ListViewItemSelectionChangedEventHandler itemSelectionChanged;
        void InvokeItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            if (itemSelectionChanged!=null)
                itemSelectionChanged(this,e);
        }
        public event ListViewItemSelectionChangedEventHandler ItemSelectionChanged
        {
            // Each handler goes to both lists. It receives the ListView's own selection changes
            // and the synthetic ones raised here, so a right click on a row can reach it twice.
            add
            {
                listView1.ItemSelectionChanged += value;
                itemSelectionChanged += value;
            }
            remove
            {
                listView1.ItemSelectionChanged -= value;
                itemSelectionChanged -= value;
            }
        }



        /// <summary>
        /// Passing null falls back to a fresh private cache that this control owns and disposes. A
        /// non-null dictionary is used as given and its icons are left for the caller to dispose.
        /// </summary>
        public void SetCustomFileIconsCache(Dictionary<string, Icon> customCache)
        {
            FileIconsCache = customCache ?? new Dictionary<string, Icon>();
            isCustomFileIconsCache = customCache != null;
        }

        public void LoadDocumentsOf(ContactClass contact, String filter, long boxID)
        {
          
        }

        public void LoadDocumentsOf(ITag tag, String filter)
        {
           
        }

        /// <summary>
        /// Replaces all rows with the given documents. A null list just leaves the view empty.
        /// BeginUpdate and EndUpdate stop the control from redrawing after each added row.
        /// </summary>
        public void LoadItems(List<ThinDocumentClass> documents)
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            if (documents != null)
            {
                foreach (ThinDocumentClass t in documents)
                {
                    LoadItem(t);
                }
            }
            // Re-sorts with the comparer's current column and order, so a reload keeps the sort
            // the user last chose.
            listView1.Sort();
            listView1.EndUpdate();
        }

        /// <summary>
        /// Adds one row for a document and returns it, or returns null when the document is null or
        /// building the row throws. The image key picks the icon. A document with no usable
        /// Location whose Name is a valid file name with an extension is treated as a real file and
        /// keyed by that extension; any other document is keyed by its IconID.
        /// </summary>
        public ListViewItem LoadItem(ThinDocumentClass doc)
        {
            if (doc == null) return null;
            ListViewItem item=null;
            
            try
            {
                string imageKey = doc.IconID.ToString();
                bool isRealDocument = false;
                // Only a document whose Location is empty or is not a well-formed URI, relative or
                // absolute, can count as a real file. A document with a well-formed URI keeps its
                // IconID key.
                if (String.IsNullOrEmpty(doc.Location) || !Uri.IsWellFormedUriString(doc.Location,UriKind.RelativeOrAbsolute))
                {
                    if (doc.Name.IndexOfAny(Path.GetInvalidFileNameChars()) == -1 && Path.HasExtension(doc.Name))
                    {
                        imageKey = Path.GetExtension(doc.Name);
                        isRealDocument = true;
                    }
                }
                               
                
                // The state suffix gives each overlay variant its own key. For example,
                // "report.docx" gives ".docx", ".docxpub" when published and ".docxnew" when it is
                // the latest version, and a published document never also gets "new".
                if (doc.IsPublished) imageKey += "pub";
                else if (doc.IsLatest) imageKey += "new";
                // Icons are built only the first time a key is seen. Later rows with the same key
                // reuse the images already stored in both image lists.
                if (!imageListSmall.Images.ContainsKey(imageKey))
                {

                    Image image, bigImage;
                    string extension = Path.GetExtension(doc.Name);
                    if (isRealDocument)
                    {
                        Icon icon = OutlookRequestsGateway.Instance.FireGetIconOfFileName(doc.Name);
                        // A blank 16×16 bitmap stands in when the gateway returns no small icon.
                        image = icon != null ? icon.ToBitmap() : new Bitmap(16, 16);

                        Icon bigIcon = null;
                        if (!string.IsNullOrEmpty(extension))
                        {
                            Icon cachedIcon;
                            // The large icon is fetched once per extension. When the gateway has
                            // no large icon, the small one is cached in its place, so that later
                            // lookups for the extension also skip the gateway.
                            if (!FileIconsCache.TryGetValue(extension, out cachedIcon))
                            {
                                cachedIcon = OutlookRequestsGateway.Instance.FireDoGetLargeIconOfFileName(doc.Name) ?? icon;
                                FileIconsCache[extension] = cachedIcon;
                            }
                            bigIcon = cachedIcon;
                        }
                        else
                        {
                            bigIcon = icon;
                        }

                        // With no extension and no small icon, bigIcon is null, and the large
                        // image list later falls back to the small image.
                        bigImage = bigIcon == null ? null : bigIcon.ToBitmap();

                        // Overlays are drawn into the bottom-right corner, using the small
                        // indicator on the 16px image and the full-size one on the large image.
                        if (doc.IsPublished)
                        {
                            image = GraphicAssistant.WeldImageToImage(image, Resources.DocumentIndicatorPublished_small, 0, ContentAlignment.BottomRight);
                            if (bigImage != null)
                                bigImage = GraphicAssistant.WeldImageToImage(bigImage, Resources.DocumentIndicatorPublished, 0, ContentAlignment.BottomRight);

                        }
                        else if (doc.IsLatest)
                        {
                            image = GraphicAssistant.WeldImageToImage(image, Resources.DocumentIndicatorNewest_small, 0, ContentAlignment.BottomRight);
                            if (bigImage != null)
                                bigImage = GraphicAssistant.WeldImageToImage(bigImage, Resources.DocumentIndicatorNewest, 0, ContentAlignment.BottomRight);
                            
                        }
                        
                    }
                    else
                    {
                        // For non-file documents, one bitmap from the icon library (keyed by
                        // extension, possibly empty) serves as both the small and the large image
                        // before the overlays are applied.
                        Image iconBitmap = UIProxyIconsLibrary.Instance.GetFileIcon(extension);

                        if (iconBitmap==null)
                        {
                            iconBitmap = new Bitmap(16,16);
                                
                        } 

                        image = iconBitmap;
                        bigImage = iconBitmap;
                        if (doc.IsPublished)
                        {
                            image = GraphicAssistant.WeldImageToImage(image, Resources.DocumentIndicatorPublished_small, 0, ContentAlignment.BottomRight);
                            bigImage = GraphicAssistant.WeldImageToImage(bigImage, Resources.DocumentIndicatorPublished, 0, ContentAlignment.BottomRight);

                        }
                        else if (doc.IsLatest)
                        {
                            image = GraphicAssistant.WeldImageToImage(image, Resources.DocumentIndicatorNewest_small, 0, ContentAlignment.BottomRight);
                            bigImage = GraphicAssistant.WeldImageToImage(bigImage, Resources.DocumentIndicatorNewest, 0, ContentAlignment.BottomRight);
                        }

                    }
                    imageListSmall.Images.Add(imageKey, image);
                    // The large list needs an entry under every key used in the small list, or
                    // rows would lose their icon in large-icon view.
                    imageListLarge.Images.Add(imageKey, bigImage ?? image);
                }



                item = new ListViewItem(doc.Name??String.Empty, imageKey);
                // The row's key is the document ID, so rows can be found by key in Items. The
                // document itself rides in Tag for the click, check and menu handlers.
                item.Name = doc.ID.ToString();
                item.Tag = doc;

                // The checked state is restored from CheckedItems by unique ID, so documents
                // checked before a reload or a filter change stay checked. StateImageIndex 0 and 1
                // match the images added in the constructor.
                if (CheckBoxes)
                {
                    var uniqueId = GetUniqueDocId(doc);
                    if (!CheckedItems.ContainsKey(uniqueId))
                    {
                        item.Checked = false;
                        item.StateImageIndex = 0;
                    }
                    else
                    {
                        item.Checked = true;
                        item.StateImageIndex = 1;
                    }
                }

                // Sub-items 1 to 3 follow the columns added in the constructor. The date is shown
                // as short time followed by short date.
                item.SubItems.AddRange(new [] {
                    doc.StoredIn??String.Empty,
                    String.Format("{0} {1}", doc.RecievedDate.ToShortTimeString(), doc.RecievedDate.ToShortDateString()),
                    doc.SharedWithText??String.Empty
                });

                // The raw DateTime on the date sub-item makes the comparer sort by time rather
                // than by the displayed text.
                item.SubItems[2].Tag = doc.RecievedDate;
                listView1.Items.Add(item);



            }
            catch (Exception ex)
            {
                // The error is reported with this control as the source. A row that fails before
                // Items.Add is simply left out, and LoadItems goes on with the next document.
                Errors.OnError(this, ex);
                return null;
            }
            return item;
        }

        [Browsable(false)]
        public int ItemCount
        {
            get { return listView1.Items.Count; }
        }

        [Browsable(false)]
        public ListView.SelectedListViewItemCollection SelectedItems
        {
            get { return listView1.SelectedItems; }
        }

        /// <summary>
        /// Documents checked by the user, keyed by GetUniqueDocId. This dictionary is kept across
        /// LoadItems calls and is what LoadItem reads to restore check marks.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, ThinDocumentClass> CheckedItems { get; private set; }


        /// <summary>
        /// The given dictionary is used directly, not copied. The caller and this control then
        /// share one set of checks, and later check changes update the caller's dictionary.
        /// </summary>
        public void SetCheckedItemsCache(Dictionary<string, ThinDocumentClass> list)
        {
            CheckedItems = list;
        }

        public event EventHandler<ItemCheckEventArgs> ItemCheckedChanged;
        private void InvokeItemCheckedChanged(ItemCheckEventArgs e)
        {
            if (ItemCheckedChanged!=null)
                ItemCheckedChanged(this,e);
        }

        public event EventHandler CheckedChanged;
        private void InvokeCheckedChanged()
        {
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the dictionary is emptied; rows already on screen keep their Checked state until
        /// they are loaded again. Subscribers are then told that the checked set changed.
        /// </summary>
        public void UncheckAll()
        {
            CheckedItems.Clear();
            InvokeCheckedChanged();
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue gives the state the row is
        /// about to take. Any new value other than Unchecked, including Indeterminate, records the
        /// document as checked. The per-item event is raised before the general CheckedChanged.
        /// </summary>
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index == -1) return;
            var doc = listView1.Items[e.Index].Tag as ThinDocumentClass;
            if (doc == null) return;
            var uniqueId = GetUniqueDocId(doc);
            if (e.NewValue == CheckState.Unchecked)
                CheckedItems.Remove(uniqueId);
            else
            {
                CheckedItems[uniqueId] = doc;
            }
           
            InvokeItemCheckedChanged(e);
            InvokeCheckedChanged();                      
        }

        /// <summary>
        /// ID and Location are joined so that one ID stored in two places gives two keys. For
        /// example, ID 42 with Location "C:\a.txt" gives "42C:\a.txt", and with a null Location it
        /// gives "42".
        /// </summary>
        public static string GetUniqueDocId(ThinDocumentClass element)
        {
            return element.ID.ToString() + element.Location;
        }

        /// <summary>
        /// Selecting the row in code may not reach subscribers in the same way a user click does,
        /// so the event is also raised here by hand. The result reports whether the first row ended
        /// up selected. An empty list returns false.
        /// </summary>
        public bool TrySelectFirstItem()
        {
            if (listView1.Items.Count > 0)
            {
                var item = listView1.Items[0];
                item.Selected = true;
                InvokeItemSelectionChanged(new ListViewItemSelectionChangedEventArgs(item, item.Index, true));
                return item.Selected;
            }
            return false;
            
        }

        /// <summary>
        /// Optional factory for a row's context menu. When unset, right clicks use
        /// GenerateDefaultMenu.
        /// </summary>
        private Func<ThinDocumentClass,ListViewItem ,MenuActions> generateMenu;
        public Func<ThinDocumentClass, ListViewItem, MenuActions> GenerateMenu
        {
            get { return generateMenu; }
            set { generateMenu = value; }
        }


        public MenuActions GenerateDefaultMenu(ThinDocumentClass doc, ListViewItem item)
        {
            return new ThinDocumentExplorerMenu(doc,item);
        }

        /// <summary>
        /// Raised with the row-to-menu dictionary just before the menu opens. Subscribers may add,
        /// replace or remove entries, and only what is left is shown.
        /// </summary>
        public event EventHandler<EventArgs<Dictionary<ListViewItem, MenuActions>>> BeforeMenuOpen;
        private void InvokeBeforeMenuOpen(EventArgs<Dictionary<ListViewItem,MenuActions>> e)
        {
            if (BeforeMenuOpen!=null)
                BeforeMenuOpen(this,e);
        }

        /// <summary>
        /// A click of any button on empty space sends the empty selection notification. On a row,
        /// only right clicks go on; they build one menu per selected row that holds a document and
        /// open all of them together at the pointer.
        /// </summary>
        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = listView1.GetItemAt(e.X, e.Y);

            if (item == null)
            {
                InvokeItemSelectionChanged(ListViewItemSelectionChangedEventArgsEmpty);
            }
            else
            {
                if (e.Button != MouseButtons.Right) return;
                var doc = item.Tag as ThinDocumentClass;
                if (doc == null) return;
                // Passes the row's current selection state rather than true, since a right click
                // may land on a row that is not selected.
                InvokeItemSelectionChanged(new ListViewItemSelectionChangedEventArgs(item, item.Index, item.Selected));
                var menus = new Dictionary<ListViewItem, MenuActions>();
                ThinDocumentClass rowDocument;
                // Rows whose Tag is not a document are skipped, so they get no menu.
                foreach (ListViewItem selectedItem in SelectedItems)
                {
                    rowDocument = selectedItem.Tag as ThinDocumentClass;
                    if (rowDocument != null)
                    {
                        menus[selectedItem] = GenerateMenu == null ? GenerateDefaultMenu(rowDocument, selectedItem) : GenerateMenu(rowDocument, selectedItem);
                    }

                }
                // When nothing is selected (for example, right-clicking a row the ListView did not
                // select), the clicked row alone gets a menu.
                if (SelectedItems.Count == 0)
                {
                    rowDocument = item.Tag as ThinDocumentClass;
                    if (rowDocument != null)
                    {
                        menus[item] = GenerateMenu == null ? GenerateDefaultMenu(doc, item) : GenerateMenu(doc, item);
                    }
                }

                InvokeBeforeMenuOpen(new EventArgs<Dictionary<ListViewItem, MenuActions>>(menus));
                // The menu list is built from the dictionary values after BeforeMenuOpen, so
                // subscribers' changes are included; "DocumentsList" is passed to the manager as
                // the name of the menu.
                ContextMenusManager.OpenMenu(PointToScreen(e.Location), new List<MenuActions>(menus.Values), "DocumentsList");
                menus.Clear();

            }
        }

        public ListViewItem GetItemAt(Point location)
        {
            return listView1.GetItemAt(location.X, location.Y);
        }

        private void listView1_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void listView1_DragLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Drags the whole selected-items collection, not only the row that started the drag, and
        /// allows every drop effect.
        /// </summary>
        private void listView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (DragAction == DragAction.Cancel)
                listView1.DoDragDrop(listView1.SelectedItems, DragDropEffects.All);
        }

        /// <summary>
        /// Only writes drop and cancel traces; e.Action is not changed, so the drag carries on with
        /// the default behaviour.
        /// </summary>
        private void listView1_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            switch (e.Action)
            {
                case DragAction.Continue:
                    break;
                case DragAction.Drop:
                    Debug.WriteLine("drop");
                    break;
                case DragAction.Cancel:
                    Debug.WriteLine("cancel");
                    break;
            }
        }

        private void listView1_DragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Context menu for a checkable document row: select and unselect this row, open, browse
        /// online, open its folder, save or download, then select or unselect all. Every action
        /// works on the document and ListViewItem given to the constructor.
        /// </summary>
        [NoNeedForUIFacade]
        public class ThinDocumentMenu : MenuActions
        {

            private readonly ThinDocumentClass doc;
            private readonly ListViewItem item;

            private ListView listView;

            /// <summary>
            /// A null value falls back to the ListView that holds the item. The select-all and
            /// unselect-all conditions read this property.
            /// </summary>
            public ListView ListView
            {
                get { return listView; }
                set { listView = value ?? item.ListView; }
            }

            public ThinDocumentMenu(ThinDocumentClass doc, ListViewItem item)
            {
                listView = item.ListView;
                this.doc = doc;
                this.item = item;
                AddMenuAction(CheckAction);
                AddMenuAction(UnCheckAction);
                // A Location that is an absolute URI leaves out Open Document, so a linked
                // document only gets the browse and folder actions.
                if (!Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute))
                {
                    AddMenuAction(OpenAction);
                    AddMenuAction(OpenWebAction);
                    AddMenuAction(OpenContainingFolderAction);
                }
                else
                {
                    AddMenuAction(OpenWebAction);
                    AddMenuAction(OpenContainingFolderAction);
                }

                AddMenuAction(SaveAsAction);

                AddSeparator();

                AddMenuAction(CheckAllAction);
                AddMenuAction(UnCheckAllAction);
            }

            /// <summary>
            /// The label reads "Download To.." for documents whose Location is an absolute URI, and
            /// "Save As.." otherwise. There is no single-item handler; Param carries the document
            /// that SaveAsMulti picks out of the list it receives.
            /// </summary>
            public MenuAction SaveAsAction
            {
                get
                {
                    var prefix = !Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute)
                        ? "Save As.."
                        : "Download To..";
                    return new MenuActionMulti(prefix, null, null, SaveAsMulti)
                    {
                        Param = doc,
                        CanBeMulti = true
                    };
                }
            }

            /// <summary>
            /// Expects the sender to be a list of objects. It asks for a folder and passes every
            /// ThinDocumentClass in the list to General.SaveAs with that path. Cancelling the
            /// dialog, or a sender that is not a list, does nothing.
            /// </summary>
            private static void SaveAsMulti(object sender, EventArgs e)
            {
                var sentList = sender as List<object>;
                if (sentList == null) return;

                FolderBrowserDialog dlg = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true,
                    RootFolder = Environment.SpecialFolder.Desktop
                };
                dlg.Description = "Select a location to save selected files to.";
                DialogResult result = dlg.ShowDialog();


                if (result != DialogResult.OK) return;


                // Entries that are not documents become null under the as-cast and are then
                // filtered out, so mixed lists are accepted.
                var documents = sentList
                    .ConvertAll(item => item as ThinDocumentClass)
                    .FindAll(item => item != null);

                QuariVia.Assistants.General.Instance.SaveAs(documents, dlg.SelectedPath);


            }

            /// <summary>
            /// Enabled only when the row sits in a ListView that shows check boxes and the row is
            /// not yet checked. Param is the row itself, which is what CheckMulti expects each list
            /// entry to be.
            /// </summary>
            public MenuAction CheckAction
            {
                get
                {
                    return new MenuActionMulti("Select", null, Check,
                        () => item.ListView != null && item.ListView.CheckBoxes && !item.Checked, CheckMulti)
                    {
                        Param = item
                    };
                }
            }

            /// <summary>
            /// Checks every unchecked ListViewItem in the list. Each change raises the control's
            /// ItemCheck handler, which updates CheckedItems.
            /// </summary>
            private static void CheckMulti(object sender, EventArgs e)
            {
                var sentList = sender as List<object>;
                if (sentList == null) return;
                foreach (object obj in sentList)
                {
                    var item = obj as ListViewItem;
                    if (item != null && !item.Checked)
                        item.Checked = true;
                }
            }

            private void Check()
            {
                item.Checked = true;
            }

            public MenuAction UnCheckAction
            {
                get
                {
                    return new MenuActionMulti("Unselect", null, UnCheck,
                        () => item.ListView != null && item.ListView.CheckBoxes && item.Checked, UnCheckMulti)
                    {
                        Param = item
                    };
                }
            }

            private static void UnCheckMulti(object sender, EventArgs e)
            {
                var sentList = sender as List<object>;
                if (sentList == null) return;
                foreach (object obj in sentList)
                {
                    var item = obj as ListViewItem;
                    if (item != null && item.Checked)
                        item.Checked = false;
                }
            }

            private void UnCheck()
            {
                item.Checked = false;
            }

            public MenuAction OpenAction
            {
                get { return new MenuAction("Open Document", null, Open); }

            }

            /// <summary>
            /// With no Location, a Name that is an absolute URI is started as a process and any
            /// other name goes to General.Open. An absolute-URI Location is started directly, and
            /// any other Location goes to General.Open. The wait cursor covers the call.
            /// </summary>
            private void Open()
            {



                Cursor.Current = Cursors.WaitCursor;
                if (String.IsNullOrEmpty(doc.Location))
                {
                    if (Uri.IsWellFormedUriString(doc.Name, UriKind.Absolute))
                    {
                        ProcessAssistant.Instance.Start(doc.Name);
                    }
                    else
                    {
                        QuariVia.Assistants.General.Instance.Open(doc);
                    }
                }
                else if (Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute))
                {
                    ProcessAssistant.Instance.Start(doc.Location);
                }
                else
                {
                    QuariVia.Assistants.General.Instance.Open(doc);
                }
                Cursor.Current = Cursors.Default;
            }

            /// <summary>
            /// The label becomes "Browse Document in Web Online" for documents whose Location is
            /// not an absolute URI, and "Browse link Online" for those whose Location is.
            /// </summary>
            public MenuAction OpenWebAction
            {
                get
                {
                    var prefix = !Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute)
                        ? "Document in Web"
                        : "link";
                    return new MenuAction(String.Format("Browse {0} Online", prefix), null, OpenWeb);
                }
            }

            /// <summary>
            /// A non-empty Location of any form is handed straight to ProcessAssistant. Without a
            /// Location, the nested URI check decides between ProcessAssistant and General.Open.
            /// </summary>
            private void OpenWeb()
            {
                Cursor.Current = Cursors.WaitCursor;
                if (String.IsNullOrEmpty(doc.Location))
                {
                    if (Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute))
                    {
                        ProcessAssistant.Instance.Start(doc.Location);
                    }
                    else
                    {
                        QuariVia.Assistants.General.Instance.Open(doc);
                    }
                }
                else ProcessAssistant.Instance.Start(doc.Location);
                Cursor.Current = Cursors.Default;
            }


            /// <summary>
            /// Enabled only when Location names a file that exists on disk. A URL or a missing file
            /// greys the action out.
            /// </summary>
            public MenuAction OpenContainingFolderAction
            {
                get
                {
                    return
                        new MenuAction("Open Containing Folder", null, OpenContainingFolder,
                            () => !String.IsNullOrEmpty(doc.Location) && File.Exists(doc.Location))
                        {
                            Name = "Open Folder"
                        };
                }
            }

            /// <summary>
            /// Directory.GetParent returns null for a root path, and then nothing is started.
            /// Otherwise the parent folder is opened through ProcessAssistant.
            /// </summary>
            private void OpenContainingFolder()
            {
                DirectoryInfo dir = Directory.GetParent(doc.Location);
                if (dir == null) return;
                Cursor.Current = Cursors.WaitCursor;
                ProcessAssistant.Instance.Start(dir.FullName);
                Cursor.Current = Cursors.Default;
            }

            /// <summary>
            /// Enabled while the ListView shows check boxes and at least one row is still
            /// unchecked.
            /// </summary>
            public MenuAction CheckAllAction
            {
                get
                {
                    return new MenuAction("Select All", null, CheckAll,
                        () => ListView != null && ListView.CheckBoxes && ListView.CheckedIndices.Count < ListView.Items.Count);
                }
            }

            /// <summary>
            /// Goes through the item's own ListView. Each row change raises ItemCheck, so
            /// CheckedItems and the checked events follow the rows one at a time.
            /// </summary>
            private void CheckAll()
            {
                ListView.ListViewItemCollection items = item.ListView.Items;
                foreach (ListViewItem i in items) { i.Checked = true; }
            }

            public MenuAction UnCheckAllAction
            {
                get
                {
                    return new MenuAction("Unselect All", null, UnCheckAll,
                        () => ListView != null && ListView.CheckBoxes && ListView.CheckedIndices.Count > 0);
                }
            }

            private void UnCheckAll()
            {
                ListView.ListViewItemCollection items = item.ListView.Items;
                foreach (ListViewItem i in items) { i.Checked = false; }
            }



        }

        /// <summary>
        /// The menu built by GenerateDefaultMenu. It has the same open, browse, folder, save and
        /// select-all actions as ThinDocumentMenu, but no per-row select or unselect, and it hands
        /// opening, browsing and folder work to the library assistants.
        /// </summary>
        public class ThinDocumentExplorerMenu : MenuActions
        {

            private readonly ThinDocumentClass doc;
            private readonly ListViewItem item;

            private ListView listView;

            public ListView ListView
            {
                get { return listView; }
                set { listView = value ?? item.ListView; }
            }

            /// <summary>
            /// Save or download comes first here, and Open is again left out for documents whose
            /// Location is an absolute URI.
            /// </summary>
            public ThinDocumentExplorerMenu(ThinDocumentClass doc, ListViewItem item)
            {
                listView = item.ListView;
                this.doc = doc;
                this.item = item;
                AddMenuAction(SaveAsAction);
                if (!Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute))
                {
                    AddMenuAction(OpenAction);
                    AddMenuAction(OpenWebAction);
                    AddMenuAction(OpenContainingFolderAction);
                }
                else
                {
                    AddMenuAction(OpenWebAction);
                    AddMenuAction(OpenContainingFolderAction);
                }

                AddSeparator();
                AddMenuAction(CheckAllAction);
                AddMenuAction(UnCheckAllAction);
            }

            public MenuAction SaveAsAction
            {
                get
                {
                    var prefix = !Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute)
                        ? "Save As.."
                        : "Download To..";
                    return new MenuActionMulti(prefix, null, null, SaveAsMulti)
                    {
                        Param = doc,
                        CanBeMulti = true
                    };
                }
            }



            /// <summary>
            /// Picks the dialog by how many documents the list holds. One document gets a save-file
            /// dialog, so a name can be chosen; two or more get a folder browser. Any exception is
            /// reported with this type as the source.
            /// </summary>
            private static void SaveAsMulti(object sender, EventArgs e)
            {
                var sentList = sender as List<object>;
                if (sentList == null || sentList.Count == 0)
                    return;
              
                try
                {


                    var documents = sentList
                            .ConvertAll(item => item as ThinDocumentClass)
                            .FindAll(item => item != null);
           
                    if (documents.Count == 0)
                        return;

                    // SaveAs receives the full chosen file path in this case, rather than a folder
                    // as in the multi-document case.
                    if (documents.Count == 1)
                    {
                        var doc = documents[0];
                        SaveFileDialog saveDialog = new SaveFileDialog
                        {
                            CheckPathExists = true,
                            InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                            FileName = doc.Name,
                            Title = "Save file to..",
                        };
                        try
                        {
                            var extension = Path.GetExtension(doc.Name);
                            // The filter is built from the name's extension. For example,
                            // "report.pdf" gives "*.pdf|*.pdf", and a name with no extension gives
                            // "*|*". If reading the extension throws, the dialog keeps no filter.
                            saveDialog.Filter = "*" + extension + "|*" + extension;
                        }
                        catch
                        {}

                        saveDialog.AddExtension = true;

                        DialogResult result = saveDialog.ShowDialog();

                        if (result != DialogResult.OK) return;
                        QuariVia.Assistants.General.Instance.SaveAs(documents, saveDialog.FileName);
                       

                        return;


                    }

                    // A folder is chosen and all documents are saved into it. Cancelling stops
                    // before SaveAs.
                    if (documents.Count > 1)
                    {
                        FolderBrowserDialog dlg = new FolderBrowserDialog
                        {
                            ShowNewFolderButton = true,
                            RootFolder = Environment.SpecialFolder.Desktop
                        };
                        dlg.Description = "Select a location to save selected files to.";
                        DialogResult result = dlg.ShowDialog();


                        if (result != DialogResult.OK) return;

                        QuariVia.Assistants.General.Instance.SaveAs(documents, dlg.SelectedPath);
                    }
                }
                catch (Exception ex)
                {
                    Errors.OnError(typeof(ThinDocumentExplorerMenu), ex);
                }


            }

            public MenuAction OpenAction
            {
                get { return new MenuAction("Open", null, Open); }

            }

            private void Open()
            {
                Cursor.Current = Cursors.WaitCursor;
                QuariVia.Assistants.General.Instance.Open(doc);
                Cursor.Current = Cursors.Default;
            }

            /// <summary>
            /// The label becomes "Browse Online", or "Browse link Online" when Location is an
            /// absolute URI; both run BrowseOnline through the drivers engine.
            /// </summary>
            public MenuAction OpenWebAction
            {
                get
                {
                    var prefix = !Uri.IsWellFormedUriString(doc.Location, UriKind.Absolute)
                        ? "Online"
                        : "link Online";
                    return new MenuAction(String.Format("Browse {0}", prefix), null, BrowseOnline);
                }
            }

            private void BrowseOnline()
            {
                Cursor.Current = Cursors.WaitCursor;
                LocalDriversEngine.Instance.BrowseOnline(doc);
                Cursor.Current = Cursors.Default;
            }

            private void OpenWeb()
            {
                Cursor.Current = Cursors.WaitCursor;
                QuariVia.Assistants.General.Instance.OpenWeb(doc);
                Cursor.Current = Cursors.Default;
            }




            public MenuAction OpenContainingFolderAction
            {
                get
                {
                    return new MenuAction("Open Containing Folder", null, OpenContainingFolder, () => !String.IsNullOrEmpty(doc.Location) && File.Exists(doc.Location)) { Name = "Open Folder" };
                }
            }

            /// <summary>
            /// The folder lookup is left to General.OpenContainingFolder; the enabled check still
            /// requires Location to be an existing file.
            /// </summary>
            private void OpenContainingFolder()
            {
                Cursor.Current = Cursors.WaitCursor;
                QuariVia.Assistants.General.Instance.OpenContainingFolder(doc);
                Cursor.Current = Cursors.Default;
            }

            public MenuAction CheckAllAction
            {
                get { return new MenuAction("Select All", null, CheckAll, () => ListView != null && ListView.CheckBoxes && ListView.CheckedIndices.Count < ListView.Items.Count); }
            }

            private void CheckAll()
            {
                ListView.ListViewItemCollection items = item.ListView.Items;
                foreach (ListViewItem i in items) { i.Checked = true; }
            }

            public MenuAction UnCheckAllAction
            {
                get { return new MenuAction("Unselect All", null, UnCheckAll, () => ListView != null && ListView.CheckBoxes && ListView.CheckedIndices.Count > 0); }
            }

            private void UnCheckAll()
            {
                ListView.ListViewItemCollection items = item.ListView.Items;
                foreach (ListViewItem i in items) { i.Checked = false; }
            }



        }


        #region SortAndOrder


        /// <summary>
        /// Orders ListView rows by the sub-item at ColumnIndex. Date sub-items carrying a DateTime
        /// Tag compare by time in reverse; every other column compares its text.
        /// </summary>
        [NoNeedForUIFacade]
        class DocumentsRowsComparer : IComparer
        {
            SortOrder _SortOrder;

            /// <summary>
            /// Multiplier for every result: 1 for Ascending and -1 otherwise, so None behaves like
            /// Descending.
            /// </summary>
            int _sortOrder = 1;
            public int ColumnIndex { get; set; }
            public SortOrder SortOrder
            {
                get { return _SortOrder; }
                set
                {
                    _SortOrder = value;
                    if (value == SortOrder.Ascending)
                    {
                        _sortOrder = 1;
                    }
                    else _sortOrder = -1;
                }
            }
            public int Compare(object x, object y)
            {
                var xMessage = x as ListViewItem;
                var yMessage = y as ListViewItem;
                // Null or non-item arguments sort after real rows when ascending and before them
                // when descending; two nulls compare equal.
                if (xMessage == null)
                {
                    if (yMessage == null) return 0;
                    else return _sortOrder;
                }
                else if (yMessage == null) return -1 * _sortOrder;

                else
                {
                    // Assumes both rows have a sub-item at ColumnIndex; rows built by LoadItem
                    // have four.
                    ListViewItem.ListViewSubItem xSubItem = xMessage.SubItems[ColumnIndex];
                    ListViewItem.ListViewSubItem ySubItem = yMessage.SubItems[ColumnIndex];

                    if (xSubItem.Tag != null && ySubItem.Tag != null)
                    {

                        if (xSubItem.Tag is DateTime && ySubItem.Tag is DateTime)
                        {
                            DateTime xDate = (DateTime)xSubItem.Tag;
                            DateTime yDate = (DateTime)ySubItem.Tag;
                            // The extra -1 makes ascending mean newest first. For example, with x
                            // earlier than y, CompareTo gives -1, and -1 * 1 * -1 = 1, so y sorts
                            // before x.
                            return (xDate.CompareTo(yDate)) * _sortOrder * -1;
                        }
                    }
                    // Text comparison uses the culture-aware string.CompareTo. For example,
                    // "Alpha" vs "Beta" gives a negative result, putting Alpha first when
                    // ascending and last when descending.
                    return xSubItem.Text.ToString().CompareTo(ySubItem.Text.ToString()) * _sortOrder;
                }
            }

        }

        /// <summary>
        /// The single comparer, set as the ListView's sorter in the constructor. Its ColumnIndex
        /// and SortOrder are the state that Sort and ColumnClick change.
        /// </summary>
        private readonly DocumentsRowsComparer Comparer = new DocumentsRowsComparer();

        /// <summary>
        /// Clicking the column already sorted flips between ascending and descending, reading the
        /// current order from the ListView. Clicking another column always starts ascending, which
        /// for the date column means newest first.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortOrder newOrder = listView1.Sorting;
            if (Comparer.ColumnIndex == e.Column)
            {
                if (newOrder == SortOrder.Descending) newOrder = SortOrder.Ascending;
                else newOrder = SortOrder.Descending;
            }
            else
            {
                newOrder = SortOrder.Ascending;
            }

            Sort(e.Column, newOrder);
        }

        /// <summary>
        /// The comparer must be updated before Sort runs, because it alone decides the order. The
        /// ListView's Sorting is kept in step so that ColumnClick can read the current direction
        /// from it.
        /// </summary>
        public void Sort(int column, SortOrder sortOrder)
        {
            Comparer.ColumnIndex = column;
            Comparer.SortOrder = sortOrder;
            listView1.Sorting = sortOrder;
            listView1.Sort();
        }

        #endregion



        /// <summary>
        /// Disposes the image lists through components and, only when the icon cache belongs to
        /// this control, every cached large icon. A caller-supplied cache is left untouched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                if (!isCustomFileIconsCache)
                {
                    if (FileIconsCache != null)
                        foreach (var icon in FileIconsCache.Values)
                        {
                            if (icon != null) icon.Dispose();
                        }
                    FileIconsCache.Clear();
                }

            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ListView with check boxes, full-row selection and 16px and 32px, 32-bit image
        /// lists, and wires its events to the handlers above. Virtual mode is set here and switched
        /// off again in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentsListControl));
            imageListSmall = new ImageList(components);
            imageListStates = new ImageList(components);
            listView1 = new ListView();
            imageListLarge = new ImageList(components);
            SuspendLayout();

            imageListSmall.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmall.ImageSize = new Size(16, 16);
            imageListSmall.TransparentColor = Color.Transparent;

            imageListStates.ImageStream = (ImageListStreamer)resources.GetObject("imageListStates.ImageStream");
            imageListStates.TransparentColor = Color.Transparent;
            imageListStates.Images.SetKeyName(0, "");
            imageListStates.Images.SetKeyName(1, "");

            listView1.Activation = ItemActivation.OneClick;
            listView1.AllowDrop = true;
            listView1.BorderStyle = BorderStyle.None;
            listView1.CheckBoxes = true;
            listView1.Dock = DockStyle.Fill;
            listView1.Font = new Font("Tahoma", 8.25f);
            listView1.FullRowSelect = true;
            listView1.HideSelection = false;
            listView1.LargeImageList = imageListLarge;
            listView1.Location = new Point(0, 0);
            listView1.Name = "listView1";
            listView1.ShowItemToolTips = true;
            listView1.Size = new Size(528, 267);
            listView1.SmallImageList = imageListSmall;
            listView1.StateImageList = imageListStates;
            listView1.TabIndex = 1;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.VirtualMode = true;
            listView1.QueryContinueDrag += listView1_QueryContinueDrag;
            listView1.MouseClick += listView1_MouseClick;
            listView1.ItemCheck += listView1_ItemCheck;
            listView1.ColumnClick += listView1_ColumnClick;
            listView1.DragEnter += listView1_DragEnter;
            listView1.DragLeave += listView1_DragLeave;
            listView1.GiveFeedback += listView1_GiveFeedback;
            listView1.ItemDrag += listView1_ItemDrag;

            imageListLarge.ColorDepth = ColorDepth.Depth32Bit;
            imageListLarge.ImageSize = new Size(32, 32);
            imageListLarge.TransparentColor = Color.Transparent;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listView1);
            Name = "DocumentsListControl";
            Size = new Size(528, 267);
            ResumeLayout(false);
        }




    }


}
