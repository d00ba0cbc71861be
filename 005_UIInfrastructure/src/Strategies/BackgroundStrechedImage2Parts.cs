/*
 * Builds the background by combining the left image with the template up to the bounds width,
 * using AssembleImageLeft. Only the width is passed to the helper. Dispose releases the template.
 */
using System.Diagnostics;
using System.Drawing;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Strategies
{
    [DebuggerStepThrough]
    internal class BackgroundStrechedImage2Parts : Background {
        private readonly Image template;
        private readonly Image left;

        public BackgroundStrechedImage2Parts(Image left, Image template)
        {
            this.left = left;
            this.template = template;
        }

        protected override void UpdateBackgroundImage(Rectangle bounds)
        {
            image.Dispose();
            image = GraphicAssistant.AssembleImageLeft(left, template, bounds.Width);
        }

        public override void Dispose()
        {
            template.Dispose();
        }
    }
}
