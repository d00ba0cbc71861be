using QuariVia.Data;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class Comparers
        {
            /// <summary>
            /// Example for comparing 2 IDbType items.
            /// </summary>
            /// <returns>
            /// return true if both are exist and with the same ID.
            /// </returns>
            public static bool CompareIDs<T> (T itemA, T itemB) where T : class,IBaseData
            {
                // False when either side is null, even when both are null.
                return ((itemA != null) && (itemB != null)) ? itemA.ID == itemB.ID : false;
            }

          
        }
    }
}
