/*
 * Exposes a read-only caption string for an implementing object.
 */
namespace AlriTia.Controls.Wall.Abstracts
{
    public interface IHaveCaption
    {
        string Caption { get; }
    }
}
