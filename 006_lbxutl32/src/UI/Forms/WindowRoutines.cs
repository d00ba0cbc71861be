/*
 * Declares internal enums for window elements, Win32 mouse and hit-test message codes, and the
 * standard hit-test results HTCLIENT and HTCAPTION.
 */
using System.Windows;
using System.Windows.Forms;

namespace lbxutl32.UI.Forms
{
    enum wndelement : int
    {
      canvas=0,
      sysbutton=1,
      navbutton=2
    };

    enum wndmsg : int
    {
      WM_MOUSEMOVE=0x200,
      WM_NCMOUSEMOVE=0x00a0,
      WM_NCHITTEST = 0x0084,
      WM_LBUTTONDOWN = 0x0201,
      WM_LBUTTONUP = 0x0202,
      WM_LBUTTONDBLCLK = 0x0203,
    };

    enum wndprms : int
    {

      HTCAPTION=2,
      HTCLIENT=1
    };
}
