/*
 * Numbers the event kinds used in the Remote namespace as int codes. Most codes are small
 * hexadecimal values, while quit, release, shell and field-notify events sit far above them.
 */
using System.Windows.Forms;
using lbxutl32.Db.SyncObjects;
namespace lbxutl32.Remote
{
    public enum LSEVENT
    {
      E_SYNCFOLDER = 0,
      E_VISIBLECHANGED = 0x0001,
      E_SIZECHANGED = 0x0002,
      E_REFRESH = 0x0003,
      /// <summary>
      /// Every member has an explicit value, so member order does not matter, and this code,
      /// E_INSPECTOR and E_SERVERLOAD sit out of numeric order. C# accepts duplicate values without
      /// error, so a new member needs a code not yet taken.
      /// </summary>
      E_SYSITEMCHANGE = 0x0027,
      E_DEACTIVATE = 0x0004,
      E_REGISTER = 0x0017,
      E_LOGONEX = 0x0005,
      E_CLIENTLOGONCOMPLETE = 0x0006,
      E_MAILOGONCOMPLETE = 0x0007,
      E_DOTAG = 0x0008,
      E_OPENTAGGINGDIALOG = 0x0009,
      E_OPENATTACHMENTDIALOG = 0x000A,
      E_MAKETOPIC = 0x000B,
      E_OPENTOPIC = 0x000C,

      E_ADDHYPERLINK = 0x000D,
      E_ADDATTACHMENT = 0x000E,
      E_FILTER = 0x000F,
      E_MANAGEWORKSPACES = 0x0010,
      E_DOCCONNECT = 0x0011,
      E_DOCDISCONNECT = 0x0012,
      E_DOCCLOSE = 0x0013,
      E_ITEMSYNC = 0x0014,
      E_ABOUT = 0x0015,
      E_EXPLOREREVENT = 0x0016,

      E_SYNCLB = 0x0018,
      E_SHUTDOWN = 0x0019,
      E_DBLINK = 0x001A,

      E_DBCHANGED = 0x001B,
      E_DBWORKSPACE = 0x001C,
      E_REGISTEREX = 0x001E,
      E_SAVEDOC = 0x1F,
      //------- bookmarks
      E_GETBOOKMARKINFO = 0x0020,
      E_SETBOOKMARK = 0x0021,
      E_JUMP2BOOKMARK = 0x0022,
      E_TRAYEVENT = 0x23,
      E_COMPARE=0x24,
      E_PASS=0x28,
      E_PROTECT=0x29,
      E_FINAL=0x2A,
      E_INSPECTOR=0x25,
      E_SERVERLOAD=0x26,
      E_AUTOCONNECTFROMSERVER=0x2B,
      E_QUIT=0xFF,
      E_RELEASE     = 0xFFF,
      E_SHELLEX =888,
      E_FIELDNOTIFY = 997,
      E_FIELDNOTIFY2 = 998, 
      E_DOCOPENEDEX = 996
    };
}
