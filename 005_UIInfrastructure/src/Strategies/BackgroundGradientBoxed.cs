/*
 * Draws one nested one-pixel frame per entry in frameColors, outermost first, and fills the area
 * left inside with a linear gradient. The image is rebuilt at each bounds size.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace UIInfrastructure.Strategies {
	[DebuggerStepThrough]
	internal class BackgroundGradientBoxed : Background {
		private readonly Color startColor;
		private readonly Color endColor;
		private readonly LinearGradientMode mode;
		private readonly int boxLayers = 1;
		private Color[] frameColors;

		public BackgroundGradientBoxed(Color startColor, Color endColor, LinearGradientMode mode, params Color[] frameColors) {
			this.startColor = startColor;
			this.endColor = endColor;
			this.mode = mode;
			// The layer count equals the number of frame colors, or 0 when none are given. In that
			// case the gradient fills the whole rectangle less one pixel of width and height.
			boxLayers = frameColors == null ? 0 : frameColors.Length;
			this.frameColors = frameColors;
		}

		protected override void UpdateBackgroundImage(Rectangle bounds) {
			image.Dispose();
			image = new Bitmap(bounds.Width, bounds.Height); 
			var graphics = Graphics.FromImage(image);

			try {
				var boundsToDraw = new Rectangle(bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);

				for (var i = 1; i <= boxLayers; i++) {
					using (var borderPen = new Pen(frameColors[i - 1])) {
						graphics.DrawRectangle(borderPen, boundsToDraw);
					}
					// Shrinks the rectangle for the next layer. For 100x30 at the origin: layer 1
					// draws (0,0,99,29), giving (1,1,97,27); layer 2 draws that, giving
					// (2,2,96,26), which the gradient then fills.
					boundsToDraw = new Rectangle(bounds.Left + i, bounds.Top + i, bounds.Width - i - 2, bounds.Height - i - 2);
				}

				using (var brush = new LinearGradientBrush(boundsToDraw, startColor, endColor, mode)) {
					graphics.FillRectangle(brush, boundsToDraw);
				}
			} finally {
				graphics.Dispose();
			}
		}

		public override void Dispose() {
			frameColors = null;
			base.Dispose();
		}
	}
}
