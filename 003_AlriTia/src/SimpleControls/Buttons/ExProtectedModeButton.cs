/*
 * A transparent 16-by-16 dual-mode button for protection, set up like the other icon buttons, that
 * also gives its tooltip text through IHaveCustomTooltip from the base class's Lock and IsSet.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Extentions;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.SimpleControls.Buttons
{
	[ToolboxItem(true)]
	public class ExProtectedModeButton : ExDualModeOver, IHaveCustomTooltip
	{
		private const string ShareModeToolTip = "Click here to protect this item or to remove protection.";

		[Updated("Dev", "3/2/2013")]
		public ExProtectedModeButton()
		{
			BackColor = Color.Transparent;
			// Layout is suspended while the properties change, and ResumeLayout(true) then runs
			// any pending layout once.
			SuspendLayout();
			ImageDown2ResName = "protected_false.png";
			ImageDown1ResName = "protected_true.png";
			ImageNormal2ResName = "protected_false.png";
			ImageNormal1ResName = "protected_true.png";
			ImageOver2ResName = "protected_hover.png";
			ImageOver1ResName = "protected_hover.png";
			Location = new Point(0, 0);
			Name = "exProtectedModeButton";
			ShowFocus = false;
			Size = new Size(16, 16);
			ResumeLayout(true);
		}

		[Updated("Dev", "3/2/2013")]
		public string CustomToolTip
		{
			get
			{
				// The nested conditional reads as Lock ? (IsSet ? ... : ...) : prompt, so the
				// click prompt shows whenever Lock is false, whatever IsSet holds.
				return Lock ? IsSet ? "This item is not protected." : "This item is protected." : ShareModeToolTip;
			}
			set { }
		}
	}
}
