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
                    // 3000 is also written in DefaultCategoryID and in Data.GetDefaultCategory;
                    // keep all three the same.
                    return Tagging.Instance.GetCategory(3000);
                }
            }

            public static long DefaultCategoryID
            {
                get
                {
                    return 3000;
                }
            }

            public static bool IsNotificationType(long objectID)
            {
                // True only for object IDs 2999 and 2998.
                return (objectID == 2999 || objectID == 2998);
            }

            public static bool IsCategory(IBaseData item)
            {
                // An item counts as a category when its ObjectID equals its own ID.
                return item.ObjectID == item.ID;
            }
        }
    }
}
