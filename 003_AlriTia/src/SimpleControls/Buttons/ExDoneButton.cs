/*
 * Button whose caption starts as "Done" and can be replaced. It enables ShowFocus when created and
 * is hidden from the designer toolbox.
 */
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExDoneButton : ExButton
    {
        private string caption = "Done";

        public ExDoneButton()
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
    }
}
