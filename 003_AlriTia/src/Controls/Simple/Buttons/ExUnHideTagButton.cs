/*
 * Button whose caption starts as "Show Tag" and can be replaced. It enables ShowFocus when created
 * and always reports a minimum width of 55.
 */
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExUnHideTagButton : ExButton
    {
        private string caption = "Show Tag";

        public ExUnHideTagButton()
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
        /// This value is a constant, so a longer caption does not raise it.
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
