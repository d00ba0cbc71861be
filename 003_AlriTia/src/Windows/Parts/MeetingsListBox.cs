/*
 * A list box typed to MeetingClass items. It adds nothing to ExListBox and is hidden from the
 * designer toolbox.
 */
using System.ComponentModel;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Extra;

namespace AlriTia.Windows.Parts
{
    [ToolboxItem(false)]
    public class MeetingsListBox : ExListBox<MeetingClass>
    {

        #region Constructor




        public MeetingsListBox()
        {

        }



        #endregion
    }
}
