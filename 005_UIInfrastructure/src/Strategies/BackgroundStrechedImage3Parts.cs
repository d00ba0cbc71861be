/*
 * Builds the background from left, middle template and right images, combined up to the bounds
 * width by AssembleImage. Only the width is passed, and Dispose releases the template.
 */
using System.Diagnostics;
using System.Drawing;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Strategies {
	[DebuggerStepThrough]
	class BackgroundStrechedImage3Parts : Background {
		private readonly Image template;
		private readonly Image left;
		private readonly Image right;

		public BackgroundStrechedImage3Parts(Image left, Image template, Image right) {
			this.left = left;
			this.template = template;
			this.right = right;
		}

		protected override void UpdateBackgroundImage(Rectangle bounds) {
			image.Dispose();
			image = GraphicAssistant.AssembleImage(left, template, right, bounds.Width);
		}

		public override void Dispose() {
			template.Dispose();
		}
	}
}
