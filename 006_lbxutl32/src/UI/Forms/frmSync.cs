/*
 * Runs a small topmost progress dialog that walks every entry of a MAPI folder and links or
 * unlinks each message against a list of workspace ids. Bind must be called before the form is
 * shown. It opens the folder's contents table, sets the progress maximum to the row count and
 * builds the id list. Loading the form starts the background worker, which opens each entry and
 * hands message-type entries to the add or remove routine. When the worker finishes it posts
 * Close, and closing releases the COM objects that Bind acquired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using lbxutl32.Components;

using veltatra.MAPI;
using veltatra.WinAPI;
using lbxutl32.MSO;
using lbxutl32.Db.SyncObjects;
using lbxutl32.Db;
using veltatra;
using lbxutl32.Remote;


namespace lbxutl32.UI.Forms
{
    public class frmSync : global::System.Windows.Forms.Form
    {
        #region "Entry Point"

        /// <summary>
        /// Returns true only when msoId is positive, the item is a folder, every COM call succeeds
        /// and the row count is above zero. The mode, workspace id, lParam and the refresh call are
        /// applied whatever the outcome.
        /// </summary>
        public bool Bind(nint lParam, nint H2, long msoId, long WorkspaceId, bool fSinkMode)
        {
            bool hasRows = false;

            if (msoId > 0L)
            {
                object pRetVal;

                using (MsoItemInfo se = new MsoItemInfo(msoId))
                    if (MAPI_OBJTYPE.MAPI_FOLDER == se.T)
                        if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetObject(new object[] { se.piidSEntryID, se.piidEntryID }, out lpContext)))
                            if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetContentsTable(lpContext, 0U, out lpData)))
                                if (CCOM.SUCCEEDED(lpData.SetColumns(new uint[] { PSETID.PR_ENTRYID })))
                                    if (CCOM.SUCCEEDED(lpData.GetRowCount(out pRetVal)))
                                        if (0 < (Progress.Maximum = (int)((uint)pRetVal)))
                                        {
                                            // Context keeps the wrapping CFolder alive for the
                                            // worker and is disposed by Release.
                                            LIIDS = SyncObjUtl.Sync(Context = new CFolder(new MAPIOBJECT(lpContext), true));

                                            // An empty result still leaves one target, so the
                                            // linking routines always receive at least the bound
                                            // workspace id.
                                            if (LIIDS.Count == 0)
                                                LIIDS.Add(WorkspaceId);

                                            hasRows = true;
                                        }
            }

            // fSinkMode true selects adding messages to the workspace, false selects removing
            // them.
            FLAG_REMOVE_FROM_WORKSPACE = !fSinkMode;
            WORKSPACEID = WorkspaceId;
            LPARAMIN = lParam;
            
            LocalServer32.E_RefreshEx(lParam, H2, Db.sysinfo.GetObjectId(MSO.objtype.folder), WorkspaceId, msoId);

            return hasRows;
        }

        /// <summary>
        /// Releases the table before the folder it was opened from, then clears the fields so later
        /// calls find nothing left from this binding.
        /// </summary>
        public void Release()
        {
            CCOM.ReleaseComObj(lpData);
            CCOM.ReleaseComObj(lpContext);

            if (null != Context)
                Context.Dispose();

            lpData = null;
            lpContext = null;
            Context = null;
        }

        #endregion

        #region "Imports"

        [DllImport("user32.dll")]
        static extern bool GetClientRect(nint hWnd, ref System.Drawing.Rectangle rc);

        [DllImport("user32.dll")]
        static extern int PostMessage(nint hWnd, int Msg, int wParam, int lParam);

        #endregion

        #region "Feilds"

        /// <summary>
        /// Order matters: DoWork reads index 0 as the object type and indexes 1 to 4 as the strings
        /// passed to SyncUtil.HubId.
        /// </summary>
        readonly static uint[] uuiid = new uint[] { PSETID.PR_OBJECT_TYPE, PSETID.PR_STORE_ENTRYID, PSETID.PR_PARENT_ENTRYID, PSETID.PR_ENTRYID, 0x300B0102u /* PR_SEARCH_KEY */ };

        private CtrlPrgrs Progress;
        private Label label1;
        private CtrlButton btnStop;

        private BackgroundWorker Worker;

        private IMAPIOBJECT lpContext;
        private IMAPITABLE lpData;

        private CFolder Context;
        
        private global::System.ComponentModel.IContainer components = null;

        private bool FLAG_REMOVE_FROM_WORKSPACE,
                     canceledflag;
        private List<long> LIIDS;
        private long WORKSPACEID;
        private nint LPARAMIN;

        #endregion

        #region "Ctor & Dtor & Init"

        public frmSync()
        {
            this.InitializeComponent();
            
            canceledflag = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Progress = new CtrlPrgrs();
            label1 = new Label();
            btnStop = new CtrlButton();
            Worker = new BackgroundWorker();
            SuspendLayout();

            Progress.IsDefaultType = true;
            Progress.Location = new Point(4, 9);
            Progress.Maximum = 0;
            Progress.Name = "Progress";
            Progress.Size = new Size(410, 24);
            Progress.TabIndex = 0;
            Progress.Text = "ctrlPrgrs1";
            Progress.TextMode = false;
            Progress.Value = 0;

            label1.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            label1.Location = new Point(2, 39);
            label1.Name = "label1";
            label1.Size = new Size(416, 2);
            label1.TabIndex = 1;

            btnStop.ButtonType = ButtonType.b95;
            btnStop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
            btnStop.Location = new Point(317, 59);
            btnStop.Name = "btnStop";
            btnStop.Size = new Size(96, 25);
            btnStop.TabIndex = 2;
            btnStop.Text = "Stop";
            btnStop.Click += new EventHandler(btnStop_Click);

            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new Size(419, 89);
            Controls.Add(btnStop);
            Controls.Add(label1);
            Controls.Add(Progress);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSync";

            FormClosing += new FormClosingEventHandler(frmSync_FormClosing);
            Load += new EventHandler(frmSync_Load);

            ResumeLayout(false);
        }

        #endregion

        #region "Overrides"

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parameters = base.CreateParams;
                // The window does not take focus when shown, stays above other windows and uses
                // the tool-window frame.
                parameters.ExStyle = 134217728 // WS_EX_NOACTIVATE
                                   | 128       // WS_EX_TOOLWINDOW
                                   | 8         // WS_EX_TOPMOST
                                   | 4;        // WS_EX_NOPARENTNOTIFY
                // Replaces the base style entirely, leaving a captioned window.
                parameters.Style = 12582912; // WS_CAPTION
                return parameters;
            }
        }

        #endregion

        #region "Controls Evnt"

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Cancels at most once; canceledflag also ends the worker loop even before
            // CancellationPending is observed.
            if ((false == canceledflag) && Worker.IsBusy && (false == Worker.CancellationPending))
            {
                Worker.CancelAsync();

                btnStop.ButtonState = lbxutl32.Components.ButtonState.disabled;

                canceledflag = true;
            }
        }

        private void frmSync_Load(object sender, EventArgs e)
        {
            Worker.RunWorkerAsync();
        }

        private void frmSync_FormClosing(object sender, FormClosingEventArgs e)
        {            
            Release();
        }

        #endregion

        #region "BW Evnt"

        /// <summary>
        /// i counts QueryRows calls of up to 10 rows each, not rows. Progress.Value instead
        /// advances once per opened entry. With Maximum 25, the loop makes at most 25 requests
        /// while the bar moves row by row.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {         
            for (int i = 0;
                i < Progress.Maximum && false == Worker.CancellationPending && false == canceledflag;
                i++)
            {
                if (CCOM.SUCCEEDED(lpData.QueryRows(10, 0, out object[] prw)))
                {
                    IMAPIOBJECT iobj;
                    object[] rows;

                    // prw[0] holds the batch; each row's first element is its property-value
                    // array, whose first value is the PR_ENTRYID set by Bind.
                    foreach (object row in rows = (object[])prw[0])
                        if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.OpenEntry(lpContext, (((object[])row)[0] as object[])[0], out iobj)))
                        {
                            DoWork(iobj);

                            // The worker thread cannot touch the control, so the increment is
                            // marshalled to the UI thread.
                            Progress.BeginInvoke((MethodInvoker)delegate { Progress.Value++; });
                        }
                }
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e){}

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Posting the close lets the completion handler return first; FormClosing then calls
            // Release.
            BeginInvoke(new MethodInvoker(Close)); // WM_CLOSE, posted
        }
        #endregion

        #region "Imp"

        /// <summary>
        /// Only entries whose first property equals 5 go on to the add or remove routine; other
        /// entries are skipped.
        /// </summary>
        private void DoWork(IMAPIOBJECT? ppv)
        {
            if (null != ppv)
                using (MAPIOBJECT MsgHub = new MAPIOBJECT(ppv))
                {
                    List<object> props;

                    if ((0 < (props = MsgHub.GetProps(uuiid)).Count) && Convert.ToInt32(props[0]) == 5)
                        DoWork(MsgHub, SyncUtil.HubId(Convert.ToString(props[1]), Convert.ToString(props[2]), Convert.ToString(props[3]), Convert.ToString(props[4]), MAPI_OBJTYPE.MAPI_MESSAGE));
                }
        }

        private void DoWork(MAPIOBJECT ppv, long Id)
        {
            if (FLAG_REMOVE_FROM_WORKSPACE)
                DoWork_RemoveFromWorkspace(ppv, Id);
            else
                DoWork_AddToWorkspace(ppv);
        }

        /// <summary>
        /// Removal happens only when HubId produced a positive id; the final true argument to
        /// LinkDb.Link selects unlinking.
        /// </summary>
        private void DoWork_RemoveFromWorkspace(MAPIOBJECT ppv, long Id)
        {
            if (0L < Id)
            {
                using (CMessage MsgPrimaryHub = new CMessage(ppv))
                {
                    LinkDb.Link(MsgPrimaryHub, LIIDS, 1L, true);
                }
            }
        }

        /// <summary>
        /// Adding skips messages whose wrapper reports it is not connected.
        /// </summary>
        private void DoWork_AddToWorkspace(MAPIOBJECT ppv)
        {
            using (CMessage MsgPrimaryHub = new CMessage(ppv))
            {
                if (MsgPrimaryHub.Connected)
                    LinkDb.Link(MsgPrimaryHub, LIIDS, 1L, false);
            }
        }

        #endregion
    }
}
