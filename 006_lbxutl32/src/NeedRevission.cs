/*
 * Answers static queries about logon state, run mode and indexing progress from flags held by
 * LModule and LModuleRegistry, and relays UI events to other parts of the program. The run mode is
 * derived from the logon state, which in turn comes from a registration flag. getDropdownControl
 * asks the content control for an activated child tied to the current item, and returns null
 * whenever that cannot be done.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia;
using QuariVia.Data;
using lbxutl32.Db;
using AlriTia.Controls.Search;
using lbxutl32.Components;
using AlriTia.Controls.Search.HyperSearch;


using lbxutl32.UI;
using lbxutl32.MSO;
using lbxutl32;

namespace lbxutl32
{
    static class NeedRevission
    {
        public static SysLogOnState getLogonState
        {
            get
            {
                // A true flag casts 1 to SysLogOnState and a false flag casts 0.
                return (SysLogOnState)(LModule.RPC_E_FLAG_REGSTATE ? 1 : 0);
            }
        }

        public static SysRunMode getRunMode
        {
            get
            {
                // When registered, completed indexing gives (SysRunMode)1 and incomplete indexing
                // gives (SysRunMode)2. Any other logon state gives Zombie.
                if(getLogonState == SysLogOnState.Registered) return (SysRunMode)(fIndexingCompleted ? 1 : 2);
                else return SysRunMode.Zombie;
            }
        }

        public static bool fIndexingCompleted
        {
            get
            {
                return LModuleRegistry.INDEXING_COMPLETED;
            }
        }

        public static void NotifyShareWorkspace(long ObjectId,long Id,bool fShare)
        {
        }

        public static void NotifyOpenWorkspaceProfile(long Id)
        {
        }

        public static void UINotify_OpenFilterControlCallback(object sender, EventArgs<List<IData>> e)
        {
            // The event's data items are turned into a dictionary before being sent as an external
            // filter request, with false as the second argument.
            LBoxReq.ClientRequest_ExternalFilter(Data.BuildDictionaryFromElements(e.Item),false);
        }


        /// <summary>
        /// Returns null when no item id is set (zero or below), when ContentControl does not
        /// implement IExternalActivatedControl, or when any step throws.
        /// </summary>
        public static Control getDropdownControl(Control ContentControl)
        {
            Control c = null;
            try
            {
                if (LModule.RPC_E_MSOITEMID > 0)
                {
                    // The item info is disposed when the block ends, so only its SysObjectId and
                    // SysId are used beyond it.
                    using (MsoItemInfo m = new MsoItemInfo(LModule.RPC_E_MSOITEMID))
                    {
                        if (ContentControl is IExternalActivatedControl)
                        {
                            c = ((IExternalActivatedControl)ContentControl).GetActivatedControl(m.SysObjectId, m.SysId);
                            c.MinimumSize = new System.Drawing.Size(0, 0);
                            c.Padding = new Padding(2);
                            c.Visible = true;
                            // The inner padding is cleared only when a first child with its own
                            // first child exists, so a control with no children is left as it is.
                            if(c.Controls.Count >0 && c.Controls[0].Controls.Count>0)
                                c.Controls[0].Controls[0].Padding = new Padding(0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are written to debug output only. The caller then gets whatever c
                // held when the exception was thrown, which may be null.
                Debug.WriteLine(e.ToString());
            }
            return c;
        }
        #region UI_COMMON_INTEFACE

        public static void E_OnUIActivate(UIFacade u,SysCtrlType T, Control c, params object[] vargs)
        {
            // A null control ends the call at once, before the control type is looked at.
            if(null == c) return;
            switch (T)
            {
                case SysCtrlType.Sidebar:
                    break;
            }
        }

        public static void E_OnUIDeactivate(UIFacade u, SysCtrlType T, Control c)
        {
            // A null control ends the call at once, as in the activate handler.
            if (null == c) return;
            switch (T)
            {
                case SysCtrlType.Sidebar:
                    break;
            }
        }
        #endregion
    }
}
