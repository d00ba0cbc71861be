/*
 * Declares a delegate type that takes an Outlook version value and is hidden from COM.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra;
using veltatra.Interop.Office;

namespace olkchrn32.Code
{
    [ComVisible(false)]
    public delegate void E_EXPLORER_PROCEDURE(veltatra.Office.Outlook.OLVersion V);
}
