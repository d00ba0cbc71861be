/*
 * Minimal contact contract: IShareWith plus a settable email address.
 */
namespace QuariVia.Data
{
    public interface IThinContact:IShareWith
    {
        string Email { get; set; }
    }
}
