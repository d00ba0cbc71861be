/*
 * Visual state that holds one Background and disposes it when the state itself is disposed. The
 * empty variant starts with the factory's NoBackground.
 */
using System;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    public class ExVisualState : IExVisualState, IDisposable
    {
        public Background Background { get; set; }

        public ExVisualState(Background background)
        {
            this.Background = background;
        }

        public void Dispose()
        {
            this.Background.Dispose();
        }
    }

    public class ExVisualStateEmpty : ExVisualState
    {
        public ExVisualStateEmpty() : base(FactoryBackgrounds.NoBackground) {}
    }
}
