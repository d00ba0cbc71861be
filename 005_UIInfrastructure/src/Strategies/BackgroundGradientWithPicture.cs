/*
 * Fills the bounds with a linear gradient, then draws a picture on top at its own size. The
 * picture is placed in a corner chosen by the alignment. The left and top fields hold the position
 * computed on the last update.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace UIInfrastructure.Strategies {
	[DebuggerStepThrough]
	class BackgroundGradientWithPicture : Background {
		private readonly Color startColor;
		private readonly Color endColor;
		private readonly LinearGradientMode mode;
		private Image backgroundImage;
		private readonly FactoryBackgrounds.PictureAlignment alignment;
		private int left, top;


		public BackgroundGradientWithPicture(Color startColor, Color endColor, LinearGradientMode mode, Image backgroundImage, FactoryBackgrounds.PictureAlignment alignment) {
			this.startColor = startColor;
			this.endColor = endColor;
			this.mode = mode;
			this.backgroundImage = backgroundImage;
			this.alignment = alignment;
		}

		protected override void UpdateBackgroundImage(Rectangle bounds) {
			image.Dispose();
			image = new Bitmap(bounds.Width, bounds.Height);
			var graphics = Graphics.FromImage(image);

			using (var brush = new LinearGradientBrush(bounds, startColor, endColor, mode)) {
				graphics.FillRectangle(brush, bounds);
			}

			// Worked example for BottomRight: with 200x50 bounds and a 40x20 picture, left is 160
			// and top is 30. TopRight and AnchorRight both place the picture at the top right.
			// TopLeftUnscaled, Auto and any other value use the top-left corner of the bounds.
			switch (alignment) {
				case FactoryBackgrounds.PictureAlignment.BottomRight:
					left = bounds.Width - backgroundImage.Width;
					top = bounds.Height - backgroundImage.Height;
					break;

				case FactoryBackgrounds.PictureAlignment.TopRight:
				case FactoryBackgrounds.PictureAlignment.AnchorRight:
					top = bounds.Top;
					left = bounds.Width - backgroundImage.Width;
					break;

				case FactoryBackgrounds.PictureAlignment.TopLeftUnscaled:
				default:
					left = bounds.Left;
					top = bounds.Top;
					break;
			}

			// The picture is drawn at its own width and height without scaling. If it is larger
			// than the bounds, left or top turns negative and the bitmap clips the picture.
			graphics.DrawImage(backgroundImage,
					left, top,
					backgroundImage.Width, backgroundImage.Height);

			graphics.Dispose();
		}
	}
}
