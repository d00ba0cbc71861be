/*
 * A transparent 16-by-16 dual-mode button for making an item private or public, which gives its
 * tooltip through IHaveCustomTooltip from the base class's Lock and IsSet.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Extentions;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(true)]
    public class ExShareModeButton : ExDualModeOver, IHaveCustomTooltip
    {
        private const string ShareModeToolTip = "Click here to make item Private or Public.";

        [Updated("Dev", "23/1/2013")]
        public ExShareModeButton()
        {
            BackColor = Color.Transparent;
            // Layout is suspended while the image names, size and name change, and
            // ResumeLayout(true) then performs any pending layout once.
            SuspendLayout();
            ImageDown2ResName = "Icon_Shared2False.png";
            ImageDown1ResName = "Icon_Shared2True.png";
            ImageNormal2ResName = "Icon_Shared2False.png";
            ImageNormal1ResName = "Icon_Shared2True.png";
            ImageOver2ResName = "Icon_Shared2Hover.png";
            ImageOver1ResName = "Icon_Shared2Hover.png";
            Location = new Point(0, 0);
            Name = "exShareModelButton";
            ShowFocus = false;
            Size = new Size(16, 16);
            ResumeLayout(true);
        }

        [Updated("Dev", "23/1/2013")]
        public string CustomToolTip
        {
            get
            {
                // With Lock true, IsSet true gives the public text and IsSet false gives the
                // private text; with Lock false the click prompt is shown instead.
                return   Lock ? IsSet ?  "This is public." : "This is private."   : ShareModeToolTip;
            }
            set { }
        }
    }
}
