/*
 * A WinForms strip combines a token search box, an execute button and a drop-down button, and
 * tracks which data items the user adds or removes as tags. The strip handles input, focus and
 * window messages. A pluggable HyperSearchOps object holds the tag bookkeeping lists, the search
 * constraints and the last results, and it receives execute, load and drop-down requests. SetOps
 * wires the two together, and the constructor installs HyperSearchOps.Default. When an item is
 * added, its text is matched against the last FireSearch results: a match becomes a tagged data
 * object, and anything else becomes a new tag name. Element changes arrive through LoadElement,
 * the global ElementUpdated event or an optional background worker, and SnapShot saves and
 * restores the visible items and text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Search.SuperSearchBox;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.Windows.Tagging;
using SuperTextBox;
using static AlriTia.Extra.More.Generics;
using Errors = Diagnostic.Errors;

namespace AlriTia.Controls.Search.HyperSearch
{
    [ToolboxItem(true)]
    public class HyperSearchBoxStrip : UserControl, IExternalActivatedControl, IUseUIFacade
    {
        /// <summary>
        /// Cached copies of the ops settings. SetOps reloads them from the ops, and the SearchMode
        /// and SearchConstraint setters write through to Ops when one is set.
        /// </summary>
        private SearchModes searchMode;
        private Proxies.SearchProxy.SearchConstraints searchConstraint;
        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// Keeps the strip and its ops on the same facade. SetOps also pushes the current facade
        /// into a newly set ops, so this call and SetOps may come in either order.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            if (Ops != null) Ops.SetUIFacade(facade);
        }

        /// <summary>
        /// Wires a new ops object to this strip. The ops gets callbacks for the window handle and
        /// the screen bounds, which the dialogs it opens need, and its ExternalClear event clears
        /// this strip. The strip's cached maximum, constraint and mode are reloaded from the ops.
        /// The stand-by label, tooltip and optional execute icon are then taken from the ops, and
        /// TryStandBy is called after the label is set.
        /// </summary>
        public void SetOps(HyperSearchOps ops)
        {
            Ops = ops;
            Ops.SetUIFacade(UIFacade);
            Ops.GetHandle = () => Handle;
            Ops.GetBounds = GetBounds;
            Ops.ExternalClear += ClearItems;
            maximumNumberOfItems = Ops.MaximumNumberOfItems;
            searchConstraint = Ops.SearchConstraint;
            searchMode = Ops.SearchMode;
            superSearchBox1.TextBoxStandByText = ops.NoItemsLabel;
            superSearchBox1.TryStandBy();
            toolTip.SetToolTip(exTaggingToolBarExecutionButton1, Ops.ToolTipText);
            if (ops.ExecuteIcon != null) exTaggingToolBarExecutionButton1.UpdateGraphics(ops.ExecuteIcon);
        }

        public void TryStandBy()
        {
            superSearchBox1.TryStandBy();
        }

        public string TextBoxStandByText
        {
            get
            {
                return superSearchBox1.TextBoxStandByText;
            }
            set
            {
                superSearchBox1.TextBoxStandByText = value;
            }
        }

        public int TextBoxWidth
        {
            get
            {
                return superSearchBox1.TextBoxWidth;
            }
        }

        public Font TextBoxFont
        {
            get
            {
                return superSearchBox1.TextBoxFont;
            }
        }

        public HyperSearchOps Ops { get; private set; }

        public SearchModes SearchMode
        {
            get
            {
                return searchMode;
            }
            set
            {
                searchMode = value;
                if (Ops != null) Ops.SearchMode = value;
            }
        }

        public Proxies.SearchProxy.SearchConstraints SearchConstraint
        {
            get
            {
                return searchConstraint;
            }
            set
            {
                searchConstraint = value;
                if (Ops != null) Ops.SearchConstraint = value;
            }
        }

        /// <summary>
        /// Returns the ops' live list, so changes made to it affect later searches.
        /// </summary>
        public List<Proxies.SearchProxy.SearchConstraints> SearchConstraints
        {
            get
            {
                return Ops.SearchConstraints;
            }
        }

        /// <summary>
        /// Copies the arguments into a new list and hands it to Ops, which replaces its
        /// constraints. HyperSearchOps.SetSearchConstraints shows how empty input, or input
        /// containing All, collapses to a single All.
        /// </summary>
        public void SetSearchConstraints(params Proxies.SearchProxy.SearchConstraints[] constraints)
        {
            var constraintList = new List<Proxies.SearchProxy.SearchConstraints>();
            constraintList.AddRange(constraints);
            Ops.SetSearchConstraints(constraintList);
        }

        /// <summary>
        /// -1 means no limit. ItemsNumberChanged reads the ops' value, not this field.
        /// </summary>
        private int maximumNumberOfItems = -1;

        public int MaximumNumberOfItems
        {
            get
            {
                return maximumNumberOfItems;
            }
            set
            {
                maximumNumberOfItems = value;
                if (Ops != null) Ops.MaximumNumberOfItems = value;
            }
        }

        public bool DropDownButtonVisible
        {
            get
            {
                return exToolbarDropDownButton1.Visible;
            }
            set
            {
                exToolbarDropDownButton1.Visible = value;
            }
        }

        public bool ExecuteButtonVisible
        {
            get
            {
                return exTaggingToolBarExecutionButton1.Visible;
            }
            set
            {
                exTaggingToolBarExecutionButton1.Visible = value;
            }
        }

        public bool ExecuteButtonEnabled
        {
            get
            {
                return exTaggingToolBarExecutionButton1.Enabled;
            }
            set
            {
                exTaggingToolBarExecutionButton1.Enabled = value;
            }
        }

        /// <summary>
        /// Forwarded to the execute button, so callers can paint its background without touching
        /// the private child control.
        /// </summary>
        public event EventHandler<SuperSearchBox.ExButtonExternalPaint.PaintEventArgsWithState> PaintExecuteButtonBackgroundEvent
        {
            add
            {
                exTaggingToolBarExecutionButton1.PaintBackgroundEvent += value;
            }

            remove
            {
                exTaggingToolBarExecutionButton1.PaintBackgroundEvent -= value;
            }
        }
        
        public event EventHandler<SuperSearchBox.ExButtonExternalPaint.PaintEventArgsWithState> PaintDropDownButtonBackgroundEvent
        {
            add
            {
                exToolbarDropDownButton1.PaintBackgroundEvent += value;
            }

            remove
            {
                exToolbarDropDownButton1.PaintBackgroundEvent -= value;
            }
        }

        /// <summary>
        /// Tracks whether the dropdown is shown. dropDown_VisibleChanged keeps it in step, and the
        /// strip also sets it directly wherever it hides or shows the dropdown.
        /// </summary>
        private bool dropDownVisible = false;
        /// <summary>
        /// Clamped to at least 1 by DropDownItemsLimit.
        /// </summary>
        private int dropDownItemsLimit = 10;
        private readonly DropDownListCustom dropDown = new DropDownListCustom();

        /// <summary>
        /// The Selectable and ContainerControl styles are set before the child controls are
        /// created. Outside design mode, the dropdown events are wired and HyperSearchOps.Default
        /// is installed, so Ops is non-null for the members that use it without a check.
        /// </summary>
        public HyperSearchBoxStrip()
        {
            if (!DesignMode)
            {
                SetStyle(ControlStyles.Selectable, true);
                SetStyle(ControlStyles.ContainerControl, true);
            }

            InitializeComponent();
            
            if (!DesignMode)
            {
                DropDownInit();
                SetOps(HyperSearchOps.Default);
            }
        }
        private bool _enableClickInside = true;
        private bool _loaded;
        private BackgroundWorker taggingToolStrip_worker;

        
        /// <summary>
        /// Gate for the background header worker. TaggingToolStrip_CWorkerDoWork does nothing while
        /// it is false, and RunWorkerCompleted sets it back to true.
        /// </summary>
        public bool TaggingToolBarAvailable = true;

        /// <summary>
        /// SetOps hands this method to the ops as GetBounds. The default ops uses the rectangle's
        /// location as the launch point of its tag-creation dialog.
        /// </summary>
        public Rectangle GetBounds()
        {
            return new Rectangle(PointToScreen(Location), Size);
        }
  
        /// <summary>
        /// Reading this property first commits any text still typed in the box: the text is cleared
        /// and passed to AddControl. Only then is the ops' list of new tag names returned.
        /// </summary>
        public List<string> ListNewTags
        {
            get
            {
                if (superSearchBox1.Text != string.Empty)
                {
                    string text = superSearchBox1.Text;
                    superSearchBox1.Text = string.Empty;
                    superSearchBox1.AddControl(text);
                }
                return Ops.ListNewTags;
            }
        }
        
        /// <summary>
        /// When called from another thread, this method re-enters itself on the UI thread through a
        /// synchronous Invoke. Ops.ClearItems empties the new-tag, to-tag and current lists. The
        /// visible items and text are then removed, and ItemsNumberChanged re-enables the text box,
        /// raises the count events and may run Execute.
        /// </summary>
        public void ClearItems()
        {
            if (InvokeRequired)
            {
                DebugT.WriteLine("Invoke required for ClearItems in HyperSearchBoxStrip");
                Action del = ClearItems;
                Invoke(del);
                return;
            }
            Ops.ClearItems();
            superSearchBox1.ClearAllItemsAndText();
            ItemsNumberChanged();
            superSearchBox1.TryStandBy();
        }

        /// <summary>
        /// Hides the dropdown and turns pending text into an item, so that text is part of the
        /// result. Only then is the ops' Execute callback called, which does nothing if none is
        /// set.
        /// </summary>
        private void Execute()
        {
            dropDown.Hide();
            dropDownVisible = false;
            if(superSearchBox1.Text != string.Empty)
            {
                string text = superSearchBox1.Text;
                superSearchBox1.ClearText();
                superSearchBox1.AddControl(text);
            }
            Ops.FireExecute();
        }

        public List<SearchBoxItem> Items
        {
            get
            {
                return superSearchBox1.Items;
            }
        }
        
        public event EventHandler<EventArgs<SearchBoxItem>> ItemAdded
        {
            add
            {
                this.superSearchBox1.ItemAdded += value;
            }

            remove
            {
                this.superSearchBox1.ItemAdded -= value;
            }
        }

        public event EventHandler<EventArgs<SearchBoxItem>> ItemRemoved
        {
            add
            {
                this.superSearchBox1.ItemRemoved += value;
            }

            remove
            {
                this.superSearchBox1.ItemRemoved -= value;
            }
        }

        public event EventHandler TextChangedEvent
        {
            add
            {
                this.superSearchBox1.TextChanged += value;
            }

            remove
            {
                this.superSearchBox1.TextChanged -= value;
            }
        }

        /// <summary>
        /// Values below 1 are raised to 1, so setting 0 or -5 stores 1.
        /// </summary>
        public int DropDownItemsLimit
        {
            get
            {
                return dropDownItemsLimit;
            }
            set
            {
                dropDownItemsLimit = Math.Max(1, value);
            }
        }
        private void dropDown_VisibleChanged(object sender, EventArgs e)
        {
            dropDownVisible = dropDown.Visible;
        }
        private void DropDownInit()
        {
            dropDown.MouseClick += dropDown_MouseClick;
            dropDown.VisibleChanged += dropDown_VisibleChanged;
        }

        private void HideDropDown()
        {
            dropDown.Hide();
            dropDownVisible = false;
        }

        /// <summary>
        /// location.X is an offset from the search box's left edge. The dropdown is placed at that
        /// x and at the search box's bottom, converted to screen coordinates because the dropdown
        /// is its own window. It is shown, owned by this control's handle, only if it is not
        /// already visible.
        /// </summary>
        private void ShowDropDown(Point location)
        {
            dropDown.Location = PointToScreen(new Point(superSearchBox1.Left + location.X, superSearchBox1.Bottom));
            if(!dropDown.Visible)
            {
                dropDownVisible = true;
                dropDown.Show(new Windows.DialogsAssistant.DialogParent(Handle));
            }
        }

        private void superTaggingBox1_Leave(object sender, EventArgs e)
        {
            dropDown.Hide();
            dropDownVisible = false;
        }

        /// <summary>
        /// Clicks that do not land on an item (SelectedIndex -1) are ignored. Otherwise the
        /// selected text becomes a new item and the typed text is cleared.
        /// </summary>
        private void dropDown_MouseClick(object sender, MouseEventArgs e)
        {
            if (dropDown.SelectedIndex > -1)
            {
                superSearchBox1.AddControl(dropDown.SelectedItem.Text);
                superSearchBox1.Text = string.Empty;
            }
        }

        private void superTaggingBox1_TextChangedEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes at most itemsLimit entries from the start of spaces and wraps each one as a
        /// dropdown item with its caption, its library icon and the data object itself. With 25
        /// entries and a limit of 10, entries 0 to 9 are returned; with 3 entries, all 3 are.
        /// itemsLimit must not be negative, because GetRange rejects a negative count. Nothing is
        /// added to the dropdown here.
        /// </summary>
        public List<DropDownItem> AddDropDownItems(List<IData> spaces, int itemsLimit)
        {
            return spaces.GetRange(0,Math.Min(itemsLimit, spaces.Count)).ConvertAll<DropDownItem>((IData space) => new DropDownObjectItem<IData>(space.Caption, UIProxyIconsLibrary.Instance.GetIcon(space.IconID), space) { IconIsCached = true });
        }

        private void superTaggingBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape passes through untouched.
            if (e.KeyCode == Keys.Escape) return;
            // Tab, Enter and Space are swallowed and open the extended picker. OpenFloat only
            // queues the picker, so the text cleared here is already empty by the time the picker
            // runs.
            if ((e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return || e.KeyCode == Keys.Space))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                OpenFloat();
                InsideText = string.Empty;
                superSearchBox1.TryStandBy();
                return;
            }
            // The character is written into the box by hand instead of letting the key through.
            // The A key's KeyCode gives "A", which is lowered to "a" unless Shift is held; digit
            // keys give their digit.
            if (char.IsLetterOrDigit((char)e.KeyValue))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                InsideText = ((char)e.KeyCode).ToString();
                if (!e.Shift) InsideText = InsideText.ToLower();
                OpenFloat();
                // Queued after the float, so the picker reads the typed character before it is
                // cleared.
                BeginInvoke((MethodInvoker)delegate
                {
                    InsideText = string.Empty;
                    superSearchBox1.TryStandBy();
                });
            }
        }

        /// <summary>
        /// Raised by ItemsNumberChanged on each call that finds the item count at or above the
        /// maximum.
        /// </summary>
        private EventHandler notifyWhenMaximumItemsReachedEvent;
        public event EventHandler NotifyWhenMaximumItemsReachedEvent
        {
            add
            {
                notifyWhenMaximumItemsReachedEvent += value;
            }
            remove
            {
                notifyWhenMaximumItemsReachedEvent -= value;
            }
        }

        /// <summary>
        /// Matches the added item by caption against the results of the last FireSearch, and the
        /// first result with the same caption wins. A match stores the data object on the item,
        /// sets its icon, adds it to CurrentItems and records it for tagging. No match marks the
        /// item as a new tag name. If the item or the search results are null, the handler returns
        /// before ItemsNumberChanged.
        /// </summary>
        private void superTaggingBox1_ItemAdded(object sender, EventArgs<SearchBoxItem> e)
        {
            var item = e.Item;
            if (item == null || Ops.SearchResults == null) return;
            var result = Ops.SearchResults.Find((obj) => obj.Caption == item.Text);
            if (result == null)
            {
                ItemIsNewSpace(item);
            }
            else
            {
                item.TagData = result;
                item.Icon = UIProxyIconsLibrary.Instance.GetIcon(result.IconID);
                Ops.CurrentItems.Add(item.TagData);
                // Re-adding an object that is pending removal only cancels that removal: it is
                // taken out of ListToUnTag and not added to ListToTag. For example, removing tag A
                // and then adding it back leaves both lists without A.
                if (!Ops.ListToUnTag.Remove(item.TagData)) Ops.ListToTag.Add(item.TagData);
            }

            ItemsNumberChanged();
        }

        private EventHandler itemsNumberChangeEvent;
        public event EventHandler ItemsNumberChangeEvent
        {
            add
            {
                itemsNumberChangeEvent += value;
            }
            remove
            {
                itemsNumberChangeEvent -= value;
            }
        }

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot lead to invoking null.
        /// </summary>
        private void InvokeItemsNumberChangeEvent()
        {
            var handler = itemsNumberChangeEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The text box stays enabled only while more items may be added. With a maximum of 3,
        /// counts 0 to 2 keep it enabled, while 3 disables it and raises
        /// NotifyWhenMaximumItemsReachedEvent; a maximum of -1 means unlimited. The count-changed
        /// event is raised on every call, and Execute runs afterwards when the ops'
        /// ExecuteOnItemCountChanged is true, which it is not in the base class.
        /// </summary>
        private void ItemsNumberChanged()
        {
            superSearchBox1.TextBoxEnabled = Ops.MaximumNumberOfItems == -1 || (Items.Count < Ops.MaximumNumberOfItems);
            if (!superSearchBox1.TextBoxEnabled)
            {
                if (notifyWhenMaximumItemsReachedEvent != null)
                {
                    notifyWhenMaximumItemsReachedEvent(this, EventArgs.Empty);
                }
            }
            InvokeItemsNumberChangeEvent();
            if (Ops.ExecuteOnItemCountChanged) Execute();
        }

        /// <summary>
        /// Styles the item as new, gives it the tag icon and records its text in ListNewTags. The
        /// default ops' CreateNewElements later offers those names in a creation dialog.
        /// </summary>
        private void ItemIsNewSpace(SearchBoxItem item)
        {
            item.ApplyNewSpaceStyle();
            item.Icon = Extra.More.GetImage("toolbar_icon_tag.png");
            Ops.ListNewTags.Add(item.Text);
        }

        /// <summary>
        /// Undoes the bookkeeping of ItemAdded. The text leaves ListNewTags. A data object that was
        /// only pending tagging is taken out of ListToTag; otherwise it is queued in ListToUnTag.
        /// Items without data, which are new tag names, never reach ListToUnTag.
        /// </summary>
        private void superTaggingBox1_ItemRemoved(object sender, EventArgs<SearchBoxItem> e)
        {
            SearchBoxItem item = e.Item;
            Ops.ListNewTags.Remove(item.Text);
            if (item.TagData != null && !Ops.ListToTag.Remove(item.TagData)) Ops.ListToUnTag.Add(item.TagData);
            Ops.CurrentItems.Remove(item.TagData);
            ItemsNumberChanged();
        }

        /// <summary>
        /// Like ListNewTags, this first commits pending text as an item and then returns the ops'
        /// list of data objects for the current items.
        /// </summary>
        public List<object> CurrentItems
        {
            get
            {
                if (superSearchBox1.Text != string.Empty)
                {
                    string text = superSearchBox1.Text;
                    superSearchBox1.Text = string.Empty;
                    superSearchBox1.AddControl(text);
                }
                return Ops.CurrentItems;
            }
        }

        public string InsideText
        {
            get
            {
                return superSearchBox1.Text;
            }
            set
            {
                superSearchBox1.Text = value;
            }
        }

        public void FocusOnItem(IContent element, string standByText)
        {
            FocusOnItem(element, standByText, false);
        }

        /// <summary>
        /// Skips the reload when the same element instance, compared by reference, is already
        /// loaded, unless updated is true. Otherwise it sets the stand-by text, clears all items
        /// and hands the element to the ops to load.
        /// </summary>
        public void FocusOnItem(IContent element, string standByText, bool updated)
        {
            if (ReferenceEquals(lastElementLoaded, element) && !updated)
            {
                DebugT.WriteLine("HyperSearchBoxStrip : Element already loaded.");
                return;
            }
            TextBoxStandByText = standByText;
            ClearItems();
            LoadElement(element);
        }

        #region Dropdown events
        
        private void exFlatButton1_Click(object sender, EventArgs e)
        {
            Execute();
        }

        #endregion

        #region Cleaning

        /// <summary>
        /// Undoes the ElementUpdated subscription made in the Load handler and disposes the ops,
        /// which clears its tag lists.
        /// </summary>
        private void MoreDisposing()
        {
            NerveCenter.Instance.ElementUpdated -= OnElementUpdated;
            if (Ops != null) Ops.Dispose();
        }
        #endregion

        public void OpenDropDownExtended()
        {
            Ops.OpenExtendedDropDown(this);
        }

        private void exToolbarDropDownButton1_Click(object sender, EventArgs e)
        {
            OpenDropDownExtended();
        }

        /// <summary>
        /// Does nothing once the control is disposing or has no handle, because BeginInvoke needs a
        /// handle. Otherwise the picker opens after the current message, such as a key press or a
        /// click, has been handled.
        /// </summary>
        public void OpenFloat()
        {
            if (Disposing || IsDisposed || !IsHandleCreated) return;
            MethodInvoker invoker = OpenDropDownExtended;
            BeginInvoke(invoker);
        }

        private void HyperSearchBoxStrip_GotFocus(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When true, WndProc opens the picker for a click over the search box itself.
        /// </summary>
        public bool EnableClickInside
        {
            get
            {
                return _enableClickInside;
            }

            set
            {
                _enableClickInside = value;
            }
        }

        /// <summary>
        /// Intercepts message 0x0021 while EnableClickInside is on. If the low 16 bits of LParam
        /// equal 1 and the mouse is not to the right of the search box's right edge, the picker is
        /// opened, the message gets result 4 and base handling is skipped. Clicks over the buttons
        /// docked on the right fall through to normal handling.
        /// </summary>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            if (DesignMode) { base.WndProc(ref m); return; }
            if (EnableClickInside && m.Msg == 0x0021)
            {
                int val = m.LParam.ToInt32();
                if ((val & 0x0000FFFF) == 1)
                {
                    if (!(Control.MousePosition.X > PointToScreen(superSearchBox1.Location).X + superSearchBox1.Width))
                    {
                        OpenFloat();
                        m.Result = new IntPtr(4);
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

        internal IContent LastElementLoaded
        {
            get
            {
                return lastElementLoaded;
            }
        }

        /// <summary>
        /// The element most recently passed to LoadElement. FocusOnItem compares it by reference,
        /// and OnElementUpdated compares its ID.
        /// </summary>
        private IContent lastElementLoaded;

        /// <summary>
        /// Builds the element from the two IDs through the factory and loads it like any other
        /// element.
        /// </summary>
        public void LoadElement(long elementObjectID, long elementItemID)
        {
            LoadElement(ElementsFactory.Instance.GenerateElement(elementObjectID, elementItemID));
        }

        public void LoadElement(IContent element)
        {
            lastElementLoaded = element;
            Ops.LoadElement(element, this);
        }

        /// <summary>
        /// _loaded makes the global subscription happen only once per control, even if Load runs
        /// again. Design-time instances never subscribe.
        /// </summary>
        [UsingExternalEvent]
        private void HyperSearchBoxStrip_Load(object sender, EventArgs e)
        {
            if (_loaded || DesignMode) return;
            _loaded = true;
            NerveCenter.Instance.ElementUpdated += OnElementUpdated;
        }

        /// <summary>
        /// Reacts only to updates for the loaded element's ID, skipping Existence updates and
        /// events whose element is not an IContent. The filter runs on the calling thread. The load
        /// itself is marshalled to the UI thread with a synchronous Invoke, which re-enters this
        /// method and passes the checks again before loading.
        /// </summary>
        public void OnElementUpdated(object sender, DataUpdateEventsArgs e)
        {
            if (IsDisposed || Disposing || !IsHandleCreated) return;
            if (lastElementLoaded == null || lastElementLoaded.ID != e.ItemID || e.Type == DataUpdateType.Existence) return;
            IContent element = e.Element as IContent;
            if (element == null) return;
            if (InvokeRequired)
            {
                EventHandler<DataUpdateEventsArgs> del = OnElementUpdated;
                Invoke(del, new [] { sender, e });
                return;
            }
            LoadElement(element);
        }

        public void StartInputFocus()
        {
            superSearchBox1.FocusTextBox();
        }

        /// <summary>
        /// The base ops returns null.
        /// </summary>
        public virtual Control GetActivatedControl(long objectID, long elementID)
        {
            return Ops.GetActivatedControl(objectID, elementID, this);
        }

        #region Hidden functions

        /// <summary>
        /// Must be called before ExternalElementTagsChangedDelegate, which uses the worker without
        /// a null check. A second call keeps the existing worker.
        /// </summary>
        public void EnableRapidChangeInBackground()
        {
            if (taggingToolStrip_worker != null) return;
            TaggingToolStrip_CInitializeWorker();
        }

        private void TaggingToolStrip_CInitializeWorker()
        {
            taggingToolStrip_worker = new BackgroundWorker();
            taggingToolStrip_worker.WorkerReportsProgress = false;
            taggingToolStrip_worker.WorkerSupportsCancellation = false;
            taggingToolStrip_worker.RunWorkerCompleted += TaggingToolStrip_Worker_RunWorkerCompleted;
            taggingToolStrip_worker.DoWork += TaggingToolStrip_Worker_DoWork;
        }

        /// <summary>
        /// Drops the request while the gate is closed or the worker is still running, so updates
        /// that arrive during a run are ignored rather than queued. The arguments travel as an
        /// object array that DoWork unpacks.
        /// </summary>
        private void TaggingToolStrip_CWorkerDoWork(long ObjectID, long itemID, bool isMultiSelect)
        {
            if (!TaggingToolBarAvailable || taggingToolStrip_worker.IsBusy) return;
            object[] pars = { ObjectID, itemID, isMultiSelect };
            taggingToolStrip_worker.RunWorkerAsync(pars);
        }

        /// <summary>
        /// Runs on a worker thread and builds the element header for the two IDs, returning it
        /// together with the multi-select flag. An exception is reported through Errors.OnError and
        /// leaves e.Result unset, which RunWorkerCompleted treats as nothing to load.
        /// </summary>
        private void TaggingToolStrip_Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                object[] param = (object[])e.Argument;
                long ObjectID = Convert.ToInt64(param[0]);
                long itemID = Convert.ToInt64(param[1]);
                bool IsMultiSelect = Convert.ToBoolean(param[2]);

                e.Result = new object[] {Explore.Instance.GenerateHeader(ObjectID, itemID), IsMultiSelect};
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
            finally
            {
            }
            TaggingToolBarAvailable = false;
        }

        /// <summary>
        /// When a header was built and the control is still alive, the stand-by text is set through
        /// a synchronous Invoke and the element is then loaded through BeginInvoke. This order puts
        /// the text in place before loading starts. A missing header reopens the gate without
        /// loading.
        /// </summary>
        private void TaggingToolStrip_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null && e.Result is object[])
            {
                var element = ((object[])e.Result)[0] as BaseContentClass;
                if (element == null)
                {
                    TaggingToolBarAvailable = true;
                    return;
                }
                var isMultiSelect = (bool)((object[])e.Result)[1];
                if (!IsDisposed && !Disposing && IsHandleCreated)
                {
                    DLGCRESET setText = TaggingToolStrip_CResetSetText;
                    Invoke(setText, new object[] { element, isMultiSelect });
                    DLGCRESET loadElement = TaggingToolStrip_CResetLoadElement;
                    BeginInvoke(loadElement, new object[] { element, isMultiSelect });
                }
                else
                {
                    Debug.WriteLine("Alex : No control");
                }
            }
            TaggingToolBarAvailable = true;
        }

        private delegate void DLGCRESET(BaseContentClass element, bool isMultiSelect);

        /// <summary>
        /// NoItemsLabel is used as a format string with {0}. With the label "Tag {0}" and the
        /// caption Report, the text becomes "Tag 'Report'"; in the multi-select case, "multiple
        /// items" takes the place of {0}. In the multi-select case, items are cleared both before
        /// and after the text is set.
        /// </summary>
        private void TaggingToolStrip_CResetSetText(BaseContentClass element, bool isMultiSelect)
        {
            if (IsDisposed || Disposing || !IsHandleCreated) return;
            string standByText;
            if (isMultiSelect)
            {
                ClearItems();
                standByText = string.Format(Ops.NoItemsLabel, ("multiple items"));
                TextRenderer.MeasureText(standByText, TextBoxFont, new Size(TextBoxWidth, 14), TextFormatFlags.ModifyString | TextFormatFlags.TextBoxControl | TextFormatFlags.WordEllipsis);
                TextBoxStandByText = standByText;
                ClearItems();
            }
            else
            {
                standByText = string.Format(Ops.NoItemsLabel, string.Format("'{0}'", element.Caption));
                TextRenderer.MeasureText(standByText, TextBoxFont, new Size(TextBoxWidth, 14), TextFormatFlags.ModifyString | TextFormatFlags.TextBoxControl | TextFormatFlags.WordEllipsis);
                TextBoxStandByText = standByText;
            }
        }

        private void TaggingToolStrip_CResetLoadElement(BaseContentClass element, bool isMultiSelect)
        {
            if (IsDisposed || Disposing || !IsHandleCreated) return;
            LoadElement(element);
        }

        /// <summary>
        /// Public entry point for tag changes made elsewhere. The header is built on the background
        /// worker, and the element is then loaded on the UI thread.
        /// </summary>
        public void ExternalElementTagsChangedDelegate(long objectID, long itemID, bool isMultiSelect)
        {
            TaggingToolStrip_CWorkerDoWork(objectID, itemID, isMultiSelect);
        }

        #endregion

        /// <summary>
        /// Drops the facade and runs MoreDisposing before the designer components and the base
        /// class are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Debug.WriteLine("QuameLiaUI: Tagging Control: disposing");
                UIFacade = null;
                MoreDisposing();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        private ToolTip toolTip;
        private SuperSearchBox.SuperSearchBox superSearchBox1;
        private ExSearchToolBarButton exTaggingToolBarExecutionButton1;
        private ExToolbarDropDownButton exToolbarDropDownButton1;
        private Label label1;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.superSearchBox1 = new SuperSearchBox.SuperSearchBox();
            this.exTaggingToolBarExecutionButton1 = new ExSearchToolBarButton();
            this.exToolbarDropDownButton1 = new ExToolbarDropDownButton();
            this.label1 = new Label();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // superSearchBox1
            // 
            this.superSearchBox1.BackColor = Color.White;
            this.superSearchBox1.DoAutoComplete = false;
            this.superSearchBox1.Dock = DockStyle.Fill;
            this.superSearchBox1.LastEntry = null;
            this.superSearchBox1.Location = new Point(0, 0);
            this.superSearchBox1.Name = "superSearchBox1";
            this.superSearchBox1.Size = new Size(106, 17);
            this.superSearchBox1.TabIndex = 0;
            this.superSearchBox1.TextBoxEnabled = true;
            this.superSearchBox1.Leave += new EventHandler(this.superTaggingBox1_Leave);
            this.superSearchBox1.TextChangedEvent += new EventHandler(this.superTaggingBox1_TextChangedEvent);
            this.superSearchBox1.KeyDownEvent += new KeyEventHandler(this.superTaggingBox1_KeyDown);
            this.superSearchBox1.ItemAdded += new EventHandler<EventArgs<SearchBoxItem>>(this.superTaggingBox1_ItemAdded);
            this.superSearchBox1.ItemRemoved += new EventHandler<EventArgs<SearchBoxItem>>(this.superTaggingBox1_ItemRemoved);
            // 
            // exTaggingToolBarExecutionButton1
            // 
            this.exTaggingToolBarExecutionButton1.BackColor = Color.White;
            this.exTaggingToolBarExecutionButton1.Dock = DockStyle.Right;
            this.exTaggingToolBarExecutionButton1.Location = new Point(106, 0);
            this.exTaggingToolBarExecutionButton1.Margin = new Padding(0);
            this.exTaggingToolBarExecutionButton1.Name = "exTaggingToolBarExecutionButton1";
            this.exTaggingToolBarExecutionButton1.Size = new Size(18, 17);
            this.exTaggingToolBarExecutionButton1.TabIndex = 31;
            this.exTaggingToolBarExecutionButton1.TabStop = false;
            this.toolTip.SetToolTip(this.exTaggingToolBarExecutionButton1, "Click here or press Enter to execute.");
            this.exTaggingToolBarExecutionButton1.Click += new EventHandler(this.exFlatButton1_Click);
            // 
            // exToolbarDropDownButton1
            // 
            this.exToolbarDropDownButton1.BackColor = Color.White;
            this.exToolbarDropDownButton1.Dock = DockStyle.Right;
            this.exToolbarDropDownButton1.Location = new Point(125, 0);
            this.exToolbarDropDownButton1.Margin = new Padding(0);
            this.exToolbarDropDownButton1.Name = "exToolbarDropDownButton1";
            this.exToolbarDropDownButton1.Size = new Size(13, 17);
            this.exToolbarDropDownButton1.TabIndex = 32;
            this.exToolbarDropDownButton1.TabStop = true;
            this.toolTip.SetToolTip(this.exToolbarDropDownButton1, "Click to open a selection list.");
            this.exToolbarDropDownButton1.Click += new EventHandler(this.exToolbarDropDownButton1_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.Dock = DockStyle.Right;
            this.label1.Location = new Point(124, 0);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(1, 17);
            this.label1.TabIndex = 33;
            this.label1.Visible = false;
            // 
            // HyperSearchBoxStrip
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.superSearchBox1);
            this.Controls.Add(this.exTaggingToolBarExecutionButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.exToolbarDropDownButton1);
            this.Name = "HyperSearchBoxStrip";
            this.Size = new Size(138, 17);
            this.Load += new EventHandler(this.HyperSearchBoxStrip_Load);
            this.GotFocus += new EventHandler(this.HyperSearchBoxStrip_GotFocus);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Captures the strip's items, typed text and stand-by text, and puts them back later.
        /// </summary>
        public class SnapShot : AlriTia.Extra.ISnapShot
        {
            /// <summary>
            /// Shared instance created on the first read of DefaultState, so every caller gets the
            /// same object.
            /// </summary>
            public static SnapShot defaultState;
            public SearchBoxItem[] listOfItems { get; set; }
            public string Text { get; private set; }
            public string TextBoxStandByText { get; private set; }
            public static SnapShot DefaultState
            {
                get
                {
                    if (defaultState == null) defaultState = new SnapShot
                                                       {
                                                           listOfItems = new SearchBoxItem[0],
                                                           Text = string.Empty,
                                                           TextBoxStandByText = string.Empty
                                                       };
                    return defaultState;
                }
            }

            /// <summary>
            /// True only for an empty, non-null item array with both strings empty. A snapshot from
            /// CreateSnapShot leaves Text null, so it is never the default state.
            /// </summary>
            public bool IsDefaultState()
            {
                return listOfItems != null && listOfItems.Length == 0
                       && Text == string.Empty
                       && TextBoxStandByText == string.Empty;
            }

            /// <summary>
            /// The array is a new copy of the list, but the items inside it are the strip's own
            /// SearchBoxItem objects.
            /// </summary>
            public static SnapShot TakeSnapShot(HyperSearchBoxStrip searchBox)
            {
                return new SnapShot
                                       {
                                           listOfItems = searchBox.Items.ToArray(),
                                           Text = searchBox.superSearchBox1.Text,
                                           TextBoxStandByText = searchBox.superSearchBox1.TextBoxStandByText
                                       };
            }

            public static SnapShot CreateSnapShot<T>(List<T> tags) where T : class, IData
            {
                return CreateSnapShot<T>(tags, null);
            }

            /// <summary>
            /// Null tags are dropped, and each remaining tag becomes an item with its caption and a
            /// fixed icon. A null standByText is allowed; Restore then keeps the strip's current
            /// stand-by text.
            /// </summary>
            public static SnapShot CreateSnapShot<T>(List<T> tags, string standByText) where T : class, IData
            {
                return new SnapShot
                                       {
                                           TextBoxStandByText = standByText,
                                           listOfItems = tags.FindAll((item) => item != null).ConvertAll<SearchBoxItem>((tag) => new SearchBoxItem { TagData = tag, Text = tag.Caption, Icon = Extra.More.GetImage("contact16.png") }).ToArray()
                                       };
            }

            /// <summary>
            /// Clears the strip, then re-adds each stored item by text and copies over its data and
            /// icon. It repeats by hand the ops bookkeeping: data objects go to CurrentItems and
            /// the tag lists, and items without data become new tag names. Null items are skipped,
            /// and ItemsNumberChanged runs again at the end only if at least one item was real: 3
            /// items with 1 null trigger it, while 2 items that are both null do not. Layout is
            /// suspended for the whole pass.
            /// </summary>
            public void Restore(HyperSearchBoxStrip searchBox)
            {
                searchBox.SuspendLayout();
                searchBox.ClearItems();
                searchBox.superSearchBox1.Text = Text;
                if(TextBoxStandByText != null) searchBox.superSearchBox1.TextBoxStandByText = TextBoxStandByText;
                if (listOfItems != null)
                {
                    int numberOfNulls = 0;
                    foreach (SearchBoxItem item in listOfItems)
                    {
                        if (item == null)
                        {
                            numberOfNulls++;
                            continue;
                        }
                        var copy = searchBox.superSearchBox1.AddControl(item.Text, false);
                        var tagData = item.TagData;
                        copy.TagData = tagData;
                        if (tagData == null) searchBox.ItemIsNewSpace(copy);
                        else searchBox.Ops.CurrentItems.Add(tagData);
                        if (tagData != null && !searchBox.Ops.ListToUnTag.Remove(tagData)) searchBox.Ops.ListToTag.Add(tagData);
                        copy.Icon = item.Icon;
                        copy.Invalidate();
                    }
                    if (listOfItems.Length > numberOfNulls) searchBox.ItemsNumberChanged();
                }
                searchBox.superSearchBox1.TryStandBy();
                searchBox.ResumeLayout(true);
            }
        }

        /// <summary>
        /// CreateNewTags lets the default ops open a dialog that creates the typed tag names;
        /// DontCreateNewTags stops that dialog.
        /// </summary>
        public enum SearchModes : int
        {
            CreateNewTags = 0, 
            DontCreateNewTags = 1, 
        }

        public interface IHyperSearchItem
        {
            string Caption { get; set; }
            int IconID { get; set; }
            bool IsChecked { get; set; }
            bool IsLocked { get; set; }
        }

        /// <summary>
        /// Holds the state and hooks behind a strip: the tag bookkeeping lists, the search
        /// constraints and the last results. It also holds callbacks that the strip sets
        /// (GetHandle, GetBounds) and callbacks that the owner sets (Execute, CreateNewElements).
        /// Its virtual members let derived types load elements and items, supply activated controls
        /// and open the extended picker.
        /// </summary>
        public abstract class HyperSearchOps : IDisposable
        {
            public Func<Rectangle> GetBounds;
            public Action Execute;
            public Action CreateNewElements;
            private Action externalClear;
            public event Action ExternalClear
            {
                add
                {
                    externalClear += value;
                }
                remove
                {
                    externalClear -= value;
                }
            }
            /// <summary>
            /// Raises ExternalClear, which each strip given this ops through SetOps handles by
            /// clearing its items.
            /// </summary>
            public void ClearExternally()
            {
                if (externalClear != null) externalClear();
            }

            public EventHandler BeforeExtendedOpen;

            public UIFacade UIFacade { get; private set; }

            public void SetUIFacade(UIFacade facade)
            {
                UIFacade = facade;
            }

            public System.Func<IntPtr> GetHandle { get; set; }

            /// <summary>
            /// Requires GetBounds to have been set, which SetOps does.
            /// </summary>
            public Rectangle Bounds
            {
                get { return GetBounds(); }
            }

            public string ToolTipText { get; set; }

            public string NoItemsLabel { get; set; }

            public SearchModes SearchMode { get; set; }

            [DefaultValue(-1)]
            public int MaximumNumberOfItems { get; set; }
            /// <summary>
            /// New tag names typed by the user. ListToTag and ListToUnTag hold data objects to add
            /// and remove as tags, and CurrentItems holds the data objects shown. The constraint
            /// list starts as the single value All.
            /// </summary>
            private readonly List<string> listNewTags = new List<string>();
            private readonly List<object> listToTag = new List<object>();
            private readonly List<object> listToUnTag = new List<object>();
            private readonly List<object> currentItems = new List<object>();
            private readonly List<Proxies.SearchProxy.SearchConstraints> searchConstraints = new List<Proxies.SearchProxy.SearchConstraints>(){Proxies.SearchProxy.SearchConstraints.All};

            protected HyperSearchOps()
            {
                MaximumNumberOfItems = -1;
                SearchMode = SearchModes.CreateNewTags;
            }

            public virtual bool ExecuteOnItemCountChanged
            {
                get
                {
                    return false;
                }
            }

            internal void FireExecute()
            {
                if (Execute != null) Execute();
            }

            public List<string> ListNewTags
            {
                get
                {
                    return listNewTags;
                }
            }

            public List<object> ListToTag
            {
                get
                {
                    return listToTag;
                }
            }

            public List<object> ListToUnTag
            {
                get
                {
                    return listToUnTag;
                }
            }

            public List<object> CurrentItems
            {
                get
                {
                    return currentItems;
                }
            }

            public List<Proxies.SearchProxy.SearchConstraints> SearchConstraints
            {
                get
                {
                    return searchConstraints;
                }
            }

            /// <summary>
            /// Replaces the constraints. Null, empty, or any list containing All collapses to just
            /// All: [X, All] gives [All], [] gives [All], and [X, Y] is copied as given.
            /// </summary>
            public void SetSearchConstraints(List<Proxies.SearchProxy.SearchConstraints> value)
            {
                searchConstraints.Clear();
                var newConstraints = value == null || value.Count == 0 || value.Contains(Proxies.SearchProxy.SearchConstraints.All)
                    ? new List<Proxies.SearchProxy.SearchConstraints>() { Proxies.SearchProxy.SearchConstraints.All }
                    : value;
                searchConstraints.AddRange(newConstraints);
            }


            /// <summary>
            /// Reads the first constraint; setting the property replaces the whole list with that
            /// single value.
            /// </summary>
            public Proxies.SearchProxy.SearchConstraints SearchConstraint
            {
                get
                {
                    return searchConstraints[0];
                }
                set
                {
                    searchConstraints.Clear();
                    searchConstraints.Add(value);
                }
            }

            public List<IData> SearchResults { get; private set; }

            /// <summary>
            /// Refills an emptied constraint list with All, runs the search and keeps the results
            /// in SearchResults, where the strip's ItemAdded handler matches captions against them.
            /// </summary>
            public List<IData> FireSearch(string text)
            {
                if (searchConstraints.Count == 0) searchConstraints.Add(Proxies.SearchProxy.SearchConstraints.All);
                return SearchResults = Proxies.SearchProxy.Search(text, searchConstraints);
            }

            /// <summary>
            /// Builds a new instance on every read. Its CreateNewElements does nothing unless there
            /// are new tag names and the mode is CreateNewTags. In that case it opens the tag
            /// dialog, owned by the strip's handle, at the strip's location, and on OK it queues
            /// the created items in ListToTag. Because it calls GetHandle and GetBounds, it must be
            /// attached to a strip by SetOps first.
            /// </summary>
            public static HyperSearchOps Default
            {
                get
                {
                    var ops = new HyperSearchOpsDefault
                                     {
                                         MaximumNumberOfItems = -1,
                                         SearchMode = SearchModes.CreateNewTags
                                     };
                    ops.CreateNewElements+= () =>
                        {
                            if (ops.listNewTags.Count > 0)
                            {
                                if (ops.SearchMode == SearchModes.CreateNewTags)
                                {
                                    var owner = ops.GetHandle();
                                    var launchPoint = ops.Bounds.Location;
                                    var newTags = ops.ListNewTags;
                                    Windows.DialogsAssistant.CreateTagDialog(owner, launchPoint, newTags, (sender, e) =>
                                    {
                                        if (e.DialogResult == DialogResult.OK) ops.listToTag.AddRange(e.CreatedItems.ConvertAll<object>(obj => obj));
                                    });
                                }
                            }
                        };
                    return ops;
                }
            }

            public Image ExecuteIcon { get; set; }

            /// <summary>
            /// The strip's ClearItems calls this before removing its visible items.
            /// </summary>
            public void ClearItems()
            {
                listNewTags.Clear();
                listToTag.Clear();
                currentItems.Clear();
            }

            public virtual void Dispose()
            {
                if (listToTag != null) listToTag.Clear();
                if (listNewTags != null) listNewTags.Clear();
                if (listToUnTag != null) listToUnTag.Clear();
            }


            /// <summary>
            /// The base version only raises BeforeExtendedOpen, with the strip as sender. The
            /// method is virtual so derived ops can do more.
            /// </summary>
            public virtual void OpenExtendedDropDown(HyperSearchBoxStrip strip)
            {
                if (BeforeExtendedOpen != null) BeforeExtendedOpen(strip, EventArgs.Empty);
            }

            private EventHandler extendedClosed;
            public event EventHandler ExtendedClosed
            {
                add
                {
                    extendedClosed += value;
                }
                remove
                {
                    extendedClosed -= value;
                }
            }

            /// <summary>
            /// Lets derived ops raise ExtendedClosed with this ops as sender.
            /// </summary>
            protected void InvokeExtendedClosed()
            {
                var handle = extendedClosed;
                if (handle != null) handle(this, EventArgs.Empty);
            }

            private FormClosedEventHandler windowClosed;
            public event FormClosedEventHandler WindowClosed
            {
                add
                {
                    windowClosed += value;
                }
                remove
                {
                    windowClosed -= value;
                }
            }

            /// <summary>
            /// Forwards a form-closed notification, passing this ops as sender instead of the
            /// original sender.
            /// </summary>
            public void InvokeWindowClosed(object sender, FormClosedEventArgs e)
            {
                var handle = windowClosed;
                if (handle != null) handle(this, e);
            }

            public void FireCreateNewElements()
            {
                if (CreateNewElements != null)
                {
                    CreateNewElements();
                }
            }
            
            /// <summary>
            /// The base versions do nothing. The strip's LoadElement and GetActivatedControl reach
            /// whatever a derived ops puts here.
            /// </summary>
            public virtual void LoadElement(IContent element, HyperSearchBoxStrip strip)
            {
            }

            public virtual void LoadItems(List<HyperSearchItem> items, HyperSearchBoxStrip strip)
            {
            }

            public virtual Control GetActivatedControl(long objectID, long elementID, HyperSearchBoxStrip strip)
            {
                return null;
            }

            /// <summary>
            /// Concrete type behind Default, adding nothing to the base.
            /// </summary>
            private class HyperSearchOpsDefault : HyperSearchOps
            {
            }

            public class HyperSearchItem : IHyperSearchItem
            {
                public string Caption { get; set; }
                public int IconID { get; set; }
                public bool IsChecked { get; set; }
                public bool IsLocked { get; set; }
            }
        }
    }
}
