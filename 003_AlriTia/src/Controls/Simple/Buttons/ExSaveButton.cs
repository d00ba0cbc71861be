/*
 * A captioned button whose label reads "Save" by default and which shows focus; the base class
 * builds its size and images from Caption.
 */
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExSaveButton : ExButton
    {
        /// <summary>
        /// Field initializers run before the base constructor, so Caption already returns "Save"
        /// when the base lays out the button.
        /// </summary>
        private string caption = "Save";

        public ExSaveButton()
        {
            ShowFocus = true;
        }

        public override string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public override int MinimumWidth
        {
            get
            {
                return 55;
            }
        }
    }
}
