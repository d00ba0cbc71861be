/*
 * Internal contract for a type exposing four read-only mask images, numbered one to four.
 */
using System.Drawing;
using UIInfrastructure.Controls;

namespace UIInfrastructure.Abstracts.View
{
    internal interface ITabWithMasks
    {
        Image MaskImage1 { get; }
        Image MaskImage2 { get; }
        Image MaskImage3 { get; }
        Image MaskImage4 { get; }

    }
}
