/*
 * Mirrors the two-part left background: the right image and the template are combined up to the
 * bounds width by AssembleImageRight. Dispose releases the base image first, then the template.
 */
using System.Diagnostics;
using System.Drawing;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Strategies
{
    [DebuggerStepThrough]
    internal class BackgroundStrechedImage2PartsRight : Background {
        private readonly Image template;
        private readonly Image right;
        public BackgroundStrechedImage2PartsRight(Image right, Image template)
        {
            this.right = right;
            this.template = template;
        }
        protected override void UpdateBackgroundImage(Rectangle bounds)
        {
            image.Dispose();
            image = GraphicAssistant.AssembleImageRight(right, template, bounds.Width);
        }
        public override void Dispose()
        {
            base.Dispose();
            template.Dispose();
        }
    }
}
