/*
 * Consecutive integer values from 0 to 8, with mnuRegister first at 0 and REG_STATE_CHANGED last
 * at 8.
 */
using System.Windows.Forms;

namespace AlriTia {
    public enum IcotrayCId : int {
        mnuRegister = 0,
        mnuOpenImperaBox,
        mnuExplorer,
        mnuOpenPortal,
        mnuManage,
        mnuSynch,
        mnuHelp,
        mnuExit,
        REG_STATE_CHANGED
    }
}
