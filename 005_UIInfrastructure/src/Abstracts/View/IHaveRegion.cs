/*
 * Contract exposing a read-only Region through the MyRegion property.
 */
using System.Drawing;

namespace UIInfrastructure.Abstracts.View
{
    public interface IHaveRegion
    {
        Region MyRegion { get; }

    }
}
