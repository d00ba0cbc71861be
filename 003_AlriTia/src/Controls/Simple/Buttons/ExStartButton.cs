/*
 * A bold start button that overrides the ExButton caption, font, minimum width and normal text
 * colour, turns on focus display, and releases the font it creates itself.
 */
using AlriTia.SimpleControls.Buttons.Abstracts;
using System.Drawing;
using System.ComponentModel;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExStartButton : ExButton
    {
        public override string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public override int MinimumWidth
        {
            // Fixed at 80 whatever the caption holds.
            get { return 80; }
        }

        private string caption = " Start!";
        
        private readonly Font font = new Font("Segoe UI", 10, FontStyle.Bold);

        public ExStartButton()
        {
            ShowFocus = true;
        }

        public override Font FontText
        {
            get { return font; }
        }

        protected override Color TextColorNormal
        {
            get { return Color.FromArgb(30, 54, 88); }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The font is created and owned by this button, so it is released here before the
                // base cleanup runs.
                if(font != null) font.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
