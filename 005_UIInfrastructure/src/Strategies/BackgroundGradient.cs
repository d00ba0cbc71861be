/*
 * Rebuilds the background bitmap at each new bounds size and fills it with a linear gradient. The
 * gradient runs from startColor to endColor in the direction given by mode.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace UIInfrastructure.Strategies {
	[DebuggerStepThrough]
	class BackgroundGradient : Background {
		private readonly Color startColor;
		private readonly Color endColor;
		private readonly LinearGradientMode mode;

		public BackgroundGradient(Color startColor, Color endColor, LinearGradientMode mode) {
			this.startColor = startColor;
			this.endColor = endColor;
			this.mode = mode;
		}

		protected override void UpdateBackgroundImage(Rectangle bounds) {
			image.Dispose();
			image = new Bitmap(bounds.Width, bounds.Height); 
			var graphics = Graphics.FromImage(image);

			try {
				// The brush is created on each call because its gradient geometry depends on the
				// current bounds.
				using (var brush = new LinearGradientBrush(bounds, startColor, endColor, mode)) {
					graphics.FillRectangle(brush, bounds);
				}
			} finally {
				graphics.Dispose();
			}
		}
	}
}
