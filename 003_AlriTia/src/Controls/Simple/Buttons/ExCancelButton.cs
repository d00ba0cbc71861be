/*
 * A focus-showing button captioned "Cancel" whose DialogResult is set to Cancel in the
 * constructor, so a hosting dialog can read Cancel as its result.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExCancelButton : ExButton
    {
        private string caption = "Cancel";
        
        public ExCancelButton() {
            ShowFocus = true;
            DialogResult = DialogResult.Cancel;
        }

        public override string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Reports a fixed minimum width of 55 to the base button, whatever the caption.
        /// </summary>
        public override int MinimumWidth { get { return 55; } }
    }
}
