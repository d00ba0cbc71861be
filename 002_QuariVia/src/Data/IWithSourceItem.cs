/*
 * Contract for objects that expose the BaseContentClass item they come from.
 */
namespace QuariVia.Data
{
    public interface IWithSourceItem
    {
        BaseContentClass SourceItem { get; }
    }
}
