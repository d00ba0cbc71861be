/*
 * Wall filter kinds with explicit, non-contiguous values 4, 6 and 9.
 */
namespace QuariVia.Data
{
    public enum WallFilterType
    {
        DiscussedItemFilter = 4,
        TextFilter = 0x6,
        Generic = 9
    }
}
