using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using Diagnostic;

namespace UIInfrastructure.Extra
{
	// this namespace holds general functional classes that are not application-related at all


	public static class GraphicAssistant
	{
		/// <summary>
		/// Uses the provided colour as background mask to extract a Region
		/// from any Bitmap passed in.
		/// </summary>
		/// <param name="Mask">The mask Bitmap to base the region off of (should be full of the chosen colour).</param>
		/// <param name="BackgroundColor">The colour we want to screen out of the Bitmap as transparent.</param>
		/// <returns>A Region suited to the non-transparent parts of the Bitmap and based on the provided background mask colour.</returns>
		public static Region CreateMaskRegion(Bitmap Mask, Color BackgroundColor)
		{
			// A null mask yields an empty region rather than an exception, so callers can apply
			// the result to a window without a null check.
			if (Mask == null)
			{
				Region result = new Region();
				result.MakeEmpty();
				return result;
			}
			try
			{
				Region resultRegion = new Region();
				Rectangle rectangleForRegion = new Rectangle(0, 0, 1, 1);

				// First, clear the region to a defined "empty" region.
				resultRegion.MakeEmpty();

				// For each line of the image, check for areas (horizontal squares)
				// of non-transparency (which creates searches this way
				// to create optimal, minimum area rectangles).
				for (int y = 0; y <= Mask.Height - 1; y++)
				{
					int x = 0;
					bool processing = false;

					// While we haven't arrived at the end of the line...
					while (x < Mask.Width)
					{
						// Comparing ToArgb values makes alpha count too, so a pixel with the same
						// RGB but a different alpha is kept as part of the shape.
						bool isPixelMask = Mask.GetPixel(x, y).ToArgb() == BackgroundColor.ToArgb();

						// If we're not doing something, but this is non-transparent, start doing something!
						if (!processing && !isPixelMask)
						{
							// Height stays 1 from the initial rectangle, so every union adds a
							// one-pixel-high strip of consecutive kept pixels on row y.
							rectangleForRegion.X = x;
							rectangleForRegion.Y = y;
							processing = true;
						}
						// If we are doing something, but this is transparent, end that something!
						else if (processing && isPixelMask)
						{
							// The run ends on the first masked pixel, so Width excludes it; a run
							// starting at x=3 and stopped at x=7 covers pixels 3 to 6, width 4.
							rectangleForRegion.Width = x - rectangleForRegion.X;
							resultRegion.Union(rectangleForRegion);
							processing = false;
						}
						++x;
					}
					// If we were still doing something (just in case there's no transparency
					// left at the end of the line), then we make sure our Region includes it here.
					if (processing)
					{
						// A run reaching the right edge has no masked pixel to close it, so it is
						// closed here against the image width.
						rectangleForRegion.Width = Mask.Width - rectangleForRegion.X;
						resultRegion.Union(rectangleForRegion);
					}
				}
				return resultRegion;
			}
			catch (Exception exception)
			{
				// Any failure during the scan is reported and falls through to the empty region
				// below instead of returning a partly built one.
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			{
				Region result = new Region();
				result.MakeEmpty();
				return result;
			}
		}
        
		/// <summary>
		/// Each corner is a quarter arc of a 2*radius square; the radius is not clamped, so a
		/// radius over half the width or height makes the arcs overlap.
		/// </summary>
		public static GraphicsPath GetRoundRectangle(Rectangle r, int radius)
		{
			try
			{
				GraphicsPath p = new GraphicsPath();
				// Arcs are added clockwise from the top-right corner, and CloseFigure joins the
				// last arc back to the first, which draws the straight edges.
				p.AddArc(r.Left + r.Width - radius * 2, r.Top, radius * 2, radius * 2, 270, 90);
				p.AddArc(r.Left + r.Width - radius * 2, r.Top + r.Height - radius * 2, radius * 2, radius * 2, 0, 90);
				p.AddArc(r.Left, r.Top + r.Height - radius * 2, radius * 2, radius * 2, 90, 90);
				p.AddArc(r.Left, r.Top, radius * 2, radius * 2, 180, 90);
				p.CloseFigure();
				return p;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return new GraphicsPath();
		}

		public static Image StretchImage(Image templateImage, int width, int height)
		{
			// Width and height are passed to Bitmap unclamped here, so zero or negative sizes
			// throw from this early return, unlike the clamped canvas below.
			if (templateImage == null || templateImage.Size.IsEmpty) return new Bitmap(width, height);
			try
			{
				// The canvas is at least 1x1 so a zero width leaves a valid bitmap; the loop below
				// then draws nothing.
				Bitmap image = new Bitmap(Math.Max(1, width), Math.Max(1, height));
				using (Graphics g = Graphics.FromImage(image))
				{
					// Tiles run horizontally only: each copy keeps the template width and is
					// stretched to the full height. With a 10 px template and width 25, tiles
					// start at 0, 10 and 20, and the last is cut off by the canvas edge.
					for (int x = 0; x < width; x += templateImage.Width)
					{
						g.DrawImage(templateImage, x, 0, templateImage.Width, height);
					}
				}
				return image;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return new Bitmap(width, height);
		}

		public static Image AssembleImage(Image left, Image center, Image right, int width)
		{
			// The height comes from the center piece, so center must not be null here.
			return AssembleImage(left, center, right, width, center.Height);
		}

		public static Image AssembleImage(Image left, Image center, Image right, int width, int height)
		{
			try
			{
				Bitmap canvas = new Bitmap(width, height);
				using (Graphics g = Graphics.FromImage(canvas))
				{
					// Left and right pieces keep their own width and are stretched to the canvas
					// height; the center fills the gap, width minus both side widths.
					g.DrawImage(left, 0, 0, left.Width, height);
					using (Image stretchedCenter = StretchImage(center, width - right.Width - left.Width, height))
					{
						g.DrawImage(stretchedCenter, left.Width, 0);
					}
					// The right piece is drawn last and aligned to the right edge, so it covers
					// any center overrun when the sides are wider than the canvas.
					g.DrawImage(right, width - right.Width, 0, right.Width, height);
				}
				return canvas;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return null;
		}

		public static Image AssembleImageLeft(Image left, Image center, int width)
		{
			try
			{
				// The canvas height follows the center piece, and the left piece is stretched to
				// match it.
				Bitmap canvas = new Bitmap(width, center.Height);
				using (Graphics g = Graphics.FromImage(canvas))
				{
					g.DrawImage(left, 0, 0, left.Width, center.Height);
					using (Image stretchedCenter = StretchImage(center, width - left.Width, center.Height))
					{
						g.DrawImage(stretchedCenter, left.Width, 0);
					}
				}
				return canvas;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return null;
		}

		public static Image AssembleImageRight(Image right, Image center, int width)
		{
			try
			{
				Bitmap canvas = new Bitmap(width, center.Height);
				using (Graphics g = Graphics.FromImage(canvas))
				{
					// The right piece is drawn before the center, so where the two overlap the
					// center tile lies on top.
					g.DrawImage(right, width - right.Width, 0, right.Width, center.Height);
					using (Image stretchedCenter = StretchImage(center, width - right.Width, center.Height))
					{
						g.DrawImage(stretchedCenter, 0, 0);
					}
				}

				return canvas;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return null;
		}

		public static Image WeldTextLayerToImage(string text, Rectangle bounds, Font font, Color color, Image image)
		{
			try
			{
				// Text is drawn on a copy, so the source image is never changed; the caller owns
				// the returned bitmap.
				Bitmap canvas = new Bitmap(image);
				using (Graphics g = Graphics.FromImage(canvas))
				{
					g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
					using (Brush brush = new SolidBrush(color))
					{
						g.DrawString(text, font, brush, bounds);
					}
					g.Flush(FlushIntention.Sync);
				}
				return canvas;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return null;
		}

		public static Image WeldTextAndIconLayerToImage(string text, Image icon, Rectangle bounds, Font font, Color color, int pixelsBetweenIconAndText, Image image)
		{
			try
			{
				Bitmap canvas = new Bitmap(image);
				using (Graphics g = Graphics.FromImage(canvas))
				{
					g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
					using (Brush brush = new SolidBrush(color))
					{
						Rectangle textBounds = bounds;
						if (icon != null)
						{
							// When there is an icon, the text box is moved right and narrowed by
							// the icon width plus the gap, so text starts after the icon.
							int offset = icon.Width + pixelsBetweenIconAndText;
							textBounds = new Rectangle(bounds.Left + offset, bounds.Top, bounds.Width - offset, bounds.Height);
							// The icon is drawn at its own size at the top-left of the bounds; its
							// height is not fitted to the bounds.
							g.DrawImage(icon, bounds.Left, bounds.Top, icon.Width, icon.Height);
						}
						g.DrawString(text, font, brush, textBounds);
					}
					g.Flush(FlushIntention.Sync);
				}
				return canvas;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return null;
		}

		/// <summary>
		/// Combines two images onto a canvas with a given alignment and margin between them
		/// WARNING - only TopRight and BottomRight alignments are implemented, the rest are up to you to code yourself, sorry.
		/// </summary>
		/// <param name="image1">The first image (this will be the first, leftmost image).</param>
		/// <param name="image2">The second image (this will be the second, rightmost image).</param>
		/// <param name="margin">The margin to put between the two images.</param>
		/// <param name="alignment">So for instance TopRight will put the first image at the bottom left and the second image at the top right.</param>
		/// <returns>An image which has the two images welded in the arranged order.</returns>
		public static Image WeldImageToImage(this Image image1, Image image2, int margin, ContentAlignment alignment)
		{
			try
			{
				// Null inputs return null without reaching the error report.
				if (image1 == null || image2 == null) return null;
				Size size = new Size();
				switch (alignment)
				{
					case ContentAlignment.MiddleCenter:
						size.Width = image1.Width;
						size.Height = image1.Height;
						break;

					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
						size.Width = image1.Width;
						size.Height = image1.Height + margin;
						break;

					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleRight:
						size.Width = image1.Width + margin;
						size.Height = image1.Height;
						break;

					case ContentAlignment.TopLeft:
					case ContentAlignment.TopRight:
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomRight:
						// Corner alignments size the canvas from image1 plus the margin only, so
						// the second image overlaps the first's area when it is larger than the
						// margin.
						size.Width = image1.Width + margin;
						size.Height = image1.Height + margin;
						break;

					default:
						throw new ArgumentOutOfRangeException("alignment");
				}

				// The first switch sizes the canvas for several alignments, but the drawing switch
				// below handles only TopRight and BottomRight; the rest throw there and return
				// null through the catch.
				Bitmap canvas = new Bitmap(size.Width, size.Height);
				using (Graphics g = Graphics.FromImage(canvas))
				{
					switch (alignment)
					{
						case ContentAlignment.TopRight:
							g.DrawImage(image1, 0, margin, image1.Width, image1.Height);
							// The second image is aligned to the right edge of the canvas,
							// image1.Width + margin.
							g.DrawImage(image2, image1.Width + margin - image2.Width, 0, image2.Width, image2.Height);
							break;

						case ContentAlignment.BottomRight:
							g.DrawImage(image1, 0, 0, image1.Width, image1.Height);
							g.DrawImage(image2, image1.Width + margin - image2.Width, image1.Height + margin - image2.Height, image2.Width, image2.Height);
							break;

						default:
							throw new ArgumentOutOfRangeException("alignment");
					}
					g.Flush(FlushIntention.Sync);
				}
				return canvas;
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return null;
		}

		public static Icon MakeIcon(Image img, int size, bool keepAspectRatio)
		{
			// A null image still yields an icon, from a blank transparent square of the requested
			// size.
			if (img == null) return Icon.FromHandle(new Bitmap(size, size).GetHicon());
			try
			{
				Bitmap icon = new Bitmap(size, size);
				using (Graphics g = Graphics.FromImage(icon))
				{
					int x;
					int y;
					int w;
					int h;
					if (!keepAspectRatio || img.Height == img.Width)
					{
						x = y = 0;
						w = h = size;
					}
					else
					{
						float aspect = (float)img.Width / img.Height;
						// The longer side fills the icon and the shorter one is centered; a
						// 200x100 image at size 32 is drawn 32x16 at y=8.
						if (aspect > 1)
						{
							w = size;
							h = (int)(size / aspect);
							x = 0;
							y = (size - h) / 2;
						}
						else
						{
							w = (int)(size * aspect);
							h = size;
							y = 0;
							x = (size - w) / 2;
						}
					}
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(img, x, y, w, h);
					g.Flush(FlushIntention.Sync);
				}
				// The icon wraps a GDI handle from GetHicon that the Icon object does not take
				// ownership of.
				return Icon.FromHandle(icon.GetHicon());
			}
			catch (Exception exception)
			{
				Errors.OnError(typeof(GraphicAssistant), exception);
			}
			return Icon.FromHandle(new Bitmap(size, size).GetHicon());
		}

		public static void FrameTextRect(Graphics g, string text, Font font, Color frameColor, Color backColor, Color textColor, Point location, int width, int totalLinesNumber, int linesToLeaveEmpty, int paddingLeft, int paddingRight, int paddingTop, int paddingBottom)
		{
			// One text line is the height of "|" plus 2; the frame holds totalLinesNumber lines
			// plus top and bottom padding.
			int height = TextRenderer.MeasureText(g, "|", font).Height + 2; // the +2 is from the little margins in the top and bottom of the font's width
			Rectangle frameRectangle = new Rectangle(location.X, location.Y, width, height * totalLinesNumber + paddingBottom + paddingTop);
			// The text box leaves out linesToLeaveEmpty lines, and 2 px more, so the ellipsis
			// falls on the last drawn line.
			Rectangle textRectangle = new Rectangle(location.X + paddingLeft, location.Y + paddingTop, width - paddingRight - paddingLeft, (height * (totalLinesNumber - linesToLeaveEmpty)) - 2);

			using (Brush b = new SolidBrush(backColor)) // clearing the area
			{
				g.FillRectangle(b, frameRectangle);
			}

			using (Pen p = new Pen(frameColor)) // drawing the frame
			{
				g.DrawRectangle(p, frameRectangle);
			}

			using (Brush b = new SolidBrush(textColor)) // drawing the text
			{
				g.DrawString(text, font, b, textRectangle, new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoClip }); // with ellipsises and without portions of lines
			}
		}

		public static void TextRectNoFrame(Graphics g, string text, Font font, Color backColor, Color textColor, Point location, int width, int totalLinesNumber, int linesToLeaveEmpty, int paddingLeft, int paddingRight, int paddingTop, int paddingBottom, bool RTL)
		{
			// Without the +2 used in FrameTextRect, lines are packed tighter and the frame is
			// shorter for the same line count.
			int height = TextRenderer.MeasureText(g, "|", font).Height; // the margins in the top and bottom of the font's width cannot be used, cause the V and G start right after previous line ends in the area of the margin (look at the "define" sample)
			Rectangle frameRectangle = new Rectangle(location.X, location.Y, width, height * totalLinesNumber + paddingBottom + paddingTop);
			Rectangle textRectangle = new Rectangle(location.X + paddingLeft, location.Y + paddingTop, width - paddingRight - paddingLeft, (height * (totalLinesNumber - linesToLeaveEmpty)) - 2);

			using (Brush b = new SolidBrush(backColor)) // clearing the area
			{
				g.FillRectangle(b, frameRectangle);
			}

			StringFormat f = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoClip };
			// Setting the flags with = replaces NoClip rather than adding to it, so right-to-left
			// text may be clipped.
			if (RTL) f.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			using (Brush b = new SolidBrush(textColor)) // drawing the text
			{
				g.DrawString(text, font, b, textRectangle, f); // with ellipsises and without portions of lines
			}
		}

		public static int FrameTextMeasureNumberOfLines(string text, int width, Font font, int maxLines)
		{
			int lineHeight = TextRenderer.MeasureText("|", font).Height;
			// The measuring box is capped at maxLines lines (at least one), so the result never
			// counts more lines than fit in that box.
			int totalHeight = TextRenderer.MeasureText(text, font, new Size(width, lineHeight*Math.Max(1, maxLines)), TextFormatFlags.WordBreak).Height;
			// Rounding up counts a partial last line as a whole one.
			return (int)Math.Ceiling((float)totalHeight / (float)lineHeight);
		}

		public static Bitmap DrawImageDisabled(this Image image, Color backColor)
		{
			Bitmap b = new Bitmap(image);

			using (Graphics g = Graphics.FromImage(b))
			{
				// The copy is drawn over by the disabled rendering of the original; backColor
				// guides how the greyed image is shaded.
				ControlPaint.DrawImageDisabled(g, image, 0, 0, backColor);
			}

			return b;
		}
	}
}
