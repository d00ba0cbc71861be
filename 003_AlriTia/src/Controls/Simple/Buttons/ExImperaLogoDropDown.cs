/*
 * A button hidden from the designer toolbox that builds three image backgrounds from named image
 * files and assigns them to the Normal, Over and Down visual states.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using AlriTia.Extra;
using System.ComponentModel.Design;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Simple.Buttons
{
	[ToolboxItem(false)]
	public class ExImperaLogoDropDown : ExBase
	{
		public ExImperaLogoDropDown()
		{
			InitializeComponent();
			Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("GardaRiaLogo_DropDown.png")));
			Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("GardaRiaLogo_DropDown_Over.png")));
			Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("GardaRiaLogo_DropDown_Down.png")));
			// Current is assigned only after all three states exist, so the button starts in the
			// Normal state.
			Current = Normal;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.Name = "ExImperaLogoDropDown";
			this.Size = new Size(61, 58);
			this.ResumeLayout(false);
		}
	}
}
