/*
 * A transparent 16-by-16 dual-mode button for confidential marking, whose constructor sets the
 * image resource names the base class draws for each state and mode.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(true)]
    public class ExConfidentialButton : Controls.Wall.Tech.ExDualModeOver
    {
        public ExConfidentialButton()
        {
            BackColor = Color.Transparent;
            
            // The mode 1 slots get the True images and the mode 2 slots get the False images,
            // while both hover slots share one image.
            ImageDown2ResName = "ConfidentialFalse.png";
            ImageDown1ResName = "ConfidentialTrue.png";
            ImageNormal2ResName = "ConfidentialFalse.png";
            ImageNormal1ResName = "ConfidentialTrue.png";
            ImageOver2ResName = "ConfidentialHover.png";
            ImageOver1ResName = "ConfidentialHover.png";
            Location = new Point(0, 0);
            Name = "exConfidentialButton";
            ShowFocus = false;
            Size = new Size(16, 16);
        }
    }
}
