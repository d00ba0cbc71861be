/*
 * Contract exposing a read-only string Description.
 */
namespace UIInfrastructure.Abstracts.Controls
{
    public interface IHaveDescription
    {
        string Description { get; }

    }
}
