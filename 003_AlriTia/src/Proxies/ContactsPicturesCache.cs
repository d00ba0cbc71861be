/*
 * Holds one shared, lazily created instance that maps contact ids to pictures. GetCachedPicture
 * returns the image stored for an id, and on a miss stores and returns the image loaded from
 * NoFace.png. ClearCache empties both dictionaries.
 */
#region . Using .


using System;
using System.Collections.Generic;
using System.Drawing;

#endregion

namespace AlriTia.Proxies
{
    public class ContactsPicturesCache
    {
        private static ContactsPicturesCache instance;
        public static ContactsPicturesCache Instance
        {
            get
            {
                if (instance == null) instance = new ContactsPicturesCache();
                return instance;
            }
        }
        #region . Code .

        private Dictionary<Int64, Int64> cache = new Dictionary<Int64, Int64>(); // not in used

      

        private Dictionary<Int64, Image> imagesCache = new Dictionary<long, Image>();

        public Image GetCachedPicture(Int64 contactId)
        {
            Image picture;
            // A miss stores the placeholder under that id, so later calls for the same id return
            // the stored image until ClearCache runs.
            if(!imagesCache.TryGetValue(contactId,out picture))
            {
                imagesCache[contactId] = picture = AlriTia.Extra.More.GetImage("NoFace.png");
            }
            return picture;
        }

        public void ClearCache()
        {
            AlriTia.Extra.DebugT.WriteLine("Clear ContactsPicturesCache");
            imagesCache.Clear();
            cache.Clear();
        }

        #endregion
    }


   
   
}
