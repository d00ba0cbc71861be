/*
 * Replaces the background with the template stretched to the bounds on each update. The template
 * is released together with this background.
 */
using System.Diagnostics;
using System.Drawing;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Strategies {
	[DebuggerStepThrough]
	class BackgroundStrechedImage : Background {
		private readonly Image template;

		public BackgroundStrechedImage(Image template) {
			this.template = template;
		}

		protected override void UpdateBackgroundImage(Rectangle bounds) {
			image.Dispose();

			image =
				GraphicAssistant.StretchImage(
				template, 
				bounds.Width, bounds.Height);
		}

		public override void Dispose() {
			template.Dispose();
			base.Dispose();
		}
	}
}
