/*
 * Acts as the per-element data source for a sidebar UI. It wraps one current content element and a
 * SidebarDataPackage, and answers queries in three ways: from the package's prebuilt tables, from
 * the element itself, or through shared singletons such as Explore, Tagging, General,
 * ElementsFactory and ContactsPicturesCache. Most element-derived values are fetched lazily on
 * first access and kept in fields, so they reflect the element as first read until they are
 * invalidated or the provider is replaced. Disconnected instances come from static factories and
 * carry no data package, while the public constructors bind a facade, a parent collection and an
 * element. Dispose empties the cached lists and disposes the current element.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Data.Classes;
using AlriTia.Auxilliary;
using static AlriTia.Extra.MoreQuameLia.Types;

using System.Linq;
using QuariVia.Extentions;
using AlriTia.SideBar;
using AlriTia.SideBar.Header;

namespace AlriTia.Proxies
{
    public class QuameLiaCoreDataProvider : IQuameLiaCoreDataProvider, IDisposable
    {
        #region Private variables
                
        private UIFacade _uiFacade;

        /// <summary>
        /// Consulted by GenerateContact before falling back to the factory; only the public
        /// constructors set it, so instances from GetDisconnectedItem leave it null.
        /// </summary>
        private readonly LiveDoxCoreDataProvidersCollection _parentCollection;
        // ReSharper disable once InconsistentNaming
        private SidebarDataPackage dataPackage;

        /// <summary>
        /// Caches the no-thread attachment table for the current element's ID only; requests for
        /// any other ID bypass this field.
        /// </summary>
        private DataTable _attachmentsNoThreadTable;        
        /// <summary>
        /// Lazily filled from CurrentElement on first read; AddCollaborator removes entries from
        /// it.
        /// </summary>
        public List<ContactClass> _elementCommunicatedWith;
        public List<ContactClass>_elementCollaborators;
        /// <summary>
        /// Holds the result of casting CurrentElement to BaseDocumentClass; the flag below records
        /// that the cast was tried, so a failed cast is not repeated.
        /// </summary>
        public BaseDocumentClass _elementAsBaseDocumentClass;
        private bool _elementAsBaseDocumentClassLoaded;
        
        /// <summary>
        /// The chaining constructors copy this reference from a previous provider, so both
        /// instances then share one list object.
        /// </summary>
        public List<IThinContact> _allContacts;
        /// <summary>
        /// Derived from _allContacts; the next field is derived from this one in turn.
        /// </summary>
        public List<IShareWith> _allContactsAsIShareWith;
        public List<IShareWith> _allContactsAsIShareWithExcludeUser;
        private SideBarSimpleHeaderItemFormat _headerExt;
        private List<ITag> _tags;
        //Helps to know if the header was generate with absolutley all its workspaces\folders or only part.        
        private bool _tagsLoaded;
        private List<IShareWith> _shareWith;
        private List<ITag> _folders;
        //Helps to know if the header was generate with absolutley all its workspaces\folders or only part.        
        private bool _foldersLoaded;   
        /// <summary>
        /// Meaningful only once isWordDocumentLoaded is true; the pair lets a computed false be
        /// cached as well as true.
        /// </summary>
        private bool isWordDocument;
        private bool isWordDocumentLoaded;
        

        private int _serial;
        private BaseContentClass _currentElement;
        private bool _isCurrentElementDisconnected;
        private bool _canConnect;
        public int Serial
        {
            get
            {
                return _serial; 
            }
            set
            {
                _serial = value;
            }
        }

        #endregion

        #region Public properties
		
        /// <summary>
        /// Returns an unchanging UIFacade proxy for the UI.
        /// </summary>
       public UIFacade UIFacade
        {
            get { return _uiFacade; }
        }
        #endregion

        #region Public vars
		
        /// <summary>
        /// Cache of all contacts for reference
        /// </summary>
        public Dictionary<long,ContactClass> ContactsCache = new Dictionary<long, ContactClass>();

        #endregion

        #region constructors
		
        /// <summary>
        /// Used only by the GetDisconnectedItem factories, which fill in the state through object
        /// initializers.
        /// </summary>
        private QuameLiaCoreDataProvider()
        {
        }

        [Updated("dev", "23/8/2012")]
        public static QuameLiaCoreDataProvider
            GetDisconnectedItem()
        {
            // Has no element and cannot connect, so GetItemToConnect on this instance returns null
            // before touching CurrentElement.
            return new QuameLiaCoreDataProvider { IsCurrentElementDisconnected = true, CanConnect = false };
        }

        [Updated("dev", "23/8/2012")]
        public static QuameLiaCoreDataProvider GetDisconnectedItem(int componentId, long id, SystemObjects objectType)
        {
            // Wraps the raw IDs in a placeholder element; ObjectID stores the numeric value of the
            // SystemObjects member.
            return new QuameLiaCoreDataProvider
                       {
                           IsCurrentElementDisconnected = true,
                           CurrentElement = new DisconnectedElementClass
                                                {
                                                    ID = id,
                                                    ObjectID = (long) objectType,
                                                    Caption = "current document element",
                                                    ComponentID = componentId
                                                },
                           CanConnect = true
                       };
        }

        [Updated("dev", "23/8/2012")]
        public IDisconnectedContent GetItemToConnect()
        {
            // Only instances from the three-argument factory have CanConnect set to true.
            if (!CanConnect) return null;
            var result = CurrentElement as IDisconnectedContent;
            // When the element does not implement IDisconnectedContent, the component ID is
            // unknown, so -1 is passed and only the base ID, ObjectID and Caption are carried
            // over.
            if (result == null)
            {
                Debug.WriteLine("QuameLiaUI: Disconnected item could not be cast to IDisconnectedContent.");
                return new DisconnectedItemClass(-1,CurrentElement.ID,CurrentElement.ObjectID,
                                                 CurrentElement.Caption,General.Instance.MyUserID);
            }
            // The current user's ID comes from General.Instance and is attached to every item
            // produced here.
            return new DisconnectedItemClass(result.ComponentID, result.ID, result.ObjectID, result.Caption,
                                             General.Instance.MyUserID);
        }

        [Updated("dev", "21/8/2012")]
        public QuameLiaCoreDataProvider(UIFacade uiFacade, LiveDoxCoreDataProvidersCollection parentCollection,
                                          BaseContentClass currentElement)
        {
            _parentCollection = parentCollection;
            _uiFacade = uiFacade;
            CurrentElement = currentElement;
            // The package is keyed by the element's ObjectID and ID, so currentElement must be
            // non-null or this line throws.
            dataPackage = new SidebarDataPackage(currentElement.ObjectID,currentElement.ID);
            IsCurrentElementDisconnected = false;
        }


        [Updated("dev", "21/8/2012")]
        public QuameLiaCoreDataProvider(UIFacade uiFacade, LiveDoxCoreDataProvidersCollection parentCollection,
                                          BaseContentClass currentElement, QuameLiaCoreDataProvider previousProvider)
            : this(uiFacade, parentCollection, currentElement)
        {
            // Reusing the contact list avoids another Tagging.Instance.GetAllContacts load; the
            // derived IShareWith lists are not copied and are rebuilt from it on demand.
            if (previousProvider != null)
            {
                _allContacts = previousProvider._allContacts;
            }

        }

        [Updated("dev", "21/8/2012")]
        public QuameLiaCoreDataProvider(UIFacade uiFacade, LiveDoxCoreDataProvidersCollection parentCollection,
                                       SidebarDataPackage dataPackage)
        {
            _parentCollection = parentCollection;
            _uiFacade = uiFacade;
            this.dataPackage = dataPackage;
            // The package header must be a BaseContentClass, otherwise this cast throws
            // InvalidCastException.
            CurrentElement = (BaseContentClass) dataPackage.Header;
            IsCurrentElementDisconnected = false;
        }

        [Updated("dev", "21/8/2012")]
        public QuameLiaCoreDataProvider(UIFacade uiFacade, LiveDoxCoreDataProvidersCollection parentCollection, SidebarDataPackage dataPackage,
                                          QuameLiaCoreDataProvider previousProvider) : this(uiFacade, parentCollection,dataPackage)
        {
            if (previousProvider != null)
            {
                _allContacts = previousProvider._allContacts;
            }

        }
        #endregion

        //These calls are made by the core, so we listen and set the right data

        [AlriTia.Auxilliary.Version(0, 9)]
        [Updated("dev", "21/8/2012")]
        public void SetCurrentDataPackage(SidebarDataPackage dataPackage)
        {
            // Only the package is swapped; CurrentElement and all lazily cached lists keep their
            // old values.
            this.dataPackage = dataPackage;
        }

        #region IQuameLiaDataProvider interface members

        [Updated("dev", "21/8/2012")]
        public DataTable GetConversation(long objectId, long itemId, bool withRelatedMode)
        {
            // objectId and itemId are ignored; the result depends only on the flag and the current
            // package.
            return withRelatedMode ? dataPackage.TabConversationsRelatedDT : dataPackage.TabConversationsDT;
        }

        public Image GetContactPicture(long contactId, out bool cached)
        {
            // Always reports cached as true, whatever the picture cache returns, including null.
            cached = true;
            return ContactsPicturesCache.Instance.GetCachedPicture(contactId);
        }

        [UpdateNeeded("dev", "21/8/2012", Comment = "Needs to load contacts from DataPackage")]
        public ContactClass GenerateContact(long contactId)
        {
            ContactClass contact;
            // Lookup order is this instance's cache, then the parent collection, then the factory.
            // For example, ID 42 missing here but held by the parent is taken from the parent and
            // stored under 42, so the next call returns it without consulting the parent.
            if (!ContactsCache.TryGetValue(contactId, out contact))
            {
                if (!_parentCollection.TryGetContact(contactId, out contact))
                {
                    contact = ElementsFactory.Instance.GenerateContact(contactId);
                }
                // The indexer overwrites rather than adds, so a repeated ID cannot throw a
                // duplicate-key error.
                ContactsCache[contactId] = contact;
            }

            return contact;
        }

        public BaseContentClass GenerateHeader(long objectId, long itemId)
        {
            // A match on both IDs returns the very same instance; any other pair goes to the
            // factory by itemId alone, and objectId is not passed on.
            if (objectId == CurrentElement.ObjectID && itemId == CurrentElement.ID)
                return CurrentElement;
            return ElementsFactory.Instance.GenerateContentItem(itemId);
        }

        public T GenerateHeaderAs<T>(long objectID, long itemId) where T : class, IData
        {
            var header = GenerateHeader(objectID, itemId);

            // Returns null when the header is not of type T, rather than throwing.
            return header as T;
        }

        public DataTable DocumentsPersonal()
        {
            return dataPackage.TabDocumentsMyDT;
        }

        public DataTable DocumentsRelated()
        {
            return dataPackage.TabDocumentsRelatedDT;
        }

        public DataTable DocumentsShared()
        {
            return dataPackage.TabDocumentsSharedDT;
        }

        public DataTable Tasks()
        {
            return null;
            
        }

        [Updated("dev", "21/8/2012")]
        private DataTable AttachmentsTable(long itemId)
        {
            // Delegates directly to Explore with no caching, unlike the no-thread variant below.
            return Explore.Instance.GetOutlookItemAttachements(itemId);
        }

        public DataTable GetOutlookItemAttachements(long itemId)
        {
            return AttachmentsTable(itemId);         
        }

        [UpdateNeeded("dev", "21/8/2012", Comment = "Use DataPackage")]
        private DataTable AttachmentsNoThreadTable(long itemId)
        {
            // Other IDs are fetched fresh on each call and are never stored.
            if (itemId != CurrentElement.ID)
            {
                return Explore.Instance.GetOutlookItemAttachementsNoThread(itemId);
            }
            // A null result is not cached as loaded, so the fetch is repeated until it returns a
            // table.
            if (_attachmentsNoThreadTable == null)
                _attachmentsNoThreadTable = Explore.Instance.GetOutlookItemAttachementsNoThread(itemId);
            return _attachmentsNoThreadTable;

        }

        [UpdateNeeded("dev", "21/8/2012", Comment = "Use DataPackage")]
        public DataTable GetOutlookItemAttachementsNoThread(long itemId)
        {
            return AttachmentsNoThreadTable(itemId);
        }

        public BaseContentClass CurrentElement
        {
            get
            {
                return _currentElement; 
            }
            private set
            {
                _currentElement = value;
            }
        }

        [Updated("dev", "21/8/2012")]
        public List<ContactClass> GetElementCommunicatedWith
        {
            get
            {
                // If CommunicatedWith returns null, the field stays null and the element is asked
                // again on the next read.
                if(_elementCommunicatedWith == null)
                    _elementCommunicatedWith =  CurrentElement.CommunicatedWith;
                return _elementCommunicatedWith;
            }
        }

        public List<ContactClass> GetElementCollaborators
        {
            get
            {
                if (_elementCollaborators == null)
                    _elementCollaborators = CurrentElement.Collaborators;
                return _elementCollaborators;
            }
        }

        public bool ElementHasCollaborators
        {
            // Reading the property first fills _elementCollaborators, so the direct field access
            // after && sees the loaded list.
            get { return GetElementCollaborators != null && _elementCollaborators.Count > 0; }
        }

        [Updated("dev", "21/8/2012")]
        public bool IsCurrentElementDisconnected
        {
            get { return _isCurrentElementDisconnected; }
            private set
            {
                _isCurrentElementDisconnected = value;
            }
        }

        [Updated("dev", "21/8/2012")]
        public bool CanConnect
        {
            get
            {
                return _canConnect; 
            }
            private set
            {
                _canConnect = value;
            }
        }

        [Updated("dev", "21/8/2012")]
        public bool ElementIsNull
        {
            get { return CurrentElement == null; }
        }

        /// <summary>
        /// Attempts to convert current element to a BaseDocumentClass.
        /// </summary>
        public BaseDocumentClass ElementAsBaseDocumentClass
        {
            get
            {
                // The flag is set before the cast, so an element that is not a BaseDocumentClass
                // yields null once and is never cast again.
                if (_elementAsBaseDocumentClass == null && !_elementAsBaseDocumentClassLoaded)
                {
                    _elementAsBaseDocumentClassLoaded = true;
                    _elementAsBaseDocumentClass = CurrentElement as BaseDocumentClass;
                }

                return _elementAsBaseDocumentClass;
            }
        }

        public void SetCurrentElement(BaseContentClass element)
        {
            // Swapping the element does not clear the cached collaborators, tags, folders, header
            // or document cast, so they still describe the previous element until reset.
            CurrentElement = element;
        }

        public void CurrentElementModifyCollaborators(List<IShareWith> collaborators)
        {
            CurrentElement.ModifyCollaborators(collaborators);
            // Each collaborator that is already a ContactClass is kept as is; any other is
            // regenerated from its ID through the factory, so the cache matches the list just
            // applied to the element.
            _elementCollaborators = collaborators.ConvertAll(collaborator => (collaborator as ContactClass ??
                                                                       ElementsFactory.Instance.GenerateContact(
                                                                           collaborator.ID)));
        }

        public List<IThinContact> GetAllContacts()
        {
            if (_allContacts == null)
            {
                // Loaded once per instance; a null result leaves the field null, so the load is
                // retried on the next call.
                _allContacts =  Tagging.Instance.GetAllContacts();             
            }
            return _allContacts;
        }

        public List<IShareWith> GetAllContactsAsIShareWith()
        {
            if (_allContactsAsIShareWith == null)
                _allContactsAsIShareWith = GetAllContacts().ConvertAll(item => (IShareWith) item);
            return _allContactsAsIShareWith;
        }

        public List<IShareWith> GetAllContactsAsIShareWithExcludeUser()
        {
            if (_allContactsAsIShareWithExcludeUser == null)
                _allContactsAsIShareWithExcludeUser = GetAllContactsAsIShareWith().FindAll(UIConfigurationProxy.IsItNotMe);
            return _allContactsAsIShareWithExcludeUser;
        }

        /// <summary>
        /// Add a collaborator (will only work when CanModifyCollaborators!)
        /// </summary>
        /// <param name="collaborator">a contact</param>
        public void AddCollaborator(ContactClass collaborator)
        {
            Debug.WriteLine("QuameLia UI: AddCollaborator.");
            if (collaborator == null)
            {
                Debug.WriteLine("QuameLia UI: Collaborator is null.");
                return;
            }

            // The element is updated first, then the local collaborator cache, then the
            // communicated-with cache. Any exception is passed to Diagnostic.Errors.OnError, which
            // can leave the steps only partly applied.
            try
            {
                CurrentElement.AddCollaborator(collaborator);
                GetElementCollaborators.Add(collaborator);
                GetElementCommunicatedWith.Remove(collaborator);
            }
            catch (Exception e)
            {
                Diagnostic.Errors.OnError(this, e);
            }
            Debug.WriteLine("QuameLia UI: Collaborator added");
        }


        /// <summary>
        /// Retrieves or generates a UI header class from the current element
        /// </summary>
        public SideBarSimpleHeaderItemFormat HeaderExt
        {
            get
            {
                if (_headerExt == null)
                {
                    // Built once from CurrentElement and the facade's SideBar; later element
                    // changes do not rebuild it.
                    _headerExt = SideBarSimpleHeaderVisitorManager.Convert(CurrentElement, this.UIFacade.SideBar) ;
                }
                return _headerExt;
            }
        }

        [Updated("dev", "17/5/2013")]
        public List<ITag> Tags
        {
            get
            {
                // LoadTags always leaves a non-null list and sets the flag, so after one load this
                // getter returns the cache until InvalidateWorkspacesAndFolders is called.
                if (_tags == null || !_tagsLoaded)
                {
                    LoadTags();
                }
                return _tags;
            }
        }

        [Updated("dev", "21/8/2012")]
        public List<IShareWith> ShareWith
        {
            get
            {
                if (_shareWith == null)
                {
                    // Unlike tags and folders, this cache is not reset by
                    // InvalidateWorkspacesAndFolders.
                    _shareWith = CurrentElement.ShareWith;
                }
                return _shareWith;
            }
        }

        [Updated("dev", "17/5/2013")]
        public List<ITag> Folders
        {
            get
            {
                if (_folders == null || !_foldersLoaded)
                {
                    LoadFolders();
                }
                return _folders;
            }
        }

        [Updated("dev", "6/3/2013")]
        public bool IsInDocument
        {
            // Compares the element's ObjectID with the numeric value of SystemObjects.Documents
            // and throws if CurrentElement is null.
            get { return CurrentElement.ObjectID == (long)SystemObjects.Documents; }
        }

        [Updated("dev", "6/3/2013")]
        public bool IsInWordDocument
        {
            get
            {
                // The loaded flag is set before the check, so a non-document element caches false
                // permanently.
                if (isWordDocumentLoaded) return isWordDocument;
                isWordDocumentLoaded = true;

                BaseDocumentClass elementAsBaseDocumentClass = ElementAsBaseDocumentClass;
                if (elementAsBaseDocumentClass != null)
                {
                    string documentName = elementAsBaseDocumentClass.DocumentName;
                    // Matches case-insensitively on the extension. For example, "Report.DOCX"
                    // gives true, while "notes.docm" or an empty name gives false.
                    isWordDocument = !string.IsNullOrEmpty(documentName) &&
                                     (documentName.EndsWith(".doc", StringComparison.OrdinalIgnoreCase) ||
                                      documentName.EndsWith(".docx", StringComparison.OrdinalIgnoreCase));
                }
                return isWordDocument;
            }
        }

        [Updated("dev", "17/5/2013")]
        public void LoadTags()
        {
            _tagsLoaded = true;
            // Tags are looked up by the element's CarrierID, not its ID; a null reply becomes an
            // empty list, so callers never see null.
            _tags = General.Instance.GetTags(CurrentElement.CarrierID, CurrentElement.ObjectID);
            if (_tags == null)
                _tags = new List<ITag>();
        }

        [Updated("dev", "17/5/2013")]
        public void LoadFolders()
        {
            _foldersLoaded = true;
            // The raw ID is first adjusted by General.Instance.FixItemID for the object type
            // before folders are requested.
            long itemId = General.Instance.FixItemID(CurrentElement.ID, CurrentElement.ObjectID);
            _folders = Tagging.Instance.GetFoldersOfElement(itemId);
            if (_folders == null) _folders = new List<ITag>();
        }

        /// <summary>
        /// Resetting both the lists and the flags forces the next Tags or Folders read to reload
        /// from the services.
        /// </summary>
        public void InvalidateWorkspacesAndFolders()
        {
            _tags = null;
            _folders = null;
            _foldersLoaded = false;
            _tagsLoaded = false;
        }        

        #endregion

        #region Clean up

        public void Dispose()
        {
            // Lists are emptied in place, so another holder of the same list objects also sees
            // them empty; _allContacts is left untouched.
            if (_allContactsAsIShareWith != null)
                _allContactsAsIShareWith.Clear();
            if (_allContactsAsIShareWithExcludeUser != null)
                _allContactsAsIShareWithExcludeUser.Clear();
            if (_elementCommunicatedWith != null)
                _elementCommunicatedWith.Clear();
            if (_elementCollaborators != null)
                _elementCollaborators.Clear();
            if (_tags != null)
                _tags.Clear();
            if (_folders != null)
                _folders.Clear();
            _elementAsBaseDocumentClass = null;
            // Disposing the element affects any other reference to it, for example one returned
            // earlier by GenerateHeader.
            if (CurrentElement != null)
                CurrentElement.Dispose();
            CurrentElement = null;
         }       

        #endregion
    }
}
