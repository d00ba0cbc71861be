/*
 * A text button that shows focus and whose caption starts as "Send Invitations".
 */
using System.ComponentModel;
using System.Windows.Forms;

using AlriTia.Extra;
using UIInfrastructure.Strategies;

using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExSendInvitationsButton : ExButton
    {
        private string caption = "Send Invitations";
        public ExSendInvitationsButton()
            : base()
        {
            this.ShowFocus = true;
        }

        /// <summary>
        /// The override keeps the caption in this class's own field, so a value that is set is read
        /// back unchanged.
        /// </summary>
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
