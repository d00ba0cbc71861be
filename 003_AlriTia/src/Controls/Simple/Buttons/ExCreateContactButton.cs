/*
 * A button that shows its focus, with a caption that starts as "Create Contact" and can be
 * replaced through the overridden Caption.
 */
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExCreateContactButton : ExButton
    {
        string caption = "Create Contact";

        public ExCreateContactButton()
        {
            ShowFocus = true;
        }

        public override string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        /// <summary>
        /// This value stays 55 whatever the caption holds, so a longer caption does not raise it.
        /// </summary>
        public override int MinimumWidth
        {
            get
            {
                return 55;
            }
        }
    }
}
