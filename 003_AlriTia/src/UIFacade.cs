/*
 * Central UI hub for one host window: it lazily creates and caches the sidebar, dialogs,
 * management facade, quick actions and the search strips, handing each this facade, and builds
 * data providers for the sidebar. Element-change events from the gateway feed one background
 * worker that builds an element header off the UI thread and then marshals text and element
 * loading onto the tagging strip. Store updates are passed to the data provider collection and,
 * when it asks, to a visible sidebar. After Close, the closed flag makes these paths drop incoming
 * work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Diagnostic;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Data.Classes;
using QuariVia.Extentions;
using QuariVia.Outlook;
using AlriTia.Auxilliary;
using AlriTia.Controls.General;
using AlriTia.Controls.SideBar;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Controls.Toolbars;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.Windows;

namespace AlriTia
{
    [Support("developer@example.com")]
    public class UIFacade
    {
        private const bool SideBarDebugging = false;
        #region Variables

        /// <summary>
        /// Shared by all CreateDataProvider methods and the update handler; built in the
        /// constructor with a back-reference to this facade.
        /// </summary>
        private LiveDoxCoreDataProvidersCollection MainDataProviderCollection;

        public int ID { get; set; }

        /// <summary>
        /// A facade with no host window (ID 0), as the test form uses it.
        /// </summary>
        public UIFacade() : this(0)
        {
        }

        [UsingExternalEvent]
        public UIFacade(int id)
        {
            MainDataProviderCollection = new LiveDoxCoreDataProvidersCollection(this);

            ID = id;
            // Lets the gateway pull the current Outlook selection on demand through this facade's
            // CurrentSelectedItems.
            ImperaRequestsGateway.Instance.RetrieveCurrentSelectedItems = RetrieveCurrentSelectedItems;
            // Element updates reach the sidebar only through this handler; see
            // Instance_ElementUpdated for when they are dropped.
            NerveCenter.Instance.ElementUpdated += Instance_ElementUpdated;
            UIProxyIconsLibrary.Instance.Subscribe();
        }

        /// <summary>
        /// Checked alongside closed by every guard; while set, the SideBar getter returns null
        /// instead of creating a sidebar.
        /// </summary>
        private bool closing = false;
        private bool closed = false;

        [Updated("Dana", "11/9/2012")]
        public void Close()
        {
            Debug.WriteLine( "LiveDoxUI: UIFacade Closing.." );
            // After this, worker requests, element updates, drill-downs and document loads all
            // return early.
            closed = true;
        }
        #endregion //Variables

        #region SideBar

        public bool SideBarCreated
        {
            // Tests the field, not the SideBar property, so asking never creates a sidebar.
            get { return null != sideBarControl;}
        }

        private SideBarControl sideBarControl;

        [UsingExternalEvent]
        public SideBarControl SideBar
        {
            get
            {
                if (null == sideBarControl)
                {
                    // Returns null without caching while closing, so callers of SideBar must
                    // expect null.
                    if (closing) return null;
                    sideBarControl = new SideBarControl();
                    sideBarControl.SetUIFacade(this);                    
                }

                return sideBarControl;
            }
        }

        #endregion // Sidebar

        #region Dialogs

        private DialogsAssistant dialogsAssistantInstance;
        public DialogsAssistant Dialogs
        {
            get
            {
                if (null == dialogsAssistantInstance)
                {
                    dialogsAssistantInstance = new DialogsAssistant();
                    dialogsAssistantInstance.SetUIFacade(this);
                }
                return dialogsAssistantInstance;
            }
        }

        #endregion // Dialogs

        #region Management
        private ManageFacade _ManageFacade;
        public ManageFacade ManageFacade
        {
            get
            {
                if( null == _ManageFacade ) _ManageFacade = new ManageFacade( this );
                return _ManageFacade;
            }
        }

        #endregion // Management

        #region TaggingToolStrip

        

        /// <summary>
        /// Cached strip owned by this facade; reset to null when the strip is disposed, so the next
        /// TaggingToolStrip access builds a fresh one.
        /// </summary>
        private HyperSearchBoxStrip taggingToolStrip;
        /// <summary>
        /// One worker per cached strip, created with it and disposed with it; it never reports
        /// progress or supports cancellation.
        /// </summary>
        private BackgroundWorker taggingToolStrip_worker;

        /// <summary>
        /// toggle only between workspace and tag worker-calls.
        /// </summary>
        public static bool TaggingToolBarAvailable = true;

        /// <summary>
        /// Same result as TaggingToolStrip: returns the cached strip, or creates it through that
        /// getter when none exists yet.
        /// </summary>
        internal HyperSearchBoxStrip TaggingToolStripControl
        {
            get
            {
                return this.taggingToolStrip ?? this.TaggingToolStrip;
            }
        }

        public HyperSearchBoxStrip TaggingToolStrip
        {
            get
            {
                if (null == taggingToolStrip)
                {
                    taggingToolStrip = new HyperSearchBoxStrip();
                    taggingToolStrip.SetUIFacade(this);
                    // The worker must exist before the ExternalElementChanged subscription below,
                    // since that event starts it.
                    this.TaggingToolStrip_CInitializeWorker();
                    taggingToolStrip.ExecuteButtonEnabled = false;
                    taggingToolStrip.SetOps(new HyperSearchTagsAndWorkspacesOps());

                    // Each external element change re-runs the header lookup for the new element;
                    // detached again in OnTaggingToolStripOnDisposed.
                    ImperaRequestsGateway.Instance.ExternalElementChanged += this.TaggingToolStrip_OnExternalElementChanged;
                    taggingToolStrip.Disposed += OnTaggingToolStripOnDisposed;

                    taggingToolStrip.TextBoxStandByText = "No item selected.";
                    taggingToolStrip.TryStandBy();
                }

                return taggingToolStrip;
            }
            
        }

        /// <summary>
        /// Undoes what the getter set up: unsubscribes both handlers, drops the cached strip and
        /// disposes its worker, so a later access rebuilds strip and worker together.
        /// </summary>
        private void OnTaggingToolStripOnDisposed(object sender, EventArgs e)
        {
            taggingToolStrip.Disposed -= OnTaggingToolStripOnDisposed;

            ImperaRequestsGateway.Instance.ExternalElementChanged -= this.TaggingToolStrip_OnExternalElementChanged;

            taggingToolStrip = null;
            if (null != taggingToolStrip_worker)
                taggingToolStrip_worker.Dispose();
        }

        /// <summary>
        /// Takes the first object id and its first item id as the element to show, and treats the
        /// selection as multi-select when CountElements reports more than one element. Example: {5:
        /// [10, 11]} starts a lookup for object 5, item 10. An empty dictionary returns at once.
        /// </summary>
        private void TaggingToolStrip_OutlookElementChanged(AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip taggingToolStrip, System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> elementsDictionary)
        {
            Dictionary<long, List<long>>.Enumerator enumerator = elementsDictionary.GetEnumerator();
            if (!enumerator.MoveNext()) return;

            long objectId = enumerator.Current.Key;
            long itemId = enumerator.Current.Value[0];

            int numOfElements = AlriTia.Extra.MoreQuameLia.Data.CountElements(elementsDictionary);
            TaggingToolStrip_CWorkerDoWork(taggingToolStrip, objectId, itemId, numOfElements > 1);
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
        /// Signature for the two UI-thread callbacks that Invoke and BeginInvoke run on the tagging
        /// strip.
        /// </summary>
        private delegate void DLGCRESET(BaseContentClass element, bool isMultiSelect);

        /// <summary>
        /// Single entry point for starting the header lookup. Requests are dropped, not queued,
        /// while the worker is busy or TaggingToolBarAvailable is false, so only the first of a
        /// burst of changes is shown; arguments travel as an object array unpacked by index in
        /// DoWork.
        /// </summary>
        private void TaggingToolStrip_CWorkerDoWork(HyperSearchBoxStrip taggingToolStrip, long ObjectID, long itemID, bool isMultiSelect)
        {
            if (closing || closed) return;
            if (!TaggingToolBarAvailable  || taggingToolStrip_worker.IsBusy) return;
            object[] arguments = { taggingToolStrip, ObjectID, itemID, isMultiSelect };
            taggingToolStrip_worker.RunWorkerAsync(arguments);
        }

        /// <summary>
        /// Runs on a thread-pool thread, off the UI thread: it builds the header for the ids at
        /// index 1 and 2 and returns it with the multi-select flag as a two-element array.
        /// </summary>
        private void TaggingToolStrip_Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var arguments = (object[])e.Argument;

                long objectId = Convert.ToInt64(arguments[1]); 
                long itemId = Convert.ToInt64(arguments[2]);
                bool isMultiSelect = Convert.ToBoolean(arguments[3]);

                e.Result = new object[] { Explore.Instance.GenerateHeader(objectId, itemId), isMultiSelect};
            }
            catch (Exception exc)
            {
                // On failure the error is reported and e.Result stays null, which the completion
                // handler treats as nothing to show.
                Errors.OnError(this, exc);
            }
            finally
            {
            }
            // Closes the gate until RunWorkerCompleted, which reopens it on every path; requests
            // arriving in between are dropped.
            TaggingToolBarAvailable = false;   // the sync/async has finishd
        }

        /// <summary>
        /// Reopens TaggingToolBarAvailable on every exit. Shows nothing after Close, on a null or
        /// non-array result, on a null header, or when the cached strip has been disposed
        /// meanwhile.
        /// </summary>
        private void TaggingToolStrip_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (closing || closed)
            {
                TaggingToolBarAvailable = true;
                return;
            }
            if (null != e.Result)
             if( e.Result is object[] )
            {
                var element = ((object[])e.Result)[0] as BaseContentClass;

                if (null == element)
                {
                    TaggingToolBarAvailable = true;
                    return;
                }

                bool isMultiSelect = (bool)((object[])e.Result)[1];

                if (null == this.taggingToolStrip)
                {
                    TaggingToolBarAvailable = true;
                    return;
                }

                // Invoke sets the stand-by text synchronously on the strip's UI thread; only then
                // is LoadElement queued with BeginInvoke, so the text is in place before the
                // element loads and this handler doesn't wait for the load.
                this.taggingToolStrip.Invoke(new DLGCRESET(TaggingToolStrip_CResetSetText), element, isMultiSelect);
                this.taggingToolStrip.BeginInvoke(new DLGCRESET(this.TaggingToolStrip_CResetLoadElement), element, isMultiSelect);
            }
            TaggingToolBarAvailable = true;   // the sync-async has finishd
        }

        /// <summary>
        /// Builds the stand-by text from the ops' NoItemsLabel format. Multi-select clears the
        /// items before and after setting the text, with 'multiple items' in {0}; a single element
        /// uses its caption in quotes, so a caption Budget becomes 'Budget'.
        /// </summary>
        private void TaggingToolStrip_CResetSetText(BaseContentClass element, bool isMultiSelect)
        {
            if (isMultiSelect)
            {
                this.taggingToolStrip.ClearItems();
                string standByText = String.Format(this.taggingToolStrip.Ops.NoItemsLabel, "multiple items");
                // The return value is discarded. Its only use is ModifyString, which asks for
                // standByText to be shortened with an ellipsis to fit the text box width and 14
                // pixels of height.
                TextRenderer.MeasureText(standByText, this.taggingToolStrip.TextBoxFont, new System.Drawing.Size(this.taggingToolStrip.TextBoxWidth, 14), TextFormatFlags.ModifyString | TextFormatFlags.TextBoxControl | TextFormatFlags.WordEllipsis);
                this.taggingToolStrip.TextBoxStandByText = standByText; 
                this.taggingToolStrip.ClearItems();
            }
            else
            {
                string standByText = String.Format(this.taggingToolStrip.Ops.NoItemsLabel, 
                    String.Format("'{0}'", element.Caption));
                
                TextRenderer.MeasureText(standByText, this.taggingToolStrip.TextBoxFont, new System.Drawing.Size(this.taggingToolStrip.TextBoxWidth, 14), TextFormatFlags.ModifyString | TextFormatFlags.TextBoxControl | TextFormatFlags.WordEllipsis);
                this.taggingToolStrip.TextBoxStandByText = standByText; 
            }
        }

        private void TaggingToolStrip_CResetLoadElement(BaseContentClass element, bool isMultiSelect)
        {
           
            taggingToolStrip.LoadElement(element);
        }

        /// <summary>
        /// Same path as a selection change: the request goes through TaggingToolStrip_CWorkerDoWork
        /// and its busy and availability checks.
        /// </summary>
        private void ExternalElementTagsChangedDelegate(HyperSearchBoxStrip taggingToolStrip,
            long objectID, long itemID, bool isMultiSelect)
        {
            TaggingToolStrip_CWorkerDoWork(taggingToolStrip, objectID, itemID, isMultiSelect);
            
        }

        private void TaggingToolStrip_OnExternalElementChanged(long objectId, long itemID, bool isMulti)
        {
            ExternalElementTagsChangedDelegate(this.taggingToolStrip, objectId, itemID, isMulti);
        }


        /// <summary>
        /// Method form of CurrentSelectedItems, assigned as the gateway's
        /// RetrieveCurrentSelectedItems callback in the constructor.
        /// </summary>
        public Dictionary<long, List<long>> RetrieveCurrentSelectedItems()
        {
            return this.CurrentSelectedItems;
        }

        public Dictionary<long, List<long>> CurrentSelectedItems
        {
            get
            {
                // Errors are reported here and then rethrown, so callers still see the failure.
                try
                {
                    return OutlookRequestsGateway.Instance.FireGetSelectedItems();
                }
                catch (Exception exc)
                {
                    Errors.OnError(this, exc);
                    throw;
                }

            }
        }
        #endregion

        #region FilteringToolStrip
        private HyperSearchBoxStrip filteringToolStrip;
        /// <summary>
        /// Returns the filtering strip without creating it, so it is null until FilteringToolStrip
        /// has been read.
        /// </summary>
        public HyperSearchBoxStrip _FilteringToolStrip
        {
            get
            {
                return filteringToolStrip;
            }
        }

        /// <summary>
        /// Created lazily and cached like the tagging strip, but without a worker or gateway
        /// subscriptions.
        /// </summary>
        public HyperSearchBoxStrip FilteringToolStrip
        {
            get
            {
                if (null == filteringToolStrip)
                {
                    filteringToolStrip = new HyperSearchBoxStrip();
                    filteringToolStrip.SetUIFacade(this);
                    filteringToolStrip.ExecuteButtonEnabled = false;
                    
                    filteringToolStrip.SetOps(new HyperSearchFilterOps());
                }

                return filteringToolStrip;
            }
        }
        #endregion

        #region Quick Action Toolstrip
        public FactoryQuickActions _factoryQuickActions;
        public FactoryQuickActions FactoryQuickActions
        {
            get
            {
                if( null == _factoryQuickActions)
                {
                    _factoryQuickActions = new FactoryQuickActions();
                    _factoryQuickActions.SetUIFacade( this );
                }

                return _factoryQuickActions;
            }
        }

        #endregion // Quick Action Toolstrip

        #region FilterTags

        public void ClearWallFilters(bool fireEvent)
        {
            ImperaRequestsGateway.Instance.FireClear();
        }
        #endregion

        #region Extra Toolstrips

        /// <summary>
        /// Unlike the cached TaggingToolStrip, each call returns a new, uncached strip that handles
        /// changes itself: both gateway events go to the strip's own
        /// ExternalElementTagsChangedDelegate, not to this facade's worker. Its buttons are hidden,
        /// and OnTaggingStripOnDisposed detaches the handlers when the caller disposes it.
        /// </summary>
        [Updated("Dana", "11/9/2012")]
        public HyperSearchBoxStrip CreateTaggingToolStrip()
        {

            Debug.WriteLine("LiveDoxUI: UIFacade CreateTaggingToolStrip");
            var taggingToolStrip = new HyperSearchBoxStrip();
            taggingToolStrip.SetUIFacade(this);
            taggingToolStrip.ExecuteButtonEnabled = false;
            taggingToolStrip.ExecuteButtonVisible = false;
            taggingToolStrip.DropDownButtonVisible = false;

            taggingToolStrip.SetOps(new HyperSearchTagsAndWorkspacesOps());
            taggingToolStrip.EnableRapidChangeInBackground();

            ImperaRequestsGateway.Instance.ExternalElementChanged += taggingToolStrip.ExternalElementTagsChangedDelegate;
            OutlookRequestsGateway.Instance.WallSelectionChanged += taggingToolStrip.ExternalElementTagsChangedDelegate;
            taggingToolStrip.Disposed += OnTaggingStripOnDisposed;

            taggingToolStrip.TextBoxStandByText = "No item selected.";
            taggingToolStrip.TryStandBy();
            
            return taggingToolStrip;
        }

        /// <summary>
        /// Shared by every strip from CreateTaggingToolStrip; the sender identifies which strip's
        /// two handlers to detach, and any other sender is ignored.
        /// </summary>
        [Updated("Dana", "11/9/2012")]
        private void OnTaggingStripOnDisposed(object sender, EventArgs e)
        {
            var strip = sender as HyperSearchBoxStrip;
            if (null == strip) return;
            ImperaRequestsGateway.Instance.ExternalElementChanged -= strip.ExternalElementTagsChangedDelegate;
            OutlookRequestsGateway.Instance.WallSelectionChanged -= strip.ExternalElementTagsChangedDelegate;

        }

        /// <summary>
        /// Another uncached strip, like CreateTaggingToolStrip but subscribed to no gateway events,
        /// so it needs no dispose handler.
        /// </summary>
        public HyperSearchBoxStrip CreateFilteringToolStrip()
        {
            Debug.WriteLine("LiveDoxUI: UIFacade CreateFilteringToolStrip");
            var filteringToolStrip = new HyperSearchBoxStrip();
            filteringToolStrip.SetUIFacade(this);
            filteringToolStrip.ExecuteButtonEnabled = false;
            filteringToolStrip.ExecuteButtonVisible = false;
            filteringToolStrip.DropDownButtonVisible = false;
            filteringToolStrip.SetOps(new HyperSearchFilterOps());
            filteringToolStrip.TryStandBy();
            
            return filteringToolStrip;
        }

        #endregion

        #region UI Data Object Mediator Users

        /// <summary>
        /// A failure building the data package is reported and yields null instead of an exception.
        /// </summary>
        [Updated("Dana", "22/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderInstance(long objectId, long itemId)
        {
            SidebarDataPackage dataPackage = null;
            try
            {
                dataPackage = new SidebarDataPackage(objectId, itemId);
            }
            catch (Exception exc)
            {
                Errors.OnError(this, exc);
            }

            return (null == dataPackage) ? null : MainDataProviderCollection.CreateDataProviderInstance(dataPackage);
        }

        [Updated("Dana", "21/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderInstance(BaseContentClass baseContentClass)
        {
            return MainDataProviderCollection.CreateDataProviderInstance(baseContentClass);
        }

        /// <summary>
        /// Used for items not in the store, as LoadDocumentItem does for an unknown document.
        /// </summary>
        [Updated("Dana", "26/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderDisconnectedInstance(int componentId, long id, SystemObjects objectType)
        {
            return MainDataProviderCollection.CreateDataProviderDisconnectedInstance(componentId, id, objectType);
        }

        /// <summary>
        /// Ignores updates unless a sidebar exists, has a window handle and is visible;
        /// SideBarCreated is tested first so the SideBar getter never creates one here. A Move
        /// marks tags changed even when e.Element is null; updates to Tags objects then stop, and
        /// other elements reach the sidebar only when the collection says a reload is needed.
        /// </summary>
        [Updated("Sam", "24/10/2012")]
        private void Instance_ElementUpdated(object sender, DataUpdateEventsArgs e)
        {
            if (closing || closed) return;
            if (!SideBarCreated || !SideBar.IsHandleCreated || !SideBar.Visible) return;

            if (e.Type == DataUpdateType.Move)
                MainDataProviderCollection.TagsChanged();
            if (e.Element == null || e.Element.ObjectID == (long)SystemObjects.Tags) return;
            if (MainDataProviderCollection.ReloadElementUpdated(e)) LoadDataProviderUpdated(e);
        }

        /// <summary>
        /// Repeats the visibility checks before handing the update to the sidebar's worker method.
        /// </summary>
        [Updated("Sam", "24/10/2012")]
        private void LoadDataProviderUpdated(DataUpdateEventsArgs dataUpdateEventsArgs)
        {
            if (closing || closed) return;
            if (!SideBarCreated || !SideBar.IsHandleCreated || !SideBar.Visible) return;

            SideBar.ProcessDataProviderBaseUpdatedWorker(dataUpdateEventsArgs);
        }

        /// <summary>
        /// A null item does nothing; otherwise its ObjectID and ID go to the overload below.
        /// </summary>
        [UpdateNeeded("Sam", "24/10/2012")]
        public void DrillDown(IBaseData data)
        {
            if (null == data) return;

            DrillDown(data.ObjectID, data.ID);
        }

        /// <summary>
        /// Never creates the sidebar: without one, or after Close, the call does nothing.
        /// Exceptions from the sidebar are only written to debug output.
        /// </summary>
        [Updated("Sam", "24/10/2012")]
        public void DrillDown(long objectId, long itemId)
        {
            if (closing || closed) return;
            if (!SideBarCreated)
            {
                return;               
            }

            try
            {
                SideBar.ProcessDataProviderBaseWorker(objectId, itemId);
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Does nothing after Close or without a sidebar, so it never creates one; LastItemPicked
        /// is set even when no document is found.
        /// </summary>
        [Updated("Sam", "25/10/2012")]
        public void LoadDocumentItem(int componentId, long id, string documentFilePath)
        {
            if (closing || closed) return;
            if (!SideBarCreated) return;
            
            var sidebarControl = sideBarControl;
            var document = ElementsFactory.Instance.GenerateDocument(id);
            General.Instance.LastItemPicked = document;

            // An id of 0 or a null document gives a disconnected provider of type LiveDoxFile;
            // e.g. id 0 skips the stored-document provider even if GenerateDocument returned one.
            var dataProvider = (null == document || id == 0) ? CreateDataProviderDisconnectedInstance(componentId, id, SystemObjects.LiveDoxFile) : CreateDataProviderInstance(document);

            sidebarControl.LoadDataproviderUi(dataProvider, true);

            // Decided by the provider's own flag, not by the branch above: disconnected shows
            // stand-by with the file name, so C:\Docs\plan.docx shows plan.docx; otherwise the
            // gateway is told the document opened.
            if (dataProvider.IsCurrentElementDisconnected)
                sidebarControl.StandByDisconnected(System.IO.Path.GetFileName(documentFilePath), String.Empty);                
            else
                ImperaRequestsGateway.Instance.FireOnDocumentOpened(id);
           
        }

        #endregion // UI Data Object Mediator Users
    }
}
