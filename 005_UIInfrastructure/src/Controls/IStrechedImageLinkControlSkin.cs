/*
 * Skin contract supplying Normal, Hover, Down and Disabled images; it is also disposable.
 */
using System;
using System.Drawing;
using UIInfrastructure.Abstracts.Skin;

namespace UIInfrastructure.Controls
{
    public interface IStrechedImageLinkControlSkin : ISkin, IDisposable
    {
        Image Normal { get; }
        Image Hover { get; }
        Image Down { get; }
        Image Disabled { get; }


    }
}
