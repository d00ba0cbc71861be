/*
 * Two-level cache that stores class items by an object ID and then an item ID. GetCachedItem reads
 * from it, CacheItem adds to it but never replaces an entry, and Dispose empties it.
 */
using System;
using System.Collections.Generic;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class Wrappers
        {
            public class ItemsCache<T> : IDisposable where T : class
            {
                /// <summary>
                /// The outer key is the object ID and the inner key is the item ID; either method
                /// creates an inner dictionary on first use.
                /// </summary>
                private readonly Dictionary<long, Dictionary<long, T>> itemsCache = new Dictionary<long, Dictionary<long, T>>();

                public T GetCachedItem(long objectID, long itemID)
                {
                    Dictionary<long, T> dicItems;

                    // A read for an unknown object ID still adds an empty inner dictionary, so
                    // lookups alone grow the outer dictionary.
                    if (!itemsCache.TryGetValue(objectID, out dicItems))
                            itemsCache[objectID] = dicItems = new Dictionary<long, T>();

                    T loadedItem;

                    // A miss returns null, and a stored null also reads as null, so the two cannot
                    // be told apart.
                    if (!dicItems.TryGetValue(itemID, out loadedItem))
                        return default(T);
                    
                    return loadedItem;
                }

                /// <summary>
                /// Return True if item is not cached and Cache it
                /// </summary>
                public bool CacheItem(long objectID, long itemID, T itemObject)
                {
                    Dictionary<long, T> dicItems;
                    if (!itemsCache.TryGetValue(objectID, out dicItems))
                        itemsCache[objectID] = dicItems = new Dictionary<long, T>();

                    T loadedItem;
                    // The first write wins: if the item ID is already present, even holding null,
                    // the new object is dropped and false is returned. Example: CacheItem(5, 1, a)
                    // returns true, then CacheItem(5, 1, b) returns false and GetCachedItem(5, 1)
                    // still returns a.
                    if (!dicItems.TryGetValue(itemID, out loadedItem))
                    {
                        dicItems[itemID] = itemObject;
                        return true;
                    }
                    return false;

                }

                #region IDisposable Members

                public void Dispose()
                {
                    // Only drops references; the cached items themselves are not disposed.
                    itemsCache.Clear();
                }

                #endregion
            }
        }
    }
}
