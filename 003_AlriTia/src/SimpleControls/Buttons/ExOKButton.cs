/*
 * A text button with the caption "OK" that shows focus, reports DialogResult.OK and never asks for
 * less than 55 pixels of width.
 */
using System.ComponentModel;
using System.Windows.Forms;

using AlriTia.Extra;
using UIInfrastructure.Strategies;

using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExOKButton : ExButton, IButtonControl
    {
        string caption = "OK";

        public ExOKButton()
            : base()
        {
            this.ShowFocus = true;
            // Through IButtonControl a form can use this button as its accept button, and OK is
            // the result the button reports.
            this.DialogResult = DialogResult.OK;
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
        /// The value is fixed at 55 and does not depend on the length of the caption.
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
