/*
 * Holds one TCHRNCtrl host made for a frame's window handle and a control type, and pushes data
 * and activation into it. The constructor stores the view in Host.Tag, which lets code that holds
 * only the control get back to the view, as LModule.getDropdownControl does. The OnUIActivate
 * overloads translate a document, an item id or a flag into the host's data change or activation
 * calls. CreateChild makes a second view on the same frame for an item dropdown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using veltatra.MAPI;
using veltatra;
using veltatra.UI;
using veltatra.WinAPI;
using veltatra.Windows.Remote;
using lbxutl32.Properties;
using lbxutl32.MSO;
using lbxutl32.Remote;
using lbxutl32.Db;
using lbxutl32.UI.Forms;

namespace lbxutl32.UI
{
    internal sealed class CViewEx
    {
        /// <summary>
        /// The data window.
        /// </summary>
        public readonly TCHRNCtrl Host;
        /// <summary>
        /// The control type.
        /// </summary>
        public SysCtrlType _Type { get { return (SysCtrlType)Host.UserType; } }
        /// <summary>
        /// The frame.
        /// </summary>
        CFrame ci; public CFrame Frame { get => ci;private set => ci =value; }

        public Control CreateChild(long MsoId)
        {
            // A TagStrip view makes a tag dropdown child. Every other type makes a folder dropdown
            // child.
            CViewEx v = new CViewEx(Frame, (_Type == SysCtrlType.TagStrip ? SysCtrlType.MsoSearch_TagDropDown : SysCtrlType.MsoSearch_FolderDropDown));
            return v.Host;
        }
        public void OnUIDeactivate()
        {
            // Deactivation is skipped without any error if the host is gone or disposing, has no
            // handle, or is reached from a thread other than its own. It is also skipped if the
            // handle is no longer a live window. There is no marshalling to the UI thread.
            if (null == Host ||
                (Host.Disposing || Host.IsDisposed ||
                !Host.IsHandleCreated || Host.InvokeRequired ||
                !USER32.IsWindow(Host.Handle))) return;
            Host.OnUIDeactivate();
        }
        public void OnUIActivate(ITDocInfo e)
        {
            if (null == e) return;
            // Deleted items and those with a zero TalnenorId or ID are reported with id 0 rather
            // than their own id.
            if (e.Deleted || 0 == e.TalnenorId || 0 == e.ID) { Host.OnDataChangedAsync(sysinfo.GetObjectId(objtype.attachment), (Int64)0, e.FullName, e.piidUUID); }
            else Host.OnDataChangedAsync(sysinfo.GetObjectId(objtype.attachment), e.TalnenorId, e.FullName, e.piidUUID);
        }
        public void OnUIActivate(Int64 msoId)
        {
            // The item info is disposed when the switch ends. Its type picks how many identifiers
            // reach the host.
            using (lbxutl32.Db.MsoItemInfo e = new lbxutl32.Db.MsoItemInfo(msoId))
            switch (e.T)
            {
                case MAPI_OBJTYPE.MAPI_MESSAGE:
                    Host.OnDataChanged(e.SysObjectId, e.SysId);
                    break;
                case MAPI_OBJTYPE.MAPI_FOLDER:
                    // Folders also pass their piidID, unlike messages.
                    Host.OnDataChanged(e.SysObjectId, e.SysId, e.piidID);
                    break;
                case MAPI_OBJTYPE.MAPI_ABCONT:
                default:
                    // Address book containers and every other object type send all zeros.
                    Host.OnDataChanged((Int64)0, (Int64)0, (Int64)0);
                    break;
            }
        }
        public void OnUIActivate(Boolean va)
        {
           Host.OnUIActivate(va);
        }

        #region OnControlInit
        private CViewEx()
        {
        }
        public CViewEx(CFrame obj, SysCtrlType T):this()
        {
            Frame = obj;
            // The host is created for the frame's window handle. T becomes its UserType, which
            // _Type reads back.
            Host = new TCHRNCtrl(obj.Handle, T);
            if (T == SysCtrlType.FilterStrip || T == SysCtrlType.TagStrip)
                Host.BackColor = Color.White;
            // This back reference is what lets a caller holding only the host control reach this
            // view.
            Host.Tag = this;
        }



        #endregion
    }
}
