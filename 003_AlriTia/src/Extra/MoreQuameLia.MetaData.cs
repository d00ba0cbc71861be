/*
 * Static category and object-ID facts: the default category and its ID, the notification object
 * IDs, and the rule that tells a category from an item.
 */
using QuariVia.Data;
using QuariVia.Assistants;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class MetaData
        {
            public enum TagCollaboration
            {
                Me,
                Teams,
                Everyone
            }

            public static CategoryClass DefaultCategory
            {
                get
                {
                    // MyTags (3000) is also used in DefaultCategoryID and in
                    // Data.GetDefaultCategory; keep all three the same.
                    return Tagging.Instance.GetCategory((long)SystemObjects.MyTags);
                }
            }

            public static long DefaultCategoryID
            {
                get
                {
                    // Returns the constant without a Tagging lookup, unlike DefaultCategory.
                    return (long)SystemObjects.MyTags;
                }
            }

            public static bool IsNotificationType(long objectID)
            {
                // True only for the Notifications (2999) and SentNotification (2998) object IDs.
                return (objectID == (long)SystemObjects.Notifications || objectID == (long)SystemObjects.SentNotification);
            }

            public static bool IsCategory(IBaseData item)
            {
                // An item counts as a category when its ObjectID equals its own ID; a null item
                // throws.
                return item.ObjectID == item.ID;
            }
        }
    }
}
