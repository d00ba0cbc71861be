/*
 * Caches a background image that subclasses build in UpdateBackgroundImage, and paints it on each
 * Draw, greyed out when disabled. Draw rebuilds the image only after an Invalidate call has
 * cleared the flag or when the bounds differ from the previous call.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace UIInfrastructure.Strategies
{
	[DebuggerStepThrough]
	public abstract class Background : IDisposable
	{
		private bool invalidated = false;
		/// <summary>
		/// A 1x1 bitmap, so Draw has an image to paint even if UpdateBackgroundImage never sets
		/// one.
		/// </summary>
		protected Image image = new Bitmap(1, 1);
		protected Rectangle lastRectangle = new Rectangle(0, 0, 1, 1);

		private bool enabled = true;
		public bool Enabled
		{
			get
			{
				return enabled;
			}

			set
			{
				if (value != enabled)
				{
					enabled = value;
					invalidated = true;
				}
			}
		}

		private Boolean holdDispose;
		public Boolean HoldDispose { 
			get {
				return holdDispose;
			} 
			set {
				holdDispose = value;
			} 
		}

		[DebuggerStepThrough]
		protected virtual void UpdateBackgroundImage(Rectangle bounds)
		{ }

		[DebuggerStepThrough]
		public virtual void Draw(Graphics g, Rectangle bounds)
		{
			// Two 100x20 Draw calls with no Invalidate between them rebuild only on the first.
			if (!invalidated || !lastRectangle.Equals(bounds))
			{
				lastRectangle = bounds;
				UpdateBackgroundImage(bounds);
				invalidated = true;
			}

			if (enabled)
				g.DrawImageUnscaled(image, bounds);
			else
				ControlPaint.DrawImageDisabled(g, image, bounds.X, bounds.Y,
								Color.Transparent);
		}

		public virtual void Dispose() {
			// While HoldDispose is set, Dispose leaves the image undisposed.
			if (HoldDispose) return;
			image.Dispose();
		}


		[DebuggerStepThrough]
		public void Invalidate(object sender, InvalidateEventArgs e)
		{
			invalidated = false;
		}

		[DebuggerStepThrough]
		public void Invalidate()
		{
			invalidated = false;
		}
	}
}
