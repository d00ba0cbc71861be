/*
 * Keeps one current data provider, replaces it each time a new provider is created, and answers
 * data-update events against it. Each new connected provider is built with the previous current
 * provider, and every create method empties the shared contact cache first. ReloadElementUpdated
 * either builds a fresh provider for the element being shown or only asks NerveCenter to refresh
 * it and passes the current IDs back on the event arguments. Dispose drops the held references and
 * empties the cache.
 */
namespace AlriTia.Proxies
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Data.Classes;
    using Errors = Diagnostic.Errors;

    [Diagnostic.Support("developer@mail.example")]
    public class LiveDoxCoreDataProvidersCollection : IDisposable
    {
        /// <summary>
        /// Contacts keyed by contact ID. This class only reads entries through TryGetContact and
        /// empties the cache on every provider creation and on Dispose.
        /// </summary>
        public Dictionary<long, ContactClass> ContactsCache = new Dictionary<long, ContactClass>();
        /// <summary>
        /// The most recently created provider. It is handed to the next connected provider's
        /// constructor and is what reloads and tag changes act on.
        /// </summary>
        QuameLiaCoreDataProvider _currentItem;

        public UIFacade UIFacade { get; set; }

        public LiveDoxCoreDataProvidersCollection(UIFacade uiFacade)
        {
            UIFacade = uiFacade;
        }

        public bool TryGetContact(long contactId, out ContactClass contact)
        {
            return ContactsCache.TryGetValue(contactId, out contact);
        }

        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderInstance(BaseContentClass element)
        {
            // The cache is cleared before the null check, so a null element still empties it but
            // leaves the current provider unchanged and returns null.
            ContactsCache.Clear();
            if (element == null)
                return null;
            QuameLiaCoreDataProvider item = new QuameLiaCoreDataProvider(UIFacade, this, element, _currentItem);
            _currentItem = item;
            return item;
        }

        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderInstance(SidebarDataPackage dataPackage)
        {
            ContactsCache.Clear();
            QuameLiaCoreDataProvider item = new QuameLiaCoreDataProvider(UIFacade, this, dataPackage, _currentItem);
            _currentItem = item;
            return item;
        }

        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderDisconnectedInstance()
        {
            ContactsCache.Clear();
            // Disconnected providers come from a static factory and are not given the previous
            // provider, but they still become the current one.
            QuameLiaCoreDataProvider item = QuameLiaCoreDataProvider.GetDisconnectedItem();
            _currentItem = item;
            return item;
        }

        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public IQuameLiaCoreDataProvider CreateDataProviderDisconnectedInstance(int componentId, long id, SystemObjects objectType)
        {
            ContactsCache.Clear();
            QuameLiaCoreDataProvider item = QuameLiaCoreDataProvider.GetDisconnectedItem(componentId, id, objectType);
            _currentItem = item;
            return item;
        }


        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public bool ReloadElementUpdated(QuariVia.Data.DataUpdateEventsArgs dataUpdateEventsArgs, out IQuameLiaCoreDataProvider updatedDataProvider)
        {
            // Set first so that every false return, including one after a caught exception, leaves
            // the caller with null.
            updatedDataProvider = null;

            try
            {
                if (dataUpdateEventsArgs.Element == null)
                    return false;
                // Contact updates never rebuild the provider.
                if (dataUpdateEventsArgs.Element is ContactClass)
                {
                    return false;
                }

                if (_currentItem == null || _currentItem.CurrentElement == null)
                    return false;

                // The update is for a different element than the one shown. Example: an update for
                // ID 7 while ID 3 is shown calls RefreshItem with 7 and 3, then regenerates
                // element 3 and builds a new provider for it.
                if (dataUpdateEventsArgs.Element.ID != _currentItem.CurrentElement.ID)
                {
                    if (!NerveCenter.Instance.RefreshItem(dataUpdateEventsArgs.Element.ObjectID, dataUpdateEventsArgs.Element.ID, _currentItem.CurrentElement.ObjectID, _currentItem.CurrentElement.ID))
                        return false;
                    // Checked again before the current element's IDs are read for regeneration.
                    if (_currentItem == null || _currentItem.CurrentElement == null)
                    {
                        Debug.WriteLine("could not refresh item. current item is null.");
                        return false;
                    }

                    var id = _currentItem.CurrentElement.ID;
                    var objectId = _currentItem.CurrentElement.ObjectID;

                    BaseContentClass element = ElementsFactory.Instance.GenerateContentItem(id);
                    if (element == null)
                    {
                        Debug.WriteLine(string.Format("could not refresh item. could not generate {0} - {1}", id, objectId));
                        return false;
                    }

                    // The new provider replaces the current one and receives the old one as its
                    // previous provider.
                    updatedDataProvider = CreateDataProviderInstance(element);
                    return true;
                }
                else
                {
                    // The shown element itself was updated, so it is used directly. If it is not a
                    // BaseContentClass, the cast gives null, the cache is cleared, and true is
                    // returned with a null provider.
                    updatedDataProvider = CreateDataProviderInstance(dataUpdateEventsArgs.Element as BaseContentClass);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Errors are reported through the shared handler and end in a false return.
                Errors.OnError(this, e);
            }

            return false;
        }

        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public bool ReloadElementUpdated(QuariVia.Data.DataUpdateEventsArgs dataUpdateEventsArgs)
        {
            try
            {
                if (dataUpdateEventsArgs.Element == null)
                    return false;
                if (dataUpdateEventsArgs.Element is ContactClass)
                {
                    return false;
                }

                if (_currentItem == null || _currentItem.CurrentElement == null)
                    return false;

                // Unlike the overload above, this uses the event's own ObjectID and ItemID, calls
                // RefreshItem whether or not the IDs match, and never creates a provider.
                var refreshed = NerveCenter.Instance.RefreshItem(dataUpdateEventsArgs.ObjectID, dataUpdateEventsArgs.ItemID, _currentItem.CurrentElement.ObjectID, _currentItem.CurrentElement.ID);
                if (refreshed)
                    dataUpdateEventsArgs.updateItem(_currentItem.CurrentElement.ObjectID, _currentItem.CurrentElement.ID);
                return refreshed;
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
            }

            return false;
        }

        [QuariVia.Extentions.Updated("Sam", "21/8/2012")]
        public void TagsChanged()
        {
            // Without a current element there are no tags to reload.
            if (_currentItem == null || _currentItem.CurrentElement == null)
                return;

            _currentItem.LoadTags();
        }

        [QuariVia.Extentions.Updated("Sam", "2/9/2012")]
        public void Dispose()
        {
            // Only the references are released. The cache dictionary stays allocated and is
            // emptied.
            _currentItem = null;
            UIFacade = null;
            ContactsCache.Clear();
        }
    }
}
