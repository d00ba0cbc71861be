/*
 * A disposable visual state holding a settable Background.
 */
using System;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    public interface IExVisualState : IDisposable
    {
        Background Background { get; set; }
    }
}
