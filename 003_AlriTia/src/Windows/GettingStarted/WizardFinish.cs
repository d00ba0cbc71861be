using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;

namespace AlriTia.Windows.GettingStarted
{
    /// <summary>
    /// Last page of the getting-started wizard. When OpenManage is checked, Finish opens the
    /// workspaces management dialog (WizardForm reads it).
    /// </summary>
    [ToolboxItem(false)]
    [NoNeedForUIFacade]
    public class WizardFinish : WizardPicturePage
    {
        private readonly CheckBox checkBoxOpenManage;

        public WizardFinish()
        {
            Title = "You are ready to go";
            checkBoxOpenManage = new CheckBox
            {
                AutoSize = true,
                Location = new Point(14, 60),
                Text = "Open workspace management when I click Finish"
            };
            Controls.Add(checkBoxOpenManage);
            checkBoxOpenManage.BringToFront();
        }

        public bool OpenManage
        {
            get { return checkBoxOpenManage.Checked; }
        }
    }
}
