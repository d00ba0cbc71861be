/*
 * A 14x16 "next" history button hidden from the toolbox. It loads four bitmaps for its normal,
 * hover, pushed and disabled looks and starts in the Normal state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;

using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
	[ToolboxItem(false)]
	public class ExHistoryNext : ExBase
	{
		public ExHistoryNext()
		{
			InitializeComponent();

			Bitmap bitmap = More.GetBitmap ("History_Next.png");
			// MakeTransparent alters the bitmap in place, so magenta becomes transparent before
			// the image is wrapped. The variable is then reused for the next image.
			bitmap.MakeTransparent (Color.Magenta);
			Normal = new ExVisualState (FactoryBackgrounds.SimpleImage (bitmap));
			bitmap = More.GetBitmap ("History_NextOver.png");
			bitmap.MakeTransparent (Color.Magenta);
			Over = new ExVisualState (FactoryBackgrounds.SimpleImage (bitmap));
			bitmap = More.GetBitmap ("History_NextPushed.png");
			bitmap.MakeTransparent (Color.Magenta);
			Down = new ExVisualState (FactoryBackgrounds.SimpleImage (bitmap));
			bitmap = More.GetBitmap ("History_NextDisabled.png");
			bitmap.MakeTransparent (Color.Magenta);
			Disabled = new ExVisualState (FactoryBackgrounds.SimpleImage (bitmap));
			Current = Normal;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ExHistoryNext";
			this.Size = new System.Drawing.Size(14, 16);
			this.ResumeLayout(false);

		}
	}
}
