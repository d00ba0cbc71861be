/*
 * Shows, in a single-column list, the conversation captions and attachment names for an object and
 * item pair, and loads them on a background worker. Reset starts the worker. The worker waits a
 * second and then fills the shared cache list off the UI thread. The completion handler then moves
 * back to the control's thread and replaces the list contents with that cache. A static flag on
 * LModule is set when a load starts and cleared only in Refresh_, so every Reset call while it is
 * set is ignored.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Data;

using QuariVia.Assistants;

namespace lbxutl32.UI {
    public class  CDebug:UserControl {

        #region Designer
        private IContainer components = null;
        private BackgroundWorker Worker;
        private ListView listView1;
        private ColumnHeader col0;
        protected override void Dispose(bool disposing) {
            Release();
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.Worker = new System.ComponentModel.BackgroundWorker();
            this.listView1 = new System.Windows.Forms.ListView();
            this.col0 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // Worker
            // 
            this.Worker.WorkerSupportsCancellation = true;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col0});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Location = new System.Drawing.Point(10, 10);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(208, 329);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // col0
            // 
            this.col0.Text = "Data";
            this.col0.Width = 253;
            // 
            // CDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.listView1);
            this.Name = "CDebug";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(228, 349);
            this.ResumeLayout(false);

        }
        #endregion
        #region Imagen
        Bitmap Pamela { get; set; }
        #endregion
        #region Cache
        /// <summary>
        /// Written by the worker thread and read by Refresh_ on the UI thread. DoWork has returned
        /// before RunWorkerCompleted runs, so the two do not use it at the same time.
        /// </summary>
        readonly List<ListViewItem> cache = new List<ListViewItem>();
        #endregion
        #region Constructor
        public CDebug() {
            InitializeComponent();
            Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
        }
        #endregion
        #region Reset
        /// <summary>
        /// If the worker is still running, this call only requests cancellation and returns. The
        /// new ids are not queued, so loading them takes another Reset call.
        /// </summary>
        public void Reset(long ObjectId,long ItemId) {
            if (LModule.RPC_E_SIDEBARBUSSY) return;
            if(Worker.IsBusy) {
                if(!Worker.CancellationPending)  Worker.CancelAsync();
                return;
            }
            LModule.RPC_E_SIDEBARBUSSY = true;
            Worker.RunWorkerAsync(new object[] { ObjectId, ItemId });
        }
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) return;
            // Invoke runs Refresh_ on the thread that owns listView1, which is required before its
            // items are changed.
            Invoke(new MethodInvoker(Refresh_));
        }
        private void Refresh_() {
            listView1.Items.Clear();
            listView1.Items.AddRange(cache.ToArray());
            listView1.Refresh();
            // Clearing the flag here, after the list has been repopulated, is what lets the next
            // Reset start a load.
            LModule.RPC_E_SIDEBARBUSSY = false;
        }
        private void Worker_DoWork(object sender, DoWorkEventArgs e) {
            // The one-second pause gives a cancellation request time to arrive before any data is
            // queried. If one arrives, the method returns with cache left as it was, and the
            // completion handler shows those earlier items again.
            Thread.Sleep(1000);
            if (Worker.CancellationPending) return;
            cache.Clear();
            object[] param = e.Argument as object[];
            long ObjectId = (long)param[0];
            long Id       = (long)param[1];
            // Threads are added before attachments, so the list shows conversation captions first
            // and then attachment names.
            cache.AddRange(GetThreads      (ObjectId, Id).ToArray());
            cache.AddRange(GetAttachments  (ObjectId, Id).ToArray());
            e.Result = 1;
        }
        #endregion
        #region Get Thread
        private List<ListViewItem> GetThreads(long ObjectId, long Id) {
            List<ListViewItem> items = new List<ListViewItem>();
            using (DataTable Dt = Explore.Instance.GetConversation(ObjectId, Id)) {
                // A null table gives an empty list, so the caller simply adds nothing.
                if (null == Dt) return items;
                foreach (DataRow row in Dt.Rows) {
                    string caption = System.Convert.ToString(row["caption"]);
                    items.Add(new ListViewItem(caption));
                }
            }
            return items;
        }
        #endregion
        #region Get Attachments
        private List<ListViewItem> GetAttachments(long ObjectId, long Id) {
            List<ListViewItem> items = new List<ListViewItem>();
            // Only Id is passed here; ObjectId plays no part in the attachment lookup.
            using (DataTable Dt = Explore.Instance.GetOutlookItemAttachementsNoThread(Id)) {
                if (null == Dt) return items;
                foreach (DataRow row in Dt.Rows) {
                    string caption = System.Convert.ToString(row["name"]);
                    items.Add(new ListViewItem(caption));
                }
            }
            return items;
        }
        #endregion
        #region Release
        public void Release() {
            // Does nothing when no bitmap is held; otherwise it disposes the bitmap, clears the
            // property and forces a full collection. Dispose also calls it.
            if (null == Pamela) return;
            Pamela.Dispose(); Pamela = null;
            GC.Collect();
        }
        #endregion
    }
}
